using UnityEngine;
//Library to acess UI Text Component
using UnityEngine.UI;

public class TextLanguageNew : MonoBehaviour {

	//Folder and file name on Assets>Resources
	public string folder;
	public string txtAssetName;
	TextAsset txtAsset;
	string[] txtString;

	public int txtLineNumber = 0;

	Text thisText;

	void Awake () {
		thisText = GetComponent <Text> ();
	}

	void Start () {
		if (Game_Manager.languageSelected == "PT_BR"){
			// Loads Resources/TextFiles/<folder>/PT_BR_<txtAssetName>; Resources.Load takes the
			// path without the file extension.
			txtAsset = (TextAsset)Resources.Load ("TextFiles/" + folder +"/PT_BR_" + txtAssetName);
		}
		if (Game_Manager.languageSelected == "EN_US") {
			txtAsset = (TextAsset)Resources.Load ("TextFiles/" + folder +"/EN_US_" + txtAssetName);
		}
		//Transform the full text into an array and specifically want to read a "Line";
		txtString = txtAsset.text.Split ("\n" [0]);
		// txtLineNumber counts from zero, so 0 shows the first line.
		thisText.text = txtString[txtLineNumber];
	}
}
