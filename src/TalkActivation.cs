/*
 * Runs a dialogue read from a text resource chosen by folder, the selected language and this
 * object's name. When a Player enters the trigger, the talk either starts at once or, with
 * ActivateWithInput, waits for an input press while the Player is still inside. While talking,
 * Update keeps the game at stage 3, splits the text into lines and copies the speaker and line for
 * the current Talk_Manager.talkNumber into Talk_Manager's static fields. When
 * Talk_Manager.endOfTalk is seen, the stage returns to 1 and the object is destroyed unless it
 * needs input to start.
 */
using UnityEngine.UI;
using UnityEngine;

public class TalkActivation : MonoBehaviour {
	/// <summary>
	/// Set by the trigger or by an input press and cleared once endOfTalk is seen; while it is
	/// true, every frame drives the talk.
	/// </summary>
	private bool startTalking;
	private Game_Manager game_Manager;
	public bool ActivateWithInput;
	public bool AutoDestroy;
	/// <summary>
	/// True only while a Player is inside the trigger and ActivateWithInput is set.
	/// </summary>
	private bool readyToTalk;
	// vars para abrir os arquivos de texto
	public string folder;
	private TextAsset txtAsset;
	private string[] txtString;

	// Use this for initialization
	void Awake() {
		GameObject manager = GameObject.FindGameObjectWithTag ("Manager");
		game_Manager = manager.GetComponent<Game_Manager> ();
	}

	private void Start(){
		// Example: folder "Intro", language "EN" and object name "Npc" load
		// "TextFiles/Talks/Intro/EN/EN_Npc". The path is built once in Start, so a later language
		// change does not affect this instance.
		txtAsset = (TextAsset)Resources.Load ("TextFiles/Talks/" + folder + "/" + Game_Manager.languageSelected + "/" + Game_Manager.languageSelected + "_" + name);
	}

	void Update(){
		// The static getInput is cleared after it is used so the same press is not read again in a
		// later frame.
		if (readyToTalk && InputMethod_Manager.getInput){
			startTalking = true;
			readyToTalk = false;
			// reseta getInput
			InputMethod_Manager.getInput = false;
		}
		if (startTalking) {
			// loop de falas
			game_Manager.stage = 3;
			// insere txt
			txtString = txtAsset.text.Split (new string[] {"\n"}, System.StringSplitOptions.None);
			// Integer division drops a trailing unpaired line, so 7 lines give 3 talks.
			Talk_Manager.numberOfTalks = txtString.Length / 2;
			// endOfTalk is tested before talkNumber. Objects that start on contact are destroyed,
			// so they talk only once. Input-started objects stay so they can be talked to again.
			if (Talk_Manager.endOfTalk && ActivateWithInput == false) {
				game_Manager.stage = 1;
				startTalking = false;
				Destroy (gameObject);
			} else if (Talk_Manager.endOfTalk && ActivateWithInput) {
				game_Manager.stage = 1;
				startTalking = false;
			} else if (Talk_Manager.talkNumber == 0) {
				// On the first frame, talkNumber moves from 0 to 1, and the first pair is shown on
				// the next frame.
				Talk_Manager.talkNumber = 1;
			} else if (Talk_Manager.talkNumber == 1) {
				Talk_Manager.talker = txtString [0];
				Talk_Manager.talk = txtString [1];
			} else if (Talk_Manager.talkNumber == 2) {
				Talk_Manager.talker = txtString [2];
				Talk_Manager.talk = txtString [3];
			} else if (Talk_Manager.talkNumber == 3) {
				Talk_Manager.talker = txtString [4];
				Talk_Manager.talk = txtString [5];		
			} else if (Talk_Manager.talkNumber == 4) {
				Talk_Manager.talker = txtString [6];
				Talk_Manager.talk = txtString [7];
			} else if (Talk_Manager.talkNumber == 5) {
				Talk_Manager.talker = txtString [8];
				Talk_Manager.talk = txtString [9];
			} else if (Talk_Manager.talkNumber == 6) {
				Talk_Manager.talker = txtString [10];
				Talk_Manager.talk = txtString [11];	
			} else if (Talk_Manager.talkNumber == 7) {
				Talk_Manager.talker = txtString [12];
				Talk_Manager.talk = txtString [13];	
			} else if (Talk_Manager.talkNumber == 8) {
				Talk_Manager.talker = txtString [14];
				Talk_Manager.talk = txtString [15];	
			} else if (Talk_Manager.talkNumber == 9) {
				Talk_Manager.talker = txtString [16];
				Talk_Manager.talk = txtString [17];	
			} else if (Talk_Manager.talkNumber == 10) {
				Talk_Manager.talker = txtString [18];
				Talk_Manager.talk = txtString [19];	
			}
		}
	}

	/// <summary>
	/// In input mode, entering clears getInput so that a press made before reaching the object does
	/// not start the talk.
	/// </summary>
	void OnTriggerEnter2D(Collider2D coll) {
		if(ActivateWithInput == false){
			if (coll.gameObject.tag == "Player") {
				startTalking = true;
			}
		} else if(ActivateWithInput && coll.gameObject.tag == "Player"){
			// reseta getInput
			InputMethod_Manager.getInput = false;
			readyToTalk = true;
		}
	}

	/// <summary>
	/// Leaving disarms only the input start; a talk that has already started goes on.
	/// </summary>
	void OnTriggerExit2D(Collider2D coll) {
		if (ActivateWithInput && coll.gameObject.tag == "Player") {
			readyToTalk =false;
		}
	}
}
