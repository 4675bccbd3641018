/*
 * Gives the adventure button a start or continue look based on saved progress. Start splits the
 * text asset for the selected language into lines and then calls ChangeButton. ChangeButton reads
 * the PlayerPrefs int stored under resetAdventure.adventureSaveName: 0, which is also the result
 * when nothing is saved, picks the start sprite, text line and color, and any other value picks
 * the continue ones.
 */
using UnityEngine;
using UnityEngine.UI;

public class ButtonStartAdventure : MonoBehaviour
{
    private Image thisImage;
    public Sprite startSprite;
    public Sprite continueSprite;

    private Text childText;
    private ResetAdventure resetAdventure;

    public Color startColor;
    public Color continueColor;

    public TextAsset txtAsset_PT_BR;
    public TextAsset txtAsset_EN_US;
    private string[] txtString;

    /// <summary>
    /// Zero-based indexes into the split lines; for example, 2 selects the third line.
    /// </summary>
    public int txtLineNumberStart;
    public int txtLineNumberContinue;

    public GameObject resetButton;

    void Awake()
    {
        thisImage = GetComponent<Image>();
        childText = GetComponentInChildren<Text>();
        resetAdventure = resetButton.GetComponent<ResetAdventure>();
    }

    void Start()
    {
        if (Game_Manager.languageSelected == "PT_BR")
        {
            // "\n"[0] is the newline character, so lines from a file with \r\n endings keep a
            // trailing \r.
            txtString = txtAsset_PT_BR.text.Split("\n"[0]);
        }
        else if (Game_Manager.languageSelected == "EN_US")
        {
            txtString = txtAsset_EN_US.text.Split("\n"[0]);
        }

        ChangeButton();
    }

    void Update()
    {
        
    }
    
    public void ChangeButton()
    {
        if (PlayerPrefs.GetInt(resetAdventure.adventureSaveName) == 0)
        {
            thisImage.sprite = startSprite;
            childText.text = txtString[txtLineNumberStart];
            childText.color = startColor;
        }
        else
        {
            thisImage.sprite = continueSprite;
            childText.text = txtString[txtLineNumberContinue];
            childText.color = continueColor;
        }
    }
}
