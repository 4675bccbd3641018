/*
 * Keeps the party's twelve-slot inventory, the coin total and the store's buy and sell screens in
 * step with Unity UI elements, and applies item effects to characters both outside and during
 * fights. Awake caches UI objects by name and reads the item table into parallel arrays of names,
 * sell values, usability codes and sprites that all share one row index, so every lookup from a
 * slot or store name first searches itemNames for the matching row. Inventory slots are kept
 * packed from slot 1: each path that empties a slot shifts the later slots down, and several
 * checks rely on that, such as treating an empty slot 1 as an empty inventory. Game_Manager.stage
 * picks which UI is redrawn and where control goes after an item is used, and the redraw methods
 * such as ManageSlots must run after any change to itemSlotName or itemQnt.
 */
using UnityEngine;
using UnityEngine.UI;

public class Inventory_Manager : MonoBehaviour {

    public bool storeIsActive;

    /// <summary>
    /// Drawn in an empty inventory slot; itemNull2 is assigned to hidden store slots in buy mode.
    /// </summary>
    public Sprite itemNull;
    public Sprite itemNull2;
    /// <summary>
    /// Buying subtracts store_TotalValue and selling adds it; ManageMoney writes it to text_Money
    /// or text_MoneyStore each frame, depending on the stage.
    /// </summary>
    public int coins;
    int lastMainGameStage;
    /// <summary>
    /// Set by ChangeBuySell; picks the branch taken in ChangeStoreDetails, ChangeQnt and BuySell.
    /// </summary>
    public bool areYouBuying;

    /// <summary>
    /// Awake sizes these six arrays to 13 and fills indices 1 to 12, so an index equals the slot
    /// number in the scene object names and index 0 stays null.
    /// </summary>
    public Image[] itemSlot_Image;
    public Image[] itemQnt_Image;
    public Text[] itemQnt_Text;

    public Image[] storeSlot_Image;
    public Image[] storePrice_Image;
    public Text[] storePrice_Text;

    TextAsset gameItems;
    /// <summary>
    /// Parallel arrays built from the item table: row i of each describes the same item, and row 0
    /// is never parsed from the file, so every lookup loop starts at 1.
    /// </summary>
    string[] itemNames;
    Sprite[] itemSprites;
    int[] itemSellValues;

    /// <summary>
    /// Slot contents for slots 1 to 12. A slot is empty when its quantity is 0, and the filled
    /// slots stay contiguous from slot 1 because each removal shifts the later slots down.
    /// </summary>
    public string[] itemSlotName;
    public int[] itemQnt;
    /// <summary>
    /// Awake reallocates this array per item-table row, so it is indexed by the row found in
    /// itemNames, not by slot number.
    /// </summary>
    public int[] itemUsable; // 0 = can't be used/ not usable     1 = usable without fighting     2 = usable only while fighting     3 = usable anytime

    /// <summary>
    /// Set when a main-game item needs a target character; ItemUsageOnChar does nothing until it is
    /// true, and it is cleared once the selected stack runs out.
    /// </summary>
    public bool mayUseItem;
    /// <summary>
    /// When a stack runs out in stage 12, these drive a one-second wait in Update before the stage
    /// changes to 2.
    /// </summary>
    bool itemUsedOnChar;
    float itemUsedTimer;

    public string[] storeSlotName;
    public int[] storePrice;
    /// <summary>
    /// Quantity held in the slot shown in sell mode; ChangeQnt won't raise store_Qnt above it.
    /// </summary>
    int storeQnt_ItemQnt;

    /// <summary>
    /// The repacking loops advance this while they shift slots, so callers save the starting slot
    /// in cd_itemSlotToRefresh before looping.
    /// </summary>
    public int itemSlotSelected;
    public string itemSlotSelectedName;
    /// <summary>
    /// In buy mode this indexes storeSlotName; in sell mode it indexes itemSlotName and itemQnt.
    /// </summary>
    public int storeSlotSelected;


    TextAsset txtAsset;
    string[] txtString;

    // Inventory Elements

    Image ItemDetailImage_Image;
    Text ItemTitle_Text;
    Text ItemDetail_Text;
    Text ItemUsage_Text;
    Text ItemUsageDetail_Text;

    // Store Elements

    Image StoreDetailImage_Image;
    Text StoreTitle_Text;
    Text StoreDetail_Text;
    Text StoreUsage_Text;
    Text StoreUsageDetail_Text;

    Text text_Store_Qnt;
    Text text_Store_TotalValue;
    /// <summary>
    /// Units in the pending trade, reset to 1 by each ChangeStoreDetails; store_TotalValue is
    /// store_Qnt times store_SelectedBaseValue, which is the store price when buying and the table
    /// sell value when selling.
    /// </summary>
    int store_Qnt;
    int store_TotalValue;
    int store_SelectedBaseValue;

    Text text_ButtonItemStore_Text;   // UI Text of Buy/Sell Button (Text_SoreBuy or Text_StoreSell)
    Image panelBuySell_Image;
    public Sprite panelBuySell_buy;  // Sprite for PanelBuySell when it is on BUY mode
    public Sprite panelBuySell_sell; // Sprite for PanelBuySell when it is on SELL mode

    Text text_Money;
    Text text_MoneyStore;

    GameObject panel_CantSell_GameObject;
    GameObject panel_NoMoney_GameObject;
    GameObject panel_InventoryFull_GameObject;

    Button buttonItemDiscard_Button;
    Image buttonItemDiscard_Image;
    Image itemDiscardJoystick_Image;
    Text text_ItemDiscardJoystick_Text;

    /// <summary>
    /// Set in ChangeItemDetails: an item whose sell value is 0 is marked not discardable.
    /// </summary>
    bool discardable;

    GameObject buttonItemUsage_GameObject;
    Text text_UseItemDetail_Text;
    Text text_UseItemTitle_Text;
    Image useItemImage_Image;
    Text slotText_UseItem_Text;

    /// <summary>
    /// Title, usage detail and sprite of the item last shown by ChangeItemDetails; ItemUsage copies
    /// them onto the use-item panel when it hands over to character selection.
    /// </summary>
    string text_UseItemDetail;
    string text_UseItemTitle;
    Sprite useItemImage;

    Transform panel_ItemUsingStats_Transform;

    /// <summary>
    /// ItemUsage sets the timer to 60 on the first Aroma_Chicken and adds 60 while one is already
    /// in use.
    /// </summary>
    public bool aromaChickenInUse;
    public float aromaChickenTimer;

    //
    InputMethod_Manager inputMethod_Manager;
    Animator panel_ObjDetails_Animator;
    Animator panel_StoreDetails_Animator;
    Game_Manager game_Manager;
    Group_Manager group_Manager;
    Fighting_Manager fighting_Manager;
    Music_Manager music_Manager;

