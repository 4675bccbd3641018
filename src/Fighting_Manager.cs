/*
 * Runs a turn-based battle as a state machine driven by each frame. Nothing here sets
 * battleStarted to true, so a battle begins once it is set from outside along with enemiesNames
 * and lastRegion. Update then drives Battle through setup, the fight loop in Fight, and a win or
 * lose sequence that hands control back to free roam. Setup builds the scene and a random turn
 * order over numbered fight slots: players take slots 1 to playerPossibleQnt, enemies follow, and
 * every array leaves index 0 unused. Fight either waits in turnStage 4 for a UI button (Punch,
 * Skill, ChooseEnemy, UseItem) or runs EnemyAtack, and each action then passes through turnStage 5
 * to settle per-turn counters and turnStage 6 to end the battle or pass the turn.
 */
using UnityEngine;
using UnityEngine.UI;


/// <summary>
/// Sibling managers and every battle widget are looked up by exact scene name in Awake, so a
/// renamed or missing object throws there when GetComponent is called on a null Find result.
/// </summary>
public class Fighting_Manager : MonoBehaviour
{
    // Base Managers:
    private Game_Manager game_Manager;
    private Inventory_Manager inventory_Manager;
    private Music_Manager music_Manager;
    private Group_Manager group_Manager;
    private SleepPlace_Manager sleepPlace_Manager;

    private Animator transition_Animator;

    // UI and Panel Objects:
    public GameObject uI_Freemode;
    public GameObject uI_Fighting;

    private Animator panel_StartFight_Animator;
    private Animator panel_F_PrincipalActions_Animator;
    /// <summary>
    /// Copied onto the Run button's interactable state once, at battle setup, so changing it
    /// mid-battle has no effect until the next battle starts.
    /// </summary>
    public bool ableToRun = true;
    private Animator panel_F_RunFromBattle_Animator;

    private Button button_F_Run;
    private Image button_F_Punch_Image;
    private Image button_F_Skill_Image;

    private Button button_F_Skill_Button;

    private Image[] button_F_Skills_Image;
    private Text[] text_F_Skills_Text;

    public Image[] button_F_Item_Image;

    public Image[] image_F_ItemQnt_Image;
    public Text[] text_F_ItemQnt_Text;

    public Text text_UseItemDetail_F_Text;
    public Text text_UseItemTitle_F_Text;

    public GameObject button_F_UseItemNow_GameObject;

    private Animator panel_Fight_Win_Animator;
    private Animator panel_Fight_Lose_Animator;

    public Fighting_Start fighting_Start;

    /// <summary>
    /// Besides the legend values, ChooseEnemy sets 5 while Ruprest's first skill waits for its
    /// second target, and ChangeStage reads 1 to close the run panel.
    /// </summary>
    public int fightingStage = 0;
    /* Legend (fightingStage):
        0)  Nothing
        1)  Main Fight Actions (Chosing to run, punch, defend, item and skill)
        2)  Choosing skill (if any player chosee to do one)
        3)  Choosing item (if any item was chosen, if the item gets canceled, automatic return to menu N_1)
        4)  Choosing enemy for punch, skill and item*/

    // Characters:
    public string[] enemiesNames;

    // Battle check:
    public string lastRegion;

    /// <summary>
    /// Raised by RunAway; RunOff then plays the exit transition over about one second and clears
    /// it.
    /// </summary>
    private bool runOff = false;
    private float timerToRunOff = 0;

    /// <summary>
    /// Set only after the 2 second wait in battleStage 10 or 11; while true, Battle reuses
    /// battleStage to step through the win or lose sequence instead of the fight.
    /// </summary>
    private bool battleFinished = false;
    private bool battleWon = false;
    private float timerToWin = 0;

    public bool battleStarted = false;
    /// <summary>
    /// Shared by two sequences: before battleFinished it is 0 (setup), 1 (fighting), 10 (all
    /// enemies dead) or 11 (all players dead); afterwards it counts the steps of the win or lose
    /// hand-off.
    /// </summary>
    public int battleStage = 0;

    // Music:
    public AudioClip[] musics;

    // Regions:
    public GameObject region_GreenForrest;
    public GameObject region_PinkForrest;
    public GameObject region_DarkForrest;

    // Animation pos:
    private GameObject[] playerPos_GameObject;
    /// <summary>
    /// Party size; player arrays use indices 1 and 2, and enemy fight slots start right after, at
    /// playerPossibleQnt + 1.
    /// </summary>
    private int playerPossibleQnt = 2;
    private SpriteRenderer[] playerImage_SpriteRenderer;
    public Animator[] playerImage_Animator;
    private Animator[] playerAction_Animator;

    private Image[] playerTable_Queue_Image;
    private Text[] playerText_Queue_Text;
    public GameObject[] playerPanel_GameObject;

    private GameObject[] enemyPos_GameObject;
    /// <summary>
    /// Number of enemy positions in the scene; Awake looks up this many, and SetCharacters hides
    /// those beyond the enemies named for the battle.
    /// </summary>
    public int enemyPossibleQnt = 5;
    private SpriteRenderer[] enemyImage_SpriteRenderer;
    public Animator[] enemyImage_Animator;
    private Animator[] enemyAction_Animator;
    public Image[] enemyTable_Queue_Image;
    private Text[] enemyText_Queue_Text;
    public GameObject[] enemyPanel_GameObject;

    public Sprite playerTable_Sprite_Normal;
    public Sprite playerTable_Sprite_Selected;

    // Turn system:
    public int[] fightOrder;
    /// <summary>
    /// These arrays are indexed by fight slot, 1 to fightQnt - 1: fightOrder holds each slot's turn
    /// number, a random permutation from SetOrder, and fightOrderNames holds the fighter's name,
    /// which can become "Dead" or "Rhino" during the battle.
    /// </summary>
    public string[] fightOrderNames;
    /// <summary>
    /// Turns left to skip for a slot; Feldon's stun adds 2, and Fight's turnStage 2 uses up one for
    /// each turn it passes over.
    /// </summary>
    public int[] fightOrderSkipTurn;
    /// <summary>
    /// Turns left before the slot's power multiplier falls back to 1, counted down in turnStage 5.
    /// </summary>
    public int[] fightOrderPowerUp;
    public int[] fightOrderDoubleAction;
    /// <summary>
    /// A single shared flag, not per slot, that tells turnStage 5 the current fighter still has an
    /// extra action to take.
    /// </summary>
    public int doubleAction = 0;
    /// <summary>
    /// One more than the fighter count, since slot 0 is unused: playerPossibleQnt +
    /// enemiesNames.Length, where enemiesNames also leaves index 0 unused. With two players and
    /// enemiesNames of length 3, fightQnt is 5 and slots 1 to 4 hold the four fighters.
    /// </summary>
    public int fightQnt;
    /// <summary>
    /// Pool that SetOrder draws turn numbers from; a drawn entry is zeroed so it cannot be drawn
    /// again.
    /// </summary>
    public int[] possibleNumbers;
    /// <summary>
    /// Turn number of the fighter now acting, from 1 to fightQnt - 1; after the last number it
    /// wraps back to 1.
    /// </summary>
    public int turnNumber;
    public string turnName;
    private float turnTimer;
    /// <summary>
    /// Fight slot found for turnNumber in turnStage 2; turnStage 5 indexes the skip, double-action
    /// and power-up arrays with it.
    /// </summary>
    private int turnINumber;

    /// <summary>
    /// Starts at 1 here, but battle setup sets it to 0 at the start of every battle.
    /// </summary>
    private int turnStage = 1;
    /* Legend (turnStage):
        0)  Timer before the battle starts// gets to next
        1)  Timer before the first turn// gets to next
        2)  Define the character informations// gets to next
        3)  Simple timer before enemy round// gets to next
        4)  Do battle actions
        5)  Update double actions and power ups// gets to next
        6)  Check if the battle is over, otherwise set turnNumber to the next character
        7)  Nothing*/
    public int roundNumber = 1;

