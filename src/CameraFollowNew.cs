/*
 * Keeps a 2D camera centred on a target in the MainGame, MiniGolf and BouncyBalls scenes. Awake
 * picks the target objects by active scene name, and Start snaps the camera onto the target once.
 * After that, FixedUpdate re-centres the camera each physics step while the shared Game_Manager
 * stage is 1. In MainGame only, stage 42 moves it onto the TerrainBattle object instead. Every
 * position write keeps the camera's own z, so its depth in front of the scene never changes, and
 * in BouncyBalls the camera is placed only at Start because FixedUpdate has no branch for that
 * scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class CameraFollowNew : MonoBehaviour
{
    Transform player_Transform;
	Transform terrainBattle_Transform;
	Transform thisTransform;

	public float velocity;

	Game_Manager game_Manager;

    void Awake()
    {
        //Get the current scene
        Scene thisScene = SceneManager.GetActiveScene();
        //if you are in MainGame Scene
        if (thisScene.name == "MainGame")
        {
            player_Transform = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
            // Only MainGame looks up TerrainBattle, because only its FixedUpdate branch reads it.
            terrainBattle_Transform = GameObject.Find("TerrainBattle").GetComponent<Transform>();
            thisTransform = GetComponent<Transform>();
            game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();
        }
        //if you are in MiniGolf Scene
        else if (thisScene.name == "MiniGolf")
        {
            player_Transform = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>();
            thisTransform = GetComponent<Transform>();
            game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();
        }
		else if (SceneManager.GetActiveScene().name == "BouncyBalls") 
		{
			// BouncyBalls follows an object tagged BouncyBalls_Player rather than Player.
			player_Transform = GameObject.FindGameObjectWithTag("BouncyBalls_Player").GetComponent<Transform>();
			thisTransform = GetComponent<Transform>();
			game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();
		}
    }

    // Start is called before the first frame update
    void Start()
    {
        //Move the camera to the starting point
        thisTransform.position = new Vector3 (player_Transform.position.x, player_Transform.position.y, thisTransform.position.z);
    }

    void FixedUpdate()
    {
        //Get the current scene      
        Scene thisScene = SceneManager.GetActiveScene();
        //if you are in MainGame Scene
        if (thisScene.name == "MainGame")
        {
            // At any other stage the camera is left where it was.
            if (game_Manager.stage == 1)
            {
                thisTransform.position = new Vector3(player_Transform.position.x, player_Transform.position.y, thisTransform.position.z);
            }

            //Terrain Battle
            if(game_Manager.stage == 42)
            {
                // Centres on the TerrainBattle object instead of the player while the shared stage
                // is 42.
                transform.position = new Vector3 (terrainBattle_Transform.position.x, terrainBattle_Transform.position.y, thisTransform.position.z);
            }
        }
        //else if you are in MiniGolf Scene
        else if (SceneManager.GetActiveScene().name == "MiniGolf")
        {
            if (game_Manager.stage == 1)
            {
                thisTransform.position = new Vector3(player_Transform.position.x, player_Transform.position.y, thisTransform.position.z);
            }
        }
    }
}
