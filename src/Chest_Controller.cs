/*
 * Opens a chest the player is standing next to. On F, joystick button 0 or the shared input flag,
 * it sets the shared Game_Manager stage to 18, registers itself with Chest_Manager and fills the
 * chest UI slots from its own itemName and itemQnt. Chest_Manager then moves items into the
 * inventory and clears them here, so a reopened chest shows only what is left. UI elements are
 * found by name at Awake, so ChestSlot_n, ChestImage_n and ChestText_n must exist for n = 1 to 3.
 */
using UnityEngine;
using UnityEngine.UI;

public class Chest_Controller : MonoBehaviour
{
	Game_Manager game_Manager;
    Chest_Manager chest_Manager;

	Image [] chestSlot_Image  = new Image[4];
    Button [] chestButton_Image = new Button[4];
    Image [] chestImage_Image = new Image[4];
    Text [] chestText_Text = new Text[4];

    public string[] itemName = new string[4];
    public int [] itemQnt    = new int [4];

    bool readyToOpenChest;

    int stage;

    void Awake ()
    {
        game_Manager = GameObject.FindGameObjectWithTag ("Manager").GetComponent<Game_Manager> ();
        chest_Manager = GameObject.FindGameObjectWithTag ("Manager").GetComponent<Chest_Manager> ();

        // Index 0 is never filled; slots run from 1 to 3 in each array of length 4.
        for (int i = 1; i <= chestSlot_Image.Length - 1; i++)
        {
            chestSlot_Image[i] = GameObject.Find ("ChestSlot_"+i).GetComponent<Image> ();
            chestButton_Image[i] = GameObject.Find ("ChestSlot_" + i).GetComponent<Button> ();
            chestImage_Image [i] = GameObject.Find ("ChestImage_" + i).GetComponent<Image> ();
            chestText_Text [i] = GameObject.Find ("ChestText_" + i).GetComponent<Text> ();
        }
    }
        
    void Update()
    {
        OpenChest ();
    }

    void OpenChest ()
    {
        if (readyToOpenChest)
        {
            if (Input.GetKeyDown ( KeyCode.F ) || Input.GetKeyDown ( KeyCode.Joystick1Button0 ) || InputMethod_Manager.getInput)
            {
                game_Manager.stage = 18;
                chest_Manager.chest_Controller = this;
                
                for (int i = 1; i <= itemName.Length - 1; i++)
                {
                    // A quantity of zero marks a slot as empty, whatever its name is.
                    if (itemQnt [i] == 0)
                    {
                            chestSlot_Image [i].sprite = Resources.Load <Sprite>("InventoryItemSprites/Null");
                            chestButton_Image [i].interactable = false;
                            chestImage_Image [i].enabled = false;
                            chestText_Text [i].text = string.Empty;
                    }

                    else
                    {
                            chestSlot_Image [i].sprite = Resources.Load <Sprite>("InventoryItemSprites/" + itemName[i]);
                            chestButton_Image [i].interactable = true;
                            chestImage_Image [i].enabled = true;
                            chestText_Text [i].text = itemQnt [i].ToString();
                            // Only filled slots are copied to Chest_Manager, whose GetItem reads
                            // them back by the same slot index.
                            chest_Manager.itemName[i] = itemName[i];
                            chest_Manager.itemQnt[i] = itemQnt[i];
                    }
                }

                // Disarms the chest until the player leaves and re-enters, so held input does not
                // reopen it every frame.
                readyToOpenChest = false;
            }
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            // Discards input flagged before arrival, so only a press made next to the chest opens
            // it.
            InputMethod_Manager.getInput = false;
            readyToOpenChest = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if(coll.gameObject.tag == "Player")
        {
            readyToOpenChest = false;
        }
    }
}
