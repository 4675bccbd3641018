/*
 * Holds a static flag, on by default, that Char_Follow checks before moving any party member.
 */
using UnityEngine;

public class Characters_Manager : MonoBehaviour
{
    public static bool partyFollowPlayer = true;
}
