/*
 * Makes a party character trail targetToFollow at the player's movement speed while
 * Characters_Manager.partyFollowPlayer is on. Each physics step it sets its sprite sorting from
 * its height and faces the target. It then either steps toward the target with the walk animation
 * or stands idle. Movement stops while it overlaps a collider whose GameObject name equals
 * characterColliderToStopAt and resumes when it leaves, so the follower halts short of the target.
 */
using UnityEngine;

public class Char_Follow : MonoBehaviour
{
    Animator anim;

    public  GameObject targetToFollow;

    Collider2D targetCollider2D;
    Transform  targetTransform;

    int playerMovement_velocity;

    bool mayMove = true;

    public string characterColliderToStopAt;

    SpriteRenderer thisSpriteRenderer;

    void Awake ()
    {
        // The speed is read once here, so later changes to the player's velocity are not picked
        // up.
        playerMovement_velocity = GameObject.FindGameObjectWithTag ("Player").GetComponent<Player_Movement> ().velocity;

        targetCollider2D = targetToFollow.GetComponent<BoxCollider2D> ();
        targetTransform = targetToFollow.GetComponent<Transform> ();

        thisSpriteRenderer = GetComponent<SpriteRenderer> ();

        anim = GetComponent<Animator> ();
    }

    void FixedUpdate()
    {
        ChangeOrderInLayer ();

        RotateTowardsTarget ();

        if (Characters_Manager.partyFollowPlayer)
        {
            if (mayMove)
            {
                transform.position = Vector3.MoveTowards (transform.position, targetTransform.position, playerMovement_velocity * Time.deltaTime);
                AnimateWalk ( true );
            }
            else
            {
                AnimateWalk ( false );
            }
        }
    }

    void AnimateWalk (bool walk)
    {
        anim.SetBool ( "Walk", walk );
    }

    void RotateTowardsTarget ()
    {
        Vector3 targetPos = targetTransform.position;

        // A target at exactly the same x counts as being on the left.
        if (targetPos.x <= transform.position.x)
        {
            transform.rotation = new Quaternion (transform.rotation.x, 180, transform.rotation.z, transform.rotation.w);
        }
        else
        {
            transform.rotation = new Quaternion (transform.rotation.x, 0, transform.rotation.z, transform.rotation.w);
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.name == characterColliderToStopAt)
        {
            // Only the collider named in characterColliderToStopAt stops the follower; other
            // triggers are ignored.
            mayMove = false;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.name == characterColliderToStopAt)
        {
            mayMove = true;
        }
    }

    void ChangeOrderInLayer ()
    {
        // Lower objects draw in front. For example, y = 1.234 gives -123.4, which rounds to
        // sorting order -123, and y = -0.5 gives 50.
        float posY = transform.position.y * 100 * -1;

        int intPosY = Mathf.RoundToInt (posY);

        thisSpriteRenderer.sortingOrder = intPosY;
    }
}