    // Selectd:
    private float timerToTurnStage = 0;
    /// <summary>
    /// Row of the poss_Enemies tables for the acting enemy, set by EnemyAtack's name lookup.
    /// </summary>
    private int enemyINumber;
    private int fighterMode; // 1 = Player   2 = Enemy
    /// <summary>
    /// ChooseEnemy ignores clicks unless this is 2.
    /// </summary>
    private int charactersActiveButtons = 0;
    /*Legend (charactersActiveButtons):
        0)  Can't choose any character
        1)  Can choose player
        2)  Can choose enemy*/
    private int skillNumber;
    /// <summary>
    /// Set by Punch or Skill to "Punch", "RhinoPunch" or "Skills" and read by ChooseEnemy to choose
    /// the effect on the clicked enemy; skillNumber holds which skill was chosen.
    /// </summary>
    private string actionMode;
    /// <summary>
    /// Copies made for one battle and sized by GetCharData: enemy arrays run over enemy numbers 1
    /// to count, player arrays over 1 to playerPossibleQnt. Player life and energy go back to
    /// group_Manager only on a win.
    /// </summary>
    private int[] enemyLife;
    public int[] playerLife;
    public int[] playerMaxLife;
    public int[] playerEnergy;
    public int[] playerMaxEnergy;
    private int qntOfChoices = 1; // 1 = First choice  2 = Second choice (on skills) 
    /// <summary>
    /// Power multiplies the damage a player deals, and shield divides the damage a player takes;
    /// both start at 1 each battle.
    /// </summary>
    public int[] playerPower;
    public int[] playerShield;
    public int[] enemyPower;
    public int[] enemyShield;
    /// <summary>
    /// KillChar adds one per death; the battle ends when either count reaches the size of its side.
    /// </summary>
    public int deadEnemies = 0;
    public int deadPlayers = 0;

    private TextAsset _EnemiesData;

    // Player Characters:
    private string[] poss_PlayerNames = new string[3] { "Player", "Ruprest", "Feldon" };
    /// <summary>
    /// poss_PlayerNames and poss_PlayerSprites are indexed by player slot, so slot 1 is Ruprest and
    /// slot 2 is Feldon; index 0 is never used as a slot. The names also pick animator controllers
    /// and skill tables.
    /// </summary>
    public Sprite[] poss_PlayerSprites;

    public Sprite[] ruprestIconSkills_Sprite = new Sprite[5];
    public Sprite[] feldonIconSkills_Sprite = new Sprite[5];
    public Sprite[] rhinoIconSkills_Sprite = new Sprite[2];

    /// <summary>
    /// Energy cost of each skill, indexed by skill number with index 0 unused; SetSkillIcons also
    /// shows these costs on the skill buttons.
    /// </summary>
    private int[] ruprestTextSkills_Int = new int[5] { 0, 10, 8, 0, 0 };
    private int[] feldonTextSkills_Int = new int[5] { 0, 10, 7, 0, 0 };

    // Enemy Characters:
    public Sprite[] enemiesSprites = new Sprite[2];

    /// <summary>
    /// Enemy table matched by name from enemiesNames, giving base life and attack power for each
    /// kind; the 1-based loops never match index 0.
    /// </summary>
    private string[] poss_EnemiesNames = new string[2] { "enemy", "Goblin_a" };
    private int[] poss_EnemiesLifes = new int[2] { 0, 12 };
    private int[] poss_EnemiesAtackPower = new int[2] { 0, 3 };

    // Effect Texts:
    private GameObject[] fT_Life_Players;
    /// <summary>
    /// Health and energy widgets created by SetCharacters for each battle; RefreshLifeStats pushes
    /// the current values into them.
    /// </summary>
    private GameObject[] fT_Energy_Players;
    private GameObject[] fT_Life_Enemies;

    public Sprite punchIcon_Sprite;

    // Enemies Transformations:
    public Sprite feldon_Still_Sprite;
    public Sprite rhino_Still_Sprite;

    private void Awake()
    {
        // All these managers must sit on this same GameObject, because GetComponent searches only
        // there.
        game_Manager = this.GetComponent<Game_Manager>();
        inventory_Manager = this.GetComponent<Inventory_Manager>();
        music_Manager = this.GetComponent<Music_Manager>();
        group_Manager = this.GetComponent<Group_Manager>();
        sleepPlace_Manager = this.GetComponent<SleepPlace_Manager>();

        uI_Freemode = GameObject.Find("UI_Freemode");
        uI_Fighting = GameObject.Find("UI_Fighting");

        panel_StartFight_Animator = GameObject.Find("Panel_StartFight_Table").GetComponent<Animator>();
        panel_F_PrincipalActions_Animator = GameObject.Find("Panel_F_PrincipalActions").GetComponent<Animator>();
        panel_F_RunFromBattle_Animator = GameObject.Find("Panel_F_RunFromBattle").GetComponent<Animator>();
        button_F_Run = GameObject.Find("Button_F_Run").GetComponent<Button>();

        // Sized one past the count so buttons and texts are indexed 1 to 4, matching their scene
        // names; slot 0 stays null.
        button_F_Skills_Image = new Image[5];
        button_F_Punch_Image = GameObject.Find("Button_F_Punch").GetComponent<Image>();
        button_F_Skill_Image = GameObject.Find("Button_F_Skills").GetComponent<Image>();

        button_F_Skill_Button = GameObject.Find("Button_F_Skills").GetComponent<Button>();

        text_F_Skills_Text = new Text[5];
        for (int i = 1; i <= 4; i++)
        {
            button_F_Skills_Image[i] = GameObject.Find("Button_F_Skill_" + i).GetComponent<Image>();
            text_F_Skills_Text[i] = GameObject.Find("Text_F_Skill_" + i).GetComponent<Text>();
        }

        // Twelve item buttons, each indexed by the number in its scene name.
        button_F_Item_Image = new Image[13];
        image_F_ItemQnt_Image = new Image[13];
        text_F_ItemQnt_Text = new Text[13];
        for (int i = 1; i <= 12; i++)
        {
            button_F_Item_Image[i] = GameObject.Find("Button_F_Item_" + i).GetComponent<Image>();
            image_F_ItemQnt_Image[i] = GameObject.Find("Image_F_ItemQnt_" + i).GetComponent<Image>();
            text_F_ItemQnt_Text[i] = GameObject.Find("Text_F_ItemQnt_" + i).GetComponent<Text>();
        }

        text_UseItemDetail_F_Text = GameObject.Find("Text_UseItemDetail_F").GetComponent<Text>();

        button_F_UseItemNow_GameObject = GameObject.Find("Button_F_UseItemNow");

        panel_Fight_Win_Animator = GameObject.Find("Panel_Fight_Win").GetComponent<Animator>();
        panel_Fight_Lose_Animator = GameObject.Find("Panel_Fight_Lose").GetComponent<Animator>();

        // Each per-position array gets one extra entry so that position i matches the scene
        // objects whose names end in _i.
        playerPos_GameObject = new GameObject[playerPossibleQnt + 1];
        playerImage_SpriteRenderer = new SpriteRenderer[playerPossibleQnt + 1];
        playerImage_Animator = new Animator[playerPossibleQnt + 1];
        playerAction_Animator = new Animator[playerPossibleQnt + 1];

        playerTable_Queue_Image = new Image[playerPossibleQnt + 1];
        playerText_Queue_Text = new Text[playerPossibleQnt + 1];
        playerPanel_GameObject = new GameObject[playerPossibleQnt + 1];

        enemyPos_GameObject = new GameObject[enemyPossibleQnt + 1];
        enemyImage_SpriteRenderer = new SpriteRenderer[enemyPossibleQnt + 1];
        enemyImage_Animator = new Animator[enemyPossibleQnt + 1];
        enemyAction_Animator = new Animator[enemyPossibleQnt + 1];

        enemyTable_Queue_Image = new Image[enemyPossibleQnt + 1];
        enemyText_Queue_Text = new Text[enemyPossibleQnt + 1];
        enemyPanel_GameObject = new GameObject[enemyPossibleQnt + 1];

        // One loop covers both sides because enemyPossibleQnt (5) exceeds playerPossibleQnt (2);
        // player objects are fetched only for i equal to 1 and 2.
        for (int i = 1; i <= enemyPossibleQnt; i++)
        {
            if (i <= playerPossibleQnt)
            {
                playerPos_GameObject[i] = GameObject.Find("PlayerPos_" + i);
                playerImage_SpriteRenderer[i] = GameObject.Find("PlayerImage_" + i).GetComponent<SpriteRenderer>();
                playerImage_Animator[i] = GameObject.Find("PlayerImage_" + i).GetComponent<Animator>();
                playerAction_Animator[i] = GameObject.Find("PlayerAction_" + i).GetComponent<Animator>();

                playerTable_Queue_Image[i] = GameObject.Find("PlayerTable_Queue_" + i).GetComponent<Image>();
                playerText_Queue_Text[i] = GameObject.Find("PlayerText_Queue_" + i).GetComponent<Text>();
                playerPanel_GameObject[i] = GameObject.Find("PlayerPanel_" + i);
            }

            enemyPos_GameObject[i] = GameObject.Find("EnemyPos_" + i);
            enemyImage_SpriteRenderer[i] = GameObject.Find("EnemyImage_" + i).GetComponent<SpriteRenderer>();
            enemyImage_Animator[i] = GameObject.Find("EnemyImage_" + i).GetComponent<Animator>();
            enemyAction_Animator[i] = GameObject.Find("EnemyAction_" + i).GetComponent<Animator>();

            enemyTable_Queue_Image[i] = GameObject.Find("EnemyTable_Queue_" + i).GetComponent<Image>();
            enemyText_Queue_Text[i] = GameObject.Find("EnemyText_Queue_" + i).GetComponent<Text>();
            enemyPanel_GameObject[i] = GameObject.Find("EnemyPanel_" + i);
        }
    }
    private void Start()
    {
        // The battle UI starts hidden.
        uI_Fighting.SetActive(false);
    }

