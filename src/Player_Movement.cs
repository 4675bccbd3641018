/*
 * Drives a top-down 2D character through its Rigidbody2D. FixedUpdate reads raw keyboard axes only
 * while the Manager's input method is 2 or above and the game stage is 1, and it stops the body in
 * any other stage. The public Move methods set velocity to input times the integer speed. They
 * also set the rotation's y component from the sign of horizontal input, and they set the
 * Animator's Direction integer to 0 when standing and 1 when moving. Update separately re-sorts
 * the sprite by its height every frame.
 */
using UnityEngine;

public class Player_Movement : MonoBehaviour
{
    //Velocity Configurations
    public int velocity;
    public float velocityD;

    //Control Hold Variables
    private int AnimDirection;

    //Components
    private SpriteRenderer thisSpriteRenderer;
    public static int typeOfInput;
    private Rigidbody2D thisRigidbody;
    private Animator thisAnim;
    private InputMethod_Manager inputMethod_Manager;
    private Game_Manager game_Manager;

    private void Awake()
    {
        //Atributing the GGameObject´s components
        thisSpriteRenderer = GetComponent<SpriteRenderer>();
        thisRigidbody = GetComponent<Rigidbody2D>();
        thisAnim = GetComponent<Animator>();
        // Both managers must sit on the one GameObject tagged Manager, which is looked up twice
        // here.
        inputMethod_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<InputMethod_Manager>();
        game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();
    }

    private void Update()
    {
        ChangeOrderInLayer();
    }

