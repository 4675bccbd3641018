/*
 * Deactivates its GameObject on any frame where Teleporter_Manager.ActiveRegion differs from the
 * GameObject's name.
 */
using UnityEngine;

public class RegionDestroyer : MonoBehaviour
{
    string thisRegion;
    public static bool mayDestroy;

    void Start()
    {
        mayDestroy = true;
        thisRegion = gameObject.name;
    }

    void Update()
    {
        if(Teleporter_Manager.ActiveRegion != thisRegion)
        {
            // Once inactive, Update stops running, so nothing here reactivates it.
            gameObject.SetActive(false);
        }
    }
}
