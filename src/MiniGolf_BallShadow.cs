using UnityEngine;

/// <summary>
/// Keeps the shadow at its starting rotation while its parent rotates.
/// </summary>
public class MiniGolf_BallShadow : MonoBehaviour
{
    Quaternion this_Rotation;

    void Awake()
    {
        this_Rotation = this.transform.rotation;
    }

    // Update is called once per frame
    void Update()
    {
        this.transform.rotation = this_Rotation;
    }
}
