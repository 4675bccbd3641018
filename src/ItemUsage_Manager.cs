using UnityEngine;

/// <summary>
/// Counts down the effect of a used item (Aroma_Chicken) and ends it at 0.
/// </summary>
public class ItemUsage_Manager : MonoBehaviour
{
    Inventory_Manager inventory_Manager;

    // Start is called before the first frame update
    void Start()
    {
        inventory_Manager = GetComponent<Inventory_Manager>();
    }

    // Update is called once per frame
    void Update()
    {
        if (inventory_Manager.aromaChickenInUse)
        {
            inventory_Manager.aromaChickenTimer -= Time.deltaTime;

            if (inventory_Manager.aromaChickenTimer <= 0)
            {
                inventory_Manager.aromaChickenTimer = 0;
                inventory_Manager.aromaChickenInUse = false;
                Destroy(GameObject.Find("ItemUsingStats_AromaChicken(Clone)"));
            }
        }
    }
}
