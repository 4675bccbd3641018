/*
 * Controls the minigolf ball through a private three-step cycle held in stage. At rest (0) it
 * waits for the ball to slow inside stopBallVelocity; aiming (1) lets input rotate the ball and
 * swings a power meter between 0 and maxForce; shooting (2) applies that force along the ball's up
 * axis and returns to 0. Input is read only while Game_Manager.stage is 1. Entering a hole slowly
 * sets MiniGolf_Manager.won and saves progress, while entering too fast starts a two-second bounce
 * animation instead.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MiniGolf_PlayerMovement : MonoBehaviour
{
    Image meterBar_Image;
    Animator panel_MeterBar_Animator;
    Transform ballStartPosition_Transform;
    Transform this_Transform;
    Animator playerAim_Animator;
    SpriteRenderer playerAim_SpriteRenderer;
    SpriteRenderer playerArrow_SpriteRenderer;
    Animator panel_Input_Animator;
    Vector3 positionNow;
    Rigidbody2D this_Rigidbody2D;
    InputMethod_Manager inputMethod_Manager;
    Game_Manager game_Manager;
    MiniGolf_Manager miniGolf_Manager;

    /// <summary>
    /// Seconds the aim input has been held; it scales the turn rate so turning speeds up, and it
    /// resets when input stops.
    /// </summary>
    float timerRotation;
    float timer;
    public float playerRotation;
    float force;
    /// <summary>
    /// Direction of the power meter sweep; it flips at 0 and at maxForce.
    /// </summary>
    bool upForce = true;
    public float maxForce;
    public int rotationSpeed;
    int stage; //0 = nothing, 1 = set the power and position of the shot, 2 = ready to go
    float touchAimInput;
    public Vector2 setBallVelocity;
    public Vector2 stopBallVelocity;
    Animator this_Animator;
    bool ballJump;
    /// <summary>
    /// Shared by BallJump and WonLevel: it times the bounce animation and, after a win, the delay
    /// before the result stage; WonLevel parks it at 10 to end that sequence.
    /// </summary>
    float jumpTimer;

    void Awake()
    {
        this_Transform = GetComponent<Transform>();
        this_Rigidbody2D = GetComponent<Rigidbody2D>();
        // GameObject.Find skips inactive objects, so these named UI objects must be active when
        // Awake runs.
        meterBar_Image = GameObject.Find("Image_MeterBar").GetComponent<Image>();
        panel_MeterBar_Animator = GameObject.Find("Panel_MeterBar").GetComponent<Animator>();
        playerAim_Animator = GameObject.Find("PlayerAim").GetComponent<Animator>();
        playerAim_SpriteRenderer = GameObject.Find("PlayerAim").GetComponent<SpriteRenderer>();
        playerArrow_SpriteRenderer = GameObject.Find("PlayerArrow").GetComponent<SpriteRenderer>();
        inputMethod_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<InputMethod_Manager>();
        panel_Input_Animator = GameObject.Find("Panel_Input").GetComponent<Animator>();
        this_Animator = GetComponent<Animator>();
        game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();
        miniGolf_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<MiniGolf_Manager>();
    }

    void Start()
    {
        // Finding the marker in Start rather than Awake lets objects created during other Awake
        // calls be found.
        ballStartPosition_Transform = GameObject.Find("BallStartPosition").GetComponent<Transform>();
        this_Transform.position = ballStartPosition_Transform.position;
    }

    void Update()
    {
        if (game_Manager.stage == 1) //1 = free roam
        {
            // Method 1 rotates from the value stored by GetPlayerAim_Touch and 2 or above read the
            // Horizontal axis; shots come from Return for 2 and joystick button 0 for 3, while
            // method 1 shots arrive only through the public PlayerShot.
            if (inputMethod_Manager.inputMethod == 1)
            {
                PlayerAim_Touch();
            }
            else if (inputMethod_Manager.inputMethod >= 2)
            {
                PlayerAim(Input.GetAxis("Horizontal"));
            }
            if (inputMethod_Manager.inputMethod == 2)
            {
                PlayerShot(Input.GetKey(KeyCode.Return));
            }
            else if (inputMethod_Manager.inputMethod == 3)
            {
                PlayerShot(Input.GetKey(KeyCode.JoystickButton0));
            }
        }

        // These run every frame whatever the game stage, so a released shot still resolves and the
        // win sequence keeps timing.
        SetShotForce();

        BallJump();

        WonLevel();
    }

    void SetShotForce()
    {
        if (stage == 0) //nothing
        {
            playerAim_SpriteRenderer.enabled = false;
            playerArrow_SpriteRenderer.enabled = false;
            panel_MeterBar_Animator.SetBool("On", false);
            playerAim_Animator.SetBool("On", false);
            panel_Input_Animator.SetBool("On", false);
            force = 0f;
            // The four checks require -stopBallVelocity <= velocity <= stopBallVelocity on both
            // axes, e.g. with (0.1, 0.1) a velocity of (0.05, -0.08) starts aiming while (0.2, 0)
            // keeps waiting; after a win aiming never resumes.
            if (this_Rigidbody2D.velocity.x <= stopBallVelocity.x)
            {
                if (this_Rigidbody2D.velocity.y <= stopBallVelocity.y)
                {
                    if (this_Rigidbody2D.velocity.x >= stopBallVelocity.x * -1)
                    {
                        if (this_Rigidbody2D.velocity.y >= stopBallVelocity.y * -1)
                        {
                            if (miniGolf_Manager.won == false)
                            {
                                stage = 1;
                            }
                        }
                    }
                }
            }
        }
        else if (stage == 1) //set the power and position of the shot
        {
            playerAim_SpriteRenderer.enabled = true;
            playerArrow_SpriteRenderer.enabled = true;
            panel_MeterBar_Animator.SetBool("On", true);
            playerAim_Animator.SetBool("On", true);
            panel_Input_Animator.SetBool("On", true);

            // The meter ping-pongs at maxForce per second, so one sweep from 0 to maxForce takes
            // about a second; e.g. maxForce 500 and a 0.02 s frame add 10 per frame.
            if (force <= 0f)
            {
                upForce = true;
            }
            else if (force >= maxForce)
            {
                upForce = false;
            }

            if (upForce == true)
            {
                force += (Time.deltaTime * maxForce);
            }
            else
            {
                force -= (Time.deltaTime * maxForce);
            }

            meterBar_Image.fillAmount = (force / maxForce);
        }
        else if (stage == 2) //ready to go
        {
            // The force is applied once, then stage 0 hides the aim, zeroes force and waits for
            // the ball to slow again.
            this_Rigidbody2D.AddForce(this_Transform.up * force);
            stage = 0;
        }
    }

    /// <summary>
    /// Only a press while aiming counts; the shot fires when SetShotForce next runs.
    /// </summary>
    public void PlayerShot(bool input)
    {
        if (stage == 1)
        {
            if (input == true)
            {
                stage = 2;
            }
        }
    }

    void PlayerAim(float input)
    {
        //Rotation
        if (input != 0f && stage == 1)
        {
            timerRotation += Time.deltaTime;

            // Negated so positive input turns clockwise, and the angle grows with hold time: input
            // 1, rotationSpeed 100, held 0.5 s, at a 0.02 s frame turns -1 degree that frame.
            this_Transform.Rotate(0f, 0f, input * -1 * timerRotation * rotationSpeed * Time.deltaTime);
        }
        else
        {
            timerRotation = 0f;
        }
    }

    void PlayerAim_Touch()
    {
        //Rotation
        if (touchAimInput != 0f && stage == 1)
        {
            timerRotation += Time.deltaTime;

            this_Transform.Rotate(0f, 0f, touchAimInput * -1 * timerRotation * rotationSpeed * Time.deltaTime);
        }
        else
        {
            timerRotation = 0f;
        }
    }

    /// <summary>
    /// The stored value keeps rotating the ball each aiming frame until this is called again with
    /// 0.
    /// </summary>
    public void GetPlayerAim_Touch(float input)
    {
        touchAimInput = input;
    }

    /// <summary>
    /// Plays the bounce animation for two seconds from the ballJump flag set by a fast hole hit,
    /// then clears the flag and the timer.
    /// </summary>
    void BallJump()
    {
        if (ballJump)
        {
            jumpTimer += Time.deltaTime;

            this_Animator.SetBool("On", true);
            if (jumpTimer >= 2f)
            {
                this_Animator.SetBool("On", false);
                jumpTimer = 0f;
                ballJump = false;
            }
        }
    }

    /// <summary>
    /// After a win, EnterHole is set for the first half second; then stage 5 is set once and
    /// jumpTimer is parked at 10 so this branch is skipped afterwards.
    /// </summary>
    void WonLevel()
    {
        if (miniGolf_Manager.won == true)
        {
            jumpTimer += Time.deltaTime;
            if (jumpTimer < 10f)
            {
                if (jumpTimer < 0.5f)
                {
                    this_Animator.SetBool("EnterHole", true);
                }               
                else if (jumpTimer >= 0.5f)
                {
                    game_Manager.stage = 5;
                    jumpTimer = 10f;
                }
            }
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "MiniGolfHole")
        {
            // Same window test as the rest check but with setBallVelocity; e.g. with (1, 1) a
            // velocity of (0.5, -0.9) drops in but (1.5, 0) bounces.
            if (this_Rigidbody2D.velocity.x <= setBallVelocity.x)
            {
                if (this_Rigidbody2D.velocity.y <= setBallVelocity.y)
                {
                    if (this_Rigidbody2D.velocity.x >= setBallVelocity.x * -1)
                    {
                        if (this_Rigidbody2D.velocity.y >= setBallVelocity.y * -1)
                        {
                            this_Rigidbody2D.velocity = new Vector2(0f, 0f);
                            // Setting won also keeps SetShotForce from returning to aiming.
                            miniGolf_Manager.won = true;
                            jumpTimer = 0f;

                            //Save MiniGolf Progress
                            if (MiniGolf_Manager.holeNumber > PlayerPrefs.GetInt("MiniGolf_Green_Progress"))
                            {
                                // Progress only rises: winning hole 2 with saved progress 4 leaves
                                // 4.
                                PlayerPrefs.SetInt("MiniGolf_Green_Progress", MiniGolf_Manager.holeNumber);
                            }

                            // Returning here skips the bounce below.
                            return;
                        }
                    }
                }
            }

            //He hit the HOLE with non ideal speed and will be LAUNCHED out of the HOLE
            ballJump = true;

        }
    }

}
