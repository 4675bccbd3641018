/*
 * Moves an enemy ball by adding forces when it collides, and handles its popping. Awake caches the
 * walls, ground and player by name and picks a stronger bounce sound for the large ball. Start
 * picks a random horizontal direction of +1 or -1. OnCollisionEnter2D bounces off walls, ground
 * and other enemies using the manager's enemyForce. A weapon hit pops the ball, and a large ball
 * first splits into two small balls with their own shadows. A player hit sets Game_Manager.stage
 * to 4. After a pop, DestroyGO plays the destroy animation and removes the object half a second
 * later.
 */
using UnityEngine;

public class BouncyBalls_EnemyMovement : MonoBehaviour
{
    private Animator thisAnimator;
    private Rigidbody2D thisRigidbody2D;
    private Collider2D thisCollider2D;
    private Transform thisTransform;
    private AudioSource thisAudioSource;
    private AudioClip bubbleSound;
    private AudioClip bounceSound;
    private AudioClip explosionSound;

    private BouncyBalls_Manager bouncyBalls_Manager;
    private Game_Manager game_Manager;

    private GameObject coll_Right;
    private GameObject coll_Left;
    private GameObject coll_Ground;

    private Transform player_Transform;
    private BoxCollider2D player_BoxCollider2D;

    /// <summary>
    /// Either +1 or -1; it sets the sign of the horizontal push on ground bounces and flips on each
    /// wall or enemy bounce.
    /// </summary>
    private int direction;
    public GameObject enemyShadow;

    private float timerToDestroy;
    /// <summary>
    /// Stage 0 means the ball is still in play; a weapon hit sets 1, and DestroyGO moves it to 2
    /// and then destroys the object.
    /// </summary>
    int stage = 0;

    void Awake()
    {
        thisAnimator = GetComponent<Animator>();
        thisRigidbody2D = GetComponent<Rigidbody2D>();
        thisCollider2D = GetComponent<Collider2D>();
        thisTransform = GetComponent<Transform>();
        thisAudioSource = GetComponent<AudioSource>();
        bubbleSound = (AudioClip)Resources.Load("Sounds/Bubble");
        explosionSound = (AudioClip)Resources.Load("Sounds/Explosion");

        // Unity appends "(Clone)" to instantiated objects, so only balls made from the EnemyBall
        // prefab match; small balls fall to the else branch.
        if (transform.name == "EnemyBall(Clone)")
        {
            bounceSound = (AudioClip)Resources.Load("Sounds/Bounce_Strong");
        }
        else
        {
            bounceSound = (AudioClip)Resources.Load("Sounds/Bounce");
        }

        bouncyBalls_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<BouncyBalls_Manager>();
        game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();

        coll_Right = GameObject.Find("Coll_Right");
        coll_Left = GameObject.Find("Coll_Left");
        coll_Ground = GameObject.Find("Coll_Ground");

        player_Transform = GameObject.Find("Player").GetComponent<Transform>();
        player_BoxCollider2D = GameObject.Find("Player").GetComponent<BoxCollider2D>();
    }

    void Start()
    {
        // Random.value lies in [0, 1], so values above 0.5 give -1 and all others give +1.
        float dir = Random.value;
        
        if (dir > 0.5f)
        {
            direction = -1;
        }
        else if (dir <= 0.5f)
        {
            direction = 1;
        }
    }

    void Update()
    {
        DestroyGO();

        if (game_Manager.stage == 4)
        {
            // Once the game is over, every frame forces this ball's volume down to 0.05.
            thisAudioSource.volume = 0.05f;
        }
    }

    void AddEnemyForce(float xForce, float yForce)
    {
        thisRigidbody2D.AddForce(new Vector2(xForce, yForce));
    }

    void DestroyGO()
    {
        // The timer runs from spawn, so the weapon branch resets it to 0 to make the half second
        // count from the hit.
        timerToDestroy += Time.deltaTime;

        if (stage == 1)
        {
            thisAnimator.SetBool("Destroy", true);

            stage = 2;
        }
        else if (timerToDestroy >= 0.5f && stage == 2)
        {
            Destroy(gameObject);
        }
    }

