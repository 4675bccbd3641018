/*
 * Builds the MainGame scene object by object. First come the Manager and the player, then the
 * regions with their teleporters, items and NPCs, then the free-roam UI under Canvas, then the
 * Manager's scripts, and last SceneFight's battle part. Objects are made before the components
 * whose inspector values refer to them, so the closures given to Add can use them; this is why the
 * Manager's scripts come last. UI labels read lines from Resources text assets through
 * TextLanguage, and sprites are named placeholders. RegisterPrefabs registers the prefabs that
 * these scripts load by Resources path.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>The MainGame scene and the prefabs its scripts load.</summary>
public static class SceneMainGame
{
    static readonly Type R = typeof(RectTransform), Im = typeof(Image), Tx = typeof(Text), Bt = typeof(Button), An = typeof(Animator),
        Bx = typeof(BoxCollider2D), Sr = typeof(SpriteRenderer), Rb = typeof(Rigidbody2D), Au = typeof(AudioSource);

    /// <summary>
    /// Every name in fields, with ranges expanded, becomes a placeholder sprite set on the field of
    /// the same name, so "still up" fills the fields still and up.
    /// </summary>
    static void Sprites(object component, string fields) { foreach (string f in Names(fields)) Set(component, f, S(f)); }

    /// <summary>
    /// Sets the world position and returns the same object, so calls can chain.
    /// </summary>
    static GameObject At(GameObject go, float x, float y) { go.transform.position = new Vector3(x, y); return go; }
    /// <summary>
    /// Creates an object and places it at world position (x, y).
    /// </summary>
    static GameObject W(string name, GameObject parent, float x, float y, params Type[] types) => At(Obj(name, parent, types), x, y);

    /// <summary>A Text with TextLanguage reading a line of the MainGame UI text.</summary>
    static GameObject Lang(string name, GameObject parent, int line)
    {
        GameObject go = Obj(name, parent, R, Tx);
        go.Add<TextLanguage>(t => { t.txtAsset_EN_US = Txt("TextFiles/UI/EN_US_MainGame"); t.txtAsset_PT_BR = Txt("TextFiles/UI/PT_BR_MainGame"); t.txtLineNumber = line; });
        return go;
    }

    public static void Build()
    {
        GameObject m = Tagged("Manager", "Manager", null);
        GameObject player = Tagged("Player", "Player", null, Rb, Bx, An, Sr);
        // Without this, the player's Rigidbody2D would fall under the physics gravity.
        player.GetComponent<Rigidbody2D>().gravityScale = 0;
        Tagged("ActionBalloon", "ActionBalloon", player, An, Sr);
        // Char_Follow below names this collider in characterColliderToStopAt, so the two names
        // must match.
        Obj("Char02_Stopper", player, Bx);
        Obj("GetItem_Popup", player, Sr, An, typeof(UI_GetItem));
        // Char02 starts at x -1, the same value SleepPlace_Manager gets as char02_posX.
        GameObject char02 = W("Char02", null, -1, 0, Bx, An, Sr);
        char02.tag = "Char02";
        char02.Add<Char_Follow>(c => { c.targetToFollow = player; c.characterColliderToStopAt = "Char02_Stopper"; });
        player.Add<Player_Movement>(p => { p.velocity = 3; p.velocityD = 2.1f; });
        player.Add<ActionBalloon_Manager>();
        player.Add<Teleporter_PartyController>(t => t.char02 = char02);
        // z -10 keeps the camera in front of the sprites, which sit at z 0.
        GameObject cam = Tagged("MainCamera", "MainCamera", null, Bx);
        cam.transform.position = new Vector3(0, 0, -10);
        cam.Add<CameraFollowNew>(c => c.velocity = 5);

        // Regions: the little city on, the others off; TerrainBattle is on until its RegionDestroyer
        // runs, as CameraFollowNew finds it in Awake.
        GameObject regions = Obj("Regions", null);
        // Each region gets a RegionDestroyer, is placed at (x, 0) and starts active only when on
        // is true. The regions sit at x 0, 50, 100 and 200, so they never overlap.
        Func<string, float, bool, GameObject> region = (n, x, on) => { GameObject g = W(n, regions, x, 0, typeof(RegionDestroyer)); g.SetActive(on); return g; };
        GameObject city = region("Region_LittleCity", 0, true), big = region("Region_BigCityEntrance", 50, false),
            house = region("HouseInterior_1", 100, false), terrain = region("TerrainBattle", 200, true);
        // Each spawn point is a child of the region it leads into, so it is active only with that
        // region.
        Transform spawnBig = W("Spawn_BigCityEntrance", big, 50, 2).transform, spawnHouse = W("Spawn_HouseInterior_1", house, 100, -2).transform;
        // The return spawn is created inside the closure under the little city, at (8, 0).
        W("Teleporter_2", big, 48, 0, Bx).Add<Teleporter>(t => { t.regionToTeleport = W("Spawn_LittleCity_East", city, 8, 0).transform; t.newActiveRegion = "Region_LittleCity"; });
        W("Door_Exit_1", house, 100, -3, Bx).Add<EnterHouse>(e => { e.regionToTeleport = W("Spawn_LittleCity_Door", city, -5, 1).transform; e.newActiveRegion = "Region_LittleCity"; e.partyFollow = true; });

        // Each pickup has its own objectUsedNumber (1 and 2); Game_Manager's objectsUsed below has
        // five entries.
        W("Item_Milk", city, 2, 1, An, Bx, Sr).Add<GetThisItem>(g => { g.itemType = "Milk"; g.itemQntx = 2; g.objectUsedNumber = 1; });
        W("Gold_1", city, 3, 1, An, Bx, Sr).Add<GetThisItem>(g => { g.itemType = "Gold"; g.itemQntx = 50; g.objectUsedNumber = 2; });
        // itemName and itemQnt are parallel by index: entry 1 is 30 Gold and entry 2 is 2
        // BlueLiquor, while entries 0 and 3 are empty.
        W("Chest_1", city, 4, 2, An, Bx, Sr).Add<Chest_Controller>(c => { c.itemName = new[] { "", "Gold", "BlueLiquor", "" }; c.itemQnt = new[] { 0, 30, 2, 0 }; });
        W("Chicken_1", city, 5, -2, Rb, An, Sr, Au, Bx).Add<Chicken_Controller>(c => { c.itemType = "Chicken"; c.probToWalk = 30; c.walkSpeed = 1; c.runSpeed = 3; });
        W("Villager_1", city, -3, 1, An, Bx, Sr).Add<TalkActivation>(t => { t.ActivateWithInput = true; t.folder = "Villagers"; });
        // requestedItemName and requestedItemQnt are parallel: this quest asks for one Milk.
        W("Quester_1", city, -3, -1, An, Bx, Sr).Add<TalkQuestActivation>(t =>
            { t.ActivateWithInput = true; t.questNumber = 1; t.requestedItemName = new[] { "Milk" }; t.requestedItemQnt = new[] { 1 }; });
        W("Teleporter_1", city, 10, 0, Bx).Add<Teleporter>(t => { t.regionToTeleport = spawnBig; t.newActiveRegion = "Region_BigCityEntrance"; });
        W("Door_1", city, -5, 2, Bx, Sr).Add<EnterHouse>(e => { e.regionToTeleport = spawnHouse; e.newActiveRegion = "HouseInterior_1"; });
        W("Store_1", city, -6, -2, Bx, Sr).Add<Store_Controller>(s =>
        {
            // storeSlotName and storePrice are parallel, with 13 entries each: slot 0 is empty
            // with price 0, Milk costs 10, LifeBeans 30, and so on. The "-" only holds slot 0's
            // place in the split string.
            s.storeSlotName = "- Milk LifeBeans BlueLiquor Aroma_Chicken Campsite_Basic OrangeLiquor YellowLiquor PurpleLiquor GreenLiquor RedLiquor BrownLiquor BigBlueLiquor".Split(' ');
            // Slot 0 is set to null so that it holds no item.
            s.storeSlotName[0] = null;
            s.storePrice = Array.ConvertAll("0 10 30 15 20 30 5 5 5 5 5 5 25".Split(' '), int.Parse);
        });
        // These canvas names match the canvas prefabs registered in RegisterPrefabs.
        W("Machine_MiniGolf", city, -8, 4, Bx, Sr).Add<MiniGame_Controller>(c => c.canvasName = "Canvas_PlayMiniGolf");
        W("Machine_BouncyBalls", big, 52, 4, Bx, Sr).Add<MiniGame_Controller>(c => c.canvasName = "Canvas_PlayBouncyBalls");
        // Bx is listed twice, so the bird gets two BoxCollider2D components.
        GameObject bird = W("Bird_1", city, 6, 3, Rb, An, Au, Bx, Bx, Sr);
        Many(bird, "Bird_Shadow Bird_Wings", Sr);
        bird.Add<Bird_Controller>(b => b.probToWalk = 30);
        // Add returns the ToggleSpriteRenderer, so GetComponent is used to reach the tree's
        // SpriteRenderer, which starts disabled.
        W("Tree_1", city, 1, 4, Sr, Bx).Add<ToggleSpriteRenderer>().GetComponent<SpriteRenderer>().enabled = false;

        // Unity UI buttons receive input only through an EventSystem in the scene.
        Obj("EventSystem", null, typeof(EventSystem));

        // The free-roam UI (UI_Freemode, which the battle turns off); SceneFight adds UI_Fighting.
        GameObject canvas = Obj("Canvas", null, R), ui = Obj("UI_Freemode", canvas, R);
        GameObject hud = Obj("Panel_HUD", ui, R);
        Obj("Panel_InputAvailable", hud, R, Im, An);
        Many(hud, "NotificationImage_1..2", R, Im, An);
        Obj("DarkBackground", hud, R, Im, An, typeof(DarkBackground));
        Many(hud, "Image_Input_InventoryAccess Image_Input_PartyAccess Image_Input_MapAccess Image_Input_ActionButton_1", R, Im);
        Obj("Button_Pause", hud, R, Im, Bt);
        Obj("Image_Input_QuestAccess", hud, R, Im, typeof(HideButtonByInput));
        Obj("Panel_ItemUsingStats", hud, R);
        GameObject touch = Obj("Panel_TouchControls", hud, R, An);
        // The chained assignment sets both inputMethod1 and inputMethod2 to 1.
        touch.Add<Panel_InputMethod>(p => p.inputMethod1 = p.inputMethod2 = 1);
        Obj("DPad", touch, R, Im, Bt).Add<DPad_SpriteSwap>(d => Sprites(d, "still up down right left upRight downRight downLeft upLeft"));

        GameObject inv = Obj("Panel_Inventory", ui, R, An);
        Many(inv, "ItemSlot_1..12", R, Im, Bt);
        Many(inv, "SlotImage_1..12", R, Im);
        Many(inv, "SlotText_1..12 Text_Money", R, Tx);
        Obj("Panel_Top_Inventory", inv, R, Im).Add<Panel_Top_Inventory>(p => Sprites(p, "inventorySprite groupSprite"));
        GameObject det = Obj("Panel_ObjDetails", inv, R, An);
        Many(det, "ItemDetailImage ItemUsageJoystick ItemDiscardJoystick", R, Im);
        Many(det, "ItemTitle ItemDetail ItemUsage ItemUsageDetail Text_ItemUsageJoystick Text_ItemDiscardJoystick", R, Tx);
        Many(det, "ButtonItemUsage ButtonItemDiscard", R, Im, Bt);
        // The numbers given to Lang are line numbers in the MainGame UI text files: 7 here, then
        // 9, 10, 14, 16 and 19.
        Lang("Text_ButtonItemUsage", det, 7);
        GameObject use = Obj("Panel_UseItem", inv, R);
        Obj("UseItemImage", use, R, Im);
        Many(use, "Text_UseItemTitle Text_UseItemDetail SlotText_UseItem Group_Life_1..2 Group_Energy_1..2 Group_LifeMax_1..2 Group_EnergyMax_1..2", R, Tx);
        Many(inv, "Button_Cancel_SureDiscard", R, Im, Bt);

        GameObject store = Obj("Panel_Store", ui, R, An);
        Many(store, "StoreSlot_1..12", R, Im, Bt);
        Many(store, "StoreImage_1..12 PanelBuySell Panel_CantSell Panel_NoMoney Panel_InventoryFull", R, Im);
        Many(store, "StoreText_1..12 Text_MoneyStore", R, Tx);
        GameObject sdet = Obj("Panel_StoreDetails", store, R, An);
        Many(sdet, "StoreDetailImage StoreUsageJoystick StorePlusJoystick StoreMinusJoystick", R, Im);
        Many(sdet, "StoreTitle StoreDetail StoreUsage StoreUsageDetail Text_Store_Qnt Text_Store_TotalValue Text_ButtonItemStore Text_StoreUsageJoystick Text_StorePlusJoystick Text_StoreMinusJoystick", R, Tx);
        Many(sdet, "ButtonStoreUsage Button_Qnt_Plus Button_Qnt_Minus", R, Im, Bt);
        Lang("Text_StoreBuy", store, 9);
        Lang("Text_StoreSell", store, 10);

        GameObject chest = Obj("Panel_Chest", ui, R, An);
        Many(chest, "ChestSlot_1..3", R, Im, Bt);
        Many(chest, "ChestImage_1..3", R, Im);
        Many(chest, "ChestText_1..3", R, Tx);

        GameObject quests = Obj("Panel_Quests", ui, R, An, typeof(QuestPanel_Controller));
        Many(quests, "Panel_QuestsContent", R);
        Many(quests, "Image_NoQuest QuestDetailHeaderBackground", R, Im);
        Lang("QuestDetailHeader", quests, 14);
        // Many keeps the order of the names, so qtexts[0] is QuestNameBack and qtexts[1] is
        // QuestName, which copies QuestNameBack's Text.
        List<GameObject> qtexts = Many(quests, "QuestNameBack QuestName QuestDetail QuestToDo", R, Tx);
        qtexts[1].Add<CopyText>(c => c.textToCopy = qtexts[0].GetComponent<Text>());
        // Each of the four rewards gets its own quantity back image and text, numbered alike.
        for (int i = 1; i <= 4; i++)
        {
            GameObject reward = Obj("QuestReward_" + i, quests, R, Im, Bt);
            Obj("QuestReward_QntBack_" + i, reward, R, Im);
            Obj("QuestReward_QntText_" + i, reward, R, Tx);
        }
        GameObject newQuest = Obj("Panel_NewQuest", ui, R, An);
        Obj("NewQuestBackground", newQuest, R, Im);
        Lang("NewQuestTitle", newQuest, 16);
        Lang("NewQuestToDo", newQuest, 19);

        GameObject talk = Obj("Panel_Talk", ui, R, An, typeof(Panel_Talk));
        Obj("Image_TalkPortrait", talk, R, Im, An).Add<Panel_Talk_ImagePlayer_Controller>(p =>
        {
            Sprites(p, "RUPREST_NORMAL RUPREST_EMOTIONAL RUPREST_SAD RUPREST_LAUGHTING RUPREST_ANGRY FELDON_NORMAL FELDON_EMOTIONAL FELDON_SAD FELDON_LAUGHTING FELDON_ANGRY VILLAGER");
            p.playerNames = Txt("TextFiles/Talks/PlayerNames");
            p.NPCNames = Txt("TextFiles/Talks/NPCNames");
        });
        Obj("NPC_Name", talk, R, Tx);
        Obj("TalkText", talk, R, Tx).Add<TextReader>(t => t.txtAsset = Txt("TextFiles/Talks/NPCNames"));
        Obj("TalkTextShadow", talk, R, Tx, typeof(Panel_Talk_Text));

        GameObject chicken = Obj("Panel_ChickenCatch_Anim", ui, R, An);
        Many(chicken, "Circle_ChickenCatch Verification_ChickenCatch Star_ChickenCatch_1..3 Conclusion_ChickenCatch Image_Input_ChickenCatch Image_Input_ChickenCatch_1", R, Im);
        Many(chicken, "Text_Input_ChickenCatch_1..2", R, Tx);
        Many(chicken, "Button_ChickenCatch", R, Im, Bt);

        GameObject map = Obj("Panel_Map", ui, R, An);
        Many(map, "Region_LittleCity Region_BigCityEntrance", R, Im, typeof(MapRegion_Controller));
        GameObject pause = Obj("Panel_Pause", ui, R, An, typeof(Panel_Down), typeof(Panel_SaveState));
        Many(pause, "Button_Sounds Button_Cancel_SureExit", R, Im, Bt);
        // This makes 43 objects, UI_Stage_0 to UI_Stage_42, in order; they become UI_Manager's
        // uI_Freemode array.
        GameObject[] instructions = Many(Obj("UI_Instructions", ui, R), "UI_Stage_0..42", R).ToArray();

        // The Manager's components, added last so their inspector values can point at the objects above.
        m.Add<Game_Manager>(g => { g.objectsUsed = new int[5]; g.colorEnabled = new Color(1, 0.9f, 0.5f); g.colorDisabled = new Color(0.4f, 0.4f, 0.4f); });
        // Opened directly (no language chosen in this run) the scene uses English, as the editor's test Manager would.
        if (Game_Manager.languageSelected == null) m.Add<Language_Manager>(l => l.languageSelected = "EN_US");
        m.Add<Load_Manager>(l => l.adventureSaveName = "Adventure");
        m.Add<InputMethod_Manager>(i => Sprites(i, "button_A_j button_B_j button_X_j button_Y_j button_Start_j button_Select_j button_Space_k button_Q_k button_E_k button_Enter_k button_Esc_k button_F_k button_M_k button_blank"));
        m.Add<Talk_Manager>();
        // The free-roam music starts as Unity's Play On Awake would start it.
        AudioSource[] audio = { m.Add<AudioSource>(a => { a.volume = 0.4f; a.loop = true; a.Play(); }), m.Add<AudioSource>(), m.Add<AudioSource>(a => { a.volume = 0; a.loop = true; }) };
        m.Add<Music_Manager>(mm => { mm.audioSource = audio; mm.musicVolume = 0.4f; });
        // Both null-item sprites share one Resources sprite, and Resources.Load gives null when
        // the asset is absent.
        m.Add<Inventory_Manager>(i => { i.coins = 100; i.itemNull = i.itemNull2 = Sprite("InventoryItemSprites/Null"); Sprites(i, "panelBuySell_buy panelBuySell_sell"); });
        m.Add<Group_Manager>(g =>
        {
            // Index 0 of each array is 0, and indexes 1 and 2 hold two characters; for example,
            // character 1 has 80 of 100 life. Fighting_Manager's three-entry arrays match this
            // length.
            g.charLife = new[] { 0, 80, 70 }; g.charLife_Max = new[] { 0, 100, 100 };
            g.charEnergy = new[] { 0, 40, 30 }; g.charEnergy_Max = new[] { 0, 50, 50 };
            g.charAttack = new[] { 0, 10, 8 }; g.charEndurance = new[] { 0, 5, 6 };
        });
        m.Add<Quest_Manager>(q =>
        {
            Sprites(q, "sprite_PanelInProgress sprite_PanelFinished sprite_Items sprite_Finished sprite_InProgress");
            // In each color set, Header and Normal share one Color, and Darker is a separate one.
            q.primaryColor_Header = q.primaryColor_Normal = new Color(0.9f, 0.7f, 0.2f); q.primaryColor_Darker = new Color(0.5f, 0.35f, 0.1f);
            q.secondaryColor_Header = q.secondaryColor_Normal = new Color(0.3f, 0.6f, 0.9f); q.secondaryColor_Darker = new Color(0.1f, 0.3f, 0.5f);
            q.finishedColor_Header = q.finishedColor_Normal = new Color(0.4f, 0.8f, 0.4f); q.finishedColor_Darker = new Color(0.2f, 0.4f, 0.2f);
        });
        m.Add<Chest_Manager>();
        m.Add<ChickenCatch_Manager>(c => Sprites(c, "verification_On_Sprite verification_Off_Sprite conclusion_On_Sprite conclusion_Off_Sprite"));
        // These are the region objects created above, not copies found later by name.
        m.Add<Teleporter_Manager>(t => { t.TerrainBattle = terrain; t.Region_LittleCity = city; t.Region_BigCityEntrance = big; t.HouseInterior_1 = house; });
        // char02_posX -1 matches Char02's starting x.
        m.Add<SleepPlace_Manager>(s => { s.char02_posX = -1; s.activeRegion = "Region_LittleCity"; s.partyFollowPlayer = true; });
        m.Add<UI_Manager>(u => u.uI_Freemode = instructions);
        // Regions is the parent of every region object created above.
        m.Add<LoadRegionsToMemory>(l => l.parent = regions.transform);
        m.Add<DayNight_Manager>(d => d.nightColor = new Color(0.3f, 0.3f, 0.6f));
        // These three scripts need no inspector values.
        foreach (Type t in new[] { typeof(Characters_Manager), typeof(MapRegion_Manager), typeof(ItemUsage_Manager) }) m.AddComponent(t);

        // This runs last because SceneFight looks up TerrainBattle and Regions/Region_LittleCity
        // by name, and adds to this Manager and canvas.
        SceneFight.Build(m, canvas);
    }

    public static void RegisterPrefabs()
    {
        // Each path is the Resources path under which the prefab is registered; Prefab calls make
        // at once, outside the scene.
        Prefab("UI/Canvas_Transition", () => { GameObject c = Obj("Canvas_Transition", null, R); Obj("TransitionDark", c, R, Im, An, typeof(Transition)); return c; });
        Prefab("UI/Canvas_TransitionScene", () =>
        {
            GameObject c = Obj("Canvas_TransitionScene", null, R, An, typeof(TransitionScene));
            Obj("Panel_TransitionScene", c, R, Im, An);
            return c;
        });
        Prefab("UI/Canvas_PlayMiniGolf", () =>
        {
            GameObject c = Obj("Canvas_PlayMiniGolf", null, R), p = Obj("Panel_PlayMiniGolf", c, R, Im);
            p.Add<MiniGame_Play>(g => g.miniGameMode = "MiniGolf");
            Obj("1_MiniGolf", p, R, Im, Bt);
            // The holes are named 1, 2 and 3, and each gets a Text child and its own
            // MiniGolf_ButtonSelectHole; 1_MiniGolf is a separate button.
            foreach (GameObject hole in Many(p, "1 2 3", R, Im, Bt))
            {
                Obj("Text", hole, R, Tx);
                hole.Add<MiniGolf_ButtonSelectHole>(b => { b.trackType = "Green"; b.disabledColor = new Color(0.5f, 0.5f, 0.5f); });
            }
            return c;
        });
        Prefab("UI/Canvas_PlayBouncyBalls", () =>
        {
            GameObject c = Obj("Canvas_PlayBouncyBalls", null, R), p = Obj("Panel_PlayBouncyBalls", c, R, Im);
            p.Add<MiniGame_Play>(g => g.miniGameMode = "BouncyBalls");
            Obj("Button_PlayBouncyBalls", p, R, Im, Bt);
            return c;
        });
        Prefab("UI/ItemUsingStats_AromaChicken", () => Obj("ItemUsingStats_AromaChicken", null, R, Im));
        // The save name Adventure matches Load_Manager's and the one ResetAdventure uses in
        // StartMenu.
        Prefab("SaveSystem_Manager", () => { GameObject s = Obj("SaveSystem_Manager", null); s.Add<SaveSystem_Manager>(x => x.adventureSaveName = "Adventure"); return s; });
        Prefab("Items/Item_Campsite_Basic", () => Obj("Item_Campsite_Basic", null, Bx, Sr, An, Au, typeof(Campsite_Controller)));
        Prefab("Quests/QuestButton", () =>
        {
            GameObject b = Obj("QuestButton", null, R, Im, Bt);
            Obj("Image_QuestState", b, R, Im);
            Many(b, "Text_QuestName Text_QuestToDo", R, Tx);
            b.Add<QuestButton_Controller>();
            return b;
        });
        Prefab("Quests/Quests_Prefabs/Quest_1", () => Obj("Quest_1", null, typeof(QuestPrefabs)));
        // With no ranges, Names only splits on spaces. Each region prefab is an empty root named
        // like its path.
        foreach (string n in Names("Region_LittleCity Region_BigCityEntrance Region_FlowerCity Region_DarkForrest Region_DarkForrest2 Region_PinkForrest"))
            Prefab("Regions/" + n, () => Obj(n, null));
    }
}
