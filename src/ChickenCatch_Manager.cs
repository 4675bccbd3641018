/*
 * Runs the timing minigame for catching a chicken, but only while the shared Game_Manager stage is
 * 1. Chicken_Controller sets chickenCatching, chickenToCaught and itemType when the player touches
 * a chicken. This class then steps through three stages: a 0.5 s delay that resets the panel, a
 * spinning circle, and a one-second result display. In the spinning stage, F or the on-screen
 * ButtonCatch must land inside a window around 0 degrees three times. Three hits add one itemType
 * to the inventory and destroy the chicken, while one miss ends the attempt. Clearing
 * chickenCatching hides the panel and returns to the first stage.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChickenCatch_Manager : MonoBehaviour
{
              Animator     panel_ChickenCatch_Animator;
              Transform    circle_Transform;
              Image        verification_Image;
              /// <summary>
              /// Index 0 is unused; stars 1 to 3 light up on successful presses.
              /// </summary>
              Image [ ]    stars_Image = new Image[4];
              Image        conclusion_Image;
              Game_Manager game_Manager;
    InputMethod_Manager      inputMethod_Manager;
              Inventory_Manager inventory_Manager;

    public    Sprite       verification_On_Sprite;
    public    Sprite       verification_Off_Sprite;

    public    Sprite       conclusion_On_Sprite;
    public    Sprite       conclusion_Off_Sprite;

    public    string       itemType;

    public    bool         chickenCatching;
              float        timerToStage1;
              /// <summary>
              /// Scales the spin speed; it is multiplied by 1.5 on each hit and reset to 1 for
              /// every new attempt.
              /// </summary>
              float        zRotMultiplier = 1f;
              float        zRot;

    /// <summary>
    /// 1 is the delay and reset, 2 is spinning, 3 shows the result.
    /// </summary>
    int                    stage = 1;
    int                    catchingStage;

    public    bool         chickenCaught;
    public    GameObject   chickenToCaught;

    /// <summary>
    /// Set by ButtonCatch and cleared when stage 2 handles it, so a button press counts like one F
    /// press.
    /// </summary>
    bool                   buttonCatch;

    void Awake ()
    {
        game_Manager = GetComponent<Game_Manager>();
        inventory_Manager = GetComponent<Inventory_Manager>();
        panel_ChickenCatch_Animator = GameObject.Find("Panel_ChickenCatch_Anim").GetComponent<Animator>();
        circle_Transform = GameObject.Find("Circle_ChickenCatch").GetComponent<Transform>();
        verification_Image = GameObject.Find("Verification_ChickenCatch").GetComponent<Image>();

        for (int i = 1; i <= stars_Image.Length - 1; i++)
        {
            stars_Image[i] = GameObject.Find("Star_ChickenCatch_" + i).GetComponent<Image>();
        }

        conclusion_Image = GameObject.Find("Conclusion_ChickenCatch").GetComponent<Image>();
    }

    void Update()
    {
        // At any other stage the minigame is frozen, including its timers.
        if (game_Manager.stage == 1)
        {
            ChickenCatch();
        }
    }

    void ChickenCatch()
    {
        if (chickenCatching)
        {
            if (stage == 1)
            {
                timerToStage1 = timerToStage1 + Time.deltaTime;
                if (timerToStage1 >= 0.5f)
                {
                    circle_Transform.rotation = Quaternion.Euler(0f, 0f, 0f);
                    verification_Image.sprite = verification_Off_Sprite;

                    for (int i = 1; i <= stars_Image.Length - 1; i++)
                    {
                        stars_Image[i].enabled = false;
                    }

                    // Hides the result image by setting its alpha to 0 while keeping its colour.
                    conclusion_Image.color = new Vector4 (conclusion_Image.color.r, conclusion_Image.color.g, conclusion_Image.color.b, 0);

                    catchingStage = 0;
                    zRotMultiplier = 1f;
                    timerToStage1 = 0;
                    stage = 2;

                    panel_ChickenCatch_Animator.SetBool("On", true);
                }
            }

            else if (stage == 2)
            {
                // The angle grows by 200 degrees per second times the multiplier: 200, then 300,
                // 450 and 675 after each hit.
                zRot = zRot + (Time.deltaTime * zRotMultiplier * 200f);
                circle_Transform.rotation = Quaternion.Euler(0f, 0f, zRot);

                // eulerAngles.z lies between 0 and 360, so the window covers 310 to 360 and 0 to
                // 40 degrees, 90 degrees in total.
                if (circle_Transform.eulerAngles.z <= 40 || circle_Transform.eulerAngles.z >= 310)
                {
                    verification_Image.sprite = verification_On_Sprite;

                    if (Input.GetKeyDown( KeyCode.F ) || buttonCatch)
                    {
                        buttonCatch = false;

                        // Caps the count at three. Each hit lights its star and makes the spin 1.5
                        // times faster.
                        if (catchingStage <= 2)
                        {
                            catchingStage = catchingStage + 1;
                            stars_Image[catchingStage].enabled = true;
                            zRotMultiplier = zRotMultiplier * 1.5f;
                        }

                        // Third hit: show the success image and award the item.
                        if (catchingStage == 3)
                        {
                            conclusion_Image.sprite = conclusion_On_Sprite;
                            conclusion_Image.color = new Vector4 (conclusion_Image.color.r, conclusion_Image.color.g, conclusion_Image.color.b, 1);

                            timerToStage1 = 0;
                            stage = 3;
                            chickenCaught = true;

                            // Records whether the item was placed, so the empty-slot search and
                            // the full-inventory message are skipped.
                            bool verificador = false;

                            for (int i = 1; i <= 12; i++)
                            {
                                if (inventory_Manager.itemSlotName [i] == itemType)
                                {
                                    inventory_Manager.itemQnt [i] = inventory_Manager.itemQnt [i] + 1;
                                    game_Manager.ShowNotificationImage ( 1 );
                                    inventory_Manager.ManageSlots ();
                                    Destroy (chickenToCaught);
                                    // Pushing i past 12 ends the loop after the first match.
                                    i = 13;
                                    verificador = true;
                                }
                            }

                            for (int i = 1; i <= 12; i++)
                            {
                                // Runs only if no stack was found, and takes the first slot whose
                                // quantity is 0.
                                if (inventory_Manager.itemQnt [i] == 0 && verificador == false)
                                {
                                    inventory_Manager.itemQnt[i] = inventory_Manager.itemQnt [i] + 1;
                                    inventory_Manager.itemSlotName [i] = itemType;
                                    game_Manager.ShowNotificationImage ( 1 );
                                    inventory_Manager.ManageSlots ();
                                    Destroy (chickenToCaught);
                                    i = 13;
                                    verificador = true;
                                }
                            }
                            // With a full inventory the chicken is not destroyed, although the
                            // attempt still shows success.
                            if (!verificador)
                            {
                                print ("inventory full");
                            }
                        }
                    }
                }

                else
                {
                    // Outside the window a press ends the attempt at once with the failure image,
                    // whatever stars were earned.
                    verification_Image.sprite = verification_Off_Sprite;

                    if (Input.GetKeyDown( KeyCode.F ) || buttonCatch)
                    {
                        buttonCatch = false;

                        conclusion_Image.sprite = conclusion_Off_Sprite;
                        conclusion_Image.color = new Vector4 (conclusion_Image.color.r, conclusion_Image.color.g, conclusion_Image.color.b, 1);

                        timerToStage1 = 0;
                        stage = 3;
                    }
                }
            }
            else if (stage == 3)
            {
                circle_Transform.rotation = Quaternion.Euler(0f, 0f, 0f);

                timerToStage1 = timerToStage1 + Time.deltaTime;
                // After one second the attempt ends. Clearing chickenCaught lets
                // Chicken_Controller's trigger-stay handler re-arm the game while the player is
                // still touching the chicken.
                if (timerToStage1 >= 1)
                {
                    chickenCatching = false;
                    chickenCaught = false;
                }
            }
        }
        else if (!chickenCatching)
        {
            // Runs every frame while idle, keeping the panel hidden and the delay timer at zero
            // for the next attempt.
            panel_ChickenCatch_Animator.SetBool("On", false);
            stage = 1;
            timerToStage1 = 0;
        }
    }

    public void ButtonCatch()
    {
        buttonCatch = true;
    }
}
