/*
 * Everything runs in one Start and the object then destroys itself, so each spawn writes one full
 * save in a single frame. The keys come in groups: party positions and region, the checkpoint from
 * SleepPlace_Manager, the inventory, used objects, party stats and quest state.
 */
using UnityEngine;

/// <summary>
/// Spawned before a mini-game: writes every key that Load_Manager and Quest_Manager read back,
/// sets the save flag and reports the save done through Game_Manager.gameSaved.
/// </summary>
public class SaveSystem_Manager : MonoBehaviour
{
    public string adventureSaveName;

    void Start()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        GameObject player2 = GameObject.FindGameObjectWithTag("Char02");
        GameObject Manager = GameObject.FindGameObjectWithTag("Manager");
        Inventory_Manager inventory_Manager = Manager.GetComponent<Inventory_Manager>();
        Group_Manager group_Manager = Manager.GetComponent<Group_Manager>();
        SleepPlace_Manager sleepPlace_Manager = Manager.GetComponent<SleepPlace_Manager>();
        Game_Manager game_Manager = Manager.GetComponent<Game_Manager>();
        Quest_Manager quest_Manager = Manager.GetComponent<Quest_Manager>();

        // Only x and y are stored, and the region is saved with them so the loaded positions apply
        // to the right region.
        PlayerPrefs.SetFloat("PlayerPosition_x", player.transform.position.x);
        PlayerPrefs.SetFloat("PlayerPosition_y", player.transform.position.y);
        PlayerPrefs.SetFloat("Char02Position_x", player2.transform.position.x);
        PlayerPrefs.SetFloat("Char02Position_y", player2.transform.position.y);
        PlayerPrefs.SetString("PlayerActiveRegion", Teleporter_Manager.ActiveRegion);
        // PlayerPrefs holds no bool, so the flag is stored as 1 or 0.
        PlayerPrefs.SetInt("PartyFollowPlayer", Characters_Manager.partyFollowPlayer ? 1 : 0);

        PlayerPrefs.SetFloat("SleepPlace_PlayerPosition_x", sleepPlace_Manager.player_posX);
        PlayerPrefs.SetFloat("SleepPlace_PlayerPosition_y", sleepPlace_Manager.player_posY);
        PlayerPrefs.SetFloat("SleepPlace_Char02Position_x", sleepPlace_Manager.char02_posX);
        PlayerPrefs.SetFloat("SleepPlace_Char02Position_y", sleepPlace_Manager.char02_posY);
        PlayerPrefs.SetString("SleepPlace_PlayerActiveRegion", sleepPlace_Manager.activeRegion);
        PlayerPrefs.SetInt("SleepPlace_PartyFollowPlayer", sleepPlace_Manager.partyFollowPlayer ? 1 : 0);

        PlayerPrefs.SetInt("Inventory_Coins", inventory_Manager.coins);
        // Slots 1 to 12 are fixed, so both inventory arrays need at least 13 entries.
        for (int i = 1; i <= 12; i++)
        {
            PlayerPrefs.SetString("Inventory_ItemSlotName_" + i, inventory_Manager.itemSlotName[i]);
            PlayerPrefs.SetInt("Inventory_ItemQnt_" + i, inventory_Manager.itemQnt[i]);
        }

        // Index 0 is unused: an array of length 5 writes ObjectsUsed_1 to ObjectsUsed_4, and one
        // of length 1 writes nothing.
        for (int i = 1; i <= (game_Manager.objectsUsed.Length - 1); i++)
        {
            PlayerPrefs.SetInt("ObjectsUsed_" + i, game_Manager.objectsUsed[i]);
        }

        // Energy is read with the bounds of charLife, so charEnergy must be at least as long.
        for (int i = 1; i <= (group_Manager.charLife.Length - 1); i++)
        {
            PlayerPrefs.SetInt("CharLife_" + i, group_Manager.charLife[i]);
            PlayerPrefs.SetInt("CharEnergy_" + i, group_Manager.charEnergy[i]);
        }

        // The bound is inclusive, so every quest array needs SecondaryQuest_Qnt + 1 entries.
        for (int i = 1; i <= quest_Manager.SecondaryQuest_Qnt; i++)
        {
            PlayerPrefs.SetInt("Quest_" + i, quest_Manager.quests_Progress[i]);
            PlayerPrefs.SetInt("QuestRewardGot_1_" + i, quest_Manager.questsRewardsGot_1[i]);
            PlayerPrefs.SetInt("QuestRewardGot_2_" + i, quest_Manager.questsRewardsGot_2[i]);
            PlayerPrefs.SetInt("QuestRewardGot_3_" + i, quest_Manager.questsRewardsGot_3[i]);
            PlayerPrefs.SetInt("QuestRewardGot_4_" + i, quest_Manager.questsRewardsGot_4[i]);
        }

        // The save flag is written only after every key above.
        PlayerPrefs.SetInt(adventureSaveName, 1);
        game_Manager.gameSaved = true;
        Destroy(gameObject);
    }
}
