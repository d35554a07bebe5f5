/*
 * When army is called, hides the car and shows the army car.
 */
using UnityEngine;

public class carchange : MonoBehaviour
{
	public GameObject car;
	public GameObject armycar;

	public void army()
	{
		car.SetActive(false);
		armycar.SetActive(true);
	}
}
