/*
 * SleepNow_Basic first refills life and energy to their maxima and then records the party's
 * positions, region and follow mode in these fields. UseCheckpoint writes the same values back.
 * SaveSystem_Manager persists these fields under its SleepPlace keys.
 */
using UnityEngine;

/// <summary>
/// The party's checkpoint: sleeping at a campsite heals the party and stores it, a lost battle
/// goes back to it.
/// </summary>
public class SleepPlace_Manager : MonoBehaviour
{
    public float player_posX;
    public float player_posY;
    public float char02_posX;
    public float char02_posY;
    public string activeRegion;
    public bool partyFollowPlayer;

    Group_Manager group_Manager;

    void Awake()
    {
        group_Manager = GetComponent<Group_Manager>();
    }

    public void SleepNow_Basic()
    {
        // Index 0 is unused, and the energy and max arrays are read with the bounds of charLife.
        for (int i = 1; i <= group_Manager.charLife.Length - 1; i++)
        {
            group_Manager.charLife[i] = group_Manager.charLife_Max[i];
            group_Manager.charEnergy[i] = group_Manager.charEnergy_Max[i];
        }
        // Called once after the loop, so the refreshed stats show the refilled values.
        group_Manager.RefreshStats();

        Vector3 playerPosition = GameObject.FindGameObjectWithTag("Player").transform.position;
        Vector3 char02Position = GameObject.FindGameObjectWithTag("Char02").transform.position;
        player_posX = playerPosition.x;
        player_posY = playerPosition.y;
        char02_posX = char02Position.x;
        char02_posY = char02Position.y;
        activeRegion = Teleporter_Manager.ActiveRegion;
        partyFollowPlayer = Characters_Manager.partyFollowPlayer;
    }

    public void UseCheckpoint()
    {
        // Positions are rebuilt with z at 0, since only x and y were recorded.
        GameObject.FindGameObjectWithTag("Player").transform.position = new Vector3(player_posX, player_posY);
        GameObject.FindGameObjectWithTag("Char02").transform.position = new Vector3(char02_posX, char02_posY);
        Teleporter_Manager.ActiveRegion = activeRegion;
        // Raised along with the new region, the same pairing Fighting_Start uses when it switches
        // to TerrainBattle.
        Teleporter_Manager.mayChangeRegion = true;
        Characters_Manager.partyFollowPlayer = partyFollowPlayer;
    }
}
