/*
 * Shows a D-pad direction by setting this object's Image sprite to one of nine assigned sprites,
 * picked by the integer code passed to ImageSwap.
 */
using UnityEngine;
using UnityEngine.UI;

public class DPad_SpriteSwap : MonoBehaviour
{

    Image thisImage;
    int direction;

    public Sprite still;
    public Sprite up;
    public Sprite down;
    public Sprite right;
    public Sprite left;
    public Sprite upRight;
    public Sprite downRight;
    public Sprite downLeft;
    public Sprite upLeft; 

    void Awake()
    {
        // Cached once in Awake, so ImageSwap must not run before Awake.
        thisImage = GetComponent<Image>();
    }

    /// <summary>
    /// Codes 0 to 8 map in order to still, up, down, right, left, upRight, downRight, downLeft and
    /// upLeft; any other value leaves the current sprite unchanged. For example, 6 shows downRight.
    /// </summary>
    public void ImageSwap(int dir)
    {

        if (dir == 0)
        {
            thisImage.sprite = still;

        }

        if (dir == 1)
        {
            thisImage.sprite = up;

        }

        if (dir == 2)
        {
            thisImage.sprite = down;
        }

        if (dir == 3)
        {
            thisImage.sprite = right;
        }

        if (dir == 4)
        {
            thisImage.sprite = left;
        }


        if (dir == 5)
        {
            thisImage.sprite = upRight;
        }

        if (dir == 6)
        {
            thisImage.sprite = downRight;
        }

        if (dir == 7)
        {
            thisImage.sprite = downLeft;
        }

        if (dir == 8)
        {
            thisImage.sprite = upLeft;
        }
    }
}
