/*
 * Tracks the state of up to 220 quests and drives the quest screens. Progress and four
 * reward-collected flags live in arrays indexed directly by quest number, and they mirror the
 * PlayerPrefs keys "Quest_n" and "QuestRewardGot_k_n". Start rebuilds the list from saved keys,
 * creating a QuestButton and the quest's own prefab for each saved quest. QuestStarter adds a new
 * quest and plays the notification panel, which QuestFinished reuses. A button's
 * SendDetailsToManager calls ChangeQuestDetails, which fills the detail view and remembers the
 * quest and its rewards so that GetReward can pay out the slot clicked.
 */
using UnityEngine;
using UnityEngine.UI;

public class Quest_Manager : MonoBehaviour
{
    private Game_Manager game_Manager;
    private Inventory_Manager inventory_Manager;

    public Color primaryColor_Header;

    public Color primaryColor_Normal;

    public Color primaryColor_Darker;

    public Color secondaryColor_Header;

    public Color secondaryColor_Normal;

    public Color secondaryColor_Darker;

    public Color finishedColor_Header;

    public Color finishedColor_Normal;

    public Color finishedColor_Darker;

    public Sprite sprite_PanelInProgress;

    public Sprite sprite_PanelFinished;

    public Sprite sprite_Items;

    public Sprite sprite_Finished;

    public Sprite sprite_InProgress;

    //Components
    private GameObject panel_QuestsContent_GameObject;

    private TextLanguage questDetailHeader_TextLanguage;

    private Text questDetailHeader_Text;

    private Image questDetailHeaderBackground_Image;

    private Text questName_Text;

    private Text questNameBack_Text;

    private Text questDetail_Text;

    private Text questToDo_Text;

    private GameObject[] questReward_GameObject;

    private Image[] questReward_Image;

    private GameObject[] questReward_QntBack_GameObject;

    private Text[] questReward_QntText_Text;

    private Image newQuestBackground_Image;

    private Animator PanelNewQuest_Animator;

    private TextLanguage newQuestTitle_TextLanguage;

    private Text newQuestTitle_Text;

    private TextLanguage newQuestToDo_TextLanguage;

    private Text newQuestToDo_Text;

    private RectTransform panel_QuestsContent_RectTransform;

    private GameObject image_NoQuest_GameObject;

    //Variables
    public int primaryQuest;

    public int primaryQuestProgress;

    private int PrimaryQuest_Qnt;

    public int SecondaryQuest_Qnt;

    /// <summary>
    /// Progress indexed by quest number: 1 is set when a quest starts and 0 means not started.
    /// Values of -2 or below switch list buttons to the finished panel and enable the reward
    /// buttons.
    /// </summary>
    public int[] quests_Progress;

    /// <summary>
    /// A value of 1 marks reward slot 1 of that quest as collected; the next three arrays do the
    /// same for slots 2 to 4.
    /// </summary>
    public int[] questsRewardsGot_1;

    public int[] questsRewardsGot_2;

    public int[] questsRewardsGot_3;

    public int[] questsRewardsGot_4;

    /// <summary>
    /// Polled by Update; setting it true clears saved quest keys once, as ResetQuests does.
    /// </summary>
    public bool resetQuests;

    public int resetQuestNumber;

    /// <summary>
    /// Set by ChangeQuestDetails and read by GetReward, so GetReward always acts on the quest whose
    /// details were opened last.
    /// </summary>
    private int questNumberInDetailNow;

    private int[] rewardQntInDetailNow;

    private string[] rewardNameInDetailNow;

