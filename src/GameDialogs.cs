/*
 * Hides the intro dialog or shows the success dialog, one method each.
 */
using UnityEngine;

public class GameDialogs : MonoBehaviour
{
	public GameObject introdialog;
	public GameObject successdialog;

	public void Btn_Play()
	{
		introdialog.SetActive(false);
	}
	public void Dia_Success()
	{
		successdialog.SetActive(true);
	}
}
