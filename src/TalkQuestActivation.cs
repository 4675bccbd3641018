/*
 * Runs a dialogue the same way as TalkActivation, but for quest-givers it picks the text file from
 * the quest progress and can take requested items from the inventory. ChooseTextFile runs in Start
 * with start=true, which only picks a file, and again with start=false when the Player presses
 * input in range, which may also complete the quest. Progress 0 uses suffix _0, values of 1 or
 * more use _1, -1 and completed hand-ins use _2, and -2 uses _3. When the talk ends, progress 0
 * starts the quest and -1 becomes -2. AutoDestroy also records the object in
 * Game_Manager.objectsUsed and removes it. State is shared through Quest_Manager.quests_Progress,
 * Inventory_Manager slots 1 to 12 and Game_Manager.objectsUsed.
 */
using UnityEngine.UI;
using UnityEngine;

public class TalkQuestActivation : MonoBehaviour {
	private bool startTalking;
	private Game_Manager game_Manager;
	private Quest_Manager quest_Manager;
	private Inventory_Manager inventory_Manager;
	public bool ActivateWithInput;
	public bool AutoDestroy;
	private bool readyToTalk;
	//vars que devem ser editadas na instância do prefab caso seja uma quest
	public int objectUsedNumber;
	/// <summary>
	/// A value of 0 or below makes ChooseTextFile do nothing, so the talk uses the txtAsset set in
	/// the Inspector.
	/// </summary>
	public int questNumber;
	public string[] requestedItemName;
	/// <summary>
	/// Parallel to requestedItemName, so it needs at least as many entries; requestedItemQnt[a] is
	/// the amount required of requestedItemName[a].
	/// </summary>
	public int[] requestedItemQnt;
	// vars para abrir os arquivos de texto
	public TextAsset txtAsset;
	private string[] txtString;

	// Use this for initialization
	void Awake() {
		GameObject manager = GameObject.FindGameObjectWithTag ("Manager");
		game_Manager = manager.GetComponent<Game_Manager> ();
		quest_Manager = manager.GetComponent<Quest_Manager> ();
		inventory_Manager = manager.GetComponent<Inventory_Manager> ();
	}

	private void Start(){
		// start=true only selects a file and never touches the inventory.
		ChooseTextFile (true);
		// An object already marked as used (value 1) is removed as soon as the scene starts, so
		// one-time talks do not come back.
		if((objectUsedNumber > 0) && (game_Manager.objectsUsed [objectUsedNumber] == 1)){
			Destroy (gameObject);
		}
	}

