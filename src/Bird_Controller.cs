/*
 * Runs a bird that wanders on the ground until something tagged "Player" enters its trigger, then
 * flies off, growing and fading until it destroys itself. FixedUpdate calls BirdMovement every
 * physics step, which branches on birdMode. In mode 1 it re-rolls a random walk-or-stand choice
 * and direction on a timer and keeps the sprites sorted by height. In mode 2 it flies along the
 * last rolled direction at triple speed. OnTriggerEnter2D is the only switch from mode 1 to mode
 * 2, and OnCollisionStay2D re-rolls the direction while touching anything.
 */
using UnityEngine;

public class Bird_Controller : MonoBehaviour
{
    private Rigidbody2D thisRigidbody;
    private Animator thisAnimator;
    private SpriteRenderer[] thisSpriteRenderer;
    private Collider2D[] thisColliders;
    private AudioSource thisAudioSource;

    private int prob;
    private float xVel;
    private float yVel;
    private float timer;
    private int birdMode = 1; //1 = Pousado / 2 = Voando
    /// <summary>
    /// Compared with prob, which is an integer from 0 to 99, using &lt;=, so a value of 30 makes 31
    /// of the 100 possible rolls walk.
    /// </summary>
    public float probToWalk;

    private bool decreaseVolume;

    void Awake()
    {
        thisRigidbody = GetComponent<Rigidbody2D>();
        thisAnimator = GetComponent<Animator>();
        // The flying branch indexes renderers 0, 1 and 2 in the order this call returns them, so
        // the bird needs at least three; renderer 0's alpha drives the fade and the destroy check.
        thisSpriteRenderer = GetComponentsInChildren<SpriteRenderer>();
        thisColliders = new Collider2D[2];
        // OnTriggerEnter2D disables entries 0 and 1, so the object must carry at least two
        // Collider2D components.
        thisColliders = GetComponents<Collider2D>();
        thisAudioSource = GetComponent<AudioSource>();
    }

    void FixedUpdate()
    {
        BirdMovement();
    }

    void BirdMovement()
    {
        Vector2 velBird = thisRigidbody.velocity;

        if (birdMode == 1) //Parado
        {
            ChangeOrderInLayer();

            // The timer counts up from a negative value; it starts at 0, so the first step rolls
            // at once. Each roll resets it to the integer Random.Range(-3, 0), which gives -3, -2
            // or -1, so the next roll comes 1 to 3 seconds later.
            timer += Time.deltaTime;
            if (timer >= 0)
            {
                prob = Random.Range(0, 100);
                xVel = Random.Range(-1f, 1f);
                yVel = Random.Range(-1f, 1f);
                timer = Random.Range(-3, 0);
            }

            // prob keeps its value between rolls, so a walk or stand choice holds until the timer
            // fires again.
            if (prob <= probToWalk)
            {
                if (xVel < 0)
                {
                    // Writes 180 into the rotation's y component to face left; the else branch
                    // writes 0 to face right.
                    transform.rotation = new Quaternion(transform.rotation.x, 180, transform.rotation.z, transform.rotation.w);
                }
                else
                {
                    transform.rotation = new Quaternion(transform.rotation.x, 0, transform.rotation.z, transform.rotation.w);
                }
                velBird.x = xVel;
                velBird.y = yVel;
                thisRigidbody.velocity = velBird;

                thisAnimator.SetBool("Walk", true);
            }
            else
            {
                velBird.x = 0;
                velBird.y = 0;
                thisRigidbody.velocity = velBird;

                thisAnimator.SetBool("Walk", false);
            }
        }
        else if (birdMode == 2)//Voando
        {
            thisAnimator.SetBool("Walk", false);
            thisAnimator.SetBool("Fly", true);
            // Flying reuses the rolled direction at triple speed; for example, xVel 0.4 becomes
            // 1.2.
            velBird.x = xVel * 3;
            velBird.y = yVel * 3;
            thisRigidbody.velocity = velBird;

            // Grows the bird by 1 unit of scale per second on both axes.
            transform.localScale = new Vector2(transform.localScale.x + 1f * Time.deltaTime, transform.localScale.y + 1f * Time.deltaTime);

            // Alpha of renderer 0 drops 0.1 per second, so from 1 it reaches 0 after about 10
            // seconds and triggers the Destroy below; renderer 1 copies this alpha and renderer 2
            // is hidden at once.
            thisSpriteRenderer[0].color = new Color(thisSpriteRenderer[0].color.r, thisSpriteRenderer[0].color.g,
                                                    thisSpriteRenderer[0].color.b, thisSpriteRenderer[0].color.a - 0.1f * Time.deltaTime);

            thisSpriteRenderer[1].color = new Color(thisSpriteRenderer[1].color.r, thisSpriteRenderer[1].color.g,
                                                    thisSpriteRenderer[1].color.b, thisSpriteRenderer[0].color.a);

            thisSpriteRenderer[2].color = new Color(thisSpriteRenderer[2].color.r, thisSpriteRenderer[2].color.g,
                                                    thisSpriteRenderer[2].color.b, 0);

            if (xVel < 0)
            {
                transform.rotation = new Quaternion(transform.rotation.x, 180, transform.rotation.z, transform.rotation.w);
            }
            else
            {
                transform.rotation = new Quaternion(transform.rotation.x, 0, transform.rotation.z, transform.rotation.w);
            }

            // Volume falls 0.2 per second, so a source at 1 is silent after about 5 seconds.
            thisAudioSource.volume -= 0.2f * Time.deltaTime;

            if (thisSpriteRenderer[0].color.a <= 0)
            {
                Destroy(gameObject);
            }
        }
    }

    void ChangeOrderInLayer()
    {
        // Sorting order is the negated y times 100, rounded; for example, y 1.234 gives -123, so
        // birds lower on screen draw in front.
        float posY = transform.position.y * 100 * (-1f);
        int intPosY = Mathf.RoundToInt(posY);

        for (int i = 0; i <= thisSpriteRenderer.Length - 1; i++)
        {
            thisSpriteRenderer[i].sortingOrder = intPosY;
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            xVel = Random.Range(-1f, 1f);
            yVel = Random.Range(-1f, 1f);

            // Once set to 2, birdMode is never reset here, so the flight ends only with the
            // object's destruction.
            birdMode = 2;

            // Turning both colliders off stops further trigger and collision callbacks during the
            // flight.
            thisColliders[0].enabled = false;
            thisColliders[1].enabled = false;

            for (int i = 0; i <= thisSpriteRenderer.Length - 1; i++)
            {
                thisSpriteRenderer[i].sortingLayerName = "BirdsFly";
            }

            thisAudioSource.Play();
            decreaseVolume = true;
        }
    }

    void OnCollisionStay2D(Collision2D coll)
    {
        // Re-rolls the direction on every physics step while in contact, which keeps changing the
        // walking direction until the bird moves free.
        xVel = Random.Range(-1f, 1f);
        yVel = Random.Range(-1f, 1f);
    }
}
