using UnityEngine;

/// <summary>
/// A shop counter: while the player is in its trigger the action input opens the store with this
/// counter's wares. Index 0 of the wares is unused.
/// </summary>
public class Store_Controller : MonoBehaviour
{
    Game_Manager game_Manager;
    Inventory_Manager inventory_Manager;

    public string[] storeSlotName = new string[13];
    public int[] storePrice = new int[13];

    bool readyToOpenStore;

    void Awake()
    {
        game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();
        inventory_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Inventory_Manager>();
    }

    void Update()
    {
        if (readyToOpenStore && InputMethod_Manager.getInput)
        {
            InputMethod_Manager.getInput = false;
            for (int i = 1; i <= storeSlotName.Length - 1; i++)
            {
                inventory_Manager.storeSlotName[i] = storeSlotName[i];
                inventory_Manager.storePrice[i] = storePrice[i];
            }
            game_Manager.stage = 15;
            inventory_Manager.ChangeBuySell(true);
        }
    }

    void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            InputMethod_Manager.getInput = false;
            readyToOpenStore = true;
        }
    }

    void OnTriggerExit2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player")
        {
            readyToOpenStore = false;
        }
    }
}