    private void Update()
    {
        // Battle runs before RunOff each frame; both advance only through timers fed by
        // Time.deltaTime and through stage numbers.
        Battle();
        RunOff();
    }

    private void Battle()
    {
        // The fight phase runs only while battleFinished is false; once battleStage 10 or 11 sets
        // it, the finish block below runs in the same frame, because it comes after this one.
        if (battleStarted && !battleFinished)
        {
            if (battleStage == 0)
            {
                fightingStage = 0;

                // Whether the party can run is fixed for the whole battle here.
                if (ableToRun)
                {
                    button_F_Run.interactable = true;
                }
                else
                {
                    button_F_Run.interactable = false;
                }

                // The order matters: SetCharacters creates the widgets that GetCharData's
                // RefreshLifeStats fills, and SetOrder sets fightQnt, which GetCharData uses to
                // size the enemy arrays.
                SelectRegion();
                SetCharacters();
                SetOrder();
                GetCharData();
                doubleAction = 0;

                deadEnemies = 0;
                deadPlayers = 0;

                // Every battle starts on the first of Ruprest's two target picks.
                qntOfChoices = 1;

                turnNumber = 1;
                turnStage = 0;
                roundNumber = 1;

                // Needs fightOrder from SetOrder and turnNumber set to 1 just above, so the first
                // fighter's queue panel is highlighted.
                SetQueueColor();

                timerToTurnStage = 0;

                // turnStage 0 and 1 in Fight then wait 1 s and 1.5 s before the first turn.
                battleStage = 1;
            }
            else if (battleStage == 1)
            {
                Fight();
            }
            else if (battleStage == 10)
            {
                // Both end stages wait 2 seconds of deltaTime, then reset battleStage to 0 so the
                // finish sequence below starts at its first step.
                timerToWin += Time.deltaTime;
                if (timerToWin >= 2)
                {
                    battleFinished = true;
                    battleWon = true;
                    timerToWin = 0;
                    battleStage = 0;
                }
            }
            else if (battleStage == 11)
            {
                timerToWin += Time.deltaTime;
                if (timerToWin >= 2)
                {
                    battleFinished = true;
                    battleWon = false;
                    timerToWin = 0;
                    battleStage = 0;
                }
            }
        }

        // The win and lose paths follow the same pattern: show the panel and play the sound, wait
        // 4 s, spawn the transition canvas, then hand over to free roam once the timer passes 1 s.
        if (battleFinished)
        {
            if (battleWon)
            {
                if (battleStage == 0)
                {
                    fightingStage = 0;
                    panel_Fight_Win_Animator.SetBool("On", true);

                    // Music on audio sources 0 and 2 stops, and the result sound plays on source 2
                    // at volume 0.3.
                    music_Manager.audioSource[0].Stop();
                    music_Manager.audioSource[2].Stop();
                    music_Manager.audioSource[2].PlayOneShot(Resources.Load<AudioClip>("Sounds/WinSound"), 0.3f);

                    battleStage = 1;
                }
                else if (battleStage == 1)
                {
                    timerToWin += Time.deltaTime;
                    if (timerToWin >= 4)
                    {
                        battleStage = 2;
                        timerToWin = 0;
                    }
                }
                else if (battleStage == 2)
                {
                    // Spawned once, because battleStage moves on in the same frame.
                    Instantiate(Resources.Load<GameObject>("UI/Canvas_Transition"));
                    battleStage = 3;
                }
                else if (battleStage == 3)
                {
                    // Save Lifes Points:
                    for (int i = 1; i <= playerPossibleQnt; i++)
                    {
                        // Fallen members come back with 1 life point after a win, so group_Manager
                        // never receives 0 or less.
                        if(playerLife[i] <= 0)
                        {
                            playerLife[i] = 1;
                        }
                        // Only a win writes life and energy back; the lose path leaves
                        // group_Manager unchanged and uses the checkpoint instead.
                        group_Manager.charLife[i] = playerLife[i];
                        group_Manager.charEnergy[i] = playerEnergy[i];
                    }

                    battleStage = 4;
                }
                else if (battleStage == 4)
                {
                    // timerToWin counts up from 0 again here. The hand-off runs on the first frame
                    // past 1 s, and because it clears battleStarted and battleFinished, Battle
                    // does nothing from the next frame on.
                    timerToWin += Time.deltaTime;
                    if (timerToWin > 2)
                    {
                        uI_Fighting.SetActive(false);
                        timerToWin = 0;
                        battleStage = 5;
                    }
                    else if (timerToWin > 1)
                    {
                        // fighting_Start receives the result, and lastRegion with mayChangeRegion
                        // sends the party back to where the battle began.
                        fighting_Start.fightEnded = true;
                        fighting_Start.fightWon = true;
                        game_Manager.stage = 1;
                        Teleporter_Manager.ActiveRegion = lastRegion;
                        Teleporter_Manager.mayChangeRegion = true;
                        music_Manager.changeMusicFreeRoam = true;

                        battleFinished = false;
                        battleStarted = false;
                        battleWon = false;
                        panel_Fight_Win_Animator.SetBool("On", false);
                        uI_Freemode.SetActive(true);
                        uI_Fighting.SetActive(false);
                        timerToWin = 0;
                    }
                }
            }
            else if(!battleWon)
            {
                if (battleStage == 0)
                {
                    fightingStage = 0;
                    panel_Fight_Lose_Animator.SetBool("On", true);

                    music_Manager.audioSource[0].Stop();
                    music_Manager.audioSource[2].Stop();
                    music_Manager.audioSource[2].PlayOneShot(Resources.Load<AudioClip>("Sounds/LoseSound"), 0.3f);

                    battleStage = 1;
                }
                else if (battleStage == 1)
                {
                    timerToWin += Time.deltaTime;
                    if (timerToWin >= 4)
                    {
                        battleStage = 2;
                        timerToWin = 0;
                    }
                }
                else if (battleStage == 2)
                {
                    Instantiate(Resources.Load<GameObject>("UI/Canvas_Transition"));
                    battleStage = 3;
                }
                else if(battleStage == 3)
                {
                    timerToWin += Time.deltaTime;
                    if (timerToWin > 2)
                    {
                        uI_Fighting.SetActive(false);
                        timerToWin = 0;
                        battleStage = 4;
                    }
                    else if (timerToWin > 1)
                    {
                        // On a loss the party returns to the checkpoint through sleepPlace_Manager
                        // instead of to lastRegion, and group life and energy are not written
                        // back.
                        sleepPlace_Manager.UseCheckpoint();

                        fighting_Start.fightWon = false;
                        fighting_Start.fightEnded = true;
                        game_Manager.stage = 1;
                        music_Manager.changeMusicFreeRoam = true;

                        battleFinished = false;
                        battleStarted = false;
                        battleWon = false;
                        panel_Fight_Lose_Animator.SetBool("On", false);
                        uI_Freemode.SetActive(true);
                        uI_Fighting.SetActive(false);
                        timerToWin = 0;
                    }
                }
            }
        }
    }