    /// <summary>
    /// Every lookup here uses GameObject.Find, which only returns active objects, so each named
    /// object, including the panels later toggled with SetActive, must exist and be active when
    /// Awake runs; otherwise GetComponent is called on null and throws. The manager components come
    /// from this same GameObject.
    /// </summary>
    void Awake (){

	// Find the Manager Objects 
	inputMethod_Manager = GameObject.FindGameObjectWithTag("Manager").GetComponent<InputMethod_Manager>();
	panel_ObjDetails_Animator = GameObject.Find("Panel_ObjDetails").GetComponent<Animator>();
	panel_StoreDetails_Animator = GameObject.Find("Panel_StoreDetails").GetComponent<Animator>();
	game_Manager = GetComponent<Game_Manager>();
	group_Manager = GetComponent<Group_Manager>();
	fighting_Manager = GetComponent<Fighting_Manager>();
	music_Manager = GetComponent<Music_Manager>();
		
	// Find the Inventory/Store Elements

	ItemDetailImage_Image = GameObject.Find("ItemDetailImage").GetComponent<Image>();
	ItemTitle_Text = GameObject.Find("ItemTitle").GetComponent<Text>();
	ItemDetail_Text = GameObject.Find("ItemDetail").GetComponent<Text>();
	ItemUsage_Text = GameObject.Find("ItemUsage").GetComponent<Text>();
	ItemUsageDetail_Text = GameObject.Find("ItemUsageDetail").GetComponent<Text>();

	StoreDetailImage_Image = GameObject.Find("StoreDetailImage").GetComponent<Image>();
	StoreTitle_Text = GameObject.Find("StoreTitle").GetComponent<Text>();
	StoreDetail_Text = GameObject.Find("StoreDetail").GetComponent<Text>();
	StoreUsage_Text = GameObject.Find("StoreUsage").GetComponent<Text>();
	StoreUsageDetail_Text = GameObject.Find("StoreUsageDetail").GetComponent<Text>();

	text_Store_Qnt = GameObject.Find("Text_Store_Qnt").GetComponent<Text>();
	text_Store_TotalValue = GameObject.Find("Text_Store_TotalValue").GetComponent<Text>();

	text_ButtonItemStore_Text = GameObject.Find("Text_ButtonItemStore").GetComponent<Text>();
	panelBuySell_Image = GameObject.Find("PanelBuySell").GetComponent<Image>();
	panel_CantSell_GameObject = GameObject.Find("Panel_CantSell");
	panel_NoMoney_GameObject = GameObject.Find("Panel_NoMoney");
	panel_InventoryFull_GameObject = GameObject.Find("Panel_InventoryFull");

	text_Money = GameObject.Find("Text_Money").GetComponent<Text>();
	text_MoneyStore = GameObject.Find("Text_MoneyStore").GetComponent<Text>();

	buttonItemDiscard_Button = GameObject.Find("ButtonItemDiscard").GetComponent<Button>();
	buttonItemDiscard_Image = GameObject.Find("ButtonItemDiscard").GetComponent<Image>();
	itemDiscardJoystick_Image = GameObject.Find("ItemDiscardJoystick").GetComponent<Image>();
	text_ItemDiscardJoystick_Text = GameObject.Find("Text_ItemDiscardJoystick").GetComponent<Text>();

	buttonItemUsage_GameObject = GameObject.Find("ButtonItemUsage");
	text_UseItemDetail_Text = GameObject.Find("Text_UseItemDetail").GetComponent<Text>();
	text_UseItemTitle_Text = GameObject.Find("Text_UseItemTitle").GetComponent<Text>();
	useItemImage_Image = GameObject.Find("UseItemImage").GetComponent<Image>();
	slotText_UseItem_Text = GameObject.Find("SlotText_UseItem").GetComponent<Text>();

	panel_ItemUsingStats_Transform = GameObject.Find("Panel_ItemUsingStats").GetComponent<Transform>();

	// Assign the Item Names, Values and Sprites

	gameItems = Resources.Load("TextFiles/ItemDetails/_GameItems") as TextAsset;
	// The table is split on newlines, and the four arrays get one entry per line so that an array
	// index is a table row.
	string[] line = gameItems.text.Split ("\n"[0]);
	itemNames = new string[line.Length];
	itemSellValues = new int[line.Length];
	itemUsable = new int[line.Length];
	itemSprites = new Sprite[line.Length];

	// Row 0 is skipped, and each later row needs at least three comma-separated fields: name, sell
	// value, usability code. int.Parse accepts surrounding white space, so a space after a comma
	// or a trailing carriage return still parses. Sprites are loaded by the exact item name, and
	// row 0 gets the Gold sprite.
	for (int i=1; i<=(line.Length-1); i++) {
	    string[] separatedData = line [i].Split (", "[0]);
	    itemNames [i] = separatedData [0];
	    itemSellValues [i] = int.Parse (separatedData [1]);
	    itemUsable [i] = int.Parse (separatedData [2]);
	    itemSprites [i] = Resources.Load<Sprite> ("InventoryItemSprites/" + separatedData [0]);
	}
	itemSprites [0] = Resources.Load<Sprite> ("InventoryItemSprites/Gold");

	// Find the Items Panels

	itemSlot_Image = new Image[13];
	itemQnt_Image = new Image[13];
	itemQnt_Text = new Text[13];

	// Scene objects are named ItemSlot_1 to ItemSlot_12, with matching SlotImage_ and SlotText_
	// counters; a missing one makes GetComponent throw.
	for (int i=1; i<=12; i++) {
	    itemSlot_Image [i] = GameObject.Find ("ItemSlot_" + i).GetComponent<Image> ();
	    itemQnt_Image [i] = GameObject.Find ("SlotImage_" + i).GetComponent<Image> ();
	    itemQnt_Text [i] = GameObject.Find ("SlotText_" + i).GetComponent<Text> ();
	}

	// Find the Store Items Panels

	storeSlot_Image = new Image[13];
	storePrice_Image = new Image[13];
	storePrice_Text = new Text[13];

	for (int i=1; i<=12; i++) {
	    storeSlot_Image [i] = GameObject.Find ("StoreSlot_" + i).GetComponent<Image> ();
	    storePrice_Image [i] = GameObject.Find ("StoreImage_" + i).GetComponent<Image> ();
	    storePrice_Text [i] = GameObject.Find ("StoreText_" + i).GetComponent<Text> ();
	}

	// Allocated at the same size as the UI arrays so that data slot n lines up with UI slot n;
	// every slot starts with a null name and quantity 0.
	itemSlotName = new string[13]; // coloca valor nnormais para itemSlotName (13 slots para os itens)
	itemQnt = new int[13]; // coloca valor nnormais para itemQnt (13 slots para os itens)
	storeSlotName = new string[13]; // coloca valor nnormais para StoreSlotName (13 slots para os itens)
	storePrice = new int[13]; // coloca valor nnormais para itemQnt (13 slots para a loja)
    }

