/*
 * Starts minigames from a scene. On Start it records the mode and sets the manager stage to 8.
 * GoToMiniGame and LoadMiniGolf freeze the player, clear gameSaved and spawn the
 * SaveSystem_Manager prefab; Update then loads the stored scene through Game_Manager once
 * gameSaved turns true. DestroyGO sets stage 1 and, after one second, destroys the named clone.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class MiniGame_Play : MonoBehaviour
{

    bool readyToDestroyParent;
    float timer;

    public string miniGameMode;
    string sceneToLoad;
    bool goToMiniGame;
    string gOToDestroy;

    Game_Manager game_Manager;

    void Awake()
    {
        game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();
    }

    void Start()
    {
        game_Manager.miniGameMode = miniGameMode;
        game_Manager.stage = 8; //8 = MiniGame Stage
    }

    // Update is called once per frame
    void Update()
    {
        if (readyToDestroyParent)
        {
            timer += Time.deltaTime;
            if (timer > 1f)
            {                
                // Instantiated objects carry the (Clone) suffix, so gO is the prefab name, e.g.
                // "Panel" finds "Panel(Clone)".
                GameObject gObject = GameObject.Find(gOToDestroy + "(Clone)");               
                Destroy(gObject.gameObject);
            }
        }

        if (game_Manager.gameSaved)
        {
            if (goToMiniGame == true)
            {
                game_Manager.LoadScene(sceneToLoad);
                // Clearing the flag keeps the scene load from being requested again on later
                // frames while gameSaved stays true.
                goToMiniGame = false;
            }
        }      
    }

    public void LoadScene(string scene)
    {
        SceneManager.LoadScene(scene);
    }

    public void DestroyGO(string gO)
    {
        game_Manager.stage = 1;
        readyToDestroyParent = true;
        gOToDestroy = gO;
    }

    public void GoToMiniGame(string scene)
    {
        game_Manager.stage = 0; //0 = freeze player
        sceneToLoad = scene;
        game_Manager.gameSaved = false;
        goToMiniGame = true;

        Instantiate(Resources.Load("SaveSystem_Manager"));
    }

    //MiniGolf
    public void MiniGolf_HoleNumber(int holeNumber)
    {
        MiniGolf_Manager.holeNumber = holeNumber;
    }

    public void LoadMiniGolf(int holeN)
    {
        // The static hole number survives the scene load, so MiniGolf_Manager reads it when the
        // MiniGolf scene wakes.
        MiniGolf_Manager.holeNumber = holeN;

        game_Manager.stage = 0; //0 = freeze player
        sceneToLoad = "MiniGolf";
        game_Manager.gameSaved = false;
        goToMiniGame = true;

        Instantiate(Resources.Load("SaveSystem_Manager"));
    }


}
