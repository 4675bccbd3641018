/*
 * Keeps a transition canvas alive across scene loads. LoadScene raises a static flag that keeps
 * the Animator's On set for 1.5 seconds. When the active scene differs from the one recorded in
 * Start, both animators are turned off, and once the shared timer reaches 0.5 seconds the canvas
 * is destroyed.
 */
using UnityEngine.SceneManagement;
using UnityEngine;

public class TransitionScene : MonoBehaviour{
	private Animator thisAnim;
	public static bool startTransitionScene;
	private float timeToStartTransition;
	private Scene sceneActive;
	private Animator panel_TransitionScene_Animator;

	void Awake(){
		thisAnim = GetComponent<Animator> ();
		panel_TransitionScene_Animator = GameObject.Find ("Panel_TransitionScene").GetComponent<Animator> ();
		// impede o objeto de ser destruido ao carregar outra cena
		GameObject thisGameobject = GameObject.Find ("Canvas_TransitionScene(Clone)");
		DontDestroyOnLoad (thisGameobject.gameObject);
	}

	void Start ()
	{
		startTransitionScene = false;
		sceneActive = UnityEngine.SceneManagement.SceneManager.GetActiveScene ();
		panel_TransitionScene_Animator.SetBool ("On", true);
	}

	void Update ()
	{
		if (startTransitionScene) {
			thisAnim.SetBool ("On", true);
			timeToStartTransition += Time.deltaTime;
			// Reaching 1.5 seconds resets the timer to 0, which is where the 0.5-second countdown
			// below begins.
			if (timeToStartTransition >= 1.5) {
				startTransitionScene = false;
				timeToStartTransition = 0;
			}
		}
		// Scene is a struct, so this compares against the scene stored in Start; any loaded scene
		// that differs from it starts the fade-out.
		if (sceneActive != SceneManager.GetActiveScene ()) {
			thisAnim.SetBool ("On", false);
			panel_TransitionScene_Animator.SetBool ("On", false);
			timeToStartTransition += Time.deltaTime;
			// Uses the same timeToStartTransition counter as the start phase, so the value it
			// already holds counts toward the 0.5 seconds.
			if (timeToStartTransition >= 0.5) {
				GameObject thisGameobject = GameObject.Find ("Canvas_TransitionScene(Clone)");
				Destroy (thisGameobject.gameObject);
			}
		}
	}

	public void LoadScene(string scene){// Método que inicia a transição de cena
		timeToStartTransition = 0;
		startTransitionScene = true;
	}

}
