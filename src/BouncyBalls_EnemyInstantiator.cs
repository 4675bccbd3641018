/*
 * Spawns enemy balls from a tube at random x positions, but only while Game_Manager.stage is 1.
 * Update steps a four-part timed cycle: open the tube animation, spawn a ball and its shadow a
 * second later and link them, close the tube, then move to a new random x and reset the timer.
 * Because the timer advances only in stage 1, any other game stage freezes the cycle mid-step.
 */
using UnityEngine;

public class BouncyBalls_EnemyInstantiator : MonoBehaviour
{
    private BouncyBalls_Manager bouncyBalls_Manager;

    private Animator enemyInstantiatorTube_Animator;
    private Transform[] enemyInstantiatorTube_Transform;
    private Transform groundLine;

    private Game_Manager game_Manager;

    private float minXPosition;
    private float timerToInstantiate;    
    public float instantiateTime;

    /// <summary>
    /// Local cycle step from 1 to 4, unrelated to Game_Manager.stage.
    /// </summary>
    private int stage = 1;

    void Awake()
    {
        bouncyBalls_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<BouncyBalls_Manager>();
        enemyInstantiatorTube_Animator = GetComponentInChildren<Animator>();
        enemyInstantiatorTube_Transform = GetComponentsInChildren<Transform>();
        groundLine = GameObject.Find("GroundLine").GetComponent<Transform>();
        game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();
    }

    void Start()
    {
        // The start x and its negation bound the spawn range; for example, a start x of -4 gives
        // positions from -4 to 4.
        minXPosition = transform.position.x;
        transform.position = new Vector2(Random.Range(minXPosition, minXPosition * -1), transform.position.y);
    }

	void Update ()
    {
        InstantiateEnemy();
    }

    void InstantiateEnemy()
    {
        if(game_Manager.stage == 1)
        {
            timerToInstantiate += Time.deltaTime;

            // The steps fire at fixed offsets from instantiateTime; for example, with 3 the tube
            // opens at 3 s, spawns at 4 s, closes at 5 s and moves at 7 s.
            if (timerToInstantiate >= instantiateTime && stage == 1)
            {
                enemyInstantiatorTube_Animator.SetBool("On", true);

                stage = 2;
            }
            else if (timerToInstantiate >= instantiateTime + 1 && stage == 2)
            {
                // Index 0 of GetComponentsInChildren is this object's own transform, so index 1 is
                // the first child, used as the spawn point.
                GameObject enemyBall = (GameObject)Instantiate(Resources.Load("BouncyBalls/EnemyBall"),
                                                      enemyInstantiatorTube_Transform[1].position, Quaternion.identity);

                GameObject enemyShadow = (GameObject)Instantiate(Resources.Load("BouncyBalls/EnemyShadow"));
                // Links the pair both ways: the shadow follows the ball, and the ball later
                // destroys its shadow when popped.
                enemyShadow.GetComponent<BouncyBalls_EnemyShadow>().enemy_Transform = enemyBall.GetComponent<Transform>();

                enemyBall.GetComponent<BouncyBalls_EnemyMovement>().enemyShadow = enemyShadow;

                stage = 3;
            }
            else if (timerToInstantiate >= instantiateTime + 2 && stage == 3)
            {
                enemyInstantiatorTube_Animator.SetBool("On", false);

                stage = 4;
            }
            else if (timerToInstantiate >= instantiateTime + 4 && stage == 4)
            {
                transform.position = new Vector2(Random.Range(minXPosition, minXPosition * -1), transform.position.y);
                timerToInstantiate = 0;

                stage = 1;
            }
        }
    }
}