    void Bounce(int bounce)
    {
        // When the same bounce value repeats, the state is replayed from time 0 on the default
        // layer so the animation restarts; otherwise the new integer drives the animator.
        if (thisAnimator.GetInteger("Bounce") == bounce)
        {
            thisAnimator.Play("BouncyBalls_EnemyHorizontal", -1, 0f);
        }

        thisAnimator.SetInteger("Bounce", bounce);
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject == coll_Right)
        {
            thisAudioSource.PlayOneShot(bounceSound);

            Bounce(1);
            // Each side bounce adds half of enemyForce along x; for example, 200 gives a push of
            // 100.
            AddEnemyForce(bouncyBalls_Manager.enemyForce / 2, 0);            
            direction = direction * -1;
        }
        else if (coll.gameObject == coll_Left)
        {
            thisAudioSource.PlayOneShot(bounceSound);

            Bounce(-1);
            AddEnemyForce((bouncyBalls_Manager.enemyForce * -1) / 2, 0);            
            direction = direction * -1;
        }
        else if (coll.gameObject == coll_Ground)
        {
            thisAudioSource.PlayOneShot(bounceSound);

            Bounce(0);
            // A ground bounce adds half the force sideways and the full force upward; for example,
            // enemyForce 200 with direction -1 gives (-100, 200).
            AddEnemyForce((bouncyBalls_Manager.enemyForce * direction) / 2, bouncyBalls_Manager.enemyForce);           
        }
        else if(coll.gameObject.tag == "BouncyBalls_Enemy")
        {
            thisAudioSource.PlayOneShot(bounceSound);

            Bounce(-1);
            AddEnemyForce((bouncyBalls_Manager.enemyForce * direction * -1) / 2 , 0);
            direction = direction * -1;
        }
        else if (coll.gameObject.tag == "BouncyBalls_Weapon")
        {
            // Only the large ball splits; small balls skip this block and just pop.
            if (transform.name == "EnemyBall(Clone)")
            {
                GameObject w1 = (GameObject)Instantiate(Resources.Load("BouncyBalls/EnemyBall_Small"),
                                                        new Vector2(thisTransform.position.x - 0.2f, thisTransform.position.y), Quaternion.identity);

                GameObject w2 = (GameObject)Instantiate(Resources.Load("BouncyBalls/EnemyBall_Small"),
                                                        new Vector2(thisTransform.position.x + 0.2f, thisTransform.position.y), Quaternion.identity);

                // The halves are placed 0.2 apart and pushed away from each other; for example,
                // enemyForce 300 gives (-150, 200) and (150, 200).
                w1.GetComponent<BouncyBalls_EnemyMovement>().AddEnemyForce((bouncyBalls_Manager.enemyForce * -1) / 2, bouncyBalls_Manager.enemyForce / 1.5f);
                w2.GetComponent<BouncyBalls_EnemyMovement>().AddEnemyForce(bouncyBalls_Manager.enemyForce / 2, bouncyBalls_Manager.enemyForce / 1.5f);

                GameObject es1 = (GameObject)Instantiate(Resources.Load("BouncyBalls/EnemyShadow_Small"));
                GameObject es2 = (GameObject)Instantiate(Resources.Load("BouncyBalls/EnemyShadow_Small"));
                es1.GetComponent<BouncyBalls_EnemyShadow>().enemy_Transform = w1.GetComponent<Transform>();
                es2.GetComponent<BouncyBalls_EnemyShadow>().enemy_Transform = w2.GetComponent<Transform>();

                w1.GetComponent<BouncyBalls_EnemyMovement>().enemyShadow = es1;
                w2.GetComponent<BouncyBalls_EnemyMovement>().enemyShadow = es2;
            }

            thisAudioSource.PlayOneShot(bubbleSound);

            // enemyShadow must already be assigned, either by the spawner or by the split code
            // above.
            Destroy(enemyShadow.gameObject);
            // Making the body kinematic and disabling its collider freezes the ball out of play
            // while the destroy animation runs; stage 1 makes the next DestroyGO start that
            // animation.
            thisRigidbody2D.isKinematic = true;
            thisCollider2D.enabled = false;
            stage = 1;            
            timerToDestroy = 0;
            // Every popped ball, large or small, adds one to the score.
            bouncyBalls_Manager.enemyDestroyedCount++;
        }
        else if(coll.gameObject.tag == "BouncyBalls_Player")
        {
            // Stage 4 is the game-over state that the manager and other scripts check; disabling
            // the player's collider stops further hits.
            game_Manager.stage = 4;
            player_BoxCollider2D.enabled = false;
        }
    }
}
