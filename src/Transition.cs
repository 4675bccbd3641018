/*
 * Plays a fade by setting the Animator's On bool at start and clearing it after 1.5 seconds. After
 * 3 seconds it destroys the parent object.
 */
using UnityEngine;

public class Transition : MonoBehaviour {
	private Animator thisAnim;
	private float timerToDestroy;

	// Use this for initialization
	void Awake () {
		thisAnim = GetComponent<Animator> ();
	}

	void Start () {
		thisAnim.SetBool ("On", true);
	}
	
	void Update () {
		timerToDestroy += Time.deltaTime;
		if(timerToDestroy > 3f){
			Destroy (transform.parent.gameObject);
		}
		if(timerToDestroy > 1.5f){
			thisAnim.SetBool ("On", false);
		}
	}
}
