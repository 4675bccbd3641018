/*
 * Swaps the Image sprite through ChangeSprite: 1 gives inventorySprite, 2 gives groupSprite, and
 * any other value leaves the current sprite.
 */
using UnityEngine;
using UnityEngine.UI;

public class Panel_Top_Inventory : MonoBehaviour
{
    public Sprite inventorySprite;
    public Sprite groupSprite;

    public Image thisImage;

    void Awake()
    {
        thisImage = GetComponent<Image>();
    }

    public void ChangeSprite(int CS_sprite) 
    {
        if (CS_sprite == 1)
        {
            thisImage.sprite = inventorySprite;
        }
        else if (CS_sprite == 2)
        {
            thisImage.sprite = groupSprite;
        }
    }

}
