/*
 * Copies the rocket template at this object's pose and sends it forward at speed.
 */
using UnityEngine;

public class Rocketbombing : MonoBehaviour
{
	public GameObject rocket;
	public float speed;

	public void onfirerocket()
	{
		GameObject bomb = Instantiate(rocket, transform.position, transform.rotation) as GameObject;
		bomb.GetComponent<Rigidbody>().velocity = transform.forward * speed;
	}
}
