/*
 * Tracks which kind of device the player used last and turns button presses into stage changes for
 * the active scene. Each frame, Update runs GetInput, which reads keys and joystick buttons and
 * moves game_Manager.stage according to the scene name and the current stage. LateUpdate then runs
 * ChooseInputMethod, ChangeButtonImages and ChangeEventSystemCurrent, so the prompt icons and the
 * selected UI element follow the stage set earlier in that same frame. The chosen method is saved
 * in PlayerPrefs under "InputMethod" and read back in Start. UI objects are found by name, or by
 * the "Manager" tag, at the moment they are needed.
 */
using UnityEngine.SceneManagement;
using UnityEngine.EventSystems;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Game_Manager, Talk_Manager, Music_Manager, Inventory_Manager and Group_Manager are all fetched
/// with GetComponent, so they must sit on the same GameObject as this component.
/// </summary>
public class InputMethod_Manager : MonoBehaviour
{

    /// <summary>
    /// Current input method: 1 is touch, 2 is keyboard and 3 is joystick. It starts from the saved
    /// PlayerPrefs value. That value is 0 when nothing was saved, and it stays 0 until one of the
    /// watched keys, a touch or a joystick button is seen.
    /// </summary>
    public int inputMethod;
    /// <summary>
    /// Method the prompts were last laid out for. It starts at 0, so a saved 2 or 3 already differs
    /// from it, and the first LateUpdate in MainGame, MiniGolf or BouncyBalls builds the icons
    /// without waiting for input. A saved 0 leaves them untouched until input arrives.
    /// </summary>
    private int lastInputMethod;
    /// <summary>
    /// Captured once in Start; every scene-name test below compares against this copy, not against
    /// a scene loaded later.
    /// </summary>
    private Scene currentScene;

    //images
    public Sprite button_A_j;
    public Sprite button_B_j;
    public Sprite button_X_j;
    public Sprite button_Y_j;
    public Sprite button_Start_j;
    public Sprite button_Select_j;

    /// <summary>
    /// Sprites are assigned in the Inspector. ChangeButtonImages puts the _k sprites on prompts in
    /// its keyboard branch and the _j sprites in its joystick branch.
    /// </summary>
    public Sprite button_Space_k;
    public Sprite button_Q_k;
    public Sprite button_E_k;
    public Sprite button_Enter_k;
    public Sprite button_Esc_k;
    public Sprite button_F_k;
    public Sprite button_M_k;

    public Sprite button_blank;

    /// <summary>
    /// Raised when the action key is pressed in MainGame stage 1 or when GetInputTrue is called.
    /// Being static, it is shared by every instance and keeps its value across scene loads, so
    /// Start clears it whenever a new instance starts. Apart from Start, this class only ever sets
    /// it.
    /// </summary>
    public static bool getInput;

    //script ref
    Game_Manager game_Manager;
    /// <summary>
    /// Fetched in Awake, while game_Manager is fetched later in Start; both happen before the first
    /// Update reads them.
    /// </summary>
    Talk_Manager talk_Manager;
    Music_Manager music_Manager;
    Inventory_Manager inventory_Manager;
    Group_Manager group_Manager;

    /// <summary>
    /// Every focus change in this class goes through this EventSystem, found by the name
    /// "EventSystem".
    /// </summary>
    EventSystem eventSystem;
    /// <summary>
    /// Stage for which a selection was last applied. It is written only while the joystick is the
    /// input method, so stage changes made under keyboard or touch are picked up the next time the
    /// joystick is used.
    /// </summary>
    int last_gameStage;

    /// <summary>
    /// These are kept from Awake because the icon code or the inventory deactivates them, and GameObject.Find
    /// cannot locate inactive objects afterwards.
    /// </summary>
    GameObject Image_Input_ChickenCatch;
    GameObject Image_Input_ChickenCatch_1;
    GameObject ButtonItemUsage;

    /// <summary>
    /// Awake runs before Start and before any Update, so these references exist in time. The three
    /// cached UI objects are found here while still active, so they must be enabled in the scene
    /// when it loads.
    /// </summary>
    void Awake(){
        eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();

        talk_Manager = GetComponent<Talk_Manager>();
        music_Manager = GetComponent<Music_Manager>();
        inventory_Manager = GetComponent<Inventory_Manager>();
        group_Manager = GetComponent<Group_Manager>();

        Image_Input_ChickenCatch = GameObject.Find("Image_Input_ChickenCatch");
        Image_Input_ChickenCatch_1 = GameObject.Find("Image_Input_ChickenCatch_1");
        ButtonItemUsage = GameObject.Find("ButtonItemUsage");
    }

