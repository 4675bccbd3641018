using UnityEngine.SceneManagement;
using UnityEngine;

public class UI_GetItem : MonoBehaviour{
	private SpriteRenderer thisSpriterenderer;
	private Animator thisAnim;

	// get
	void Awake(){
		thisSpriterenderer = GetComponent<SpriteRenderer> ();
		thisAnim = GetComponent<Animator> ();
	}

	// get item animation
	public void AnimateGetItem (Sprite AGI_Sprite)
	{
			thisSpriterenderer.sprite = AGI_Sprite;	
			thisAnim.SetTrigger ("Trigger");
			// The trigger is reset in the same frame, so the Animator must react before the next
			// evaluation.
			thisAnim.ResetTrigger ("Trigger");
	}
}
