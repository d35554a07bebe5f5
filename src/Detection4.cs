/*
 * Counts down a health bar on hits from "enemcar" objects, but only while this object is tagged
 * "Enemy" or "enemy2". When the bar reaches zero, it decrements the shared Gamecontroler.count
 * once, records this object as the last car and shows its first child. It then starts a coroutine
 * chosen by tag. That coroutine points the "Finish" object's arrow at MESSAGE3, waits 3 seconds,
 * freezes one destination's rigidbody and reports this object to the camera's Gamecontroler.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Detection4 : MonoBehaviour
{
    public AudioClip failSound1;
    public AudioClip crash;
    public Camera cam;
    public GameObject arrow;
    public GameObject Parking_Ref;
    public GameObject destination;
    public GameObject reference2;
    public GameObject destination2;
    public GameObject destination3;
    public GameObject MESSAGE3;
    /// <summary>
    /// Null until this object's own bar runs out; after that it holds this same object.
    /// </summary>
    GameObject lastcar;
    public GameObject health_bar;
    public GameObject destination_main;
    /// <summary>
    /// Set true in Start and cleared on the first depletion, so the count decrement and the
    /// coroutine happen at most once per object.
    /// </summary>
    public bool check;
    public GameObject gui;
    public float speed2;
    int id;

    static public int pocket_money = 0;
    int lifeCount = 5;
    // Use this for initialization
    void Start()
    {
        check = true;
        cam = GameObject.FindWithTag("MainCamera").GetComponent<Camera>();
        id = PlayerPrefs.GetInt("truckNo");
        pocket_money = 0;
        PlayerPrefs.SetInt("end_levelMoney", 0);
    }
    // Update is called once per frame
    void Update()
    {
    }
    public void OnCollisionEnter(Collision col)
    {

        // The tag picks which rigidbody gets frozen later: "Enemy" leads to delay6 and
        // destination2, "enemy2" to delay7 and destination3.
        if (col.gameObject.tag == "enemcar" && gameObject.tag == "Enemy")
        {
            health_bar.transform.localScale = new Vector3(health_bar.transform.localScale.x - 0.024f, health_bar.transform.localScale.y, health_bar.transform.localScale.z);
            // This branch has no activeSelf test, so later hits keep lowering the scale below
            // zero; the check flag is what stops the steps from repeating.
            if (health_bar.transform.localScale.x <= 0.0f)
            {
                health_bar.SetActive(false);
                GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().enabled = false;
                
                if (check)
                {
                    check = false;
                    Gamecontroler.count--;
                    lastcar = gameObject;
                    // The object needs at least one child, or GetChild(0) throws.
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    StartCoroutine("delay6");

                }
            }
        }
        else if (col.gameObject.tag == "enemcar" && gameObject.tag == "enemy2")
        {
            health_bar.transform.localScale = new Vector3(health_bar.transform.localScale.x - 0.024f, health_bar.transform.localScale.y, health_bar.transform.localScale.z);
            if (health_bar.transform.localScale.x <= 0.0f)
            {
                health_bar.SetActive(false);
                GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().enabled = false;

                if (check)
                {
                    check = false;
                    Gamecontroler.count--;
                    lastcar = gameObject;
                    gameObject.transform.GetChild(0).gameObject.SetActive(true);
                    StartCoroutine("delay7");
                }
            }
        }
    }

    /// <summary>
    /// Returns null until a depletion has run on this instance.
    /// </summary>
    public GameObject getlastcar()
    {
        return lastcar;
    }
    IEnumerator delay3()
    {


        gui.SetActive(false);
        yield return new WaitForSeconds(2.5f);


    }
    IEnumerator delay6()
    {
        GameObject.FindWithTag("Finish").GetComponent<TargetPod>().setarowtarget(MESSAGE3);
        yield return new WaitForSeconds(3);
        destination2.GetComponent<Rigidbody>().isKinematic = true;
        // Reports this object, after the 3-second wait, so the controller hears only once the body
        // is frozen.
        GameObject.FindWithTag("MainCamera").GetComponent<Gamecontroler>().checksucess(this.transform.gameObject);



    }
    IEnumerator delay7()
    {
        GameObject.FindWithTag("Finish").GetComponent<TargetPod>().setarowtarget(MESSAGE3);
        yield return new WaitForSeconds(3);
        destination3.GetComponent<Rigidbody>().isKinematic = true;
        GameObject.FindWithTag("MainCamera").GetComponent<Gamecontroler>().checksucess(this.transform.gameObject);



    }
}
