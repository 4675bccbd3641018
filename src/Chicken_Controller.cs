/*
 * Moves a wandering chicken and hands it to ChickenCatch_Manager when the player touches it. In
 * mode 1 it rerolls a direction and a 0 to 99 walk chance whenever its timer reaches timeToStart.
 * It then walks if the roll is at most probToWalk, or stands and scratches at random intervals.
 * Touching the player switches it to mode 2, a run at three times the rolled direction with its
 * AudioSource playing, unless aromaChickenInUse is set, in which case it stands still. Leaving the
 * trigger cancels the minigame, while staying in it re-arms the game unless the chicken has just
 * been caught.
 */
using UnityEngine;

public class Chicken_Controller : MonoBehaviour
{
    public string itemType;

    Rigidbody2D  thisRigidbody;
    Animator     thisAnimator;
    SpriteRenderer thisSpriteRenderer;

    ChickenCatch_Manager chickenCatch_Manager;
    AudioSource          thisAudioSource;
    Inventory_Manager inventory_Manager;

    float prob;
    public float probToWalk;

    public float walkSpeed;
    public float runSpeed;

    public float xVel;
    public float yVel;

    float timeToStart = 1.0f;
    /// <summary>
    /// Starts above timeToStart, so the first physics step rolls a movement at once.
    /// </summary>
    float timer = 2.0f;
    /// <summary>
    /// The first scratch comes after one second of standing.
    /// </summary>
    float timerToScratch = -1.0f;
    /// <summary>
    /// Starts at -5, so the first run lasts 5 s of mode-2 time and later runs last 3 s.
    /// </summary>
    float timerToStopRunning = -5.0f;

    int chickenMode = 1;

    void Start()
    {
        thisRigidbody = GetComponent<Rigidbody2D> ();
        thisAnimator = GetComponent<Animator> ();
        thisSpriteRenderer = GetComponent<SpriteRenderer> ();
        chickenCatch_Manager = GameObject.FindGameObjectWithTag ("Manager").GetComponent<ChickenCatch_Manager> ();
        thisAudioSource = GetComponent<AudioSource> ();
        inventory_Manager = GameObject.FindGameObjectWithTag ("Manager").GetComponent<Inventory_Manager> ();
    }

    void FixedUpdate ()
    {
        ChickenMovement();
        ChangeOrderInLayer ();
    }

    void ChickenMovement()
    {
        Vector2 chickenVelocity = thisRigidbody.velocity;

        if (chickenMode == 1)
        {
            timer = timer + Time.deltaTime;
            if (timer >= timeToStart)
            {
                // Uses the integer overload, so prob is a whole number from 0 to 99; a probToWalk
                // of 30 walks on 31 of 100 rolls.
                prob = Random.Range (0, 100);
                // Each velocity component is from -1 to 1, so walking moves at most 1 unit per
                // second per axis.
                xVel = Random.Range (-1f, 1f);
                yVel = Random.Range (-1f, 1f);
                // The integer overload returns -2 or -1, so with timeToStart 1 the next roll comes
                // 2 or 3 seconds later.
                timer = Random.Range (-2, 0);
            }

            if (prob <= probToWalk)
            {
                if (xVel < 0)
                {
                    transform.rotation = new Quaternion (transform.rotation.x, 180, transform.rotation.z, transform.rotation.w);
                }
                else
                {
                    transform.rotation = new Quaternion (transform.rotation.x, 0, transform.rotation.z, transform.rotation.w);
                }

                chickenVelocity.x = xVel;
                chickenVelocity.y = yVel;

                thisRigidbody.velocity = chickenVelocity;

                thisAnimator.SetBool ("Walk", true);

            }
            else
            {
                chickenVelocity.x = 0;
                chickenVelocity.y = 0;
                thisRigidbody.velocity = chickenVelocity;

                thisAnimator.SetBool ("Walk", false);

                timerToScratch = timerToScratch + Time.deltaTime;
                if (timerToScratch >= 0)
                {
                    thisAnimator.Play ("ChickenScratch", -1, 0f);
                    // The next scratch comes 0 to 3 seconds later.
                    timerToScratch = Random.Range (-3f, 0f);
                }
            }
        }
        else
        {
            // Running triples the rolled direction, so each axis reaches at most 3.
            chickenVelocity.x = xVel * 3;
            chickenVelocity.y = yVel * 3;
            thisRigidbody.velocity = chickenVelocity;

            thisAnimator.SetBool ("Walk", false);
            thisAnimator.SetBool ("Run", true);

            if (xVel < 0)
            {
                transform.rotation = new Quaternion (transform.rotation.x, 180, transform.rotation.z, transform.rotation.w);
            }
            else
            {
                transform.rotation = new Quaternion (transform.rotation.x, 0, transform.rotation.z, transform.rotation.w);
            }

            timerToStopRunning = timerToStopRunning + Time.deltaTime;
            if (timerToStopRunning >= 0)
            {
                timerToStopRunning = -3;
                chickenMode = 1;

                thisAnimator.SetBool ("Walk", false);
                thisAnimator.SetBool ("Run", false);
            }
        }
    }
    void ChangeOrderInLayer ()
    {
        // Lower chickens draw in front; for example, y = 0.42 gives sorting order -42.
        float posY = transform.position.y * 100 * -1;

        int intPosY = Mathf.RoundToInt (posY);

        thisSpriteRenderer.sortingOrder = intPosY;
    }
    
    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            chickenMode = 2;
            if (!inventory_Manager.aromaChickenInUse)
            {
                xVel = Random.Range (-1f, 1f);
                yVel = Random.Range (-1f, 1f);
                thisAudioSource.Play ();
            }
            else
            {
                // With the aroma in use the chicken enters running mode but at zero velocity, so
                // it stays put.
                xVel = 0;
                yVel = 0;
            }

            chickenCatch_Manager.chickenCatching = true;
            // Only entering the trigger sets the chicken to destroy; staying refreshes just the
            // flag and item type.
            chickenCatch_Manager.chickenToCaught = this.gameObject;
            chickenCatch_Manager.itemType = itemType;
        }
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        // While touching anything but the player, it rerolls direction every physics step until
        // contact ends.
        if (!(coll.gameObject.tag == "Player"))
        {
            xVel = Random.Range (-1f, 1f);
            yVel = Random.Range (-1f, 1f);    
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            chickenCatch_Manager.chickenCatching = false;
        }
    }

    void OnTriggerStay2D(Collider2D coll)
    {
        // chickenCaught blocks re-arming during the one-second result display after a win.
        if (coll.gameObject.tag == "Player" && !chickenCatch_Manager.chickenCaught)
        {
            chickenCatch_Manager.chickenCatching = true;
            chickenCatch_Manager.itemType = itemType;
        }
    }
}
