/*
 * Fills one entry of the quest list. After Quest_Manager instantiates the button and sets
 * thisQuestNumber and mayStart, Start loads the quest's name, detail and to-do lines from a
 * per-language text file and its rewards from a shared rewards file. It then shows the name and
 * the to-do text on its two child Texts. Update swaps the two child Images to finished sprites
 * once the quest's progress is -2 or below while the stage is 5. SendDetailsToManager hands the
 * parsed data to Quest_Manager for the detail view.
 */
using UnityEngine;
using UnityEngine.UI;

public class QuestButton_Controller : MonoBehaviour
{
    //Components
    private Game_Manager game_Manager;

    private Quest_Manager quest_Manager;

    /// <summary>
    /// The first Image found takes the panel sprite and the second takes the reward-status sprite,
    /// so the prefab's hierarchy order matters.
    /// </summary>
    private Image[] thisImage;

    private TextAsset QuestDetails_TextAsset;

    private TextAsset QuestRewards_TextAsset;

    /// <summary>
    /// Index 0 is the name Text and index 1 is the to-do Text, taken in hierarchy order.
    /// </summary>
    private Text[] thisQuestChild_Texts;

    private Text thisQuestName_Text;

    private Text thisQuestToDo_Text;

    //Variables
    public bool mayStart;

    public int thisQuestNumber;

    private string[] questDetailSplited;

    int type;
    string name;
    string detail;
    string toDo;

    private string[] questRewardSplited;

    /// <summary>
    /// Indexed 1 to 4 to match the reward slots in Quest_Manager; index 0 holds "Null".
    /// </summary>
    public string[] rewards_Sprite;

    public int[] rewards_Qnt;

    [HideInInspector]
    public Color colorPrimary;

    [HideInInspector]
    public Color colorSecondary;

    private int qntOfRewards;

    private int globalSaveStage;

    private int localSaveStage;

    void Awake()
    {
        GameObject manager_GameObject = GameObject.FindGameObjectWithTag("Manager");
        game_Manager = manager_GameObject.GetComponent<Game_Manager>();
        quest_Manager = manager_GameObject.GetComponent<Quest_Manager>();

        thisImage = new Image[1];
        thisImage = GetComponentsInChildren<Image>();

        QuestRewards_TextAsset = Resources.Load("TextFiles/Quests/QuestsRewards") as TextAsset;

        thisQuestChild_Texts = GetComponentsInChildren<Text>();
        thisQuestName_Text = thisQuestChild_Texts[0];
        thisQuestToDo_Text = thisQuestChild_Texts[1];
    }

    void Start()
    {
        // This runs in Start rather than Awake because Instantiate calls Awake before
        // Quest_Manager assigns thisQuestNumber and mayStart. Start comes after those assignments.
        GetThisButtonDetails();

        globalSaveStage = Game_Manager.globalSaveStage;
    }

    void Update()
    {
        // Stage 5 together with progress at -2 or below switches the panel to the finished sprite.
        if (game_Manager.stage == 5 && quest_Manager.quests_Progress[thisQuestNumber] <= -2)
        {
            thisImage[0].sprite = quest_Manager.sprite_PanelFinished;

            // The status icon becomes sprite_Finished only when every reward slot the quest has,
            // up to qntOfRewards, has its collected flag at 1. Otherwise it shows sprite_Items.
            if (qntOfRewards == 1)
            {
                if (quest_Manager.questsRewardsGot_1[thisQuestNumber] == 1)
                {
                    thisImage[1].sprite = quest_Manager.sprite_Finished;
                }
                else
                {
                    thisImage[1].sprite = quest_Manager.sprite_Items;
                }
            }
            else if (qntOfRewards == 2)
            {
                if (quest_Manager.questsRewardsGot_1[thisQuestNumber] == 1 && quest_Manager.questsRewardsGot_2[thisQuestNumber] == 1)
                {
                    thisImage[1].sprite = quest_Manager.sprite_Finished;
                }
                else
                {
                    thisImage[1].sprite = quest_Manager.sprite_Items;
                }
            }
            else if (qntOfRewards == 3)
            {
                if (quest_Manager.questsRewardsGot_1[thisQuestNumber] == 1 && quest_Manager.questsRewardsGot_2[thisQuestNumber] == 1 && quest_Manager.questsRewardsGot_3[thisQuestNumber] == 1)
                {
                    thisImage[1].sprite = quest_Manager.sprite_Finished;
                }
                else
                {
                    thisImage[1].sprite = quest_Manager.sprite_Items;
                }
            }
            else if (qntOfRewards == 4)
            {
                if (quest_Manager.questsRewardsGot_1[thisQuestNumber] == 1 && quest_Manager.questsRewardsGot_2[thisQuestNumber] == 1 && quest_Manager.questsRewardsGot_3[thisQuestNumber] == 1 && quest_Manager.questsRewardsGot_4[thisQuestNumber] == 1)
                {
                    thisImage[1].sprite = quest_Manager.sprite_Finished;
                }
                else
                {
                    thisImage[1].sprite = quest_Manager.sprite_Items;
                }
            }
        }
    }