    /// <summary>
    /// Runs after every Awake, so all references are set; all slots are empty at this point and
    /// show itemNull.
    /// </summary>
    void Start () {
	ManageSlots ();
    }

    void Update (){
	// Money text is refreshed every frame because coins changes in several places without a
	// redraw.
	ManageMoney();

	// Stage 15 flags the store as active on Game_Manager and stage 1 clears the flag; any other
	// stage leaves it as it is.
	if (game_Manager.stage != lastMainGameStage){

	    if(game_Manager.stage == 15) // Entered Store
	    {
		game_Manager.storeIsActive = true;

	    }else if(game_Manager.stage == 1) // Left Store
	    {
		game_Manager.storeIsActive = false;

	    }
	}

	// Started by ItemUsageOnChar when the last unit of a stack is used in stage 12. Once the
	// accumulated frame time passes one second, the stage goes to 2 and the flag clears, so this
	// runs once per trigger.
	if (itemUsedOnChar){

	    itemUsedTimer += Time.deltaTime;
	    if(itemUsedTimer > 1.0f){
		game_Manager.stage = 2;
		itemUsedTimer = 0;
		itemUsedOnChar = false;
	    }
	}
    }

    // Refresh Money on Panel_Money
    void ManageMoney(){

	// Only stages 2 and 15 write a money label; in any other stage both labels keep their last
	// text.
	if (game_Manager.stage == 2) {
	    text_Money.text = coins.ToString();

	} else if(game_Manager.stage == 15) {
	    text_MoneyStore.text = coins.ToString();
	}
    }

    // Gerencia Aparencia Inventario
    public void ManageSlots(){
	
	// Redraws all twelve slots from itemSlotName and itemQnt, into the fight-menu buttons in stage
	// 42 and into the inventory panel otherwise. An empty slot shows itemNull with its counter
	// hidden; a filled one gets the sprite of its table row and an "x" count, e.g. quantity 3
	// shows "x3". If no row matches, the slot keeps its previous sprite.
	if (game_Manager.stage == 42) { // Entered Inventory on Fight Menu
	    for (int i=1; i<=12; i++) {

		if(itemQnt [i] == 0){
		    fighting_Manager.button_F_Item_Image[i].enabled = true;
		    fighting_Manager.button_F_Item_Image[i].sprite = itemNull;
		    fighting_Manager.image_F_ItemQnt_Image[i].enabled = false;
		    fighting_Manager.text_F_ItemQnt_Text[i].enabled = false;
		}else{
		    fighting_Manager.button_F_Item_Image[i].enabled = true;
		    fighting_Manager.image_F_ItemQnt_Image[i].enabled = true;
		    fighting_Manager.text_F_ItemQnt_Text[i].enabled = true;

		    // The scan has no break, so if two rows shared a name, the later row's sprite would be
		    // used.
		    for(int j=1; j<=(itemNames.Length - 1); j++){
			if(itemSlotName[i] == itemNames[j]){
			    fighting_Manager.button_F_Item_Image[i].sprite = itemSprites[j];
			}
		    }

		    fighting_Manager.text_F_ItemQnt_Text[i].text = "x" + itemQnt[i].ToString();
		}
	    }

	}else{ // On Main Game

	    for (int i=1; i<=12; i++) {
		if(itemQnt [i] == 0){
		    itemSlot_Image[i].enabled = true;
		    itemSlot_Image[i].sprite = itemNull;
		    itemQnt_Image [i].enabled = false;
		    itemQnt_Text [i].enabled = false;
		}else{
		    itemSlot_Image[i].enabled = true;
		    itemQnt_Image [i].enabled = true;
		    itemQnt_Text [i].enabled = true;

		    for(int j=1; j<=(itemNames.Length - 1); j++){
			if(itemSlotName[i] == itemNames[j]){
			    itemSlot_Image[i].sprite = itemSprites[j];
			}
		    }

		    itemQnt_Text [i].text = "x" + itemQnt[i].ToString();
		}
	    }
	    // Slots are packed from slot 1, so an empty slot 1 means the whole inventory is empty, and
	    // the details panel's On flag is turned off.
	    if (itemQnt [1] == 0) {
		panel_ObjDetails_Animator.SetBool ("On", false);
	    } else {
		panel_ObjDetails_Animator.SetBool ("On", true);
	    }
	}
    }

