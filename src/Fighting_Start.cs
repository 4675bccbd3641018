using UnityEngine;

/// <summary>
/// An enemy group in the world. Touching it in free roam (stage 1) hands the group to
/// Fighting_Manager and starts the battle in stage 42. A won fight removes the group; after a lost
/// fight or a flight it stays.
/// </summary>
public class Fighting_Start : MonoBehaviour
{
    // Base Managers:
    private Game_Manager game_Manager;
    private Fighting_Manager fighting_Manager;
    private Music_Manager music_Manager;

    // Characters (index 0 unused, as in Fighting_Manager):
    public string[] enemiesNames;
    public bool ableToRun = true;

    // Set by Fighting_Manager when the battle is over:
    public bool fightEnded;
    public bool fightWon;

    private void Awake()
    {
        GameObject _Manager = GameObject.FindGameObjectWithTag("Manager");
        game_Manager = _Manager.GetComponent<Game_Manager>();
        fighting_Manager = _Manager.GetComponent<Fighting_Manager>();
        music_Manager = _Manager.GetComponent<Music_Manager>();
    }

    private void Update()
    {
        // Runs once the group's region is back on after the battle.
        if (fightEnded)
        {
            if (fightWon)
            {
                Destroy(gameObject);
            }
            else
            {
                fightEnded = false;
            }
        }
    }

    private void OnTriggerEnter2D(Collider2D coll)
    {
        if (coll.gameObject.tag == "Player" && game_Manager.stage == 1)
        {
            fighting_Manager.fighting_Start = this;
            fighting_Manager.enemiesNames = enemiesNames;
            fighting_Manager.ableToRun = ableToRun;
            fighting_Manager.lastRegion = Teleporter_Manager.ActiveRegion;

            Teleporter_Manager.ActiveRegion = "TerrainBattle";
            Teleporter_Manager.mayChangeRegion = true;
            game_Manager.stage = 42;

            // Fighting_Manager's UI roots: UI_Fighting is off by the time a region prefab's group
            // wakes, so it can't be found by name; the start panel is found once it is on.
            fighting_Manager.uI_Freemode.SetActive(false);
            fighting_Manager.uI_Fighting.SetActive(true);
            GameObject.Find("Panel_StartFight_Table").GetComponent<Animator>().SetBool("On", true);

            music_Manager.changeMusicFreeRoam = false;
            music_Manager.changeMusicBattle = true;

            fighting_Manager.battleStage = 0;
            fighting_Manager.battleStarted = true;
        }
    }
}
