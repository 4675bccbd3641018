/*
 * A pickup in the scene: while the player is inside its trigger, pressing F, joystick button 0 or
 * setting the shared getInput flag moves itemQntx of itemType into the inventory. Gold is added to
 * coins and the object is destroyed at once. Any other item is stacked onto a slot already holding
 * that name, or else placed in the first empty slot. It then plays a "Destroy" animation and is
 * removed half a second later. A positive objectUsedNumber records the pickup in
 * game_Manager.objectsUsed, so Start removes the object when that entry is already set.
 */
using UnityEngine;

public class GetThisItem : MonoBehaviour {
	private GameObject _Manager;
	private Game_Manager game_Manager;
	private InputMethod_Manager inputMethod_Manager;
	private Inventory_Manager inventory_Manager;
	private Animator actionBalloonAnim;
	private Animator panel_inputAvailableAnim;
	private Animator thisAnimator;

	private int slotToPlaceItem;

	public string itemType;
	public int itemQntx;

	private bool readyToGetItem;

	/// <summary>
	/// Index into game_Manager.objectsUsed; 0 leaves the pickup untracked, so Start never removes
	/// it and it is never marked as used.
	/// </summary>
	public int objectUsedNumber;

	/// <summary>
	/// Seconds since destroyItem was set; Update destroys the object once this reaches 0.5, giving
	/// the animation time to play.
	/// </summary>
	private float timerToDestroy;
	private bool destroyItem;

	void Awake() {
		_Manager = GameObject.FindGameObjectWithTag("Manager");
		game_Manager = _Manager.GetComponent<Game_Manager>();
		inputMethod_Manager = _Manager.GetComponent<InputMethod_Manager>();
		inventory_Manager = _Manager.GetComponent<Inventory_Manager>();
		actionBalloonAnim = GameObject.FindGameObjectWithTag("ActionBalloon").GetComponent<Animator>();
		panel_inputAvailableAnim = GameObject.Find("Panel_InputAvailable").GetComponent<Animator>();
		thisAnimator = this.GetComponent<Animator>();
	}

	void Start()
	{
		if (objectUsedNumber > 0 && game_Manager.objectsUsed[objectUsedNumber] == 1)
		{
			Destroy(this.gameObject);
		}
	}

	void Update() {
		if (destroyItem)
		{
			// At 60 fps roughly 30 frames pass before removal.
			timerToDestroy += Time.deltaTime;
			if (timerToDestroy >= 0.5f)
			{
				Destroy(this.gameObject);
			}
		}
		else if (readyToGetItem) {
			if (Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Joystick1Button0) || InputMethod_Manager.getInput)
			{
				// Both flags are cleared before the pickup runs, so the same press cannot be
				// handled again on the next frame.
				InputMethod_Manager.getInput = false;
				readyToGetItem = false;
				if (itemType == "Gold")
				{
					inventory_Manager.coins += itemQntx;
					if (objectUsedNumber > 0)
					{
						game_Manager.objectsUsed[objectUsedNumber] = 1;
					}
					game_Manager.ShowNotificationImage(1);
					inventory_Manager.ManageSlots();
					actionBalloonAnim.SetBool("On", false);
					panel_inputAvailableAnim.SetBool("On", false);
					Destroy(this.gameObject);
				}
				else
				{
					// Slots run from 1 to 12 and index 0 is never read. This first pass stacks
					// onto a matching slot, e.g. 3 held plus itemQntx 2 gives 5.
					for (int i = 1; i<=12; i++)
					{
						if (inventory_Manager.itemSlotName[i] == itemType)
						{
							inventory_Manager.itemQnt[i] = inventory_Manager.itemQnt[i] + itemQntx;
							if (objectUsedNumber > 0)
							{
								game_Manager.objectsUsed[objectUsedNumber] = 1;
							}
							game_Manager.ShowNotificationImage(1);
							inventory_Manager.ManageSlots();
							actionBalloonAnim.SetBool("On", false);
							panel_inputAvailableAnim.SetBool("On", false);
							thisAnimator.SetBool("Destroy", true);
							destroyItem = true;
							return;
						}
					}

					// Reached only when no slot holds this itemType; the first slot with quantity
					// 0 takes both the amount and the name.
					for (int i = 1; i<=12; i++)
					{
						if (inventory_Manager.itemQnt[i] == 0)
						{
							inventory_Manager.itemQnt[i] = inventory_Manager.itemQnt[i] + itemQntx;
							inventory_Manager.itemSlotName[i] = itemType;
							if (objectUsedNumber > 0)
							{
								game_Manager.objectsUsed[objectUsedNumber] = 1;
							}
							game_Manager.ShowNotificationImage(1);
							inventory_Manager.ManageSlots();
							actionBalloonAnim.SetBool("On", false);
							panel_inputAvailableAnim.SetBool("On", false);
							thisAnimator.SetBool("Destroy", true);
							destroyItem = true;
							return;
						}
					}

					// No matching slot and no empty one, so the inventory and the object are left
					// unchanged.
					Debug.Log("inventory full");			
				}
			}
		}
	}

	void OnTriggerEnter2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Player") {
			// Entering clears the shared flag, so input set before the player arrived does not
			// trigger an immediate pickup.
			InputMethod_Manager.getInput = false;
			readyToGetItem = true;
		}
	}

	void OnTriggerExit2D(Collider2D coll)
	{
		if (coll.gameObject.tag == "Player") {
			readyToGetItem = false;
		}
	}
}
