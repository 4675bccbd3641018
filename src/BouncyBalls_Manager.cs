/*
 * Tracks the BouncyBalls score and runs the game-over sequence. LateUpdate shows
 * enemyDestroyedCount every frame, then checks whether Game_Manager.stage is 4. From then on it
 * slows the music, plays an explosion once, saves a higher score with a best-score panel
 * animation, and shows the final and best scores. ChangeStage sets the stage for callers but keeps
 * it at 4 after game over.
 */
using UnityEngine;
using UnityEngine.UI;

public class BouncyBalls_Manager : MonoBehaviour
{
    private Text ballsCounter_Text;
    private Text scoreNow_Text;
    private Text bestScore_Text;

    private Game_Manager game_Manager;

    public float enemyForce;
    public int enemyDestroyedCount;

    private Animator panel_BestScore_Animator;

    public bool gameOver;

    private Music_Manager music_Manager;
    private AudioClip explosionSound;
    /// <summary>
    /// Stays true until the game-over explosion has played, so it sounds only once.
    /// </summary>
    private bool explodedSound = true;

    public GameObject ui;

    void Awake()
    {
        ui.SetActive(true);

        ballsCounter_Text = GameObject.Find("BallsCounter").GetComponent<Text>();
        scoreNow_Text = GameObject.Find("Text_ScoreNow").GetComponent<Text>();
        bestScore_Text = GameObject.Find("Text_BestScore").GetComponent<Text>();
        game_Manager = GetComponent<Game_Manager>();
        panel_BestScore_Animator = GameObject.Find("Panel_BestScore").GetComponent<Animator>();
        music_Manager = GetComponent<Music_Manager>();
        explosionSound = (AudioClip)Resources.Load("Sounds/Explosion");
    }

    void LateUpdate()
    {
        ballsCounter_Text.text = enemyDestroyedCount.ToString();

        GameOver();
    }

    void GameOver()
    {
        if (game_Manager.stage == 4)
        {
            gameOver = true;

            // Pitch falls 0.5 per second until it reaches 0.5; from 1 this takes about a second,
            // and source 2 follows in step, so Music_Manager needs at least three sources.
            if (music_Manager.audioSource[0].pitch > 0.5f)
            {
                music_Manager.audioSource[0].pitch -= Time.deltaTime / 2;
                music_Manager.audioSource[2].pitch -= Time.deltaTime / 2;
            }

            if (explodedSound == true)
            {
                music_Manager.audioSource[2].PlayOneShot(explosionSound);
                explodedSound = false;
            }
            
            // After the save, this comparison is false on later frames, so the record is written
            // and the panel shown once per new best.
            if (PlayerPrefs.GetInt("BouncyBalls_BestScore") < enemyDestroyedCount)
            {
                PlayerPrefs.SetInt("BouncyBalls_BestScore", enemyDestroyedCount);
                panel_BestScore_Animator.SetBool("On", true);
            }

            scoreNow_Text.text = enemyDestroyedCount.ToString();
            bestScore_Text.text = PlayerPrefs.GetInt("BouncyBalls_BestScore").ToString();
        }
    }

    public void ChangeStage(int stg)
    {
        // Once gameOver is set, any requested stage is replaced by 4.
        if (gameOver == true)
        {
            game_Manager.stage = 4;
        }
        else
        {
            game_Manager.stage = stg;
        }
    }
}
