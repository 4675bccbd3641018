/*
 * Runs a minigolf hole: Awake spawns the track prefab chosen by the static holeNumber, Start
 * writes that number into both hole labels, and UI calls step to the next hole or back to MainGame
 * and set the manager's stage.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class MiniGolf_Manager : MonoBehaviour
{

    /// <summary>
    /// Static, so it keeps its value across scene loads; NextTrack increments it before reloading.
    /// </summary>
    public static int holeNumber = 1;
    public static string trackType;

    public bool won;
    public int wonStage;

    Game_Manager game_Manager;

    void Awake()
    {
        print(holeNumber);
        // E.g. holeNumber 3 loads "MiniGolf/MiniGolf_Green_t3".
        Instantiate(Resources.Load("MiniGolf/MiniGolf_Green_t" + holeNumber));
        game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();
    }

    // Start is called before the first frame update
    void Start()
    {
        GameObject.Find("TextHole").GetComponent<Text>().text = holeNumber.ToString();
        GameObject.Find("TextHole2").GetComponent<Text>().text = holeNumber.ToString();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeTimeScale(float scale)
    {
        Time.timeScale = scale;
    }

    public void NextTrack(int lastHole)
    {
        if (holeNumber == lastHole)
        {
            game_Manager.LoadScene("MainGame");
        }
        else
        {
            holeNumber++;
            game_Manager.LoadScene("MiniGolf");
        }
    }

    public void ChangeStage(int stg)
    {
        if (won)
        {
            // Once won is set, wonStage replaces whatever stage the caller passes.
            game_Manager.stage = wonStage;
        }
        else
        {
            game_Manager.stage = stg;
        }
    }
}
