/*
 * Shows this Image only while InputMethod_Manager.inputMethod equals 3, checking again each frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class HideButtonByInput : MonoBehaviour {
	private Image thisImage;

	private InputMethod_Manager inputMethod_Manager;

	void Awake () {
		thisImage = this.GetComponent<Image>();
	}

	void Start () {
		// Looked up in Start, after every Awake has run.
		inputMethod_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<InputMethod_Manager>();
	}

	void LateUpdate () {
		HideImage();
	}

	void HideImage () {
		if (inputMethod_Manager.inputMethod == 3)
		{
			thisImage.enabled = true;
		}
		else
		{
			thisImage.enabled = false;
		}
	}
}