    // Change Items details on Panel
    public void ChangeItemDetails(int cd_itemSlot){

	// Finds the table row for the slot's name and fills the details from a per-language text asset
	// whose first four lines are title, detail, usage title and usage detail. An empty slot, or a
	// name with no row, changes nothing. That is why callers can pass cd_itemSlotToRefresh - 1
	// even when it is slot 0, which no code here fills. Only PT_BR and EN_US load a file; any
	// other language reuses the asset from the previous call.
	for(int i=1; i<=(itemNames.Length - 1); i++){

	    if(itemSlotName[cd_itemSlot] == itemNames[i]){

		// In the fight menu only the usage detail is shown. The use-now button appears for
		// usability codes 2 and 3, and fightingStage is then handed to Fighting_Manager.
		if(game_Manager.stage == 42){ // Entered Inventory on Fight Menu

		    itemSlotSelected = cd_itemSlot;
		    itemSlotSelectedName = itemSlotName[cd_itemSlot];

		    if(Game_Manager.languageSelected == "PT_BR"){
			txtAsset = Resources.Load("TextFiles/ItemDetails/PT_BR/PT_BR_" + itemSlotName[cd_itemSlot]) as TextAsset;
		    }else if(Game_Manager.languageSelected == "EN_US"){
			txtAsset = Resources.Load("TextFiles/ItemDetails/EN_US/EN_US_" + itemSlotName[cd_itemSlot]) as TextAsset;
		    }

		    txtString = txtAsset.text.Split("\n"[0]); // [0]:Title   [1]:Detail   [2]:UsageTitle   [3]:UsageDetail

		    fighting_Manager.text_UseItemDetail_F_Text.text = txtString[3];

		    if(itemUsable[i] != 2 && itemUsable[i] != 3){
			fighting_Manager.button_F_UseItemNow_GameObject.SetActive(false);
		    }else{
			fighting_Manager.button_F_UseItemNow_GameObject.SetActive(true); // Use the Item
		    }

		    fighting_Manager.fightingStage = 6;

		}else{ // On Main Game

		    // Animation activated
		    panel_ObjDetails_Animator.Play ("Panel_InventoryDetails_On", -1, 0.5f);

		    // Main-game path: the selection is stored for ItemUsage and DicardItem, and the full
		    // details panel is filled.
		    itemSlotSelected = cd_itemSlot;
		    itemSlotSelectedName = itemSlotName[cd_itemSlot];

		    if(Game_Manager.languageSelected == "PT_BR"){
			txtAsset = Resources.Load("TextFiles/ItemDetails/PT_BR/PT_BR_" + itemSlotName[cd_itemSlot]) as TextAsset;
		    }else if(Game_Manager.languageSelected == "EN_US"){
			txtAsset = Resources.Load("TextFiles/ItemDetails/EN_US/EN_US_" + itemSlotName[cd_itemSlot]) as TextAsset;
		    }

		    txtString = txtAsset.text.Split("\n"[0]); // [0]:Title   [1]:Detail   [2]:UsageTitle   [3]:UsageDetail

		    ItemDetailImage_Image.sprite = itemSprites[i];
		    ItemTitle_Text.text = txtString[0];
		    ItemDetail_Text.text = txtString[1];
		    ItemUsage_Text.text = txtString[2];
		    ItemUsageDetail_Text.text = txtString[3];

		    // Cached for ItemUsage, which copies them onto the use-item panel when the item needs
		    // a target character.
		    useItemImage = itemSprites[i];
		    text_UseItemTitle = txtString[0];
		    text_UseItemDetail = txtString[3];

		    // Outside fights the use button shows only for codes 1 and 3.
		    if(itemUsable[i] != 1 && itemUsable[i] != 3){
			buttonItemUsage_GameObject.SetActive(false);
		    }else{
			buttonItemUsage_GameObject.SetActive(true); // Use the Item
		    }
		    // An item worth 0 can't be discarded. Otherwise only the control for the current input
		    // method is shown: the button when inputMethod is below 3 and the joystick prompt when
		    // it is 3. Any other value leaves the controls as they were.
		    if(itemSellValues[i] == 0){
			discardable = false;
			buttonItemDiscard_Button.enabled = false; // Less Item Button --> Discard/Sell
			buttonItemDiscard_Image.enabled = false;  // Less Item Button --> Discard/Sell
			itemDiscardJoystick_Image.enabled = false;  // Less Item Button --> x (JoySK, ONLY ON CD INVENTORY)
			text_ItemDiscardJoystick_Text.enabled = false;  // Less Item Button --> x (JoySK, ONLY ON CD INVENTORY)
		    }else{
			discardable = true;
			if(inputMethod_Manager.inputMethod < 3){ // Keyboard/Pad
			    buttonItemDiscard_Button.enabled = true; // Less Item Button --> Discard/Sell
			    buttonItemDiscard_Image.enabled = true; // Less Item Button --> Discard/Sell
			    itemDiscardJoystick_Image.enabled = false;  // (JoySK only Button)
			    text_ItemDiscardJoystick_Text.enabled = false; // (JoySK only Button)
			}else if(inputMethod_Manager.inputMethod == 3){ // Joystick
			    buttonItemDiscard_Button.enabled = false; // (Keyboard/Pad only Button)
			    buttonItemDiscard_Image.enabled = false; // (Keyboard/Pad only Button)
			    itemDiscardJoystick_Image.enabled = true; // Less Item Button --> x (JoySK)
			    text_ItemDiscardJoystick_Text.enabled = true; // Less Item Button --> x (JoySK)
			}
		    }
		}
	    }
	}
    }

    // Usa o item
    public void ItemUsage (){ // (Main Game Only)

	// Aroma_Chicken and Campsite_Basic are used up here at once and return to stage 1. Any other
	// item is not consumed yet: mayUseItem is set, the use-item panel is filled and the stage
	// becomes 12, so ItemUsageOnChar can apply it to a chosen character.
	if(itemSlotSelectedName == "Aroma_Chicken"){

	    itemQnt[itemSlotSelected]--;

	    // A second Aroma_Chicken while one is active extends the timer (e.g. 25 becomes 85)
	    // without creating another status prefab.
	    if(aromaChickenInUse == true){
		aromaChickenTimer += 60;

	    }else{
		aromaChickenTimer = 60;
		aromaChickenInUse = true;

		// Setting transform.parent keeps world scale, so the local scale is reset to 1 afterwards
		// to keep the prefab's UI size under the stats panel.
		GameObject Prefab_AromaChicken = Instantiate(Resources.Load<GameObject> ("UI/ItemUsingStats_AromaChicken"));
		Prefab_AromaChicken.transform.parent = panel_ItemUsingStats_Transform;
		Prefab_AromaChicken.GetComponent<RectTransform>().localScale = new Vector3(1,1,1);
	    }

	    game_Manager.stage = 1;

	}else if(itemSlotSelectedName == "Campsite_Basic"){

	    itemQnt[itemSlotSelected]--;
		
	    // The prefab is loaded from "Items/Item_" plus the item name and placed at the object
	    // tagged Player, which must exist.
	    GameObject prefabItem = Instantiate(Resources.Load<GameObject>("Items/Item_" + itemSlotSelectedName));
	    prefabItem.transform.position = GameObject.FindGameObjectWithTag("Player").GetComponent<Transform>().position;

	    game_Manager.stage = 1; // Changestage to walk


	}else{ // Escolhe o personagem

	    // Stop control and display the items on the chars' panel:
	    mayUseItem = true;

	    useItemImage_Image.sprite = useItemImage;
	    text_UseItemTitle_Text.text = text_UseItemTitle;
	    text_UseItemDetail_Text.text = text_UseItemDetail;

	    slotText_UseItem_Text.text = "x" + itemQnt[itemSlotSelected].ToString();

	    game_Manager.stage = 12; // Choosing char to use items

	}

	group_Manager.RefreshStats();
	ManageSlots();

	// Only the two instant items have been decremented by this point, so for the others this
	// removal runs only if the stack was already at 0.
	if(itemQnt[itemSlotSelected] <= 0){ // Verify if need to move the Inventory

	    itemUsedTimer = 0;
	    mayUseItem = false;
	    int cd_itemSlotToRefresh = itemSlotSelected;

	    // itemSlotSelected == 12 is tested first so that itemQnt[13], past the end of the
	    // 13-element array, is never read. When the emptied slot is the last filled one it is
	    // cleared, and the details move to the slot before it.
	    if(itemSlotSelected == 12 || itemQnt[itemSlotSelected + 1] == 0){ // Se for o último slot (vazio)...

		itemSlotName[itemSlotSelected] = null;
		itemQnt[itemSlotSelected] = 0;

		ManageSlots();
		ChangeItemDetails(cd_itemSlotToRefresh - 1);
		game_Manager.stage = 1; // Return to walk

	    }else { // Se for um slot então todos os items à frente vão trás para preencher o espaço vaziu

		// Do the "flow"
		while (itemSlotSelected < 12 && itemQnt[itemSlotSelected + 1] != 0) { // While a slot is not empty...

		    // Example: slots 1 to 4 are filled and slot 2 empties. The loop copies 3 into 2 and 4
		    // into 3, clears 4, and stops because slot 5 is empty, leaving itemSlotSelected at 4.
		    // The saved slot 2 is then shown, now holding the item that moved there.
		    itemSlotName[itemSlotSelected] = itemSlotName[itemSlotSelected + 1];
		    itemQnt[itemSlotSelected] = itemQnt[itemSlotSelected + 1];

		    itemSlotName[itemSlotSelected + 1] = null;
		    itemQnt[itemSlotSelected + 1] = 0;

		    itemSlotSelected++;
		}
		ManageSlots();
		ChangeItemDetails(cd_itemSlotToRefresh);
	    }
	}
    }