    private void Awake()
    {
        game_Manager = GetComponent<Game_Manager>();
        inventory_Manager = this.GetComponent<Inventory_Manager>();

        // GameObject.Find only returns active objects, so every panel named in Awake must be
        // active when Awake runs.
        panel_QuestsContent_GameObject = GameObject.Find("Panel_QuestsContent");

        GameObject questDetailHeader_GameObject = GameObject.Find("QuestDetailHeader");
        questDetailHeader_TextLanguage = questDetailHeader_GameObject.GetComponent<TextLanguage>();
        questDetailHeader_Text = questDetailHeader_GameObject.GetComponent<Text>();

        questDetailHeaderBackground_Image = GameObject.Find("QuestDetailHeaderBackground").GetComponent<Image>();

        GameObject questName_GameObject = GameObject.Find("QuestName");
        questName_Text = questName_GameObject.GetComponent<Text>();

        questNameBack_Text = GameObject.Find("QuestNameBack").GetComponent<Text>();

        questDetail_Text = GameObject.Find("QuestDetail").GetComponent<Text>();

        questToDo_Text = GameObject.Find("QuestToDo").GetComponent<Text>();

        // Size 5 so that slots are addressed 1 to 4 like the reward arrays; index 0 is never
        // filled.
        questReward_GameObject = new GameObject[5];
        questReward_Image = new Image[5];
        questReward_QntBack_GameObject = new GameObject[5];
        questReward_QntText_Text = new Text[5];
        for (int i = 1; i <= 4; i++)
        {
            questReward_GameObject[i] = GameObject.Find("QuestReward_" + i);
            questReward_Image[i] = GameObject.Find("QuestReward_" + i).GetComponent<Image>();
            questReward_QntBack_GameObject[i] = GameObject.Find("QuestReward_QntBack_" + i);
            questReward_QntText_Text[i] = GameObject.Find("QuestReward_QntText_" + i).GetComponent<Text>();
        }

        newQuestBackground_Image = GameObject.Find("NewQuestBackground").GetComponent<Image>();

        PanelNewQuest_Animator = GameObject.Find("Panel_NewQuest").GetComponent<Animator>();

        GameObject newQuestTitle_GameObject = GameObject.Find("NewQuestTitle");
        newQuestTitle_TextLanguage = newQuestTitle_GameObject.GetComponent<TextLanguage>();
        newQuestTitle_Text = newQuestTitle_GameObject.GetComponent<Text>();

        GameObject newQuestToDo_GameObject = GameObject.Find("NewQuestToDo");
        newQuestToDo_TextLanguage = newQuestToDo_GameObject.GetComponent<TextLanguage>();
        newQuestToDo_Text = newQuestToDo_GameObject.GetComponent<Text>();

        panel_QuestsContent_RectTransform = GameObject.Find("Panel_QuestsContent").GetComponent<RectTransform>();

        image_NoQuest_GameObject = GameObject.Find("Image_NoQuest");

        PrimaryQuest_Qnt = 0;

        // The arrays get 221 entries so that quest numbers 1 to 220 index them directly; entry 0
        // is unused.
        SecondaryQuest_Qnt = 220;
        quests_Progress = new int[SecondaryQuest_Qnt + 1];
        questsRewardsGot_1 = new int[SecondaryQuest_Qnt + 1];
        questsRewardsGot_2 = new int[SecondaryQuest_Qnt + 1];
        questsRewardsGot_3 = new int[SecondaryQuest_Qnt + 1];
        questsRewardsGot_4 = new int[SecondaryQuest_Qnt + 1];
    }

    private void Start()
    {
        // Quests load only with a saved adventure, by the same flag as Load_Manager.
        if (PlayerPrefs.GetInt(GetComponent<Load_Manager>().adventureSaveName) != 0)
        {
            QuestLoader();
        }
    }

    private void Update()
    {
        // Runs every frame but only does work while resetQuests is true.
        ResetQuests();
    }

