/*
 * Shows the dark background overlay whenever the shared Game_Manager stage is anything other than
 * 1 or 42, and hides it at those two stages, checking after each frame's updates.
 */
using UnityEngine;

public class DarkBackground : MonoBehaviour
{
    Animator     thisAnim;
    Game_Manager game_Manager;

    void Awake()
    {
        thisAnim = GetComponent<Animator>();
        game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();
    }

    void LateUpdate()
    {
        if (game_Manager.stage != 1 && game_Manager.stage != 42)
        {
            thisAnim.SetBool("On", true);
        }
        else
        {
            thisAnim.SetBool("On", false);
        }
    }
}