	// Use this for initialization
	void Start () {
        currentScene = SceneManager.GetActiveScene();
        // PlayerPrefs.GetInt returns 0 for a missing key, which matches none of 1, 2 or 3, so no
        // layout branch applies until input is seen.
        inputMethod = PlayerPrefs.GetInt("InputMethod");
        // Reset at every start because the static flag would otherwise carry over from the
        // previous scene's instance.
        getInput = false;
        // Unity runs Start before the first Update, so GetInput finds game_Manager ready.
        game_Manager = GetComponent<Game_Manager>();
    }
	
	// Update is called once per frame
	void LateUpdate (){
        // GetKeyDown still reports this frame's presses in LateUpdate. Detection runs before
        // ChangeButtonImages, so the icons switch in the same frame the device changes.
        ChooseInputMethod();

        ChangeButtonImages();

        // Runs after GetInput has changed the stage in Update, so the focused button follows the
        // new stage without a frame's delay.
        ChangeEventSystemCurrent();
	}

    void Update(){

        // All stage changes driven by keys happen here, before LateUpdate reacts to them.
        GetInput();
       
    }

    /// <summary>
    /// Selects the named object regardless of input method. GameObject.Find returns null for a
    /// missing or inactive name, and passing null clears the current selection.
    /// </summary>
    public void ChangeEventSystemManualMode(string objName){

        eventSystem.SetSelectedGameObject(GameObject.Find(objName));

    }