    // Used when choosen the char to use the item
    public void ItemUsageOnChar(int charNumber){

	// Acts only when mayUseItem is set and the stage is 12 (main game) or 42 (fight menu). Effects
	// go to Group_Manager's stats in stage 12 and to Fighting_Manager's in a fight. Names in the
	// branch with an empty body get no effect here, but the shared decrement after the chain takes
	// one unit from the selected slot whatever the name.
	if(mayUseItem == true){
	    if(game_Manager.stage == 12 || game_Manager.stage == 42){
		string itemName = itemSlotSelectedName;

		// LifeBeans sets both life and energy to their maximum.
		if(itemName == "LifeBeans"){

		    if(game_Manager.stage == 12){
			group_Manager.charLife[charNumber] = group_Manager.charLife_Max[charNumber];
			group_Manager.charEnergy[charNumber] = group_Manager.charEnergy_Max[charNumber];
		    }else{
			fighting_Manager.playerLife[charNumber] = fighting_Manager.playerMaxLife[charNumber];
			fighting_Manager.playerEnergy[charNumber] = fighting_Manager.playerMaxEnergy[charNumber];
		    }

		}else if(itemName == "OrangeLiquor" || itemName == "YellowLiquor" || itemName == "PurpleLiquor" // SMALL ITEMS
		    || itemName == "BigOrangeLiquor" || itemName == "BigYellowLiquor" || itemName == "BigPurpleLiquor" // BIG ITEMS
		    || itemName == "Aroma_Chicken" || itemName == "Campsite_Basic"){ // THESE TWO THEY DON'T USE, THEY ARE BUTTONS ON THE ITEM_MENU (THERE THEY'RE CONSUMED)

		}else if(itemName == "RedLiquor"){

		    // The overlay is parented to this character's fight panel. StartNow receives the
		    // updated count, so stacked doses pass the running total (3, then 6).
		    GameObject powerUpOutlayPrefab = Instantiate (Resources.Load<GameObject>("Fighting/FT/FT_PowerUp"));
		    powerUpOutlayPrefab.transform.parent = fighting_Manager.playerPanel_GameObject[charNumber].transform;
		    powerUpOutlayPrefab.GetComponent<RectTransform>().localScale = new Vector2 (1,1);

		    fighting_Manager.fightOrderPowerUp[charNumber] += 3; // 3x
		    fighting_Manager.playerPower[charNumber] = 2; // Power Up

		    // Play a SFX
		    music_Manager.audioSource[1].PlayOneShot(Resources.Load("Sounds/Magic")as AudioClip, 0.5f);

		    powerUpOutlayPrefab.GetComponent<FT_PowerUp>().StartNow (charNumber, fighting_Manager.fightOrderPowerUp[charNumber], 2);


		}else if(itemName == "BrownLiquor"){

		    // Same overlay pattern as RedLiquor, adding 3 to fightOrderDoubleAction.
		    GameObject prefab_DoubleActionOutlay = Instantiate (Resources.Load<GameObject>("Fighting/FT/FT_DoubleAction"));
		    prefab_DoubleActionOutlay.transform.parent = fighting_Manager.playerPanel_GameObject[charNumber].transform;
		    prefab_DoubleActionOutlay.GetComponent<RectTransform>().localScale = new Vector2 (1,1);

		    fighting_Manager.fightOrderDoubleAction[charNumber] += 3; // 3x

		    // Play a SFX
		    music_Manager.audioSource[1].PlayOneShot(Resources.Load("Sounds/Magic")as AudioClip, 0.5f);

		    prefab_DoubleActionOutlay.GetComponent<FT_DoubleAction>().StartNow (charNumber, fighting_Manager.fightOrderDoubleAction[charNumber], 2);



		}else if(itemName == "BlueLiquor"){

		    // Flat restores: BlueLiquor gives 15 energy, GreenLiquor 15 life, the Big versions 30,
		    // and Milk 10 of each. Any overflow is trimmed by the caps below.
		    if(game_Manager.stage == 12){
			group_Manager.charEnergy[charNumber] += 15;
		    }else{
			fighting_Manager.playerEnergy[charNumber] += 15;
		    }

		}else if(itemName == "GreenLiquor"){

		    if(game_Manager.stage == 12){
			group_Manager.charLife[charNumber] += 15;
		    }else{
			fighting_Manager.playerLife[charNumber] += 15;
		    }

		}else if(itemName == "BigRedLiquor"){

		    // BigRedLiquor adds 4 to fightOrderPowerUp and passes 3 as the last StartNow argument.
		    GameObject prefab_PowerUpOutlay = Instantiate (Resources.Load<GameObject>("Fighting/FT/FT_PowerUp"));
		    prefab_PowerUpOutlay.transform.parent = fighting_Manager.playerPanel_GameObject[charNumber].transform;
		    prefab_PowerUpOutlay.GetComponent<RectTransform>().localScale = new Vector2 (1,1);

		    fighting_Manager.fightOrderPowerUp[charNumber] += 4; // 4x


		    // Play a SFX
		    music_Manager.audioSource[1].PlayOneShot(Resources.Load("Sounds/Magic")as AudioClip, 0.5f);

		    prefab_PowerUpOutlay.GetComponent<FT_PowerUp>().StartNow (charNumber, fighting_Manager.fightOrderPowerUp[charNumber], 3);


		}else if(itemName == "BigBrownLiquor"){

		    GameObject prefab_DoubleActionOutlay = Instantiate (Resources.Load<GameObject>("Fighting/FT/FT_DoubleAction"));
		    prefab_DoubleActionOutlay.transform.parent = fighting_Manager.playerPanel_GameObject[charNumber].transform;
		    prefab_DoubleActionOutlay.GetComponent<RectTransform>().localScale = new Vector2 (1,1);

		    fighting_Manager.fightOrderDoubleAction[charNumber] += 4; // 4x


		    // Play a SFX
		    music_Manager.audioSource[1].PlayOneShot(Resources.Load("Sounds/Magic")as AudioClip, 0.5f);

		    prefab_DoubleActionOutlay.GetComponent<FT_DoubleAction>().StartNow (charNumber, fighting_Manager.fightOrderDoubleAction[charNumber], 3);


		}else if(itemName == "BigBlueLiquor"){

		    if(game_Manager.stage == 12){
			group_Manager.charEnergy[charNumber] += 30;
		    }else{
			fighting_Manager.playerEnergy[charNumber] += 30;
		    }

		}else if(itemName == "BigGreenLiquor"){

		    if(game_Manager.stage == 12){
			group_Manager.charLife[charNumber] += 30;
		    }else{
			fighting_Manager.playerLife[charNumber] += 30;
		    }

		}else if(itemName == "Milk"){

		    if(game_Manager.stage == 12){
			group_Manager.charLife[charNumber] += 10;
			group_Manager.charEnergy[charNumber] += 10;
		    }else{
			fighting_Manager.playerLife[charNumber] += 10;
			fighting_Manager.playerEnergy[charNumber] += 10;
		    }
		}

		// In stage 12 the count on the use-item panel is refreshed too; reaching 0 clears
		// mayUseItem so later clicks do nothing.
		itemQnt[itemSlotSelected]--;
		if(game_Manager.stage == 12){
		    slotText_UseItem_Text.text = "x" + itemQnt[itemSlotSelected].ToString();
		}

		if(itemQnt[itemSlotSelected] == 0){
		    mayUseItem = false;
		}

		// Fix health and energy for extremos

		if(group_Manager.charLife[charNumber] > group_Manager.charLife_Max[charNumber]){
		    // Only upper bounds are enforced, and on both Group_Manager's and Fighting_Manager's
		    // arrays whatever the stage. Example: life 90 of a 100 maximum plus GreenLiquor gives
		    // 105, which is trimmed to 100.
		    group_Manager.charLife[charNumber] = group_Manager.charLife_Max[charNumber];
		}
		if(group_Manager.charEnergy[charNumber] > group_Manager.charEnergy_Max[charNumber]){
		    group_Manager.charEnergy[charNumber] = group_Manager.charEnergy_Max[charNumber];
		}

		if(fighting_Manager.playerLife[charNumber] > fighting_Manager.playerMaxLife[charNumber]){
		    fighting_Manager.playerLife[charNumber] = fighting_Manager.playerMaxLife[charNumber];
		}
		if(fighting_Manager.playerEnergy[charNumber] > fighting_Manager.playerMaxEnergy[charNumber]){
		    fighting_Manager.playerEnergy[charNumber] = fighting_Manager.playerMaxEnergy[charNumber];
		}

		group_Manager.RefreshStats();
		ManageSlots();

		if(itemQnt[itemSlotSelected] <= 0){ // Verify if need to move the Inventory

		    // Aplica a animação da barrinha do item (apenas se for fight item, pois o item sem via aqui durante a fight também)
		    if(game_Manager.stage == 12){
			// Starts Update's one-second wait before stage 2; this is done only out of fight.
			itemUsedOnChar = true;
			itemUsedTimer = 0;
		    }

		    mayUseItem = false;
		    int cd_itemSlotToRefresh = itemSlotSelected;

		    // Same repacking as ItemUsage, with the same end-of-array guard. In a fight the
		    // details panel is not refreshed afterwards.
		    if(itemSlotSelected == 12 || itemQnt[itemSlotSelected + 1] == 0){ // Se for o último slot (vazio)...

			itemSlotName[itemSlotSelected] = null;
			itemQnt[itemSlotSelected] = 0;

			ManageSlots();
			if(game_Manager.stage == 12){
			    ChangeItemDetails(cd_itemSlotToRefresh - 1);
			}

		    }else { // Se for um slot então todos os items à frente vão trás para preencher o espaço vaziu

			// Do the "flow"
			while (itemSlotSelected < 12 && itemQnt[itemSlotSelected + 1] != 0) { // While a slot is not empty...

			    itemSlotName[itemSlotSelected] = itemSlotName[itemSlotSelected + 1];
			    itemQnt[itemSlotSelected] = itemQnt[itemSlotSelected + 1];

			    itemSlotName[itemSlotSelected + 1] = null;
			    itemQnt[itemSlotSelected + 1] = 0;

			    itemSlotSelected++;
			}
			ManageSlots();
			if(game_Manager.stage == 12){
			    ChangeItemDetails(cd_itemSlotToRefresh);
			}
		    }
		}
	    }
	}
    }