    private void QuestLoader()
    {
        // The first pass picks quests with saved progress of 1 or above, so they are parented to
        // the list before the others.
        for (int i = 1; i <= SecondaryQuest_Qnt; i++)
        {
            if (PlayerPrefs.GetInt("Quest_" + i) >= 1)
            {
                quests_Progress[i] = PlayerPrefs.GetInt("Quest_" + i);
                questsRewardsGot_1[i] = PlayerPrefs.GetInt("QuestRewardGot_1_" + i);
                questsRewardsGot_2[i] = PlayerPrefs.GetInt("QuestRewardGot_2_" + i);
                questsRewardsGot_3[i] = PlayerPrefs.GetInt("QuestRewardGot_3_" + i);
                questsRewardsGot_4[i] = PlayerPrefs.GetInt("QuestRewardGot_4_" + i);

                GameObject questButton_Instance = Instantiate(Resources.Load<GameObject>("Quests/QuestButton"));
                // The fields are set right after Instantiate, which has already run the button's
                // Awake; its Start, which reads them, comes later.
                questButton_Instance.GetComponent<QuestButton_Controller>().thisQuestNumber = i;
                questButton_Instance.GetComponent<QuestButton_Controller>().mayStart = true;
                // Assigning transform.parent directly keeps the button's world position.
                questButton_Instance.transform.parent = panel_QuestsContent_GameObject.transform;

                Instantiate(Resources.Load<GameObject>("Quests/Quests_Prefabs/Quest_" + i));

                image_NoQuest_GameObject.SetActive(false);
            }
        }

        // The second pass takes negative saved values, so those quests appear after every
        // in-progress quest. A saved 0 matches neither pass, and that quest is skipped.
        for (int i = 1; i <= SecondaryQuest_Qnt; i++)
        {
            if (PlayerPrefs.GetInt("Quest_" + i) <= -1)
            {
                quests_Progress[i] = PlayerPrefs.GetInt("Quest_" + i);
                questsRewardsGot_1[i] = PlayerPrefs.GetInt("QuestRewardGot_1_" + i);
                questsRewardsGot_2[i] = PlayerPrefs.GetInt("QuestRewardGot_2_" + i);
                questsRewardsGot_3[i] = PlayerPrefs.GetInt("QuestRewardGot_3_" + i);
                questsRewardsGot_4[i] = PlayerPrefs.GetInt("QuestRewardGot_4_" + i);

                GameObject questButton_Instance = Instantiate(Resources.Load<GameObject>("Quests/QuestButton"));
                questButton_Instance.GetComponent<QuestButton_Controller>().thisQuestNumber = i;
                questButton_Instance.GetComponent<QuestButton_Controller>().mayStart = true;
                questButton_Instance.transform.parent = panel_QuestsContent_GameObject.transform;

                Instantiate(Resources.Load<GameObject>("Quests/Quests_Prefabs/Quest_" + i));

                image_NoQuest_GameObject.SetActive(false);
            }
        }
    }

    public void QuestStarter(int questNumber)
    {
        // Progress goes to 1 in memory only; no PlayerPrefs key is written here.
        quests_Progress[questNumber] = 1;

        GameObject questButton_Instance = Instantiate(Resources.Load<GameObject>("Quests/QuestButton"));
        questButton_Instance.GetComponent<QuestButton_Controller>().thisQuestNumber = questNumber;
        questButton_Instance.GetComponent<QuestButton_Controller>().mayStart = true;
        questButton_Instance.transform.parent = panel_QuestsContent_GameObject.transform;

        Instantiate(Resources.Load<GameObject>("Quests/Quests_Prefabs/Quest_" + questNumber));

        if (questNumber <= 200)
        {
            newQuestBackground_Image.color = primaryColor_Normal;
            newQuestTitle_Text.color = primaryColor_Darker;
            newQuestToDo_Text.color = primaryColor_Darker;

            newQuestTitle_TextLanguage.ChangeLine(16);
        }
        else
        {
            newQuestBackground_Image.color = secondaryColor_Normal;
            newQuestTitle_Text.color = secondaryColor_Darker;
            newQuestToDo_Text.color = secondaryColor_Darker;

            newQuestTitle_TextLanguage.ChangeLine(17);
        }

        TextAsset QuestDetails_TextAsset = Resources.Load("TextFiles/Quests/" + Game_Manager.languageSelected + "/" + questNumber + "_Quest") as TextAsset;
        string[] questDetailSplited = QuestDetails_TextAsset.text.Split("\n"[0]);

        newQuestToDo_Text.text = questDetailSplited[0];

        // Playing from normalized time 0 restarts the panel animation even if it is already
        // running.
        PanelNewQuest_Animator.Play("Panel_NewQuest", -1, 0f);

        game_Manager.ShowNotificationImage(2);

        image_NoQuest_GameObject.SetActive(false);
    }

