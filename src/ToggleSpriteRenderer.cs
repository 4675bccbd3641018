/*
 * Shows this object's sprite only while a collider tagged MainCamera overlaps its trigger, turning
 * the SpriteRenderer on when it enters and off when it leaves.
 */
using UnityEngine;

public class ToggleSpriteRenderer : MonoBehaviour {
	private SpriteRenderer thisSprite;

	// Use this for initialization
	void Awake () {
		thisSprite = GetComponent<SpriteRenderer> ();
	}
	
	void OnTriggerEnter2D(Collider2D coll) {
		if (coll.gameObject.tag == "MainCamera") {
			thisSprite.enabled = true;
		}
	}

	void OnTriggerExit2D(Collider2D coll) {
		if (coll.gameObject.tag == "MainCamera") {
			thisSprite.enabled = false;
		}
	}
}