    private void Fight()
    {
        // Inicialization:
        if (turnStage == 0)
        {
            // Waits 1 s, then closes the start-of-fight banner.
            timerToTurnStage += Time.deltaTime;
            if (timerToTurnStage >= 1)
            {
                panel_StartFight_Animator.SetBool("On", false);
                turnStage = 1;
                timerToTurnStage = 0;
            }
        }
        // Informations:
        else if (turnStage == 1)
        {
            timerToTurnStage += Time.deltaTime;
            if (timerToTurnStage >= 1.5f)
            {
                turnStage = 2;
                timerToTurnStage = 0;
            }
        }

        else if (turnStage == 2)
        {
            // Defaults to enemy (2) and becomes 1 when the slot's name is a party member or Rhino.
            int newMode = 2;

            // Searches every fight slot for the one whose order number equals turnNumber; because
            // SetOrder builds a permutation, exactly one slot matches.
            for (int i = 1; i <= fightOrder.Length - 1; i++)
            {
                if (fightOrder[i] == turnNumber)
                {
                    turnINumber = i;
                    turnName = fightOrderNames[i];

                    // A dead slot passes the turn at once: turnNumber advances, wrapping to 1
                    // after fightQnt - 1, and turnStage stays 2, so the next frame repeats the
                    // search for the next number with no delay.
                    if (fightOrderNames[i] == "Dead")
                    {
                        if (turnNumber >= fightQnt - 1)
                        {
                            turnNumber = 1;
                        }
                        else
                        {
                            turnNumber += 1;
                        }

                        return;
                    }

                    // A stunned slot loses its turn the same way and uses up one skip; with 2
                    // skips it is passed over on its next two turns.
                    if (fightOrderSkipTurn[i] > 0)
                    {
                        if (turnNumber >= fightQnt - 1)
                        {
                            turnNumber = 1;
                        }
                        else
                        {
                            turnNumber += 1;
                        }
                        fightOrderSkipTurn[i]--;

                        return;
                    }

                    // Index 0 ("Player") is not checked, so only Ruprest, Feldon and the
                    // transformed Rhino count as player-controlled.
                    for (int a = 1; a <= poss_PlayerNames.Length - 1; a++)
                    {
                        if (fightOrderNames[i] == poss_PlayerNames[a])
                        {
                            newMode = 1;
                        }
                        else if (fightOrderNames[i] == "Rhino")
                        {
                            newMode = 1;
                        }
                    }
                }
            }

            // Highlights the new fighter and loads its skill buttons before the mode decides who
            // acts.
            SetQueueColor();
            fighterMode = newMode;
            SetSkillIcons();

            // A player turn opens the main action menu and waits in turnStage 4 for a button; an
            // enemy turn goes through the 1 s pause of turnStage 3 first.
            if (fighterMode == 1)
            {
                fightingStage = 1;
                turnStage = 4;
            }
            else
            {
                fightingStage = 0;
                turnStage = 3;
            }
        }

        // Simple Timer before Enemy Battle:
        else if (turnStage == 3)
        {
            timerToTurnStage += Time.deltaTime;
            if (timerToTurnStage >= 1)
            {
                turnStage = 4;
                timerToTurnStage = 0;
            }
        }

        // Do Battle Actions:
        else if (turnStage == 4)
        {
            // Player Battle:
            if (fighterMode == 1)
            {
            }
            // Enemy Battle:
            else
            {
                // The enemy acts on the first frame of turnStage 4, and EnemyAtack itself moves on
                // to turnStage 5; on player turns the UI handlers move it on instead.
                EnemyAtack();
            }

            // Sends a battle with one side wiped out straight on to the end checks.
            // enemyLife.Length - 1 is the enemy count, because index 0 is unused.
            if (deadEnemies >= enemyLife.Length - 1)
            {
                turnStage = 5;
            }
            if (deadPlayers >= playerLife.Length - 1)
            {
                turnStage = 5;
            }
        }

        // Give Double Action:
        else if (turnStage == 5)
        {
            // When the shared flag and this fighter's counter are both set, the flag is spent and
            // the same slot acts again from turnStage 2 without turnNumber moving.
            if (doubleAction > 0 &&fightOrderDoubleAction[turnINumber] > 0)
            {
                doubleAction = 0;
                turnStage = 2;
                return;
            }

            // Otherwise one extra action is used up, and if any remain the flag is raised for a
            // later pass through stage 5. For example, with a counter of 2 this pass drops it to 1
            // and sets the flag.
            if (fightOrderDoubleAction[turnINumber] > 0)
            {
                fightOrderDoubleAction[turnINumber]--;
            }

            if (fightOrderDoubleAction[turnINumber] > 0)
            {
                doubleAction = 1;
            }

            // Power-ups count down once per acting turn; when one reaches 0, the multiplier
            // returns to 1.
            if(fightOrderPowerUp[turnINumber] > 0)
            {
                fightOrderPowerUp[turnINumber]--;
            }

            if (fightOrderPowerUp[turnINumber] <= 0)
            {
                // Slots 1 to playerPossibleQnt are players; later slots map to enemy index slot -
                // playerPossibleQnt, so slot 4 maps to enemy 2.
                if (turnINumber <= playerPossibleQnt)
                {
                    print(turnINumber);
                    playerPower[turnINumber] = 1;
                }
                else
                {
                    enemyPower[turnINumber - playerPossibleQnt] = 1;
                }
            }

            turnStage = 6;
            timerToTurnStage = 0;
        }

        // Turn Restart:
        else if (turnStage == 6)
        {
            // All enemies dead means a win (battleStage 10), and all players dead means a loss
            // (11). Enemies are checked first, and the order arrays are emptied for the next
            // setup.
            if (deadEnemies >= enemyLife.Length - 1)
            {
                battleStage = 10;
                fightingStage = 0;
                timerToTurnStage = 0;
                turnNumber = 1;
                turnName = null;
                fightOrder = new int[0];
                fightOrderNames = new string[0];
            }
            else if (deadPlayers >= playerLife.Length - 1)
            {
                battleStage = 11;
                fightingStage = 0;
                timerToTurnStage = 0;
                turnNumber = 1;
                turnName = null;
                fightOrder = new int[0];
                fightOrderNames = new string[0];
            }
            else
            {
                fightingStage = 0;

                // With both sides still standing, waits 2 s, then passes to the next turn number,
                // wrapping back to 1 after fightQnt - 1.
                timerToTurnStage += Time.deltaTime;
                if (timerToTurnStage >= 2)
                {
                    if (turnNumber >= fightQnt - 1)
                    {
                        turnNumber = 1;
                    }
                    else
                    {
                        turnNumber += 1;
                    }
                    turnStage = 2;
                    timerToTurnStage = 0;
                }
            }
        }

        // Another Round Set:
        else if (turnStage == 7)
        {

        }
    }

