using UnityEngine;

/// <summary>
/// Restores a saved game from PlayerPrefs when the scene starts.
/// </summary>
public class Load_Manager : MonoBehaviour
{
    public string adventureSaveName;

    // Start is called before the first frame update
    void Start()
    {
        // With nothing saved a new adventure keeps the scene's starting values and starts in the
        // scene's checkpoint region.
        if (PlayerPrefs.GetInt(adventureSaveName) == 0)
        {
            Teleporter_Manager.ActiveRegion = GameObject.FindGameObjectWithTag("Manager").GetComponent<SleepPlace_Manager>().activeRegion;
            return;
        }

        // Expects exactly one object tagged "Player", one "Char02" and one "Manager"; a missing
        // one throws a null reference here or below.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GameObject player2 = GameObject.FindGameObjectWithTag("Char02");
        GameObject Manager = GameObject.FindGameObjectWithTag("Manager");
        Inventory_Manager inventory_Manager = Manager.GetComponent<Inventory_Manager>();
        Group_Manager group_Manager = Manager.GetComponent<Group_Manager>();
        SleepPlace_Manager sleepPlace_Manager = Manager.GetComponent<SleepPlace_Manager>();
        Game_Manager game_Manager = Manager.GetComponent<Game_Manager>();

        //Loading Player and Char02 Position
        player.transform.position = new Vector3(PlayerPrefs.GetFloat("PlayerPosition_x"), PlayerPrefs.GetFloat("PlayerPosition_y"));
        // Only x and y are saved, so z is always set to 0.
        player2.transform.position = new Vector3(PlayerPrefs.GetFloat("Char02Position_x"), PlayerPrefs.GetFloat("Char02Position_y"));

        //Loading Player's Active Region
        Teleporter_Manager.ActiveRegion = PlayerPrefs.GetString("PlayerActiveRegion");
        // Region must be set before ChangeRegion is called, and the flag lets the change take
        // effect.
        Teleporter_Manager.mayChangeRegion = true;
        Manager.GetComponent<Teleporter_Manager>().ChangeRegion();

        //Loading Party Follow Player
        int partyFollowPlayer = PlayerPrefs.GetInt("PartyFollowPlayer");

        // Flags are saved as ints; any value other than 1, including a missing key read as 0,
        // becomes false.
        if (partyFollowPlayer == 1)
        {
            Characters_Manager.partyFollowPlayer = true;
        }
        else
        {
            Characters_Manager.partyFollowPlayer = false;
        }

        //Loading SleepPlace Player Position
        sleepPlace_Manager.player_posX = PlayerPrefs.GetFloat("SleepPlace_PlayerPosition_x");
        sleepPlace_Manager.player_posY = PlayerPrefs.GetFloat("SleepPlace_PlayerPosition_y");

        //Loading SleepPlace Char02 Position
        sleepPlace_Manager.char02_posX = PlayerPrefs.GetFloat("SleepPlace_Char02Position_x");
        sleepPlace_Manager.char02_posY = PlayerPrefs.GetFloat("SleepPlace_Char02Position_y");

        //Loading SleepPlace Player's Active Region
        sleepPlace_Manager.activeRegion = PlayerPrefs.GetString("SleepPlace_PlayerActiveRegion");

        //Loading SleepPlace Party Follow Player
        int sleepPlace_partyFollowPlayer = PlayerPrefs.GetInt("SleepPlace_PartyFollowPlayer");

        // Same int-to-bool rule as the party flag above: only 1 counts as true.
        if (sleepPlace_partyFollowPlayer == 1)
        {
            sleepPlace_Manager.partyFollowPlayer = true;
        }
        else
        {
            sleepPlace_Manager.partyFollowPlayer = false;
        }

        //Loading Inventory Coins
        Manager.GetComponent<Inventory_Manager>().coins = PlayerPrefs.GetInt("Inventory_Coins");

        //Loading Inventory Items
        for (int i = 1; i <= 12; i++)
        {
            // Slots run from 1 to 12, so itemSlotName and itemQnt need at least 13 entries; index
            // 0 is never loaded.
            inventory_Manager.itemSlotName[i] = PlayerPrefs.GetString("Inventory_ItemSlotName_" + i);
            inventory_Manager.itemQnt[i] = PlayerPrefs.GetInt("Inventory_ItemQnt_" + i);
        }

        //Loading ObjectsUsed
        for (int i = 1; i <= (game_Manager.objectsUsed.Length - 1); i++)
        {
            // Index 0 is skipped here too; an array of length 5 loads entries 1 to 4.
            game_Manager.objectsUsed[i] = PlayerPrefs.GetInt("ObjectsUsed_" + i);
        }

        //Loading Char Life and Energy
        for (int i = 1; i <= (group_Manager.charLife.Length - 1); i++)
        {
            // The loop bound comes from charLife only, so charEnergy must be at least as long.
            group_Manager.charLife[i] = PlayerPrefs.GetInt("CharLife_" + i);
            group_Manager.charEnergy[i] = PlayerPrefs.GetInt("CharEnergy_" + i);
        }
    }
}
