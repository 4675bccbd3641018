/*
 * Tints a map image each frame: the image whose GameObject name equals
 * Teleporter_Manager.ActiveRegion gets Game_Manager's enabled colour, and every other one gets the
 * disabled colour.
 */
using UnityEngine;
using UnityEngine.UI;

public class MapRegion_Controller : MonoBehaviour
{
    Game_Manager game_Manager;

    Image thisImage;
    Color colorEnabled;
    Color colorDisabled;


    void Awake()
    {
        game_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<Game_Manager>();
        thisImage = GetComponent<Image>();
    }


    // Start is called before the first frame update
    void Start()
    {
        // The colours are copied once here, so later changes to the manager's colours do not reach
        // this image.
        colorEnabled = game_Manager.colorEnabled;
        colorDisabled = game_Manager.colorDisabled;
    }

    void LateUpdate()
    {
        // The match is by exact GameObject name, so each map image must be named like its region.
        if (Teleporter_Manager.ActiveRegion == gameObject.name)
        {
            thisImage.color = colorEnabled;
        }
        else
        {
            thisImage.color = colorDisabled;
        }
    }

}