    /// <summary>
    /// Rhino's punch skips the turnStage 4 check that the normal punch has; both only arm enemy
    /// selection, and ChooseEnemy deals the damage.
    /// </summary>
    public void Punch()
    {
        if(turnName == "Rhino")
        {
            charactersActiveButtons = 2;
            actionMode = "RhinoPunch";
            fightingStage = 4;
        }
        else if (turnStage == 4)
        {
            charactersActiveButtons = 2;
            actionMode = "Punch";
            fightingStage = 4;
        }
    }

    /// <summary>
    /// Opens the skill list only during turnStage 4.
    /// </summary>
    public void Skills()
    {
        if (turnStage == 4)
        {
            fightingStage = 2;
        }
    }

    /// <summary>
    /// Feldon's first skill acts at once with no target: it costs 10 energy and turns Feldon into
    /// Rhino. Every other skill only records its number and waits for ChooseEnemy.
    /// </summary>
    public void Skill(int number)
    {
        if (turnName == "Feldon" && number == 1)
        {
            // Feldon is always player slot 2, so his energy, animators and fight name are all read
            // at index 2.
            if (playerEnergy[2] >= feldonTextSkills_Int[1])
            {
                playerEnergy[2] -= feldonTextSkills_Int[1];

                // The controller is cleared before the sprite swap and the Rhino controller is
                // loaded afterwards, the same way SetCharacters swaps character art.
                playerImage_Animator[2].runtimeAnimatorController = null;

                playerImage_SpriteRenderer[2].sprite = rhino_Still_Sprite;

                playerImage_Animator[2].runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Fighting/Animators/F_FeldonRhino");

                GameObject newFT = Instantiate(Resources.Load<GameObject>("Fighting/FT/FT_ShieldUpInfinity"));
                newFT.transform.parent = playerPanel_GameObject[2].transform;
                newFT.GetComponent<RectTransform>().localScale = new Vector2(1, 1);

                // A second shield point halves enemy damage under EnemyAtack's integer division.
                playerShield[2]++;

                // After the rename, later turns report turnName "Rhino": Fight treats it as a
                // player, SetSkillIcons shows Rhino icons, and Punch becomes RhinoPunch. The name
                // lasts until SetOrder rebuilds the names in the next battle.
                fightOrderNames[2] = "Rhino";
                music_Manager.audioSource[1].PlayOneShot(Resources.Load<AudioClip>("Sounds/RhinoTransform"), 0.3f);

                // Ends the turn like an attack, but without KillChar, since nobody is hit.
                turnStage = 5;
                timerToTurnStage = 0;
                charactersActiveButtons = 0;
                RefreshLifeStats();

                fightingStage = 0;
            }
            else
            {
                // With too little energy, the no-energy animation plays and the turn stays open.
                playerAction_Animator[2].PlayInFixedTime("FA_NoEnergy", -1, 0f);
            }
        }
        else if (turnStage == 4)
        {
            // The target pick completes the skill, so the energy check happens in ChooseEnemy, not
            // here.
            charactersActiveButtons = 2;
            skillNumber = number;
            actionMode = "Skills";
            fightingStage = 4;
        }
    }

    // Battle:
    public void ChooseEnemy(int number)
    {
        // Clicks count only while enemy selection is armed and only on a living enemy. number is
        // the enemy index 1 to count, and its fight slot is number + playerPossibleQnt.
        if (charactersActiveButtons == 2 && enemyLife[number] > 0)
        {
            if (actionMode == "Punch")
            {
                // Ruprest:
                if (turnName == "Ruprest")
                {
                    // Ruprest's punch deals 6 times his power, so a goblin with 12 life at power 1
                    // drops to 6.
                    enemyLife[number] -= 6 * playerPower[1];

                    enemyAction_Animator[number].PlayInFixedTime("FA_Punch", -1, 0f);
                    enemyImage_Animator[number].PlayInFixedTime("Generic_Hit", -1, 0f);
                }
                // Feldon:
                else if (turnName == "Feldon")
                {
                    // Feldon's punch deals 5 times his power.
                    enemyLife[number] -= 5 * playerPower[2];

                    enemyAction_Animator[number].PlayInFixedTime("FA_Punch", -1, 0f);
                    enemyImage_Animator[number].PlayInFixedTime("Generic_Hit", -1, 0f);
                }
                music_Manager.audioSource[1].PlayOneShot(Resources.Load<AudioClip>("Sounds/Punch"), 0.5f);
            }

            if (actionMode == "Skills")
            {
                // Ruprest:
                if (turnName == "Ruprest")
                {
                    // The cost is checked on every hit but charged only once per use.
                    if (ruprestTextSkills_Int[skillNumber] <= playerEnergy[1])
                    {
                        // Ruprest's first skill hits twice for 7 times power each. The first pick
                        // raises qntOfChoices to 2 and returns with selection still armed; a
                        // second click, possibly on another enemy, deals the second hit and only
                        // then charges 10 energy and ends the turn.
                        if (skillNumber == 1)
                        {
                            enemyLife[number] -= 7 * playerPower[1];

                            enemyAction_Animator[number].PlayInFixedTime("FA_RuprestSkill_1", -1, 0f);
                            enemyImage_Animator[number].PlayInFixedTime("Generic_Hit", -1, 0f);
                            if (qntOfChoices < 2)
                            {
                                qntOfChoices++;
                                fightingStage = 5;

                                music_Manager.audioSource[1].PlayOneShot(Resources.Load<AudioClip>("Sounds/Blade2"), 0.5f);
                                RefreshLifeStats();
                                // The first hit can already kill, so KillChar runs before the
                                // second pick, and a dead enemy cannot be picked again.
                                KillChar(number);
                                return;
                            }
                            else
                            {
                                qntOfChoices = 1;
                                music_Manager.audioSource[1].PlayOneShot(Resources.Load<AudioClip>("Sounds/Blade2"), 0.5f);
                                playerEnergy[1] -= ruprestTextSkills_Int[skillNumber];
                            }
                        }
                        else if (skillNumber == 2)
                        {
                            // Ruprest's second skill deals 15 times power to one enemy for 8
                            // energy.
                            enemyLife[number] -= 15 * playerPower[1];

                            enemyAction_Animator[number].PlayInFixedTime("FA_RuprestSkill_2", -1, 0f);
                            enemyImage_Animator[number].PlayInFixedTime("Generic_Hit", -1, 0f);
                            music_Manager.audioSource[1].PlayOneShot(Resources.Load<AudioClip>("Sounds/Blade2"), 0.5f);
                            playerEnergy[1] -= ruprestTextSkills_Int[skillNumber];
                        }
                    }
                    else
                    {
                        playerAction_Animator[1].PlayInFixedTime("FA_NoEnergy", -1, 0f);
                        return;
                    }
                }
                // Feldon:
                else if (turnName == "Feldon")
                {
                    if (feldonTextSkills_Int[skillNumber] <= playerEnergy[2])
                    {
                        // Feldon's second skill deals no damage: for 7 energy, the enemy's fight
                        // slot gets 2 more skipped turns and a stun marker that receives the slot,
                        // the new skip count and 2.
                        if (skillNumber == 2)
                        {
                            GameObject newFT = Instantiate(Resources.Load<GameObject>("Fighting/FT/FT_Goblin_a_Stunned"));
                            newFT.transform.parent = enemyPanel_GameObject[number].transform;
                            newFT.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                            // Stuns stack, so casting twice on the same enemy gives 4 skips.
                            fightOrderSkipTurn[number + playerPossibleQnt] += 2;

                            enemyImage_Animator[number].PlayInFixedTime("Generic_Hit", -1, 0f);
                            music_Manager.audioSource[1].PlayOneShot(Resources.Load<AudioClip>("Sounds/Magic"), 0.5f);

                            newFT.GetComponent<FT_SkipTurn>().StartNow(number + playerPossibleQnt, fightOrderSkipTurn[number + playerPossibleQnt], 2);

                            playerEnergy[2] -= feldonTextSkills_Int[skillNumber];
                        }
                    }
                    else
                    {
                        playerAction_Animator[2].PlayInFixedTime("FA_NoEnergy", -1, 0f);
                        return;
                    }
                }
            }

            // Rhino's punch uses Feldon's power from slot 2 and deals 15 times power.
            if(actionMode == "RhinoPunch" && turnName == "Rhino")
            {
                enemyLife[number] -= 15 * playerPower[2];

                enemyAction_Animator[number].PlayInFixedTime("FA_RhinoPunch", -1, 0f);
                enemyImage_Animator[number].PlayInFixedTime("Generic_Hit", -1, 0f);
                music_Manager.audioSource[1].PlayOneShot(Resources.Load<AudioClip>("Sounds/Axe"), 0.5f);
            }

            // Every completed action ends here: turnStage 5 settles the counters, selection is
            // disarmed, living fighters' widgets refresh, and then KillChar handles a target at 0
            // life or less.
            turnStage = 5;
            timerToTurnStage = 0;
            charactersActiveButtons = 0;
            RefreshLifeStats();
            KillChar(number);
        }
    }

