/*
 * Moves one chest slot's contents into the inventory when GetItem is called with a slot index from
 * 1 to 3. Gold is added to the coin count. Any other item is stacked onto the first inventory slot
 * (1 to 12) with the same name, or else placed in the first slot whose quantity is 0. In every one
 * of these cases the chest UI slot is blanked, the matching entry on the registered
 * Chest_Controller is cleared, a notification is shown and the inventory UI is refreshed.
 * Chest_Controller must register itself before GetItem runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chest_Manager : MonoBehaviour
{
    Game_Manager      game_Manager;
    Inventory_Manager inventory_Manager;

    [HideInInspector]
    public Chest_Controller chest_Controller;

    Image [] chestSlot_Image    = new Image  [4];
    Button [] chestButton_Image = new Button [4];
    Image [] chestImage_Image   = new Image  [4];
    Text [] chestText_Text      = new Text   [4];

    public string[] itemName = new string[4];
    public int [] itemQnt    = new int [4];

    void Awake ()
    {
        game_Manager = GetComponent<Game_Manager> ();
        inventory_Manager = GetComponent<Inventory_Manager> ();
        // Replaces any arrays set in the Inspector with empty ones, so item data arrives only from
        // Chest_Controller.
        itemName = new string[4];
        itemQnt = new int[4];

        for (int i = 1; i <= chestSlot_Image.Length - 1; i++)
        {
            chestSlot_Image[i] = GameObject.Find ("ChestSlot_" + i).GetComponent<Image> ();
            chestButton_Image[i] = GameObject.Find ("ChestSlot_" + i).GetComponent<Button> ();
            chestImage_Image[i] = GameObject.Find ("ChestImage_" + i).GetComponent<Image> ();
            chestText_Text[i] = GameObject.Find ("ChestText_" + i).GetComponent<Text> ();
        }
    }

    public void GetItem (int n)
    {
        if (itemName[n] == "Gold")
        {
            inventory_Manager.coins = inventory_Manager.coins + itemQnt [n];
            chestSlot_Image [n].sprite = Resources.Load <Sprite>("InventoryItemSprites/Null");
            chestButton_Image [n].interactable = false;
            chestImage_Image [n].enabled = false;
            chestText_Text [n].text = string.Empty;
            chest_Controller.itemName[n] = string.Empty;
            chest_Controller.itemQnt [n] = 0;
            game_Manager.ShowNotificationImage ( 1 );
            inventory_Manager.ManageSlots ();
            return;
        }

        // Stacking is tried first so a held item does not take a second slot; for example, 3 added
        // to a matching slot holding 2 gives 5.
        for (int i = 1; i <= 12; i++)
        {
            if (inventory_Manager.itemSlotName [i] == itemName [n])
            {
                inventory_Manager.itemQnt [i] = inventory_Manager.itemQnt [i] + itemQnt [n];
                chestSlot_Image [n].sprite = Resources.Load <Sprite>("InventoryItemSprites/Null");
                chestButton_Image [n].interactable = false;
                chestImage_Image [n].enabled = false;
                chestText_Text [n].text = string.Empty;
                chest_Controller.itemName[n] = string.Empty;
                chest_Controller.itemQnt [n] = 0;
                game_Manager.ShowNotificationImage ( 1 );
                inventory_Manager.ManageSlots ();
                return;
            }
        }

        for (int i = 1; i <= 12; i++)
        {
            // A slot with quantity 0 counts as free even if it still holds a name, because that
            // name is overwritten.
            if (inventory_Manager.itemQnt [i] == 0)
            {
                inventory_Manager.itemQnt [i] = inventory_Manager.itemQnt [i] + itemQnt [n];
                inventory_Manager.itemSlotName [i] = itemName [n];
                chestSlot_Image [n].sprite = Resources.Load <Sprite>("InventoryItemSprites/Null");
                chestButton_Image [n].interactable = false;
                chestImage_Image [n].enabled = false;
                chestText_Text [n].text = string.Empty;
                chest_Controller.itemName[n] = string.Empty;
                chest_Controller.itemQnt [n] = 0;
                game_Manager.ShowNotificationImage ( 1 );
                inventory_Manager.ManageSlots ();
                return;
            }
        }

        // Reached only when no slot matches and none is free; nothing moves and the item stays in
        // the chest.
        print ("inventory full");
    }
}
