/*
 * Instantiates six region prefabs from the Resources folder's Regions path as children of parent
 * when the scene starts.
 */
using UnityEngine;

public class LoadRegionsToMemory : MonoBehaviour
{
    public Transform parent;
    public GameObject Region_LittleCity;
    public GameObject Region_BigCityEntrance;
    public GameObject Region_FlowerCity;
    public GameObject Region_DarkForrest;
    public GameObject Region_DarkForrest2;
    public GameObject Region_PinkForrest;


    // Start is called before the first frame update
    void Start()
    {
        // Resources.Load returns null for a path it cannot find and Instantiate then throws, so
        // each path must match a prefab under a Resources folder.
        Instantiate(Resources.Load("Regions/Region_LittleCity"), parent);
        Instantiate(Resources.Load("Regions/Region_BigCityEntrance"), parent);
        Instantiate(Resources.Load("Regions/Region_FlowerCity"), parent);
        Instantiate(Resources.Load("Regions/Region_DarkForrest"), parent);
        Instantiate(Resources.Load("Regions/Region_DarkForrest2"), parent);
        Instantiate(Resources.Load("Regions/Region_PinkForrest"), parent);
    }

}
