/*
 * Lets the player sleep at a campsite once. Entering its trigger arms it, and the next shared
 * input signal from InputMethod_Manager calls SleepPlace_Manager.SleepNow_Basic. About 1.2 seconds
 * later it hides the action balloon and the input prompt and destroys its own GameObject.
 * readyToSleep gates the whole process and thisStage tracks it, going from 0 to 1.
 */
using UnityEngine;

public class Campsite_Controller : MonoBehaviour
{
    Animator               actionBalloonAnim;
    SleepPlace_Manager sleepPlace_Manager;
    Animator               panel_inputAvailabeAnim;

    bool readyToSleep;
    int  thisStage;

    float timerToDestroy;

    public AudioClip campfireSound;

    void Awake ()
    {
        sleepPlace_Manager = GameObject.FindGameObjectWithTag ("Manager").GetComponent<SleepPlace_Manager> ();

        actionBalloonAnim = GameObject.FindGameObjectWithTag ("ActionBalloon").GetComponent<Animator> ();

        panel_inputAvailabeAnim = GameObject.Find ("Panel_InputAvailable").GetComponent<Animator> ();
    }
        
    void Update()
    {
        Sleep ();
    }

    void Sleep ()
    {
        if (readyToSleep)
        {
            if (thisStage == 0)
            {
                if (InputMethod_Manager.getInput)
                {
                    sleepPlace_Manager.SleepNow_Basic ();
                    thisStage = 1;
                    // Resets the shared static flag so the same press is not read again as a new
                    // one.
                    InputMethod_Manager.getInput = false;
                }
            }
            else if (thisStage == 1)
            {
                // Counts frame time up to 1.2 s before cleanup. Leaving the trigger during this
                // stage clears readyToSleep, which pauses the count until the player re-enters.
                timerToDestroy = timerToDestroy + Time.deltaTime;
                if (timerToDestroy >= 1.2f)
                {
                    actionBalloonAnim.SetBool ( "On", false );
                    panel_inputAvailabeAnim.SetBool ( "On",  false);
                    readyToSleep = false;
                    Destroy (this.gameObject);
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // Discards any input flagged before arrival, so only a press made inside the trigger
            // counts.
            InputMethod_Manager.getInput = false;
            readyToSleep = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            readyToSleep = false;
        }
    }
}
