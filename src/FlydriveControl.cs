/*
 * Switches the vehicle between flying and driving. onfly turns off the driving controller and
 * audio, levels the body, swaps the driving UI for joysticks and wings, enables camera follow, and
 * makes the rigidbody kinematic without gravity; ondrive restores physics, controller and driving
 * UI. While flying, Update sets roll from the left joystick.
 */
using UnityEngine;

public class FlydriveControl : MonoBehaviour {
	public GameObject player;
	public GameObject joysticks;
	public GameObject drivecontrols;
	public GameObject carreset;
	public GameObject wings;
	public GameObject cameraviews;
	public GameObject leftjoystick;
	public GameObject rightjoystick;
	public GameObject bikerman;
	bool ischeckfly;
	bool hornactive;

	// Use this for initialization
	void Start () {
		ischeckfly = false;
		hornactive = true;
		
	}
	// Update is called once per frame
	void Update () {
		if(ischeckfly){
			// Roll is the left joystick's x axis times -45: full right (x = 1) gives -45 degrees
			// and full left gives 45, while pitch and yaw are kept.
			gameObject.transform.localEulerAngles = new Vector3(transform.localEulerAngles.x, transform.localEulerAngles.y, leftjoystick.GetComponent<EasyJoystick>().JoystickAxis.x * (-45));
		}
	}
	public void onfly(){
		
		ischeckfly = true;
		gameObject.GetComponent<EVP.VehicleController>().enabled = false;
		gameObject.GetComponent<EVP.VehicleAudio>().enabled = false;
		// Zeroing pitch and roll levels the body before flight; yaw is taken from the world
		// rotation.
		gameObject.transform.localEulerAngles = new Vector3(0f, gameObject.transform.rotation.eulerAngles.y, 0f);
		drivecontrols.SetActive(false);
		joysticks.SetActive(true);
		carreset.SetActive(false);
		wings.SetActive(true);
		cameraviews.SetActive(false);
		GameObject.FindWithTag ("MainCamera").GetComponent<SmoothFollow> ().enabled = true;
		gameObject.GetComponent<Rigidbody> ().useGravity = false;
		gameObject.GetComponent<Rigidbody> ().isKinematic = true;
	}
	public void ondrive(){
		ischeckfly = false;
		gameObject.GetComponent<Rigidbody> ().useGravity = true;
		gameObject.GetComponent<Rigidbody> ().isKinematic = false;
		gameObject.GetComponent<EVP.VehicleController>().enabled = true;
		gameObject.GetComponent<EVP.VehicleAudio>().enabled = true;
		drivecontrols.SetActive(true);
		joysticks.SetActive(false);
		carreset.SetActive(true);
		wings.SetActive(false);
		cameraviews.SetActive(true);
	}
}
