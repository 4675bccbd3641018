/*
 * Keeps a shadow on the ground line directly under its enemy, shrinking as the enemy rises.
 */
using UnityEngine;

public class BouncyBalls_EnemyShadow : MonoBehaviour
{
    private Transform thisTransform;
    private Transform groundLine_Transform;
    public Transform enemy_Transform;

    void Awake()
    {
        thisTransform = GetComponent<Transform>();
        groundLine_Transform = GameObject.Find("GroundLine").GetComponent<Transform>();
    }

	void Update ()
    {
        thisTransform.position = new Vector3(enemy_Transform.position.x, groundLine_Transform.position.y, thisTransform.position.z);
        // Scale is 4 divided by the enemy's y; for example, y 2 gives 2 and y 4 gives 1.
        thisTransform.localScale = new Vector2(2 / (enemy_Transform.position.y / 2), 2 / (enemy_Transform.position.y / 2));
    }
}