    /// <summary>
    /// The test order sets the priority: keyboard keys first, then touches, then joystick buttons 0
    /// to 7. If a key and a touch arrive in one frame, the method becomes 2. Keys outside the list,
    /// such as M or F, leave the method unchanged, and with no matching input the previous value
    /// stays.
    /// </summary>
    void ChooseInputMethod(){
        //keyboard
        if ( Input.GetKeyDown(KeyCode.A) || Input.GetKeyDown(KeyCode.S) || Input.GetKeyDown(KeyCode.D) || Input.GetKeyDown(KeyCode.W) ||
            Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Space) || Input.GetKeyDown(KeyCode.Return) || Input.GetKeyDown(KeyCode.Q)
            || Input.GetKeyDown(KeyCode.E)){

            inputMethod = 2;

        }
        //touch
        else if (Input.touchCount > 0){

            inputMethod = 1;

        }
        //joystick
        else if (Input.GetKeyDown(KeyCode.Joystick1Button0) || Input.GetKeyDown(KeyCode.Joystick1Button1) || Input.GetKeyDown(KeyCode.Joystick1Button2) || Input.GetKeyDown(KeyCode.Joystick1Button3) || Input.GetKeyDown(KeyCode.Joystick1Button4) || Input.GetKeyDown(KeyCode.Joystick1Button5) || Input.GetKeyDown(KeyCode.Joystick1Button6) || Input.GetKeyDown(KeyCode.Joystick1Button7)){

            inputMethod = 3;

        }

        
    }

    /// <summary>
    /// Stages are chained with else if, so only one stage branch runs per call and a stage set by
    /// one press is not handled again in the same frame. For example, in MainGame, Escape at stage
    /// 1 sets stage 4. The stage 4 test that would send Escape back to 1 is not reached until the
    /// next frame.
    /// </summary>
    void GetInput(){

        //StartMenu
        if (currentScene.name == "StartMenu"){
            if (game_Manager.stage == 1){

                if (Input.GetKeyDown(KeyCode.Escape)){


                }

            }
            else if (game_Manager.stage == 2){

                if (Input.GetKeyDown(KeyCode.Escape)){


                }

            }
            else if (game_Manager.stage == 3){

                // Stages 3 to 6 of the start menu all return to stage 2 on Escape or joystick
                // button 1.
                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

                    game_Manager.stage = 2;

                }

            }
            else if (game_Manager.stage == 4){

                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

                    game_Manager.stage = 2;

                }

            }
            else if (game_Manager.stage == 5){

                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

                    game_Manager.stage = 2;

                }

            }
            else if (game_Manager.stage == 6){

                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

                    game_Manager.stage = 2;

                }

            }
        }

        //MainGame
        else if (currentScene.name == "MainGame")
        {
            if (game_Manager.stage == 1){

                // E or joystick button 0 only raises the static getInput flag; the stage stays at
                // 1.
                if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.Joystick1Button0)){

                    getInput = true;

                }
                else if (Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.Joystick1Button2)){

                    // The slots are refreshed and the first item's details shown before the stage
                    // changes. The selection is set here for every input method, whereas
                    // ChangeEventSystemCurrent would set it only for the joystick.
                    inventory_Manager.ManageSlots();
                    inventory_Manager.ChangeItemDetails(1);

                    eventSystem.SetSelectedGameObject(GameObject.Find("ItemSlot_1"));

                    game_Manager.stage = 2;

                }
                else if (Input.GetKeyDown(KeyCode.M) || Input.GetKeyDown(KeyCode.Joystick1Button6)){

                    game_Manager.stage = 6;

                }
                else if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button7)){

                    // Pausing pairs stage 4 with a time scale of 0; leaving stage 4 through the
                    // branch below restores 1.
                    game_Manager.stage = 4;
                    game_Manager.ChangeTimeScale(0);

                }

            }
            else if (game_Manager.stage == 2){

                if (Input.GetKeyDown(KeyCode.Q) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button2) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

                    game_Manager.stage = 1;

                }

                // This is a separate if, not part of the chain above, so it is tested even when
                // the previous check has just set stage 1 in this frame. With both pressed
                // together, the stage ends at 11.
                if (Input.GetKeyDown(KeyCode.JoystickButton3)){

                    game_Manager.stage = 11;

                }

            }
            else if (game_Manager.stage == 3){

                // In stage 3, every listed key advances the dialogue through talk_Manager.NextTalk
                // instead of changing the stage here.
                if (Input.GetKeyDown(KeyCode.E) || Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button0)){

                    talk_Manager.NextTalk();

                }

            }
            else if (game_Manager.stage == 4){

                // In MainGame, this branch is the only place in the class that sets the time scale
                // back to 1.
                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

                    game_Manager.stage = 1;
                    game_Manager.ChangeTimeScale(1);

                }
            }
            else if (game_Manager.stage == 5){

                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button3) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

                    game_Manager.stage = 1;

                }
            }
            else if (game_Manager.stage == 6){

                // M and joystick button 6 open stage 6 from stage 1 and close it here, so each
                // acts as a toggle.
                if (Input.GetKeyDown(KeyCode.M) || Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button6) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

                    game_Manager.stage = 1;

                }

            }
            else if (game_Manager.stage == 7){

                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button1) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

                    // Stage 7 steps back to stage 4 without touching the time scale.
                    game_Manager.stage = 4;

                }

            }
            else if (game_Manager.stage == 8){

                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

                    // The stage is reset first. Then the panel and canvas named after
                    // game_Manager.miniGameMode are torn down through MiniGame_Play.DestroyGO. A
                    // mode other than the two listed only resets the stage.
                    game_Manager.stage = 1;

                    if (game_Manager.miniGameMode == "MiniGolf"){

                        GameObject.Find("Panel_PlayMiniGolf").GetComponent<MiniGame_Play>().DestroyGO("Canvas_PlayMiniGolf");

                    }
                    else if (game_Manager.miniGameMode == "BouncyBalls"){

                        GameObject.Find("Panel_PlayBouncyBalls").GetComponent<MiniGame_Play>().DestroyGO("Canvas_PlayBouncyBalls");

                    }

                }

            }
            else if (game_Manager.stage == 11){

                // Stage 11, entered from stage 2, goes back to stage 2 on Escape or joystick
                // button 1.
                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button1)){
                     
                    game_Manager.stage = 2;

                }
            }
        }

        //MiniGolf
        else if (currentScene.name == "MiniGolf"){

            // Stages 1 and 2 form a pause toggle. Escape or joystick button 7 from stage 1 sets
            // stage 2 with a time scale of 0. The same buttons, or button 1, from stage 2 return
            // to stage 1 with a time scale of 1.
            if (game_Manager.stage == 1){

                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button7)){

                    game_Manager.stage = 2;
                    game_Manager.ChangeTimeScale(0);

                }

            }
            else if(game_Manager.stage == 2){

                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

                    game_Manager.stage = 1;
                    game_Manager.ChangeTimeScale(1);

                }

            }
            else if (game_Manager.stage == 3) {

                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button1))
                {

                    // The Manager-tagged object is looked up on each press. A won round moves to
                    // stage 5; otherwise the player goes back to stage 2.
                    if (GameObject.FindGameObjectWithTag("Manager").GetComponent<MiniGolf_Manager>().won){

                        game_Manager.stage = 5;

                    }
                    else{

                        game_Manager.stage = 2;

                    }

                }

            }
            else if (game_Manager.stage == 4){

                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button1))
                {

                    if (GameObject.FindGameObjectWithTag("Manager").GetComponent<MiniGolf_Manager>().won){

                        game_Manager.stage = 5;

                    }
                    else{

                        game_Manager.stage = 2;

                    }

                }
            }

        }

        //BouncyBalls
        else if (currentScene.name == "BouncyBalls"){

            if (game_Manager.stage == 1){

                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button7)){

                    game_Manager.stage = 2;
                    game_Manager.ChangeTimeScale(0);

                }

            }
            else if (game_Manager.stage == 2){

                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button7) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

                    game_Manager.stage = 1;
                    game_Manager.ChangeTimeScale(1);

                }

            }
            else if (game_Manager.stage == 3){

                if (Input.GetKeyDown(KeyCode.Escape) || Input.GetKeyDown(KeyCode.Joystick1Button1)){

                    // Same pattern as in MiniGolf: gameOver on the BouncyBalls manager selects
                    // stage 4, otherwise stage 2.
                    if (GameObject.FindGameObjectWithTag("Manager").GetComponent<BouncyBalls_Manager>().gameOver){

                        game_Manager.stage = 4;

                    }
                    else{

                        game_Manager.stage = 2;

                    }

                }

            }

        }

        
    }


    /// <summary>
    /// Moves UI focus to a fixed button for the current stage. It does so only while the joystick
    /// is in use and only once per stage change, so the player's own navigation within a stage is
    /// not overwritten every frame. A stage with no branch still updates last_gameStage and keeps
    /// whatever is selected.
    /// </summary>
    void ChangeEventSystemCurrent(){

        //StartMenu
        if (currentScene.name == "StartMenu"){
            // last_gameStage starts at 0, so the first joystick frame in any numbered stage
            // applies a selection.
            if(inputMethod == 3 && game_Manager.stage != last_gameStage)
            {
                if(game_Manager.stage == 1){
                
                    eventSystem.SetSelectedGameObject(GameObject.Find("Button_Logo"));

                }
                else if(game_Manager.stage == 2){
                
                    eventSystem.SetSelectedGameObject(GameObject.Find("ButtonPlayDemo"));

                }
                else if(game_Manager.stage == 3){
                
                    eventSystem.SetSelectedGameObject(GameObject.Find("Button_Portuguese"));

                }
                else if(game_Manager.stage == 4){
                
                    eventSystem.SetSelectedGameObject(GameObject.Find("Button_Web_JN"));

                }
                else if(game_Manager.stage == 5){
                
                    eventSystem.SetSelectedGameObject(GameObject.Find("Button_Twitter_LP"));

                }
                else if(game_Manager.stage == 6){

                    eventSystem.SetSelectedGameObject(GameObject.Find("ButtonCancel"));

                }

                last_gameStage = game_Manager.stage;
            }
        }

        //MainGame
        else if (currentScene.name == "MainGame"){
            if (inputMethod == 3 && game_Manager.stage != last_gameStage)
            {
                if (game_Manager.stage == 1){

                    // Gameplay stages clear the selection so that no button keeps focus during
                    // play.
                    eventSystem.SetSelectedGameObject(null);

                }
                else if (game_Manager.stage == 2){

                    eventSystem.SetSelectedGameObject(GameObject.Find("ItemSlot_1"));

                }
                else if (game_Manager.stage == 3){

                    eventSystem.SetSelectedGameObject(null);

                }
                else if (game_Manager.stage == 4){

                    eventSystem.SetSelectedGameObject(GameObject.Find("Button_Sounds"));

                }
                else if (game_Manager.stage == 5){

                    eventSystem.SetSelectedGameObject(null);

                }
                else if (game_Manager.stage == 6){

                    eventSystem.SetSelectedGameObject(null);

                }
                else if (game_Manager.stage == 7){

                    eventSystem.SetSelectedGameObject(GameObject.Find("Button_Cancel_SureExit"));

                }
                else if (game_Manager.stage == 8){

                    // Stage 8 picks its first button from miniGameMode; any other mode leaves the
                    // selection as it was.
                    if (game_Manager.miniGameMode == "MiniGolf")
                    {

                        eventSystem.SetSelectedGameObject(GameObject.Find("1_MiniGolf"));

                    }
                    else if (game_Manager.miniGameMode == "BouncyBalls")
                    {

                        eventSystem.SetSelectedGameObject(GameObject.Find("Button_PlayBouncyBalls"));

                    }

                }
                else if (game_Manager.stage == 11){

                    eventSystem.SetSelectedGameObject(GameObject.Find("Button_Cancel_SureDiscard"));

                }
                else if (game_Manager.stage == 15){

                    eventSystem.SetSelectedGameObject(GameObject.Find("StoreSlot_1"));

                }

                last_gameStage = game_Manager.stage;
            }
        }

        //MiniGolf
        else if (currentScene.name == "MiniGolf"){
            if (inputMethod == 3 && game_Manager.stage != last_gameStage)
            {
                if (game_Manager.stage == 1)
                {

                    eventSystem.SetSelectedGameObject(null);

                }
                else if (game_Manager.stage == 2)
                {

                    eventSystem.SetSelectedGameObject(GameObject.Find("Button_Sounds"));

                }
                else if (game_Manager.stage == 3){

                    eventSystem.SetSelectedGameObject(GameObject.Find("Button_Cancel"));

                }
                else if (game_Manager.stage == 4){

                    eventSystem.SetSelectedGameObject(GameObject.Find("1"));

                }
                else if (game_Manager.stage == 5){

                    eventSystem.SetSelectedGameObject(GameObject.Find("Button_NextTrack"));

                }

                last_gameStage = game_Manager.stage;
            }
        }

        //BouncyBalls
        else if (currentScene.name == "BouncyBalls"){
            if (inputMethod == 3 && game_Manager.stage != last_gameStage)
            {
                if (game_Manager.stage == 1){

                    eventSystem.SetSelectedGameObject(null);

                }
                else if (game_Manager.stage == 2){

                    eventSystem.SetSelectedGameObject(GameObject.Find("Button_Sounds"));

                }
                else if (game_Manager.stage == 3){

                    eventSystem.SetSelectedGameObject(GameObject.Find("Button_Cancel"));

                }
                else if (game_Manager.stage == 4){

                    eventSystem.SetSelectedGameObject(GameObject.Find("Button_PlayAgain"));

                }

                last_gameStage = game_Manager.stage;
            }
        }
       



    }

    /// <summary>
    /// Switches the on-screen prompts between the touch, keyboard and joystick layouts. The work is
    /// done only on the frame inputMethod differs from lastInputMethod, so the many GameObject.Find
    /// calls are paid once per switch rather than every frame.
    /// </summary>
    void ChangeButtonImages(){
        //MainGame
        if (currentScene.name == "MainGame")
        {
            if (inputMethod != lastInputMethod)
            {
                //no button
                if (inputMethod == 1 || inputMethod == 2)
                {
                    // Components are switched with enabled rather than SetActive, so these
                    // GameObjects stay active and GameObject.Find can still reach them at the next
                    // switch.
                    GameObject.Find("Image_Input_InventoryAccess").GetComponent<Image>().enabled = false;
                    GameObject.Find("Image_Input_PartyAccess").GetComponent<Image>().enabled = false;
                    GameObject.Find("Image_Input_MapAccess").GetComponent<Image>().enabled = false;
                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().enabled = false;

                    GameObject.Find("Button_Pause").GetComponent<Image>().enabled = true;

                    //ItemUsage
                    ButtonItemUsage.GetComponent<Image>().enabled = true;
                    ButtonItemUsage.GetComponent<Button>().enabled = true;
                    GameObject.Find("Text_ButtonItemUsage").GetComponent<Text>().enabled = true;
                    GameObject.Find("ItemUsageJoystick").GetComponent<Image>().enabled = false;
                    GameObject.Find("Text_ItemUsageJoystick").GetComponent<Text>().enabled = false;

                    //ItemDiscard
                    GameObject.Find("ButtonItemDiscard").GetComponent<Image>().enabled = true;
                    GameObject.Find("ButtonItemDiscard").GetComponent<Button>().enabled = true;
                    GameObject.Find("ItemDiscardJoystick").GetComponent<Image>().enabled = false;
                    GameObject.Find("Text_ItemDiscardJoystick").GetComponent<Text>().enabled = false;

                    //ItemStore
                    GameObject.Find("ButtonStoreUsage").GetComponent<Image>().enabled = true;
                    GameObject.Find("ButtonStoreUsage").GetComponent<Button>().enabled = true;
                    GameObject.Find("Text_ButtonItemStore").GetComponent<Text>().enabled = true;
                    GameObject.Find("StoreUsageJoystick").GetComponent<Image>().enabled = false;
                    GameObject.Find("Text_StoreUsageJoystick").GetComponent<Text>().enabled = false;
                    GameObject.Find("Button_Qnt_Plus").GetComponent<Image>().enabled = true;
                    GameObject.Find("Button_Qnt_Plus").GetComponent<Button>().enabled = true;
                    GameObject.Find("Button_Qnt_Minus").GetComponent<Image>().enabled = true;
                    GameObject.Find("Button_Qnt_Minus").GetComponent<Button>().enabled = true;
                    GameObject.Find("StorePlusJoystick").GetComponent<Image>().enabled = false;
                    GameObject.Find("Text_StorePlusJoystick").GetComponent<Text>().enabled = false;
                    GameObject.Find("StoreMinusJoystick").GetComponent<Image>().enabled = false;
                    GameObject.Find("Text_StoreMinusJoystick").GetComponent<Text>().enabled = false;




                    Image_Input_ChickenCatch.SetActive(false);
                    Image_Input_ChickenCatch_1.SetActive(false);
                 
                    // Centred text fills the space left by the hidden catch images; the keyboard
                    // and joystick layouts align it left, beside the images.
                    GameObject.Find("Text_Input_ChickenCatch_1").GetComponent<Text>().alignment = TextAnchor.MiddleCenter;
                    GameObject.Find("Text_Input_ChickenCatch_2").GetComponent<Text>().alignment = TextAnchor.MiddleCenter;

                }

                //keyboard
                if (inputMethod == 2)
                {
                    // Keyboard re-enables the action icon hidden just above and gives it the E
                    // sprite. It also shows the catch prompt with the F sprite.
                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().enabled = true;
                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().sprite = button_E_k;

                    Image_Input_ChickenCatch.SetActive(true);
                    Image_Input_ChickenCatch_1.SetActive(true);

                    Image_Input_ChickenCatch.GetComponent<Image>().sprite = button_F_k;

                    GameObject.Find("Text_Input_ChickenCatch_1").GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
                    GameObject.Find("Text_Input_ChickenCatch_2").GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
                }
                //joystick
                else if(inputMethod == 3)
                {

                    // Joystick reverses the shared step. Prompts with joystick sprites appear, and
                    // the clickable buttons have their Image and Button components turned off.
                    GameObject.Find("Image_Input_InventoryAccess").GetComponent<Image>().enabled = true;
                    GameObject.Find("Image_Input_PartyAccess").GetComponent<Image>().enabled = true;
                    GameObject.Find("Image_Input_MapAccess").GetComponent<Image>().enabled = true;
                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().enabled = true;

                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().sprite = button_A_j;

                    GameObject.Find("Button_Pause").GetComponent<Image>().enabled = false;

                    //ItemUsage
                    ButtonItemUsage.GetComponent<Image>().enabled = false;
                    ButtonItemUsage.GetComponent<Button>().enabled = false;
                    GameObject.Find("Text_ButtonItemUsage").GetComponent<Text>().enabled = false;
                    GameObject.Find("ItemUsageJoystick").GetComponent<Image>().enabled = true;
                    GameObject.Find("Text_ItemUsageJoystick").GetComponent<Text>().enabled = true;

                    //ItemDiscard
                    GameObject.Find("ButtonItemDiscard").GetComponent<Image>().enabled = false;
                    GameObject.Find("ButtonItemDiscard").GetComponent<Button>().enabled = false;
                    GameObject.Find("ItemDiscardJoystick").GetComponent<Image>().enabled = true;
                    GameObject.Find("Text_ItemDiscardJoystick").GetComponent<Text>().enabled = true;

                    //ItemStore
                    GameObject.Find("ButtonStoreUsage").GetComponent<Image>().enabled = false;
                    GameObject.Find("ButtonStoreUsage").GetComponent<Button>().enabled = false;
                    GameObject.Find("Text_ButtonItemStore").GetComponent<Text>().enabled = false;
                    GameObject.Find("StoreUsageJoystick").GetComponent<Image>().enabled = true;
                    GameObject.Find("Text_StoreUsageJoystick").GetComponent<Text>().enabled = true;
                    GameObject.Find("Button_Qnt_Plus").GetComponent<Image>().enabled = false;
                    GameObject.Find("Button_Qnt_Plus").GetComponent<Button>().enabled = false;
                    GameObject.Find("Button_Qnt_Minus").GetComponent<Image>().enabled = false;
                    GameObject.Find("Button_Qnt_Minus").GetComponent<Button>().enabled = false;
                    GameObject.Find("StorePlusJoystick").GetComponent<Image>().enabled = true;
                    GameObject.Find("Text_StorePlusJoystick").GetComponent<Text>().enabled = true;
                    GameObject.Find("StoreMinusJoystick").GetComponent<Image>().enabled = true;
                    GameObject.Find("Text_StoreMinusJoystick").GetComponent<Text>().enabled = true;




                    Image_Input_ChickenCatch.SetActive(true);
                    Image_Input_ChickenCatch_1.SetActive(true);

                    Image_Input_ChickenCatch.GetComponent<Image>().sprite = button_B_j;

                    GameObject.Find("Text_Input_ChickenCatch_1").GetComponent<Text>().alignment = TextAnchor.MiddleLeft;
                    GameObject.Find("Text_Input_ChickenCatch_2").GetComponent<Text>().alignment = TextAnchor.MiddleLeft;

                }

                // Saving here lets the next scene start with this layout. lastInputMethod is
                // updated only after the layout has been applied.
                PlayerPrefs.SetInt("InputMethod", inputMethod);

                lastInputMethod = inputMethod;

                // Only the MainGame branch marks UI_Manager as ready, and it does so on each
                // switch.
                GameObject.FindGameObjectWithTag("Manager").GetComponent<UI_Manager>().ready = true;

            }
        }

        //MiniGolf
        else if(currentScene.name == "MiniGolf"){

            // MiniGolf only swaps the action icon and the pause button. Keyboard gets the Enter
            // sprite and joystick the A sprite, with the pause image hidden for joystick. For
            // touch, the action icon is hidden and the pause image stays visible.
            if (inputMethod != lastInputMethod){
                //no button
                if (inputMethod == 1 || inputMethod == 2)
                {
                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().enabled = false;

                    GameObject.Find("Button_Pause").GetComponent<Image>().enabled = true;
                }

                //keyboard
                if (inputMethod == 2)
                {
                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().enabled = true;
                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().sprite = button_Enter_k;

                }
                else if (inputMethod == 3)
                {
                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().enabled = true;

                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().sprite = button_A_j;

                    GameObject.Find("Button_Pause").GetComponent<Image>().enabled = false;
                }

                PlayerPrefs.SetInt("InputMethod", inputMethod);

                lastInputMethod = inputMethod;

            }
        }

        //BouncyBalls
        else if(currentScene.name == "BouncyBalls"){

            // Follows the same layout rules as the MiniGolf branch.
            if (inputMethod != lastInputMethod){
                //no button
                if (inputMethod == 1 || inputMethod == 2)
                {
                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().enabled = false;

                    GameObject.Find("Button_Pause").GetComponent<Image>().enabled = true;
                }

                //keyboard
                if (inputMethod == 2)
                {
                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().enabled = true;
                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().sprite = button_Enter_k;

                }
                else if (inputMethod == 3)
                {
                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().enabled = true;

                    GameObject.Find("Image_Input_ActionButton_1").GetComponent<Image>().sprite = button_A_j;

                    GameObject.Find("Button_Pause").GetComponent<Image>().enabled = false;
                }

                PlayerPrefs.SetInt("InputMethod", inputMethod);

                lastInputMethod = inputMethod;

            }
        }


    }

    /// <summary>
    /// Lets other code raise the same static getInput flag as the action key does in MainGame stage
    /// 1.
    /// </summary>
    public void GetInputTrue(){

        getInput = true;

    }

}
