/*
 * Start button on the logo canvas. It shows a Portuguese or English sprite according to
 * Game_Manager.languageSelected. When pressed, it sets start on the referenced canvas's
 * CanvasLogoStart, which begins that canvas's 1.5-second destroy countdown, and moves its own
 * Animator to Stage 1.
 */
using UnityEngine;
using UnityEngine.UI;

public class CanvasLogoStartButton : MonoBehaviour
{
               Animator anim;
               Image    thisImage;

    public     Sprite  en_us;
    public     Sprite  pt_br;

    public GameObject  Canvas;
               Game_Manager  game_Manager;

    void Awake ()
    {
        anim = GetComponent<Animator> ();
        thisImage = GetComponent<Image> ();
        game_Manager = GameObject.FindGameObjectWithTag ("Manager").GetComponent<Game_Manager> ();


    }

    void Start ()
    {
        // Any other value, including an unset one, falls back to the English sprite.
        if (Game_Manager.languageSelected == "PT_BR")
        {
            thisImage.sprite = pt_br;
        }
        else
        {
            thisImage.sprite = en_us;
        }
    }

    public void ChangeStateAnimation()
    {
        Canvas.GetComponent<CanvasLogoStart>().start = true;
        anim.SetInteger ("Stage", 1);
    }
}
