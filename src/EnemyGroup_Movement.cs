using UnityEngine;

/// <summary>
/// Attached to enemy groups but does nothing yet; both callbacks are empty.
/// </summary>
public class EnemyGroup_Movement : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
