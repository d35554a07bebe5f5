/*
 * Shrinks a health bar each time this object hits something tagged "enemcar". When the bar runs
 * out, it hides the bar, mutes the main camera's audio and starts delay5, which later shows the
 * success dialog and pauses the game.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Detection3 : MonoBehaviour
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
    public GameObject gui;
    public float speed2;
    int id;

    /// <summary>
    /// Static, so every Detection3 shares one value, and each instance's Start sets it back to 0.
    /// </summary>
    static public int pocket_money = 0;
    int lifeCount = 5;
    // Use this for initialization
    void Start()
    {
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
            // Each hit takes 0.024 off the x scale; if the bar starts at 1, the 41st hit leaves
            // about 0.016 and the 42nd about -0.008, which crosses zero.
            health_bar.transform.localScale = new Vector3(health_bar.transform.localScale.x - 0.024f, health_bar.transform.localScale.y, health_bar.transform.localScale.z);
            // Testing activeSelf keeps later hits, once the bar is hidden, from starting delay5
            // again.
            if (health_bar.activeSelf && health_bar.transform.localScale.x <= 0.0f)
            {
                health_bar.SetActive(false);
                GameObject.FindWithTag("MainCamera").GetComponent<AudioSource>().enabled = false;
                StartCoroutine("delay5");
            }
        }

        
    }

    IEnumerator delay3()
    {


        gui.SetActive(false);
        yield return new WaitForSeconds(2.5f);


    }
    IEnumerator delay5()
    {

        reference2.SetActive(true);
        yield return new WaitForSeconds(8.5f);
        destination2.GetComponent<Rigidbody>().isKinematic = true;
        GameObject.FindWithTag("MainCamera").GetComponent<GameDialogs>().Dia_Success();
        // A timeScale of 0 stops scaled time, so the game stays frozen behind the dialog.
        Time.timeScale = 0;



    }
}