    /// <summary>
    /// Which side can die depends on whose turn it is: on a player turn number is an enemy index,
    /// and on an enemy turn it is a player slot. A fighter at 0 or less is clamped to 0, marked
    /// "Dead" so Fight skips it, stripped of its panel widgets, given the dead marker and counted
    /// once.
    /// </summary>
    private void KillChar(int number)
    {
        if (fighterMode == 1)
        {
            if (enemyLife[number] <= 0)
            {
                enemyLife[number] = 0;
                enemyImage_Animator[number].SetBool("Die", true);
                // An enemy index becomes a fight slot by adding playerPossibleQnt.
                fightOrderNames[number + playerPossibleQnt] = "Dead";

                // Clearing the panel also removes the life widget and any stun marker, and
                // RefreshLifeStats then skips this fighter because its life is no longer above 0.
                foreach (Transform child in enemyPanel_GameObject[number].transform)
                {
                    GameObject.Destroy(child.gameObject);
                }

                GameObject newFT = Instantiate(Resources.Load<GameObject>("Fighting/FT/FT_Dead"));
                newFT.transform.parent = enemyPanel_GameObject[number].transform;
                newFT.GetComponent<RectTransform>().localScale = new Vector2(1, 1);

                deadEnemies++;
            }
        }

        else if (fighterMode == 2)
        {
            if (playerLife[number] <= 0)
            {
                playerLife[number] = 0;
                playerImage_Animator[number].SetBool("Die", true);
                // For players, the slot number and the player index are the same.
                fightOrderNames[number] = "Dead";

                foreach (Transform child in playerPanel_GameObject[number].transform)
                {
                    GameObject.Destroy(child.gameObject);
                }

                GameObject newFT = Instantiate(Resources.Load<GameObject>("Fighting/FT/FT_Dead"));
                newFT.transform.parent = playerPanel_GameObject[number].transform;
                newFT.GetComponent<RectTransform>().localScale = new Vector2(1, 1);

                deadPlayers++;
            }
        }
    }

    public void EnemyAtack()
    {
        // Player Choose:
        int playerChoose = Random.Range(1, playerPossibleQnt + 1);
        // Redraws until it hits a living player, so at least one player must be alive here.
        // Random.Range with ints excludes its upper bound, so each draw gives 1 or 2.
        while (playerChoose > playerPossibleQnt || playerLife[playerChoose] <= 0)
        {
            playerChoose = Random.Range(1, playerPossibleQnt + 1);
        }

        // Atack:
        for (int i = 1; i <= poss_EnemiesNames.Length - 1; i++)
        {
            // Picks the enemy table row by name; several enemies of one kind share the same row.
            if (turnName == poss_EnemiesNames[i])
            {
                enemyINumber = i;
            }
        }

        if (turnName == "Goblin_a")
        {
            // Range(0, 3) adds 0 to 2, and the sum is divided by the target's shield using integer
            // division. A goblin (power 3) deals 3 to 5 at shield 1 and 1 to 2 at shield 2.
            int dodge = UnityEngine.Random.Range(0, 3);
            playerLife[playerChoose] -= (poss_EnemiesAtackPower[enemyINumber] + dodge)/ playerShield[playerChoose];

            playerAction_Animator[playerChoose].PlayInFixedTime("FA_Axe", -1, 0f);
            playerImage_Animator[playerChoose].PlayInFixedTime("Generic_Hit", -1, 0f);
            music_Manager.audioSource[1].PlayOneShot(Resources.Load<AudioClip>("Sounds/Axe"), 0.5f);
        }

        // Ends the enemy's turn straight away; the pause before the next turn comes from turnStage
        // 6.
        turnStage = 5;
        timerToTurnStage = 0;

        RefreshLifeStats();
        // fighterMode is 2 here, so KillChar treats playerChoose as a player slot.
        KillChar(playerChoose);
    }

    public void ChoosePlayer(int number)
    {
        // Only disarms player selection; it changes no stats and does not end the turn.
        if (charactersActiveButtons == 1)
        {
            charactersActiveButtons = 0;
        }
    }

    /// <summary>
    /// Returns to the main action menu with target selection disarmed; the turn stays open.
    /// </summary>
    public void CancelAction()
    {
        fightingStage = 1;
        charactersActiveButtons = 0;
    }

    private void RefreshLifeStats()
    {
        for(int i = 1; i <= playerPossibleQnt; i++)
        {
            // Only fighters above 0 life are refreshed, which also skips the widgets KillChar
            // destroyed.
            if(playerLife[i] > 0)
            {
                fT_Life_Players[i].GetComponent<FT_Life_Player>().ManualStart(playerLife[i], playerMaxLife[i]);
                fT_Life_Players[i].GetComponent<FT_Life_Player>().SetTexts();
                fT_Energy_Players[i].GetComponent<FT_Energy_Player>().ManualStart(playerEnergy[i], playerMaxEnergy[i]);
                fT_Energy_Players[i].GetComponent<FT_Energy_Player>().SetTexts();
            }
        }

        // fightQnt - playerPossibleQnt - 1 is the enemy count, the same bound enemyLife uses.
        for(int i = 1; i <= fightQnt - playerPossibleQnt - 1; i++)
        {
            if(enemyLife[i] > 0)
            {
                fT_Life_Enemies[i].GetComponent<FT_Life_Enemy>().ManualStart(enemyLife[i]);
                fT_Life_Enemies[i].GetComponent<FT_Life_Enemy>().SetTexts();
            }
        }
    }

    private void TimerToTurnStage()
    {

    }
    