    private void FixedUpdate()
    {
        // In stage 1 with an input method below 2, nothing is written here, so the velocity last
        // set by any Move method stays in effect.
        if (inputMethod_Manager.inputMethod >= 2 && game_Manager.stage == 1)
        {
            // GetAxisRaw skips smoothing, so keyboard input arrives as -1, 0 or 1 and the body
            // starts and stops at once.
            MoveDesktop(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
        }
        else if (game_Manager.stage != 1)
        {
            // Outside stage 1, the body is stopped and the Animator is set to idle on every
            // physics step.
            MoveDesktop(0, 0);
        }
        
    }

    public void MoveDesktop(float inputx, float inputy)
    {
        Vector2 movement_Vector = thisRigidbody.velocity;

        movement_Vector.x = inputx * velocity;
        // There is no normalization: inputs (1, 1) with velocity 5 give (5, 5), a diagonal speed
        // of about 7.07.
        movement_Vector.y = inputy * velocity;

        thisRigidbody.velocity = movement_Vector;

        int i = 0;

        if (inputx < 0)
        {
            i = -1;
            // Only the y component of the quaternion is replaced, with 180 for leftward input here
            // and 0 for rightward input below. Zero input leaves the rotation as it was.
            transform.rotation = new Quaternion(transform.rotation.x, 180, transform.rotation.z, transform.rotation.w);
        }
        else if (inputx > 0)
        {
            i = 1;
            transform.rotation = new Quaternion(transform.rotation.x, 0, transform.rotation.z, transform.rotation.w);
        }

        // Direction 0 marks standing still. Because of the early return, the next check runs only
        // while moving, where it always holds.
        if (movement_Vector.x == 0 && movement_Vector.y == 0)
        {
            thisAnim.SetInteger("Direction", 0);
            return;
        }
        
        if (movement_Vector.x != 0 || movement_Vector.y != 0)
        {
            thisAnim.SetInteger("Direction", 1);
        }
        
    }

    /// <summary>
    /// Vertical-only movement: x is forced to 0, which clears any sideways velocity, and the
    /// rotation is never touched.
    /// </summary>
    public void MoveY(float inputy)
    {
        Vector2 movement_Vector = thisRigidbody.velocity;

        movement_Vector.y = inputy * velocity;
        movement_Vector.x = 0;

        thisRigidbody.velocity = movement_Vector;

        if (movement_Vector.x == 0 && movement_Vector.y == 0)
        {
            thisAnim.SetInteger("Direction", 0);
            return;
        }

        if (movement_Vector.x != 0 || movement_Vector.y != 0)
        {
            thisAnim.SetInteger("Direction", 1);
        }
        
    }
 
    /// <summary>
    /// Horizontal-only counterpart of MoveY: y is forced to 0, and facing follows the sign of
    /// inputx as in MoveDesktop.
    /// </summary>
    public void MoveX(float inputx)
    {
        Vector2 movement_Vector = thisRigidbody.velocity;

        movement_Vector.x = inputx * velocity;
        movement_Vector.y = 0;
        thisRigidbody.velocity = movement_Vector;

        int i = 0;

        if (inputx < 0 && i != -1)
        {
            i = -1;
            transform.rotation = new Quaternion(transform.rotation.x, 180, transform.rotation.z, transform.rotation.w);
        }
        else if (inputx > 0)
        {
            i = 1;
            transform.rotation = new Quaternion(transform.rotation.x, 0, transform.rotation.z, transform.rotation.w);
        }

        if (movement_Vector.x == 0 && movement_Vector.y == 0)
        {
            thisAnim.SetInteger("Direction", 0);
            return;
        }

        if (movement_Vector.x != 0 || movement_Vector.y != 0)
        {
            thisAnim.SetInteger("Direction", 1);
        }
    }

    /// <summary>
    /// Changes only the y component and keeps the current x, so a preceding MoveXDiag call combines
    /// with it into diagonal movement. A zero input stops both axes, not just y.
    /// </summary>
    public void MoveYDiag(float inputy)
    {
        Vector2 movement_Vector = thisRigidbody.velocity;

        if (inputy == 0)
        {
            movement_Vector.y = 0;
            movement_Vector.x = 0;
        }
        else
        {
            movement_Vector.y = inputy * velocity;
        }
        
        thisRigidbody.velocity = movement_Vector;

        if (movement_Vector.x == 0 && movement_Vector.y == 0)
        {
            thisAnim.SetInteger("Direction", 0);
            return;
        }

        if (movement_Vector.x != 0 || movement_Vector.y != 0)
        {
            thisAnim.SetInteger("Direction", 1);
        }
    }

    /// <summary>
    /// Mirror of MoveYDiag for x: keeps the current y, clears both axes on zero input, and sets
    /// facing from the sign of inputx.
    /// </summary>
    public void MoveXDiag(float inputx)
    {
        Vector2 movement_Vector = thisRigidbody.velocity;

        if (inputx == 0)
        {
            movement_Vector.x = 0;
            movement_Vector.y = 0;
        }
        else
        {
            movement_Vector.x = inputx * velocity;
        }
        thisRigidbody.velocity = movement_Vector;

        int i = 0;

        if (inputx < 0 && i != -1)
        {
            i = -1;
            transform.rotation = new Quaternion(transform.rotation.x, 180, transform.rotation.z, transform.rotation.w);
        }
        else if (inputx > 0)
        {
            i = 1;
            transform.rotation = new Quaternion(transform.rotation.x, 0, transform.rotation.z, transform.rotation.w);
        }

        if (movement_Vector.x == 0 && movement_Vector.y == 0)
        {
            thisAnim.SetInteger("Direction", 0);
            return;
        }

        if (movement_Vector.x != 0 || movement_Vector.y != 0)
        {
            thisAnim.SetInteger("Direction", 1);
        }
    }

    public void PlayerRotation(int i)
    {
        // Writes i straight into the quaternion's y component, the same slot the Move methods set
        // to 0 or 180.
        transform.rotation = new Quaternion(transform.rotation.x, i, transform.rotation.z, transform.rotation.w);
    }

    private void ChangeOrderInLayer()
    {
        // Lower objects get higher sorting orders and draw on top: y 1.234 gives -123, and y -2.5
        // gives 250.
        int intPosY = Mathf.RoundToInt(transform.position.y * 100 * -1);
        thisSpriteRenderer.sortingOrder = intPosY;
    } 
    
}