    public void ChangeQuestDetails(int questNumber, int type, string name, string details, string toDo, string[] rewardSprites, int[] rewardQnt)
    {
        questNumberInDetailNow = questNumber;
        // Keeps references to the button's own arrays, which GetReward reads from later.
        rewardQntInDetailNow = rewardQnt;
        rewardNameInDetailNow = rewardSprites;

        if (type == 1)
        {
            questDetailHeader_TextLanguage.ChangeLine(14);
            questDetailHeaderBackground_Image.color = primaryColor_Header;
            questDetailHeader_Text.color = primaryColor_Normal;
            questName_Text.color = primaryColor_Normal;
            questNameBack_Text.color = primaryColor_Darker;
        }
        else
        {
            questDetailHeader_TextLanguage.ChangeLine(15);
            questDetailHeaderBackground_Image.color = secondaryColor_Header;
            questDetailHeader_Text.color = secondaryColor_Normal;
            questName_Text.color = secondaryColor_Normal;
            questNameBack_Text.color = secondaryColor_Darker;
        }

        questNameBack_Text.text = name;

        questDetail_Text.text = details;

        questToDo_Text.text = toDo;

        // Index 0 stays 0 so that the slots line up with the 1-based reward arrays.
        int[] rewardsGot = new int[5];
        rewardsGot[1] = questsRewardsGot_1[questNumber];
        rewardsGot[2] = questsRewardsGot_2[questNumber];
        rewardsGot[3] = questsRewardsGot_3[questNumber];
        rewardsGot[4] = questsRewardsGot_4[questNumber];

        for (int i = 1; i <= 4; i++)
        {
            questReward_Image[i].sprite = Resources.Load<Sprite>("InventoryItemSprites/" + rewardSprites[i]);

            // Reward buttons are clickable only once the quest's progress is -2 or below.
            if (quests_Progress[questNumber] <= -2)
            {
                questReward_GameObject[i].GetComponent<Button>().interactable = true;
            }
            else
            {
                questReward_GameObject[i].GetComponent<Button>().interactable = false;
            }

            // A collected slot or one with quantity 0 is hidden. Other slots show their count, so
            // a quantity of 5 shows "x5".
            if (rewardsGot[i] == 1)
            {
                questReward_GameObject[i].SetActive(false);
            }
            else if(rewardQnt[i] == 0)
            {
                questReward_GameObject[i].SetActive(false);
            }
            else
            {
                questReward_GameObject[i].SetActive(true);
                questReward_QntText_Text[i].text = "x" + rewardQnt[i].ToString();
            }
        }

        // Switches the game stage to 21 once the detail view is filled.
        game_Manager.stage = 21;
    }

    private void ResetQuests()
    {
        if (resetQuests)
        {
            if (resetQuestNumber == 0)
            {
                // With resetQuestNumber 0, the progress and reward keys of every quest from 1
                // through 221 are set to 0 in PlayerPrefs only.
                for (int i = 1; i <= SecondaryQuest_Qnt + 1; i++)
                {
                    PlayerPrefs.SetInt("Quest_" + i, 0);
                    PlayerPrefs.SetInt("QuestRewardGot_1_" + i, 0);
                    PlayerPrefs.SetInt("QuestRewardGot_2_" + i, 0);
                    PlayerPrefs.SetInt("QuestRewardGot_3_" + i, 0);
                    PlayerPrefs.SetInt("QuestRewardGot_4_" + i, 0);
                }
            }
            else
            {
                // A non-zero number resets only that quest's progress key; its reward flags and
                // the in-memory arrays are left as they are.
                PlayerPrefs.SetInt("Quest_" + resetQuestNumber, 0);
            }
            
            // Clearing the flag makes each request run the reset once.
            resetQuests = false;
        }
    }

    public void RefreshQuestsContent()
    {
        // Moves the list content to local y -10000.
        panel_QuestsContent_RectTransform.localPosition = new Vector2(0f, -10000f);
    }

