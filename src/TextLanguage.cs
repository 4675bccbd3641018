using UnityEngine;
//Library to acess UI Text Component
using UnityEngine.UI;

public class TextLanguage : MonoBehaviour {
	
	public TextAsset txtAsset_PT_BR;
	public TextAsset txtAsset_EN_US;
	string[] txtString;
	
	public int txtLineNumber = 0;

	Text thisText;

	void Awake () {
		//Reference the Text component
		thisText = GetComponent <Text> ();
	}

	/// <summary>
	/// Start runs after Awake, so thisText is already set. Lines are split on '\n' only and counted
	/// from zero.
	/// </summary>
	void Start () {
		//Select the propper text file.
		if (Game_Manager.languageSelected == "PT_BR"){
			txtString = txtAsset_PT_BR.text.Split ("\n" [0]);
		}
		if (Game_Manager.languageSelected == "EN_US") {
			txtString = txtAsset_EN_US.text.Split ("\n" [0]);
		}
		//Show the propper "Line" inside the text file.
		thisText.text = txtString[txtLineNumber];
	}

	//function called from another script to change the Line that shows up on the text.
	public void ChangeLine(int newLine){
		// newLine must lie within the line count of the file loaded in Start.
		thisText.text = txtString [newLine];
	}

}
