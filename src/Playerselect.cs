/*
 * Activates the car, control set and joystick at the index saved under the "SelectedHorse"
 * preference, and shows the enemy count against the total. The camera follows fixed slot 3 at
 * first, and seven seconds later delay3 starts play, moves the camera to slot 4 and calls army on
 * the "cube" object. Other methods switch the chosen car's physics and fire its rocket nozzles.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
public class Playerselect : MonoBehaviour {
	private int myvehicle;
	public int totalenemy;
	public static int enemicounter;
	public GameObject[] cars, controls, joystick;   
	public TextMesh curenemy;
	GameObject rocket1,rocket2;
	
	void Start () {
		curenemy.text = enemicounter + "/" + totalenemy;
		// A missing key gives 0, and the index must be valid in cars, controls and joystick alike.
		myvehicle = PlayerPrefs.GetInt("SelectedHorse");
		cars[myvehicle].SetActive(true);
		GameObject.FindWithTag("MainCamera").GetComponent<SmoothFollow>().setvehicle(cars[3]);
		StartCoroutine ("delay3");
		controls[myvehicle].SetActive(true);
		joystick[myvehicle].SetActive(true);
	}
	void Update () {
		
	}
	public void startgames()
	{
		// The car needs both gravity and a non-kinematic body to fall and react to forces.
		cars[myvehicle].GetComponent<Rigidbody>().useGravity=true;
		cars[myvehicle].GetComponent<Rigidbody>().isKinematic=false;
	}
	public void startgton()
	{
	}
	
	public GameObject getvehcle()
	{
		return cars[myvehicle];
	}
	
	public void onfirerocket()
	{
		// Both nozzles are looked up on each call, so the chosen car must have both named children
		// or this throws.
		rocket1=cars[myvehicle].transform.FindChild("rocketnozzle").gameObject;
		rocket2=cars[myvehicle].transform.FindChild("rocketnozzle2").gameObject;
		rocket1.GetComponent<Rocketbombing>().onfirerocket();	
		rocket2.GetComponent<Rocketbombing>().onfirerocket();	
	}
	public void onkinematic()
	{
		cars[myvehicle].GetComponent<Rigidbody>().isKinematic=true;
	}
	public void offkinematic()
	{
		cars[myvehicle].GetComponent<Rigidbody>().isKinematic=false;
	}
	IEnumerator delay3(){
		
		yield return new WaitForSeconds(7.0f);
		GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Btn_Play();
		GameObject.FindWithTag("MainCamera").GetComponent<SmoothFollow>().setvehicle(cars[4]);
		GameObject.FindWithTag("cube").GetComponent<carchange>().army();
		
	}
}
