/*
 * Shows the whole text of one of two inspector-assigned assets in this object's UI Text, chosen
 * once at Start by the selected language code.
 */
using UnityEngine;
//Library to acess UI Text Component
using UnityEngine.UI;

public class TextLanguageFullText : MonoBehaviour {

	public TextAsset txtAsset_PT_BR;
	public TextAsset txtAsset_EN_US;
	string txtString;

	Text thisText;

	void Awake () {
		//Reference the Text component
		thisText = GetComponent <Text> ();
	}

	void Start () {
		if (Game_Manager.languageSelected == "PT_BR"){
			txtString = txtAsset_PT_BR.text;
		}
		else if (Game_Manager.languageSelected == "EN_US") {
			txtString = txtAsset_EN_US.text;
		}
		
		// Any language code other than these two leaves txtString null here.
		thisText.text = txtString;
	}
}
