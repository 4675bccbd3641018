/*
 * Moves the player sideways and places cactus weapons on the ground line. FixedUpdate reads the
 * horizontal axis only when the input method is 2 or higher and the stage is 1; in any other stage
 * it stops the player. MoveDesktop and MoveX set the x velocity, turn the sprite toward the input
 * and set the animator's Direction to 0 when still or 1 when moving; MoveX also counts vertical
 * speed as movement. PlaceCactus runs every frame and spawns a cactus on Enter, or when passed
 * true, while fewer than three exist.
 */
using UnityEngine;

public class BouncyBalls_PlayerMovement : MonoBehaviour
{
    public int velocity;
    public float velocityD;
    public static int typeOfInput;//0-Down|1-Right|2-Left|3-JoystickRight|4-JoystickLeft

    /// <summary>
    /// Raised in BouncyBalls_Weapon.Start and lowered when that cactus is removed; PlaceCactus
    /// allows at most three.
    /// </summary>
    public int cactusCount;

    private SpriteRenderer thisSpriteRenderer;
    private Rigidbody2D thisRigidbody;
    private Animator thisAnim;

    private InputMethod_Manager inputMethod_Manager;
    private Game_Manager game_Manager;
    private Transform thisTransform;
    private Transform groundLine_Transform;

    void Awake()
    {
        thisSpriteRenderer = GetComponent<SpriteRenderer>();
        thisRigidbody = GetComponent<Rigidbody2D>();
        thisAnim = GetComponent<Animator>();

        inputMethod_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<InputMethod_Manager>();
        game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();

        thisTransform = GetComponent<Transform>();
        groundLine_Transform = GameObject.Find("GroundLine").GetComponent<Transform>();        
    }

    void Update()
    {
        ChangeOrderInLayer();        
        PlaceCactus(false);
    }

    void FixedUpdate()
    {
        // With an input method below 2 in stage 1, neither branch runs, so the velocity stays as
        // the last MoveX call left it.
        if (inputMethod_Manager.inputMethod >= 2 && game_Manager.stage == 1)
        {
           MoveDesktop(Input.GetAxisRaw("Horizontal"));
        }
        else if (game_Manager.stage != 1)
        {
            MoveDesktop(0);
        }
    }
    
    public void MoveDesktop(float inputx)
    {
        Vector2 velPlayer = thisRigidbody.velocity;

        // Only x is replaced and y is kept; GetAxisRaw gives -1, 0 or 1, so with velocity 5 the
        // result is -5, 0 or 5.
        velPlayer.x = inputx * velocity;
        thisRigidbody.velocity = velPlayer;

        int i = 0;

        if (inputx < 0 && i != -1)
        {
            i = -1;
            transform.rotation = new Quaternion(transform.rotation.x, 180, transform.rotation.z, transform.rotation.w);
        }
        else if (inputx > 0 && i != 1)
        {
            i = 1;
            transform.rotation = new Quaternion(transform.rotation.x, 0, transform.rotation.z, transform.rotation.w);
        }

        if (velPlayer.x == 0)
        {
            thisAnim.SetInteger("Direction", 0);
        }
        else if (velPlayer.x != 0)
        {
            thisAnim.SetInteger("Direction", 1);
        }
    }

    public void MoveX(float inputx)
    {
        Vector2 velPlayer = thisRigidbody.velocity;

        velPlayer.x = inputx * velocity;
        thisRigidbody.velocity = velPlayer;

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

        // Unlike MoveDesktop, any vertical speed also keeps the walking animation on.
        if (velPlayer.x == 0 && velPlayer.y == 0)
        {
            thisAnim.SetInteger("Direction", 0);
        }
        else if (velPlayer.x != 0 || velPlayer.y != 0)
        {
            thisAnim.SetInteger("Direction", 1);
        }
    }

    public void PlayerRotation(int i)
    {
        // Writes i into the rotation's y component; the movement methods use 180 for left and 0
        // for right.
        transform.rotation = new Quaternion(transform.rotation.x, i, transform.rotation.z, transform.rotation.w);
    }

    //Cactus
    public void PlaceCactus(bool input)
    {
        if (game_Manager.stage == 1)
        {
            if (cactusCount < 3)
            {
                if (input == true || Input.GetKeyDown(KeyCode.Return) || 
                    Input.GetKeyDown(KeyCode.KeypadEnter))
                {
                    // The cactus spawns at the player's x but on the ground line's y.
                    Instantiate(Resources.Load("BouncyBalls/Cactus"),
                            new Vector2(thisTransform.position.x, groundLine_Transform.position.y), Quaternion.identity);
                }
            }
        }
    }
    //Cactus

    void ChangeOrderInLayer()
    {
        // Same depth rule as the bird: the negated y times 100, rounded, so lower sprites draw in
        // front.
        float posY = transform.position.y * 100 * (-1f);
        int intPosY = Mathf.RoundToInt(posY);
        thisSpriteRenderer.sortingOrder = intPosY;
    }
}