    private void SetSkillIcons()
    {
        // Only player turns change the buttons; on enemy turns the last player's icons stay.
        if(fighterMode == 1)
        {
            // Re-enabled on every player turn because the Rhino branch disables it.
            button_F_Skill_Button.interactable = true;

            if (turnName == "Ruprest")
            {
                button_F_Punch_Image.sprite = punchIcon_Sprite;
                button_F_Skill_Image.sprite = ruprestIconSkills_Sprite[0];

                // Only skills 1 and 2 are set here; buttons 3 and 4 keep whatever they showed
                // before.
                for(int i = 1; i <= 2; i++)
                {
                    button_F_Skills_Image[i].sprite = ruprestIconSkills_Sprite[i];
                    text_F_Skills_Text[i].text = ruprestTextSkills_Int[i] + "";
                }
            }
            else if(turnName == "Feldon")
            {
                button_F_Punch_Image.sprite = punchIcon_Sprite;
                button_F_Skill_Image.sprite = feldonIconSkills_Sprite[0];

                for (int i = 1; i <= 2; i++)
                {
                    button_F_Skills_Image[i].sprite = feldonIconSkills_Sprite[i];
                    text_F_Skills_Text[i].text = feldonTextSkills_Int[i] + "";
                }
            }
            else if(turnName == "Rhino")
            {
                // Rhino uses its own punch icon and has no skills, so the skill button is
                // disabled.
                button_F_Punch_Image.sprite = rhinoIconSkills_Sprite[1];
                button_F_Skill_Image.sprite = rhinoIconSkills_Sprite[0];
                button_F_Skill_Button.interactable = false;
            }
        }
    }

    /// <summary>
    /// Must run after SetOrder, which sets fightQnt, and after SetCharacters, which creates the
    /// widgets RefreshLifeStats fills at the end. Builds fresh stat arrays for the battle from
    /// group_Manager and the enemy table.
    /// </summary>
    private void GetCharData()
    {
        // Caller Party:
        enemyLife = new int[fightQnt - playerPossibleQnt];

        // enemyLife and the enemy stat arrays get enemiesNames.Length entries, covering enemy
        // indices 1 to count; player arrays get playerPossibleQnt + 1.
        playerLife = new int[playerPossibleQnt + 1];
        playerMaxLife = new int[playerPossibleQnt + 1];
        playerEnergy = new int[playerPossibleQnt + 1];
        playerMaxEnergy = new int[playerPossibleQnt + 1];

        playerPower = new int[playerPossibleQnt + 1];
        playerShield = new int[playerPossibleQnt + 1];

        enemyPower = new int[fightQnt - playerPossibleQnt];
        enemyShield = new int[fightQnt - playerPossibleQnt];

        // Player:
        for (int i = 1; i <= playerPossibleQnt; i++)
        {
            // Players start from the group's saved life and energy, not from full health.
            playerLife[i] = group_Manager.charLife[i];
            playerMaxLife[i] = group_Manager.charLife_Max[i];
            playerEnergy[i] = group_Manager.charEnergy[i];
            playerMaxEnergy[i] = group_Manager.charEnergy_Max[i];
            playerPower[i] = 1;
            playerShield[i] = 1;
        }

        // Enemies:
        for (int i = playerPossibleQnt + 1; i <= fightQnt - 1; i++)
        {
            for (int k = 1; k <= poss_EnemiesNames.Length - 1; k++)
            {
                if (enemiesNames[i - playerPossibleQnt] == poss_EnemiesNames[k])
                {
                    // Enemy life varies by Random.Range(-3, 5), that is -3 to 4, so a goblin (base
                    // 12) starts with 9 to 16. A name not in the table leaves life, power and
                    // shield at 0.
                    int randInt = Random.Range(-3, 5);
                    enemyLife[i - playerPossibleQnt] = poss_EnemiesLifes[k] + randInt;
                    enemyPower[i - playerPossibleQnt] = 1;
                    enemyShield[i - playerPossibleQnt] = 1;
                }
            }
        }

        // Updates:
        RefreshLifeStats();
    }

    // Turn Setting:
    private void SetOrder()
    {
        // Set array strings:
        fightQnt = playerPossibleQnt + enemiesNames.Length;
        // Slot 0 goes unused, so each array holds slots 1 to fightQnt - 1.
        fightOrder = new int[fightQnt];
        fightOrderNames = new string[fightQnt];
        fightOrderSkipTurn = new int[fightQnt];
        fightOrderPowerUp = new int[fightQnt];
        fightOrderDoubleAction = new int[fightQnt];

        // Reset arrays:
        for (int a = 0; a <= fightOrder.Length - 1; a++)
        {
            fightOrder[a] = 0;
            fightOrderNames[a] = null;
            fightOrderSkipTurn[a] = 0;
            fightOrderPowerUp[a] = 0;
            fightOrderDoubleAction[a] = 0;
        }

        // Possible Numbers:
        possibleNumbers = new int[fightQnt];
        // possibleNumbers[a] = a for a from 1 to fightQnt - 1; slot 0 stays 0 and is never drawn,
        // because Range(1, fightQnt) starts at 1.
        for (int a = 1; a <= fightQnt - 1; a++)
        {
            possibleNumbers[a] = a;
        }

        // Chose numbers and put on array:
        for (int c = 1; c <= fightQnt - 1; c++)
        {
            // Each slot draws random pool indices until it finds one not yet taken, takes that
            // number and zeroes it, which yields a random permutation. With 4 fighters, slot 1
            // might draw 3, slot 2 draw 3 again, retry and get 1, and so on, ending with an order
            // such as 3, 1, 4, 2.
            while (fightOrder[c] == 0)
            {
                int randInt = Random.Range(1, fightQnt);

                if (possibleNumbers[randInt] != 0)
                {
                    fightOrder[c] = possibleNumbers[randInt];
                    possibleNumbers[randInt] = 0;
                }
                else
                {
                    fightOrder[c] = 0;
                }
            }
        }

        // Grants they are right:
        for (int j = 1; j <= playerPossibleQnt; j++)
        {
            // Each queue panel shows its fighter's turn number.
            playerText_Queue_Text[j].text = fightOrder[j] + "";
        }
        for (int j = playerPossibleQnt + 1; j <= fightQnt - 1; j++)
        {
            enemyText_Queue_Text[j - playerPossibleQnt].text = fightOrder[j] + "";
        }

        // Set Names:
        for (int i = 1; i <= playerPossibleQnt; i++)
        {
            // Slots 1 and 2 take their names from poss_PlayerNames and the rest from enemiesNames;
            // turnName and every name check compare against these.
            fightOrderNames[i] = poss_PlayerNames[i];
        }
        for (int i = playerPossibleQnt + 1; i <= fightQnt - 1; i++)
        {
            fightOrderNames[i] = enemiesNames[i - playerPossibleQnt];
        }
    }

    private void SetQueueColor()
    {
        // Resets every panel to the normal sprite, both players and all five enemy positions,
        // including unused ones.
        for (int i = 1; i <= enemyPossibleQnt; i++)
        {
            if (i <= playerPossibleQnt)
            {
                playerTable_Queue_Image[i].sprite = playerTable_Sprite_Normal;
            }
            enemyTable_Queue_Image[i].sprite = playerTable_Sprite_Normal;
        }

        // Then marks only the panel whose slot's order number equals turnNumber; enemy slot k
        // shows on enemy panel k - playerPossibleQnt.
        for (int j = 1; j <= fightQnt - 1; j++)
        {
            if (fightOrder[j] == turnNumber)
            {
                // Player Character:
                if (j <= playerPossibleQnt)
                {
                    for (int k = 1; k <= playerPossibleQnt; k++)
                    {
                        if (fightOrder[k] == turnNumber)
                        {
                            playerTable_Queue_Image[k].sprite = playerTable_Sprite_Selected;
                        }
                    }
                }
                // Enemy Character:
                else
                {
                    for (int k = playerPossibleQnt + 1; k <= fightQnt - 1; k++)
                    {
                        if (fightOrder[k] == turnNumber)
                        {
                            enemyTable_Queue_Image[k - playerPossibleQnt].sprite = playerTable_Sprite_Selected;
                        }
                    }
                }
            }
        }
    }