    // Volta para o jogo principal (quando o item for usado no Menu (Campsite_Basic) )
    public void ChangeMainGameStage(){

	// Stage 27 goes back to walking (stage 1); any other stage goes to 2.
	if(game_Manager.stage == 27){ // Talk about a item <- returns to walk
	    game_Manager.stage = 1;
	}else { // Item menu <- returns to pause
	    game_Manager.stage = 2;
	}
    }

    // Descarta o item
    public void DicardItem (){ 

	// Removes the whole stack in the selected slot, whatever its quantity, and repacks the later
	// slots down exactly as ItemUsage does.
	int cd_itemSlotToRefresh = itemSlotSelected;

	if(itemSlotSelected == 12 || itemQnt[itemSlotSelected + 1] == 0){ // Se for o útimo slot (vazio)...

	    itemSlotName[itemSlotSelected] = null;
	    itemQnt[itemSlotSelected] = 0;

	    ManageSlots ();
	    ChangeItemDetails (cd_itemSlotToRefresh - 1);

	}else { // Se for um slot então todos os items à frente vão trás para preencher o espaço vaziu

	    // Do the "flow"
	    while (itemSlotSelected < 12 && itemQnt [itemSlotSelected + 1] != 0) { // While a slot is not empty...

		itemSlotName[itemSlotSelected] = itemSlotName[itemSlotSelected + 1];
		itemQnt[itemSlotSelected] = itemQnt[itemSlotSelected + 1];

		itemSlotName[itemSlotSelected + 1] = null;
		itemQnt[itemSlotSelected + 1] = 0;

		itemSlotSelected++;
	    }
	    ManageSlots ();
	    ChangeItemDetails (cd_itemSlotToRefresh);
	}
    }

