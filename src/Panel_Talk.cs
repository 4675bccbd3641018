/*
 * Caches its Animator and the tagged manager's Game_Manager on Awake, and each frame checks
 * whether the game stage is 3.
 */
using UnityEngine;

public class Panel_Talk : MonoBehaviour
{
    Animator thisAnim;
    Game_Manager game_Manager;
    void Awake()
    {
        thisAnim = GetComponent<Animator>();
        game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (game_Manager.stage == 3)
        {
        }
    }

}
