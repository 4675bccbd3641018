using UnityEngine;
using UnityEngine.UI;

public class TextReader : MonoBehaviour {

	//Get the text file and put in here on inspector.
	public TextAsset txtAsset;
	//Get the whole active text file.
	string[] txtString;
	//The respective Line that you want to show from the text file.
	public int txtLineNumber = 0;
	//The certain UI Text in which you want to show the text file.
	Text thisText;
	
	void Awake () {
		//Reference the Text component
		thisText = GetComponent <Text> ();
	}

	/// <summary>
	/// Runs every frame, so the shown text follows Talk_Manager.talk as soon as it changes.
	/// </summary>
	void Update () {
		//The txtstrin is determine by a generic txtAsset linesplit.
		txtString = txtAsset.text.Split ("\n" [0]);
		//The UI Text shows the current talk from the Talk_Manager.
		thisText.text = Talk_Manager.talk;
	}
}