    // Items for sell on the store
    public void ManageStoreBuyingSlots(){

	// Buy mode shows the store's own list: a null name hides the slot, price box and text, and a
	// named slot gets its table sprite and "$ " price. Slot 1's details are then selected.
	for (int i=1; i<=12; i++) {

	    if(storeSlotName[i] == null){
		storeSlot_Image [i].enabled = false;				
		storeSlot_Image[i].sprite = itemNull2;
		storePrice_Image [i].enabled = false;
		storePrice_Text [i].enabled = false;
	    }else{
		storeSlot_Image [i].enabled = true;
		storePrice_Image [i].enabled = true;
		storePrice_Text [i].enabled = true;

		for(int j=1; j<=(itemNames.Length - 1); j++){
		    if(storeSlotName[i] == itemNames[j]){
			storeSlot_Image [i].sprite = itemSprites[j];
		    }
		}
		storePrice_Text [i].text = "$ " + storePrice[i].ToString();
	    }
	}
	ChangeStoreDetails (1);
    }

    // Items for sell on your inventory
    public void ManageStoreSellingSlots(){

	// Sell mode shows the inventory in the store grid, with the counter showing the held quantity
	// instead of a price, e.g. "x4".
	for (int i=1; i<=12; i++) {

	    if(itemQnt [i] == 0){
		storeSlot_Image[i].enabled = true;
		storeSlot_Image[i].sprite = itemNull;
		storePrice_Image [i].enabled = false;
		storePrice_Text [i].enabled = false;
	    }else{
		storeSlot_Image[i].enabled = true;
		storePrice_Image [i].enabled = true;
		storePrice_Text [i].enabled = true;

		for(int j=1; j<=(itemNames.Length - 1); j++){
		    if(itemSlotName[i] == itemNames[j]){
			storeSlot_Image[i].sprite = itemSprites[j];
		    }
		}
		storePrice_Text [i].text = "x" + itemQnt[i].ToString();
	    }
	}

	if (itemQnt [1] == 0) {
	    panel_ObjDetails_Animator.SetBool ("On", false);
	} else {
	    panel_ObjDetails_Animator.SetBool ("On", true);
	}

	ChangeStoreDetails (1);
    }

    // Change Items details on Store Panel
    public void ChangeStoreDetails(int cd_itemSlot){

	// Buying resets the quantity to 1 and shows the store price as a negative total. The
	// full-inventory warning shows only when the item isn't already held and slot 12 is filled,
	// which, since slots are packed, means every slot is filled. The no-money warning shows when
	// the price exceeds coins.
	if (areYouBuying) { // On Buying Mode

	    store_Qnt = 1;
	    text_Store_Qnt.text = "x" + store_Qnt.ToString();

	    bool haveItem = false;

	    for (int i = 1; i <= (itemNames.Length-1); i++) { // Cycle between itemNames

		// Animation Activated
		panel_StoreDetails_Animator.Play ("Panel_InventoryDetails_On", -1, 0.5f);
		panel_StoreDetails_Animator.SetBool ("On", true);

		if (storeSlotName [cd_itemSlot] == itemNames [i]) {

		    storeSlotSelected = cd_itemSlot;

		    if(Game_Manager.languageSelected == "PT_BR"){
			txtAsset = Resources.Load("TextFiles/ItemDetails/PT_BR/PT_BR_" + storeSlotName[cd_itemSlot]) as TextAsset;
		    }else if(Game_Manager.languageSelected == "EN_US"){
			txtAsset = Resources.Load("TextFiles/ItemDetails/EN_US/EN_US_" + storeSlotName[cd_itemSlot]) as TextAsset;
		    }

		    txtString = txtAsset.text.Split ("\n"[0]); // [0]:Title   [1]:Detail   [2]:UsageTitle   [3]:UsageDetail

		    StoreDetailImage_Image.sprite = itemSprites [i];
		    StoreTitle_Text.text = txtString [0];
		    StoreDetail_Text.text = txtString [1];
		    StoreUsage_Text.text = txtString [2];
		    StoreUsageDetail_Text.text = txtString [3];

		    // store_SelectedBaseValue keeps the unit price so ChangeQnt can multiply it.
		    store_TotalValue = storePrice[cd_itemSlot];
		    store_SelectedBaseValue = store_TotalValue;
		    text_Store_TotalValue.text = "-" + store_TotalValue;

		}
	    }

	    for (int i = 1; i <= 12; i++) { // If already has the item, don't display Slot_Full
		if (itemSlotName [i] == storeSlotName [cd_itemSlot]) {
		    haveItem = true;
		}
	    }
	
	    if (haveItem == true) {
		panel_InventoryFull_GameObject.SetActive (false);
	    } else if (haveItem == false && itemQnt [12] > 0) {
		panel_InventoryFull_GameObject.SetActive (true);
	    } else if (haveItem == false && itemQnt [12] == 0) {
		panel_InventoryFull_GameObject.SetActive (false);
	    }
	    panel_CantSell_GameObject.SetActive (false);

	    if (store_TotalValue > coins) {
		panel_NoMoney_GameObject.SetActive (true);
	    } else {
		panel_NoMoney_GameObject.SetActive (false);
	    }

	} else { // On Selling Mode

	    store_Qnt = 1;
	    text_Store_Qnt.text = "x" + store_Qnt.ToString();

	    // Selling: the held quantity caps ChangeQnt, the total comes from the table sell value,
	    // and a sell value of 0 shows the can't-sell panel.
	    storeQnt_ItemQnt = itemQnt [cd_itemSlot];

	    for (int i = 1; i <= (itemNames.Length-1); i++) { // Cycle between itemNames
		if (itemSlotName[cd_itemSlot] == itemNames[i]) {

		    // Animation activated
		    panel_StoreDetails_Animator.Play ("Panel_InventoryDetails_On", -1, 0.5f);

		    storeSlotSelected = cd_itemSlot;

		    if(Game_Manager.languageSelected == "PT_BR"){
			txtAsset = Resources.Load("TextFiles/ItemDetails/PT_BR/PT_BR_" + itemSlotName[cd_itemSlot]) as TextAsset;
		    }else if(Game_Manager.languageSelected == "EN_US"){
			txtAsset = Resources.Load("TextFiles/ItemDetails/EN_US/EN_US_" + itemSlotName[cd_itemSlot]) as TextAsset;
		    }

		    txtString = txtAsset.text.Split ("\n"[0]); // [0]:Title   [1]:Detail   [2]:UsageTitle   [3]:UsageDetail

		    StoreDetailImage_Image.sprite = itemSprites [i];
		    StoreTitle_Text.text = txtString [0];
		    StoreDetail_Text.text = txtString [1];
		    StoreUsage_Text.text = txtString [2];
		    StoreUsageDetail_Text.text = txtString [3];

		    store_TotalValue = itemSellValues[i];
		    store_SelectedBaseValue = itemSellValues[i];
		    text_Store_TotalValue.text = "+" + store_TotalValue;

		    panel_NoMoney_GameObject.SetActive (false);

		    if (store_SelectedBaseValue == 0) {
			panel_CantSell_GameObject.SetActive (true);
		    } else {
			panel_CantSell_GameObject.SetActive (false);
		    }				
		}
	    }
	    // With slot 1 empty the inventory is empty, so the store details panel's On flag is turned
	    // off.
	    if (itemQnt [1] == 0) {
		panel_StoreDetails_Animator.SetBool ("On", false);
	    }
	}
    }

