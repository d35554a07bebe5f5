/*
 * Stores a shared counter copied from totalcars at Start; when checksucess finds it at zero, it
 * spawns a running soldier at the player's vehicle, freezes that vehicle's physics, and three
 * seconds later hands the camera's follow target to the soldier.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Gamecontroler : MonoBehaviour
{
	public GameObject soldierclone;
	/// <summary>
	/// Static, so every instance and any other class share one value.
	/// </summary>
	public static int count;
	public GameObject lastcar;
	public int totalcars;
	private GameObject soldier;
	// Use this for initialization
	void Start ()
	{
		count = totalcars;
	}
	
	// Update is called once per frame
	void Update ()
	{
		Debug.Log ("count"+count);
		Debug.Log ("totlcars"+totalcars);

	}
	public void checksucess(GameObject target)
	{
		// Any nonzero count, negative included, leaves everything unchanged.
		if (count == 0) {
			lastcar = target;
			GameObject vehcle = GameObject.FindWithTag ("MainCamera").GetComponent<Playerselect> ().getvehcle ();
			soldier = Instantiate (soldierclone, vehcle.transform.position, vehcle.transform.rotation) as GameObject;
			Animation anim= soldier.GetComponent<Animation>();
			anim.Play ("Run");


			// Kinematic stops physics forces from moving the vehicle.
			GameObject.FindWithTag ("MainCamera").GetComponent<Playerselect> ().getvehcle ().GetComponent<Rigidbody> ().isKinematic = true;
			soldier.GetComponent<SoldierRun> ().enabled = true;
			soldier.GetComponent<SoldierRun> ().onstartsoldier (target);

			StartCoroutine ("delay5");
		}
	}
	public GameObject getlastcar()
	{
		return lastcar;
	}
	IEnumerator delay5()
	{
		yield return new WaitForSeconds(3F);
		GameObject.FindWithTag ("MainCamera").GetComponent<SmoothFollow> ().setvehicle2 (soldier);
	}
}