    public void QuestFinished(int questNumber)
    {
        newQuestBackground_Image.color = finishedColor_Normal;
        newQuestTitle_Text.color = finishedColor_Darker;
        newQuestToDo_Text.color = finishedColor_Darker;

        newQuestTitle_TextLanguage.ChangeLine(37);

        TextAsset QuestDetails_TextAsset = Resources.Load("TextFiles/Quests/" + Game_Manager.languageSelected + "/" + questNumber + "_Quest") as TextAsset;
        string[] questDetailSplited = QuestDetails_TextAsset.text.Split("\n"[0]);

        newQuestToDo_Text.text = questDetailSplited[0];

        PanelNewQuest_Animator.Play("Panel_NewQuest", -1, 0f);

        game_Manager.ShowNotificationImage(2);
    }

    public void GetReward(int buttonNumber)
    {
        // Pays out only at progress exactly -2, while ChangeQuestDetails enables the buttons for
        // any value of -2 or below.
        if (quests_Progress[questNumberInDetailNow] == -2)
        {
            // Gold rewards go to the coin counter and never use an inventory slot.
            if(rewardNameInDetailNow[buttonNumber] == "Gold")
            {
                inventory_Manager.coins += rewardQntInDetailNow[buttonNumber];

                // The button number picks which collected flag is set. The button is then hidden
                // so it cannot be clicked again in this view.
                if(buttonNumber == 1)
                {
                    questsRewardsGot_1[questNumberInDetailNow] = 1;
                }
                else if(buttonNumber == 2)
                {
                    questsRewardsGot_2[questNumberInDetailNow] = 1;
                }
                else if (buttonNumber == 3)
                {
                    questsRewardsGot_3[questNumberInDetailNow] = 1;
                }
                else if (buttonNumber == 4)
                {
                    questsRewardsGot_4[questNumberInDetailNow] = 1;
                }

                questReward_GameObject[buttonNumber].SetActive(false);

                return;
            }

            // Slots 1 to 12 are scanned in order. Whichever comes first wins: an occupied slot
            // holding the same item name gets the quantity added, or a slot with quantity 0 or
            // less takes the item.
            for (int i = 1; i <= 12; i++)
            {
                if (inventory_Manager.itemQnt[i] > 0) 
                {
                    
                    if (rewardNameInDetailNow[buttonNumber] == inventory_Manager.itemSlotName[i])
                    {
                        inventory_Manager.itemQnt[i] += rewardQntInDetailNow[buttonNumber];

                        if (buttonNumber == 1)
                        {
                            questsRewardsGot_1[questNumberInDetailNow] = 1;
                        }
                        else if (buttonNumber == 2)
                        {
                            questsRewardsGot_2[questNumberInDetailNow] = 1;
                        }
                        else if (buttonNumber == 3)
                        {
                            questsRewardsGot_3[questNumberInDetailNow] = 1;
                        }
                        else if (buttonNumber == 4)
                        {
                            questsRewardsGot_4[questNumberInDetailNow] = 1;
                        }

                        questReward_GameObject[buttonNumber].SetActive(false);

                        return;
                    }
                }
                else
                {
                    // The empty slot is overwritten with the reward's name and quantity.
                    inventory_Manager.itemSlotName[i] = rewardNameInDetailNow[buttonNumber];
                    inventory_Manager.itemQnt[i] = rewardQntInDetailNow[buttonNumber];

                    if (buttonNumber == 1)
                    {
                        questsRewardsGot_1[questNumberInDetailNow] = 1;
                    }
                    else if (buttonNumber == 2)
                    {
                        questsRewardsGot_2[questNumberInDetailNow] = 1;
                    }
                    else if (buttonNumber == 3)
                    {
                        questsRewardsGot_3[questNumberInDetailNow] = 1;
                    }
                    else if (buttonNumber == 4)
                    {
                        questsRewardsGot_4[questNumberInDetailNow] = 1;
                    }

                    questReward_GameObject[buttonNumber].SetActive(false);

                    // If all 12 slots hold other items, the loop ends with nothing granted and the
                    // collected flag left at 0.
                    return;
                }
            }
        }
    }
}
