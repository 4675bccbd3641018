/*
 * Once Teleporter_Manager raises teleport, moves this object to the stored regionToTeleport
 * position and, if teleportParty is set, moves char02 there too, then clears teleport.
 */
using UnityEngine;

public class Teleporter_PartyController : MonoBehaviour{
	public static Vector3 regionToTeleport;
	public static bool teleport = false;
	public GameObject char02;
	public GameObject char03;
	public GameObject char04;
	public static bool teleportParty;

	// Use this for initialization
	void Start () {
		teleport = false;
		teleportParty = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (teleport) {
			transform.position = regionToTeleport;
			if (teleportParty) {
				char02.transform.position = transform.position;
			}
			teleport = false;
		}
	}
}