    // Characters:
    private void SetCharacters()
    {
        // fT_Life_Enemies follows the 1-based indices of enemiesNames. Each scene position 1 to
        // enemyPossibleQnt is rebuilt: player positions get fresh art, animator and life and
        // energy widgets, enemy positions up to the enemy count get theirs, and the rest are
        // hidden.
        fT_Life_Enemies = new GameObject[enemiesNames.Length];

        fT_Life_Players = new GameObject[playerPossibleQnt + 1];
        fT_Energy_Players = new GameObject[playerPossibleQnt + 1];

        // For position quantity:
        for (int a = 1; a <= enemyPossibleQnt; a++)
        {
            // If smaller or equals player possible qnt:
            if (a <= playerPossibleQnt)
            {
                // Destroying the old children clears the last battle's widgets, including dead
                // markers and Rhino's shield marker; Destroy takes effect at the end of the frame.
                foreach (Transform child in playerPanel_GameObject[a].transform)
                {
                    GameObject.Destroy(child.gameObject);
                }

                // Restores each player's own sprite and controller, which undoes a Rhino
                // transformation.
                playerImage_Animator[a].runtimeAnimatorController = null;

                playerImage_SpriteRenderer[a].sprite = poss_PlayerSprites[a];

                playerImage_Animator[a].runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Fighting/Animators/F_" + poss_PlayerNames[a]);
                
                playerTable_Queue_Image[a].sprite = playerTable_Sprite_Normal;
                // Each widget is parented under the panel with its scale reset to 1 and kept in
                // the fT arrays for RefreshLifeStats.
                GameObject newFT = Instantiate(Resources.Load<GameObject>("Fighting/FT/FT_Life"));
                newFT.transform.parent = playerPanel_GameObject[a].transform;
                newFT.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                fT_Life_Players[a] = newFT;
                newFT = Instantiate(Resources.Load<GameObject>("Fighting/FT/FT_Energy"));
                newFT.transform.parent = playerPanel_GameObject[a].transform;
                newFT.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                fT_Energy_Players[a] = newFT;
            }
            // If smaller or equals enemies names quantity:
            if (a <= enemiesNames.Length - 1)
            {
                foreach (Transform child in enemyPanel_GameObject[a].transform)
                {
                    GameObject.Destroy(child.gameObject);
                }

                // The sprite is chosen by matching the name against the enemy table; a name not in
                // the table keeps the previous sprite.
                for (int i = 1; i <= poss_EnemiesNames.Length - 1; i++)
                {
                    if (enemiesNames[a] == poss_EnemiesNames[i])
                    {
                        enemyImage_SpriteRenderer[a].sprite = enemiesSprites[i];
                    }
                }

                // Enemy animator controllers load by the enemy's name from Fighting/Animators/F_.
                enemyPos_GameObject[a].SetActive(true);
                enemyImage_Animator[a].runtimeAnimatorController = Resources.Load<RuntimeAnimatorController>("Fighting/Animators/F_" + enemiesNames[a]);
                enemyTable_Queue_Image[a].sprite = playerTable_Sprite_Normal;

                GameObject newFT = Instantiate(Resources.Load<GameObject>("Fighting/FT/FT_Life_Enemy"));
                newFT.transform.parent = enemyPanel_GameObject[a].transform;
                newFT.GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                fT_Life_Enemies[a] = newFT;
            }
            // Else it dont have any sprite:
            else
            {
                // Positions beyond the enemy count are hidden.
                enemyPos_GameObject[a].SetActive(false);
            }
        }
    }

    private void RunOff()
    {
        // On the first frame the transition canvas appears; between 0.9 s and 1 s the scene is
        // handed back to free roam, repeated on each frame in that window; at 1 s the transition
        // closes and runOff clears.
        if (runOff)
        {
            // timerToRunOff is 0 only on the first frame, because RunAway resets it before raising
            // runOff.
            if (timerToRunOff == 0)
            {
                GameObject newPanel = Instantiate(Resources.Load<GameObject>("UI/Canvas_Transition"));
                transition_Animator = newPanel.GetComponentInChildren<Animator>();
            }
            timerToRunOff += Time.deltaTime;
            if (timerToRunOff >= 1)
            {
                transition_Animator.SetBool("On", false);
                runOff = false;
            }
            else if (timerToRunOff >= 0.9f)
            {
                // Unlike a loss, running away returns to lastRegion, and group_Manager's life and
                // energy stay untouched.
                Teleporter_Manager.ActiveRegion = lastRegion;
                Teleporter_Manager.mayChangeRegion = true;
                game_Manager.stage = 1;
                uI_Freemode.SetActive(true);
                uI_Fighting.SetActive(false);
            }
        }
    }

    // Buttons Functions:
    public void ChangeStage(int s)
    {
        // Leaving the main action menu closes the run confirmation panel.
        if(fightingStage == 1)
        {
            panel_F_RunFromBattle_Animator.SetBool("On", false);
        }

        fightingStage = s;
    }

    public void GoToSkills()
    {
        ChangeStage(2);
    }

    public void GoToItems()
    {
        ChangeStage(3);

        // Switches to the item menu, then asks the inventory to fill the item slots.
        inventory_Manager.ManageSlots();
    }

    public void UseItem()
    {
        // Maps the acting fighter's name to a player slot, with Rhino mapped to Feldon's slot 2;
        // any other name leaves 0.
        int playerNumber = 0;

        for (int i = 1; i <= poss_PlayerNames.Length - 1; i++)
        {
            if (turnName == poss_PlayerNames[i])
            {
                playerNumber = i;
            }
        }

        if(turnName == "Rhino")
        {
            playerNumber = 2;
        }

        // The inventory applies the chosen item to that slot, and the turn then ends without
        // KillChar, since nobody is damaged here.
        inventory_Manager.mayUseItem = true;
        inventory_Manager.ItemUsageOnChar(playerNumber);
        turnStage = 5;
        timerToTurnStage = 0;
        charactersActiveButtons = 0;
        RefreshLifeStats();
    }

    public void ManageSlots_F()
    {
    }

    public void OpenRunPanel()
    {
        // Toggles the run confirmation panel.
        if (panel_F_RunFromBattle_Animator.GetBool("On"))
        {
            panel_F_RunFromBattle_Animator.SetBool("On", false);
        }
        else if (!panel_F_RunFromBattle_Animator.GetBool("On"))
        {
            panel_F_RunFromBattle_Animator.SetBool("On", true);
        }
    }

    /// <summary>
    /// Confirm button of the run panel: the battle ends as not won, the group stays, and RunOff
    /// takes the party back to free roam. RunOff never resets its timer, so it is reset here.
    /// </summary>
    public void RunAway()
    {
        // Clearing battleStarted stops Battle at once with no win or lose sequence, since
        // battleFinished stays false.
        panel_F_RunFromBattle_Animator.SetBool("On", false);
        battleStarted = false;
        fighting_Start.fightWon = false;
        fighting_Start.fightEnded = true;
        music_Manager.changeMusicFreeRoam = true;
        timerToRunOff = 0;
        runOff = true;
    }

    private void SelectRegion()
    {
        // Shows the backdrop for the region where the battle started; any other region name leaves
        // all three hidden.
        string region = lastRegion;

        region_DarkForrest.SetActive(false);
        region_GreenForrest.SetActive(false);
        region_PinkForrest.SetActive(false);

        // Two region names map to each backdrop.
        if (region == "Region_DarkForrest" || region == "Region_DarkForrest2")
        {
            region_DarkForrest.SetActive(true);
        }
        else if (region == "Region_PinkForrest" || region == "Region_FlowerCity")
        {
            region_PinkForrest.SetActive(true);
        }
        else if (region == "Region_LittleCity" || region == "Region_BigCityEntrance")
        {
            region_GreenForrest.SetActive(true);
        }
    }
}
