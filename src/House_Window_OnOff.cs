/*
 * A component whose Start and Update are empty, so it adds no behavior.
 */
using UnityEngine;

public class House_Window_OnOff : MonoBehaviour {
	void Start () {
	
	}

	void Update () {
	
	}
}
