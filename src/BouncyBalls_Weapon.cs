using UnityEngine;

/// <summary>
/// A placed cactus. It adds itself to the player's cactusCount and removes itself from the count on
/// either way out.
/// </summary>
public class BouncyBalls_Weapon : MonoBehaviour
{
    private BouncyBalls_PlayerMovement playerMovement;
    private Animator thisAnimator;

    private float timerToDestroy;
    private int stage = 1;

    void Awake()
    {
        playerMovement = GameObject.Find("Player").GetComponent<BouncyBalls_PlayerMovement>();
        thisAnimator = GetComponent<Animator>();
    }
	
    void Start()
    {
        playerMovement.cactusCount++;
    }

    void Update()
    {
        DestroyGO();
    }

    void DestroyGO()
    {
        timerToDestroy += Time.deltaTime;

        // The destroy animation starts at 2 s and the cactus is removed at 3 s.
        if (timerToDestroy >= 2 && stage == 1)
        {
            thisAnimator.SetBool("Destroy", true);

            stage = 2;
        }
        else if (timerToDestroy >= 3 && stage == 2)
        {
            playerMovement.cactusCount--;
            stage = 3;

            Destroy(gameObject);
        }
    }

    void OnCollisionEnter2D(Collision2D coll)
    {
        if (coll.gameObject.tag == "BouncyBalls_Enemy" && stage != 3)
        {
            // Decremented here because the timed removal will not run once the object is
            // destroyed; stage 3 counts a cactus already on its way out only once.
            playerMovement.cactusCount--;            
            stage = 3;

            Destroy(gameObject);
        }
    }
}