    // Change between Buy or Sell mode
    public void ChangeBuySell(bool buying){
	// Switches mode, rebuilds the grid for it, swaps the panel sprite, and moves the event-system
	// selection back to StoreSlot_1. The button label is copied from the Text_StoreBuy or
	// Text_StoreSell object, which must be active to be found.
	if(buying == true){
	    areYouBuying = true;
	    ManageStoreBuyingSlots();
	    panelBuySell_Image.sprite = panelBuySell_buy; // Change to Buy Sprite
	    inputMethod_Manager.ChangeEventSystemManualMode("StoreSlot_1");
	    text_ButtonItemStore_Text.text = GameObject.Find ("Text_StoreBuy").GetComponent<Text> ().text;
	}else{
	    areYouBuying = false;
	    ManageStoreSellingSlots();
	    panelBuySell_Image.sprite = panelBuySell_sell; // Change to Sell Sprite
	    inputMethod_Manager.ChangeEventSystemManualMode("StoreSlot_1");
	    text_ButtonItemStore_Text.text = GameObject.Find ("Text_StoreSell").GetComponent<Text> ().text;
	}
    }

    // Change the qnt and its money value
    public void ChangeQnt(bool plus){

	if (areYouBuying) { // On Buy Mode

	    // Buying: one more unit is added only if coins cover the current total plus one more unit.
	    // Example: unit 30 with coins 100 goes 1 to 2 (60) and 2 to 3 (90), then stops, because
	    // 120 > 100.
	    if ((plus == true) && (store_Qnt > 0) && (coins >= store_TotalValue + store_SelectedBaseValue)) { // Plus and Enough cash
		store_Qnt++;
		text_Store_Qnt.text = "x" + store_Qnt.ToString ();
		store_TotalValue = store_Qnt * store_SelectedBaseValue;
		text_Store_TotalValue.text = "-" + store_TotalValue.ToString ();

	    } else if ((plus == false) && (store_Qnt > 1)) { // Less and Enough qnt
		// Lowering stops at 1, so a trade never has zero units.
		store_Qnt--;
		text_Store_Qnt.text = "x" + store_Qnt.ToString ();
		store_TotalValue = store_Qnt * store_SelectedBaseValue;
		text_Store_TotalValue.text = "-" + store_TotalValue.ToString ();
	    }

	} else { // On Sell Mode

	    // Selling: raising stops at the held quantity, storeQnt_ItemQnt.
	    if ((plus == true) && (store_Qnt > 0) && (store_Qnt < storeQnt_ItemQnt)) { // Plus and Enough qnt
		store_Qnt++;
		text_Store_Qnt.text = "x" + store_Qnt.ToString ();
		store_TotalValue = store_Qnt * store_SelectedBaseValue;
		text_Store_TotalValue.text = "+" + store_TotalValue.ToString ();

	    } else if ((plus == false) && (store_Qnt > 1)) { // Less and Enough qnt
		store_Qnt--;
		text_Store_Qnt.text = "x" + store_Qnt.ToString ();
		store_TotalValue = store_Qnt * store_SelectedBaseValue;
		text_Store_TotalValue.text = "+" + store_TotalValue.ToString ();
	    }
	}
    }

    // Called when press Buy / Sell (Change Money and Qnt)
    public void BuySell(){
	
	// Buying takes the coins first, then adds the units to the first slot already holding this
	// item or to the first empty slot. Because slots are packed, an existing stack is reached
	// before any empty slot.
	if (areYouBuying) {
	    coins -= store_TotalValue;

	    for (int i = 1; i <= (itemSlotName.Length - 1); i++) {
		if (storeSlotName [storeSlotSelected] == itemSlotName [i]) {
		    itemQnt [i] += store_Qnt;
		    ChangeStoreDetails (storeSlotSelected);
		    return;

		} else if (itemQnt [i] == 0) {
		    itemSlotName [i] = storeSlotName [storeSlotSelected];
		    itemQnt [i] += store_Qnt;
		    ChangeStoreDetails (storeSlotSelected);
		    return;
		}
	    }
	    ChangeStoreDetails (storeSlotSelected);

	} else {

	    // Selling adds coins and removes store_Qnt units. An emptied slot is repacked like the
	    // inventory, and the saved index is used because the loop advances storeSlotSelected.
	    int cd_storeSlotSelected = storeSlotSelected;

	    coins += store_TotalValue;
	    itemQnt [storeSlotSelected] -= store_Qnt;

	    if (itemQnt [storeSlotSelected] <= 0) {
					
		if (storeSlotSelected == 12 || itemQnt [storeSlotSelected + 1] == 0) { // Se for o útimo slot (vazio)..
		    itemSlotName [storeSlotSelected] = null;
		    itemQnt [storeSlotSelected] = 0;

		    ManageStoreSellingSlots ();
		    // If the sold slot was slot 1 this passes 0; slot 0 has no name, so nothing matches,
		    // and with slot 1 now empty the details panel's On flag is turned off.
		    ChangeStoreDetails (cd_storeSlotSelected - 1);
		    return;

		} else { // Se for um slot então todos os items à frente vão trás para preencher o espaço vaziu

		    // Do the 'flow'
		    while (storeSlotSelected < 12 && itemQnt [storeSlotSelected + 1] != 0) { // Enquanto o slot seguinte estiver algo

			itemSlotName [storeSlotSelected] = itemSlotName [storeSlotSelected + 1];
			itemQnt [storeSlotSelected] = itemQnt [storeSlotSelected + 1];

			itemSlotName [storeSlotSelected + 1] = null;
			itemQnt [storeSlotSelected + 1] = 0;

			storeSlotSelected++;

		    }
		}
	    }
	    // ManageStoreSellingSlots selects slot 1 first; the call after it then reselects the slot
	    // that was just sold from.
	    ManageStoreSellingSlots ();
	    ChangeStoreDetails (cd_storeSlotSelected);
	}
    }	
}
