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
			// A trigger left over is reset first, then set for the Animator's next evaluation.
			thisAnim.ResetTrigger ("Trigger");
			thisAnim.SetTrigger ("Trigger");
	}
}
