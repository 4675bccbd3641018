/*
 * Holds the current, next and last region names and activates the region GameObject whose name
 * matches ActiveRegion. Teleporter sets NextRegion and transitionRegion. Once more than one second
 * has passed, Update copies NextRegion into ActiveRegion, allows one ChangeRegion pass, tells
 * Teleporter_PartyController to move, fades out "TransitionDark" and copies partyFollow into
 * Characters_Manager. ChangeRegion only activates objects and never deactivates any here.
 */
using UnityEngine;

public class Teleporter_Manager : MonoBehaviour {
	public static string ActiveRegion;
	public static string NextRegion;
	public static string LastRegion;
	/// <summary>
	/// Starts as true so the first Update activates the initial ActiveRegion. ChangeRegion clears
	/// it, so each transition activates a region only once.
	/// </summary>
	public static bool mayChangeRegion = true;
	public static bool transitionRegion;
	/// <summary>
	/// Counts only while transitionRegion is set and goes back to 0 when the transition completes.
	/// </summary>
	private float timer;
	public static bool partyFollow;
	private Animator transitionAnim;
	public GameObject TerrainBattle;
	public GameObject Region_LittleCity;
	public GameObject Region_BigCityEntrance;
	public GameObject Region_FlowerCity;
	public GameObject Region_DarkForrest;
	public GameObject Region_DarkForrest2;
	public GameObject Region_PinkForrest;
	public GameObject HouseInterior_1;
	public GameObject HouseInterior_2;
	public GameObject HouseInterior_3;
	public GameObject HouseInterior_4;
	public GameObject HouseInterior_5;
	public GameObject HouseInterior_6;
	public GameObject HouseInterior_7;
	public GameObject HouseInterior_8;
	public GameObject HouseInterior_9;
	public GameObject HouseInterior_10;
	public GameObject HouseInterior_11;
	public GameObject HouseInterior_12;
	public GameObject HouseInterior_13;
	public GameObject HouseInterior_14;
	public GameObject HouseInterior_15;
	public GameObject GroceryStoreInterior_1;
	public GameObject GroceryStoreInterior_2;
	public GameObject GroceryStoreInterior_3;
	public GameObject TavernInterior_1;

	void Awake(){

	}

	// Use this for initialization
	void Start () {
		// Static fields keep their values between scene loads, so Start clears any transition left
		// pending.
		transitionRegion = false;
	}

	// Update is called once per frame
	void Update () {
		// ChangeRegion runs before the timer check. The region set in the frame where the timer
		// passes 1 is activated at the start of the next frame's Update.
		ChangeRegion ();
		if (transitionRegion) {
			timer += Time.deltaTime;
			// A strict "greater than 1" test; at 60 frames per second this takes about 61 frames.
			if (timer > 1) {
				ActiveRegion = NextRegion;
				mayChangeRegion = true;
				Teleporter_PartyController.teleport = true;
				// Requires an active object named "TransitionDark" to exist at that moment.
				GameObject.Find ("TransitionDark").GetComponent<Animator> ().SetBool ("On", false);
				timer = 0;
				// partyFollow is applied only once the transition ends, so the party's follow
				// state does not change while the screen is dark.
				if (partyFollow) {
					Characters_Manager.partyFollowPlayer = true;
				} else {
					Characters_Manager.partyFollowPlayer = false;
				}
				transitionRegion = false;
			}
		}
	}

	public void ChangeRegion(){
		if (mayChangeRegion) {
			// TerrainBattle uses a separate if, so the chain below is still tested. A name that
			// matches nothing activates nothing, but the flag is still cleared.
			if (ActiveRegion == "TerrainBattle") {
				TerrainBattle.SetActive(true);
			}
			if (ActiveRegion == "Region_LittleCity") {
				Region_LittleCity.SetActive (true);
			} else if (ActiveRegion == "Region_BigCityEntrance") {
				Region_BigCityEntrance.SetActive (true);
			} else if (ActiveRegion == "Region_FlowerCity") {
				Region_FlowerCity.SetActive (true);
			} else if (ActiveRegion == "Region_DarkForrest") {
				Region_DarkForrest.SetActive (true);
			} else if (ActiveRegion == "Region_DarkForrest2") {
				Region_DarkForrest2.SetActive (true);
			} else if (ActiveRegion == "Region_PinkForrest") {
				Region_PinkForrest.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_1") {
				HouseInterior_1.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_2") {
				HouseInterior_2.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_3") {
				HouseInterior_3.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_4") {
				HouseInterior_4.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_5") {
				HouseInterior_5.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_6") {
				HouseInterior_6.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_7") {
				HouseInterior_7.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_8") {
				HouseInterior_8.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_9") {
				HouseInterior_9.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_10") {
				HouseInterior_10.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_11") {
				HouseInterior_11.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_12") {
				HouseInterior_12.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_13") {
				HouseInterior_13.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_14") {
				HouseInterior_14.SetActive (true);
			} else if (ActiveRegion == "HouseInterior_15") {
				HouseInterior_15.SetActive (true);
			} else if (ActiveRegion == "GroceryStoreInterior_1") {
				GroceryStoreInterior_1.SetActive (true);
			} else if (ActiveRegion == "GroceryStoreInterior_2") {
				GroceryStoreInterior_2.SetActive (true);
			} else if (ActiveRegion == "GroceryStoreInterior_3") {
				GroceryStoreInterior_3.SetActive (true);
			} else if (ActiveRegion == "TavernInterior_1") {
				TavernInterior_1.SetActive (true);
			}
			// The flag is cleared whether or not any name matched.
			mayChangeRegion = false;
		}
	}
}
