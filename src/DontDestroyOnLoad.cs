/*
 * Keeps the GameObject it is attached to alive across scene loads by calling Unity's
 * DontDestroyOnLoad in Awake.
 */
using UnityEngine;

public class DontDestroyOnLoad : MonoBehaviour
{
    void Awake ()
    {
        DontDestroyOnLoad (this.gameObject);
    }
}
