/*
 * Lowers a health bar by 0.024 of x scale for each hit from an "enemcar" object. When the bar
 * reaches zero, it hides the bar, mutes the main camera's audio and decrements the shared
 * Gamecontroler.count once. The delay6 coroutine shows reference2, points the "Finish" object's
 * arrow at MESSAGE3 and, five seconds later, freezes destination2's rigidbody.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Detection5 : MonoBehaviour
{
    public AudioClip failSound1;
    public AudioClip crash;
    public Camera cam;
    public GameObject arrow;
    public GameObject Parking_Ref;
    public GameObject destination;
    public GameObject reference2;
    public GameObject destination2;
    public GameObject MESSAGE3;
    public GameObject health_bar;
    public GameObject destination_main;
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

        if (col.gameObject.tag == "enemcar")
        {
            Debug.Log("crash");
            health_bar.transform.localScale = new Vector3(health_bar.transform.localScale.x - 0.024f, health_bar.transform.localScale.y, health_bar.transform.localScale.z);
            if (health_bar.transform.localScale.x <= 0.0f)
            {
                health_bar.SetActive(false);
                // The bar is already inactive here, so this logs the final scale that crossed
                // zero, such as about -0.008 when the bar started at 1.
                Debug.Log("health bar value is =" + health_bar.transform.localScale.x);
                GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().enabled = false;
                // Later hits still lower and log the scale, but the cleared flag keeps the count
                // from dropping more than once per object.
                if (check)
                {
                    check = false;
                    Gamecontroler.count--;
                }
            }
        }

        
    }

    IEnumerator delay3()
    {


        gui.SetActive(false);
        yield return new WaitForSeconds(2.5f);


    }
    IEnumerator delay6()
    {
        reference2.SetActive(true);
        GameObject.FindWithTag("Finish").GetComponent<TargetPod>().setarowtarget(MESSAGE3);
        yield return new WaitForSeconds(5);
        // Making the body kinematic stops physics from moving it; it then moves only through its
        // transform.
        destination2.GetComponent<Rigidbody>().isKinematic = true;



    }

    
}