    public void GetThisButtonDetails()
    {
        if (mayStart)
        {
            // Only the PT_BR and EN_US folders are loaded here; any other language value leaves
            // the asset unassigned.
            if (Game_Manager.languageSelected == "PT_BR")
            {
                QuestDetails_TextAsset = Resources.Load("TextFiles/Quests/PT_BR/" + thisQuestNumber + "_Quest") as TextAsset;
            }
            else if (Game_Manager.languageSelected == "EN_US")
            {
                QuestDetails_TextAsset = Resources.Load("TextFiles/Quests/EN_US/" + thisQuestNumber + "_Quest") as TextAsset;
            }

            // Quest numbers from 201 up are type 2 and take the secondary colour, and lower
            // numbers are type 1. This matches the 200 split in Quest_Manager.QuestStarter.
            if (thisQuestNumber >= 201)
            {
                type = 2;

                thisQuestName_Text.color = quest_Manager.secondaryColor_Normal;
            }
            else
            {
                type = 1;

                thisQuestName_Text.color = quest_Manager.primaryColor_Normal;
            }

            questDetailSplited = QuestDetails_TextAsset.text.Split("\n"[0]);

            name = questDetailSplited[0];
            detail = questDetailSplited[1];
            toDo = questDetailSplited[2];

            //Quest Rewards

            questRewardSplited = QuestRewards_TextAsset.text.Split("\n"[0]);

            // Line n-1 of the rewards file belongs to quest n, and its entries are split on the
            // comma. For example, "5:Gold, 2:Apple" gives "5:Gold" and " 2:Apple".
            string[] questRewardSplitedA = questRewardSplited[thisQuestNumber - 1].Split(", "[0]);

            rewards_Sprite = new string[5];

            rewards_Qnt = new int[5];

            rewards_Sprite[0] = "Null";

            for (int i = 1; i <= questRewardSplitedA.Length; i++)
            {
                string[] quests_Splited2 = questRewardSplitedA[i - 1].Split(":"[0]);

                // The part before the colon is the quantity. int.Parse accepts the leading space
                // left by the comma split, while the name part is trimmed.
                rewards_Qnt[i] = int.Parse(quests_Splited2[0]); //Qnt to quest

                rewards_Sprite[i] = quests_Splited2[1].Trim(); //Name of the reward item
            }

            // Slots after the last parsed reward are named "Null" and keep a quantity of 0, which
            // Quest_Manager.ChangeQuestDetails uses to hide them.
            for (int i = questRewardSplitedA.Length + 1; i <= 4; i++)
            {
                rewards_Sprite[i] = "Null";
            }

            // Drives the collected check in Update: with 2 rewards, only flags 1 and 2 are tested.
            qntOfRewards = questRewardSplitedA.Length;

            thisQuestName_Text.text = name;
            thisQuestToDo_Text.text = toDo;
        }
    }

    public void SendDetailsToManager()
    {
        // Passes the reward arrays themselves, which Quest_Manager keeps for GetReward.
        quest_Manager.ChangeQuestDetails(thisQuestNumber, type, name, detail, toDo, rewards_Sprite, rewards_Qnt);
    }
}
