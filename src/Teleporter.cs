/*
 * When a Player enters the trigger, stores this teleporter's destination position and region name
 * in static fields, raises the flags that Teleporter_Manager and Teleporter_PartyController act
 * on, and spawns the transition canvas.
 */
using UnityEngine;

public class Teleporter : MonoBehaviour {

	public Transform regionToTeleport;
	public string newActiveRegion;
	public static bool teleport = true;

	void OnTriggerEnter2D(Collider2D coll) {
		// Entry is ignored when this teleporter's region is already the pending NextRegion.
		if (coll.gameObject.tag == "Player" && Teleporter_Manager.NextRegion != newActiveRegion) {
			Teleporter_PartyController.regionToTeleport = regionToTeleport.transform.position;
			Teleporter_Manager.transitionRegion = true;
			Teleporter_PartyController.teleportParty = true;
			Teleporter_Manager.partyFollow = true;
			Teleporter_Manager.NextRegion = newActiveRegion;
			Instantiate (Resources.Load ("UI/Canvas_Transition"));
		}
	}
}