	void Update(){
		if (readyToTalk && InputMethod_Manager.getInput){
			// The file is chosen again so that progress changes made since Start are reflected and
			// items can be handed in before the text is split below.
			ChooseTextFile (false);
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
			Talk_Manager.numberOfTalks = txtString.Length / 2;
			// AutoDestroy takes priority, and only this branch records the object as used; any other
			// talk ends and the object stays.
			if (Talk_Manager.endOfTalk && AutoDestroy) {
				if (objectUsedNumber > 0) {
					game_Manager.objectsUsed [objectUsedNumber] = 1;
				}
				// Progress 0 means the _0 text was just shown, so the quest starts now. -1 moves
				// to -2, which selects the _3 text next time. Other values stay unchanged.
				if( (questNumber > 0) && (quest_Manager.quests_Progress [questNumber] == 0) ){
					quest_Manager.QuestStarter (questNumber);
				} else if( (questNumber > 0) && (quest_Manager.quests_Progress [questNumber] == -1) ){
					quest_Manager.quests_Progress [questNumber] = -2;
				}
				game_Manager.stage = 1;
				startTalking = false;
				Destroy (gameObject);
			} else if (Talk_Manager.endOfTalk) {
				if( (questNumber > 0) && (quest_Manager.quests_Progress [questNumber] == 0) ){
					quest_Manager.QuestStarter (questNumber);
				} else if( (questNumber > 0) && (quest_Manager.quests_Progress [questNumber] == -1) ){
					quest_Manager.quests_Progress [questNumber] = -2;
				}
				game_Manager.stage = 1;
				startTalking = false;
			} else if (Talk_Manager.talkNumber == 0) {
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

	// Escolhe qual o txt que será utilizado
	void ChooseTextFile(bool start){	
		// caso se trate de uma NPC-quester
		if (questNumber > 0) {
			// primeira conversa, inicia quest
			if (quest_Manager.quests_Progress [questNumber] == 0) {
				// Example: questNumber 4 with language "EN" loads
				// "TextFiles/Talks/Questers/EN/EN_Quester_4_0".
				txtAsset = (TextAsset)Resources.Load ("TextFiles/Talks/Questers/" + Game_Manager.languageSelected + "/" + Game_Manager.languageSelected + "_Quester_" + questNumber.ToString () + "_0");

				// quest em andamento, verifica se os items pedidos estão no inventário e termina a quest
			} else if (quest_Manager.quests_Progress [questNumber] >= 1) {
				// _1 is the default while the quest is in progress; it is replaced by _2 only when
				// a requested item is found below.
				txtAsset = (TextAsset)Resources.Load ("TextFiles/Talks/Questers/" + Game_Manager.languageSelected + "/" + Game_Manager.languageSelected + "_Quester_" + questNumber.ToString () + "_1");
				// Items are checked only on an input-started talk, and an empty request list never
				// completes the quest here.
				if ((requestedItemName.Length > 0) && (start == false)) {
					// Each requested name is compared with slots 1 to 12, so slot 0 is never
					// checked and the inventory arrays need at least 13 entries. The first single
					// request met completes the quest. With requests A×2 and B×1, holding just B×1
					// is enough.
					for (int a = 0; a <= requestedItemName.Length - 1; a++) {
						for (int k = 1; k <= 12; k++) {
							if (((requestedItemName [a] == inventory_Manager.itemSlotName [k])) && (requestedItemQnt [a] <= inventory_Manager.itemQnt [k])) {
								txtAsset = (TextAsset)Resources.Load ("TextFiles/Talks/Questers/" + Game_Manager.languageSelected + "/" + Game_Manager.languageSelected + "_Quester_" + questNumber.ToString () + "_2");
								// Progress is set to -2 before QuestFinished is called.
								quest_Manager.quests_Progress [questNumber] = -2;
								quest_Manager.QuestFinished (questNumber);
								// Only the quantity of the matched item is removed; other
								// requested items are left alone.
								inventory_Manager.itemQnt [k] -= requestedItemQnt [a];
								// caso não possua mais o item, reorganiza os slots
								if (inventory_Manager.itemQnt [k] <= 0) {
									inventory_Manager.itemSlotName [k] = null;
									// Later slots shift down one place until an empty slot or
									// slot 12 is reached, keeping filled slots contiguous.
									for (int z = k; z < 12 && inventory_Manager.itemQnt [z + 1] != 0; z++) {
										// Example: slots 3, 4 and 5 are filled and slot 6 is
										// empty. When slot 3 empties, slot 4 moves to 3 and slot 5
										// moves to 4, and the loop stops at slot 6 because its
										// quantity is 0.
										inventory_Manager.itemSlotName [z] = inventory_Manager.itemSlotName [z + 1];
										inventory_Manager.itemQnt [z] = inventory_Manager.itemQnt [z + 1];
										inventory_Manager.itemSlotName [z + 1] = null;
										inventory_Manager.itemQnt [z + 1] = 0;
									}
								}
								// Returning ends the method after the first item handed in, so the
								// other requests and the QuestFinished call further down are not
								// reached.
								return;
							}
						}
					}
				}
				// quest concluída
			} else if (quest_Manager.quests_Progress [questNumber] == -1) {
				// At -1 the _2 text is loaded, and the same hand-in check runs.
				txtAsset = (TextAsset)Resources.Load ("TextFiles/Talks/Questers/" + Game_Manager.languageSelected + "/" + Game_Manager.languageSelected + "_Quester_" + questNumber.ToString () + "_2");
				if ((requestedItemName.Length > 0) && (start == false)) {
					for (int a = 0; a <= requestedItemName.Length - 1; a++) {
						for (int k = 1; k <= 12; k++) {
							if (((requestedItemName [a] == inventory_Manager.itemSlotName [k])) && (requestedItemQnt [a] <= inventory_Manager.itemQnt [k])) {
								txtAsset = (TextAsset)Resources.Load ("TextFiles/Talks/Questers/" + Game_Manager.languageSelected + "/" + Game_Manager.languageSelected + "_Quester_" + questNumber.ToString () + "_2");
								quest_Manager.quests_Progress [questNumber] = -2;
								quest_Manager.QuestFinished (questNumber);
								inventory_Manager.itemQnt [k] -= requestedItemQnt [a];
								// caso não possua mais o item, reorganiza os slots
								if (inventory_Manager.itemQnt [k] <= 0) {
									inventory_Manager.itemSlotName [k] = null;
									for (int z = k; z < 12 && inventory_Manager.itemQnt [z + 1] != 0; z++) {
										inventory_Manager.itemSlotName [z] = inventory_Manager.itemSlotName [z + 1];
										inventory_Manager.itemQnt [z] = inventory_Manager.itemQnt [z + 1];
										inventory_Manager.itemSlotName [z + 1] = null;
										inventory_Manager.itemQnt [z + 1] = 0;
									}
								}
								return;
							}
						}
					}
				}
				// This is reached at -1 when no item was handed in, which includes the call from
				// Start with start=true.
				quest_Manager.QuestFinished (questNumber);
				// NPC sempre com a mesma fala
			} else if (quest_Manager.quests_Progress [questNumber] >= -2) {
				// Because the earlier branches cover 0 and up and -1, only -2 reaches this branch.
				// Values below -2 load nothing and keep the previous asset.
				txtAsset = (TextAsset)Resources.Load ("TextFiles/Talks/Questers/" + Game_Manager.languageSelected + "/" + Game_Manager.languageSelected + "_Quester_" + questNumber.ToString () + "_3");
			}
		}
	}

	/// <summary>
	/// Starting on contact skips ChooseTextFile(false), so the file picked in Start is used and no
	/// items are checked.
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
