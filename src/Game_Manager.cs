using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Shared game state on the object tagged Manager in every scene: the stage that every script
/// reads, used objects, the language and the scene change with its fade.
/// </summary>
public class Game_Manager : MonoBehaviour
{
    public static string languageSelected;
    public static int globalSaveStage;

    public int stage = 1;
    /// <summary>
    /// Sized in the scene; index 0 is unused.
    /// </summary>
    public int[] objectsUsed;
    public bool storeIsActive;
    public string miniGameMode;
    public bool gameSaved;
    public Color colorEnabled;
    public Color colorDisabled;

    string sceneToLoad;
    int loadSceneFrame;
    float timerToLoadScene;
    TransitionScene transitionScene;

    void Update()
    {
        // The fade starts the frame after the canvas is spawned, once its Start has run, and the
        // scene loads 1.5 s later.
        if (sceneToLoad != null && Time.frameCount > loadSceneFrame)
        {
            if (timerToLoadScene == 0)
            {
                transitionScene.LoadScene(sceneToLoad);
            }
            timerToLoadScene += Time.deltaTime;
            if (timerToLoadScene >= 1.5f)
            {
                SceneManager.LoadScene(sceneToLoad);
                sceneToLoad = null;
            }
        }
    }

    public void ChangeStage(int stg)
    {
        stage = stg;
    }

    public void ChangeTimeScale(float scale)
    {
        Time.timeScale = scale;
    }

    /// <summary>
    /// 1 after an item is got, 2 after a quest starts or ends.
    /// </summary>
    public void ShowNotificationImage(int n)
    {
        GameObject.Find("NotificationImage_" + n).GetComponent<Animator>().SetTrigger("On");
    }

    public void LoadScene(string scene)
    {
        GameObject canvas = (GameObject)Instantiate(Resources.Load("UI/Canvas_TransitionScene"));
        transitionScene = canvas.GetComponent<TransitionScene>();
        sceneToLoad = scene;
        loadSceneFrame = Time.frameCount;
        timerToLoadScene = 0;
    }
}
