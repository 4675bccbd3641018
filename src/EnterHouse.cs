using UnityEngine;

public class EnterHouse : MonoBehaviour
{
	public static bool			teleport = true;
	private bool				readyToEnter;
	public Transform			regionToTeleport;
	public string				newActiveRegion;
	public bool					partyFollow = false;
	private ActionBalloon_Manager actionBalloonManager;
	private Music_Manager		music_Manager;


	void Awake()
	{
		// Needs objects tagged Player and Manager with these components when Awake runs.
		actionBalloonManager = GameObject.FindGameObjectWithTag ("Player").GetComponent<ActionBalloon_Manager> ();
		music_Manager 		 = GameObject.FindGameObjectWithTag ("Manager").GetComponent<Music_Manager> ();
	}

	void Update () 
	{

		if (readyToEnter)
		{
			if (InputMethod_Manager.getInput)
			{

				// Update last known major region
				Teleporter_Manager.LastRegion           = Teleporter_Manager.ActiveRegion;

				// Set up where the location we will be transferring to
				Teleporter_PartyController.regionToTeleport = regionToTeleport.transform.position;

				// Start Transition to the new Region
				Teleporter_Manager.transitionRegion 	= true;

				// Disable Teleportation of the player to be = false
				Teleporter_PartyController.teleportParty = false;

				// set the entrance variable on the other
				Teleporter_Manager.NextRegion = newActiveRegion;

				music_Manager.PlaySound (music_Manager.doorSound);
				Instantiate (Resources.Load ("UI/Canvas_Transition")); 

				// Do certain parts of party Follow : Especially any dogs
				Teleporter_Manager.partyFollow = partyFollow;


				actionBalloonManager.actionBalloonActive = false;
				// Consumes the press so the same input is not read again next frame.
				InputMethod_Manager.getInput = false;
				// Cleared so only one transition starts per stay in the trigger.
				readyToEnter 			= false;
			}
		}
	}


	void OnTriggerEnter2D(Collider2D coll)
	{

		if(coll.gameObject.tag == "Player")
		{
			// Clears any press made before entering, so only a press inside the area opens the
			// door.
			InputMethod_Manager.getInput = false;
			readyToEnter = true;
		}
	}

	void OnTriggerExit2D(Collider2D coll)
	{

		if(coll.gameObject.tag == "Player")
		{
			// A press pending on exit is dropped rather than carried to another door.
			InputMethod_Manager.getInput = false;
			readyToEnter = false;
		}
	}
}
