using UnityEngine;

public class UI_Manager : MonoBehaviour {

	private Game_Manager game_Manager;

	//UI are the instrucions in each stage of the playmode.
	public GameObject[] uI_Freemode;

	//process to know and acess the last stage inside the GM.
	private int lastGMStage;
	//timer to deactivate the UI
	float timerToDeactivateUI;

	//to tell if shit is ready;
	public bool ready;
	// to know if this is the first time, run the awake.
	bool firstTime = true;

	void Awake () {
		//get the GM components;
		game_Manager = GetComponent <Game_Manager> ();
	}

	// Update is called once per frame
	void Update () {
		ManageUIActivation ();
	}



	//Activate and deactivate the instructions at certain points and time to make this cool.
	void ManageUIActivation(){
		//turn all UI off except 0 ARM
		if (firstTime && ready) {//so this process only runs once.
			// This setup runs once, and only after ready has been set.
			lastGMStage = game_Manager.stage;//the Last GM Stage its the beggining stage of the GM

			// Indices 0 and 1 keep their editor state; every other instruction starts hidden.
			for (int uIInt = 2; uIInt <= uI_Freemode.Length-1; uIInt++) {//turn all instructions UI off except the FIRE > ARM STAGE.
				uI_Freemode[uIInt].SetActive(false);
			}
			firstTime = false;//turn off this funcition;
		}

		//when the GM change stage;
		if (game_Manager.stage != lastGMStage && game_Manager.stage != 42) {//as long as its not the turned off stage (in game stage);
			uI_Freemode [game_Manager.stage].SetActive (true); //activate the UI based on the new stage;
			// At stages 11, 16 and 21, lastGMStage moves on without hiding the previous
			// instruction.
			if (game_Manager.stage == 11 || game_Manager.stage == 16 || game_Manager.stage ==  21) {//justates when the stage is the start stage
				lastGMStage = game_Manager.stage;//so that it does not interfere in the middle process.
			} else {//if its not the first
				// Time adds up only while the stage differs from lastGMStage, so the old
				// instruction hides about one second after the change.
				timerToDeactivateUI += Time.deltaTime;//run the timer.
				if (timerToDeactivateUI >= 1f) {//onde the timer gets to 1, it goes ok to run the process.
					uI_Freemode [lastGMStage].SetActive (false);//desactivate the last one;
					lastGMStage = game_Manager.stage;//set the last one as the current stage;
					timerToDeactivateUI = 0; //reset the timer for the next stage .
					ready = false;
				}
			}
		
		}


	}
}
