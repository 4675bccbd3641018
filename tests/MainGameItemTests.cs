/*
 * Drives the MainGame scene through Play scripts to check the inventory, store, pickups, chests
 * and chicken catching, reading results back through Print and the managers' fields. Game runs two
 * frames and then writes the ITEM*QNT words straight into the inventory arrays, and Items reads
 * slots 1 to 12 back in the same form, so a test can compare a whole bag with one string. Inv and
 * Group look the Manager object up on every access, so they follow whichever Play was built last
 * when a test starts a new one. Use selects a slot, uses it and then picks a character, in that
 * order.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MainGameItemTests
{
    /// <summary>
    /// Twelve words, one for each of slots 1 to 12, so any pickup of an item not already held finds
    /// no free slot; Milk*2 sits in slot 2.
    /// </summary>
    const string Full = "LifeBeans*1 Milk*2 BigRedLiquor*1 Aroma_Chicken*1 Campsite_Basic*1 OrangeLiquor*1 YellowLiquor*1 PurpleLiquor*1 GreenLiquor*1 RedLiquor*1 BrownLiquor*1 BigGreenLiquor*1";
    /// <summary>Full with its last slot (12, BigGreenLiquor*1) spent.</summary>
    static readonly string FullLastSlotEmpty = Full.Replace(" BigGreenLiquor*1", "");
    /// <summary>
    /// Prefix for calling an Inventory_Manager method on the Manager object; the method name and
    /// any argument are appended.
    /// </summary>
    const string IM = "call Manager Inventory_Manager.";

    /// <summary>MainGame two frames in, the inventory filled from slot 1 with ITEM*QNT words.</summary>
    static Play Game(string items = "", params string[] prefs)
    {
        // The slots are written only after these two frames, and only the slots the words name are
        // set; the others keep whatever the scene holds.
        Play play = new Play("MainGame", prefs).Run("frames 2");
        // An empty string gives no words, so Game() leaves the inventory untouched.
        string[] s = items.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Word i goes to slot i + 1 because slots are numbered from 1: "Milk*2 LifeBeans*1" gives
        // slot 1 Milk with 2 and slot 2 LifeBeans with 1; a word without '*' fails on [1], and a
        // non-numeric quantity fails in int.Parse.
        for (int i = 0; i < s.Length; i++) { Inv.itemSlotName[i + 1] = s[i].Split('*')[0]; Inv.itemQnt[i + 1] = int.Parse(s[i].Split('*')[1]); }
        return play;
    }

    static Inventory_Manager Inv => Play.Get<Inventory_Manager>("Manager");
    static Group_Manager Group => Play.Get<Group_Manager>("Manager");

    /// <summary>The slots in the setup's form, "-" for an empty one before a filled one.</summary>
    static string Items() => string.Join(" ", Enumerable.Range(1, 12).Select(i => Inv.itemQnt[i] > 0 ? Inv.itemSlotName[i] + "*" + Inv.itemQnt[i] : "-")).TrimEnd(' ', '-');

    static void Use(Play play, int slot, int character) =>
        play.Run(IM + "ChangeItemDetails " + slot, IM + "ItemUsage", IM + "ItemUsageOnChar " + character);

    /// <summary>Three presses: at 40 degrees (the window's upper edge), 316 and 325.</summary>
    static Play CatchChicken(Play play) => play.Run("enter Chicken_1", "frames 34", "key F", "frames 46", "key F", "frames 1", "key F", "frames 1");

    [Fact]
    public void InventoryShowsItemDataUsesItemsOnCharactersAndClosesUpSlots()
    {
        // Five words fill slots 1 to 5, and key Q with one frame opens the inventory, stage 2.
        Play play = Game("Milk*2 LifeBeans*1 BlueLiquor*1 Aroma_Chicken*1 Campsite_Basic*1").Run("key Q", "frames 1");
        Assert.Equal("2", play.Print("Manager Game_Manager.stage"));
        Assert.Equal("Milk (UnityEngine.Sprite)", play.Print("ItemSlot_1 Image.sprite"));
        Assert.Equal("x2", play.Print("SlotText_1 Text.text"));
        Assert.Equal("False", play.Print("SlotImage_6 Image.enabled"));
        Assert.Equal("Restore 10 life and 10 energy.", play.Print("ItemUsageDetail Text.text"));

        // LifeBeans (worth 0: no discard) fill character 2; the used-up slot closes up and the picker shuts after 1 s.
        play.Run(IM + "ChangeItemDetails 2");
        Assert.Equal("False", play.Print("ButtonItemDiscard Button.enabled"));
        Use(play, 2, 2);
        Assert.Equal((100, 50), (Group.charLife[2], Group.charEnergy[2]));
        Assert.Equal("100", play.Print("Group_Life_2 Text.text"));
        // Slots 3 to 5 moved up one, so BlueLiquor is now in slot 2.
        Assert.Equal("Milk*2 BlueLiquor*1 Aroma_Chicken*1 Campsite_Basic*1", Items());
        play.Run("wait 1.1");
        Assert.Equal("2", play.Print("Manager Game_Manager.stage"));

        // BlueLiquor: energy 40 + 15 held at the maximum 50; Milk: life 80 + 10, one left, back to the inventory.
        Use(play, 2, 1);
        Use(play, 1, 1);
        Assert.Equal((90, 50), (Group.charLife[1], Group.charEnergy[1]));
        play.Run(IM + "ChangeMainGameStage");
        Assert.Equal("2", play.Print("Manager Game_Manager.stage"));

        // After BlueLiquor emptied its slot the bag is Milk*1 Aroma_Chicken*1 Campsite_Basic*1, so
        // slot 2 is the aroma; ItemUsage alone, with no character step, starts its 60 s effect and
        // drops back to stage 1.
        play.Run(IM + "ChangeItemDetails 2", IM + "ItemUsage");
        Assert.True(Inv.aromaChickenInUse);
        Assert.Equal(60f, Inv.aromaChickenTimer);
        Assert.Equal("active", play.Print("Panel_ItemUsingStats/ItemUsingStats_AromaChicken(Clone)", true));
        Assert.Equal("1", play.Print("Manager Game_Manager.stage"));
        // The effect counts down with the game's time and ends at 0.
        play.Run("wait 30");
        // A range, since the wait is stepped in frames and the timer lands near, not exactly on,
        // 30.
        Assert.InRange(Inv.aromaChickenTimer, 29.9f, 30.1f);
        // 30 + 30.1 s takes the timer past 0.
        play.Run("wait 30.1");
        Assert.False(Inv.aromaChickenInUse);
        Assert.Equal("missing", play.Print("Panel_ItemUsingStats/ItemUsingStats_AromaChicken(Clone)", true));

        // Discarding Milk moves the campsite up to slot 1; using it places it where the player stands.
        play.Run("key Q", "frames 1", IM + "ChangeItemDetails 1", IM + "DicardItem");
        Assert.Equal("Campsite_Basic*1", Items());
        Assert.Equal("Basic Campsite", play.Print("ItemTitle Text.text"));
        play.Run(IM + "ItemUsage", "frames 1");
        Assert.Equal("", Items());
        Assert.Equal(Play.Get<Transform>("Player").position, Play.Get<Transform>("Item_Campsite_Basic(Clone)").position);
        play.NoErrors();
    }

    [Fact]
    public void AFullInventoryEmptiesItsLastSlotWhenUsedOrDiscardedAndClosesUpTheOthers()
    {
        // Slot 12, the last one, is followed by none: its last unit used on a character or discarded empties it.
        Play play = Game(Full).Run("key Q", "frames 1");
        // Slot 12 is BigGreenLiquor*1, used on character 1.
        Use(play, 12, 1);
        Assert.Equal(FullLastSlotEmpty, Items());
        // A campsite put into the emptied slot 12 checks the other emptying path, ItemUsage
        // without a character.
        Inv.itemSlotName[12] = "Campsite_Basic";
        Inv.itemQnt[12] = 1;
        // The 1.1 s wait lets the picker shut before Q reopens the inventory.
        play.Run("wait 1.1", "key Q", "frames 1", IM + "ChangeItemDetails 12", IM + "ItemUsage", "frames 1");
        Assert.Equal(FullLastSlotEmpty, Items());

        // A new Play; Inv now reads this scene's bag, filled again from Full.
        play = Game(Full).Run("key Q", "frames 1", IM + "ChangeItemDetails 12", IM + "DicardItem");
        Assert.Equal(FullLastSlotEmpty, Items());
        Assert.False(Play.Get<Image>("SlotImage_12").enabled);

        // An earlier slot: the ones after it move up and are drawn there.
        play = Game(Full).Run("key Q", "frames 1", IM + "ChangeItemDetails 3", IM + "DicardItem");
        // Discarding slot 3 moves slots 4 to 12 up one, so BigGreenLiquor is drawn in slot 11.
        Assert.Equal(Full.Replace(" BigRedLiquor*1", ""), Items());
        Assert.Equal("BigGreenLiquor (UnityEngine.Sprite)", play.Print("ItemSlot_11 Image.sprite"));
        play.NoErrors();
    }

    [Fact]
    public void StoreListsWaresThenBuysAndSellsForCoins()
    {
        // An empty bag and 100 coins; key E at the store opens stage 15 with its wares.
        Play play = Game().Run("enter Store_1", "key E", "frames 2");
        Assert.Equal("15", play.Print("Manager Game_Manager.stage"));
        Assert.Equal("Milk (UnityEngine.Sprite)", play.Print("StoreSlot_1 Image.sprite"));
        Assert.Equal("$ 30", play.Print("StoreText_2 Text.text"));
        Assert.Equal("Milk", play.Print("StoreTitle Text.text"));
        Assert.Equal("100", play.Print("Text_MoneyStore Text.text"));

        // Up, up, down leaves a quantity of 2; two Milk at 10 each total -20.
        play.Run(IM + "ChangeQnt true", IM + "ChangeQnt true", IM + "ChangeQnt false");
        Assert.Equal("-20", play.Print("Text_Store_TotalValue Text.text"));
        // The second BuySell is charged 30 once: 100 - 20 - 30 = 50, and ware 2 lands in slot 2 as
        // LifeBeans.
        play.Run(IM + "BuySell", IM + "ChangeStoreDetails 2", IM + "BuySell");
        Assert.Equal(50, Inv.coins);
        Assert.Equal("Milk*2 LifeBeans*1", Items());

        // Selling both Milk (5 each) closes its slot up.
        play.Run(IM + "ChangeBuySell false", IM + "ChangeStoreDetails 1", IM + "ChangeQnt true");
        Assert.Equal("Sell", play.Print("Text_ButtonItemStore Text.text"));
        Assert.Equal("x2", play.Print("StoreText_1 Text.text"));
        play.Run(IM + "BuySell");
        // Two Milk at 5 each: 50 + 10 = 60.
        Assert.Equal(60, Inv.coins);
        Assert.Equal("LifeBeans*1", Items());

        // Changing the stage to 1 leaves the store; storeIsActive goes false.
        play.Run("call Manager Game_Manager.ChangeStage 1", "frames 1");
        Assert.Equal("False", play.Print("Manager Game_Manager.storeIsActive"));
        play.NoErrors();
    }

    [Fact]
    public void StorePanelsAndQuantityLimitsFollowCoinsHeldItemsAndFreeSlots()
    {
        Play play = Game(Full);
        // Coins are set after Game and before the store opens.
        Inv.coins = 20;
        // Ware 12 costs more than 20 and is not held in a full bag, so both warning panels show.
        play.Run("enter Store_1", "key E", "frames 2", IM + "ChangeStoreDetails 12");
        Assert.Equal("active", play.Print("Panel_NoMoney", true));
        Assert.Equal("active", play.Print("Panel_InventoryFull", true));

        // Milk (10) is held: no full panel; a third one would cost more than the 20 coins; never below one.
        play.Run(IM + "ChangeStoreDetails 1", IM + "ChangeQnt true", IM + "ChangeQnt true");
        Assert.Equal("inactive", play.Print("Panel_NoMoney", true));
        Assert.Equal("inactive", play.Print("Panel_InventoryFull", true));
        // The quantity stops at 2 because 2 × 10 uses all 20 coins.
        Assert.Equal("-20", play.Print("Text_Store_TotalValue Text.text"));
        // Two down presses from 2 stop at 1.
        play.Run(IM + "ChangeQnt false", IM + "ChangeQnt false");
        Assert.Equal("x1", play.Print("Text_Store_Qnt Text.text"));

        // LifeBeans are worth 0; Milk sells at most the two held.
        play.Run(IM + "ChangeBuySell false");
        Assert.Equal("active", play.Print("Panel_CantSell", true));
        Assert.Equal("+0", play.Print("Text_Store_TotalValue Text.text"));
        // Slot 2 is Milk*2; the second up press is held at 2, giving 2 × 5 = +10.
        play.Run(IM + "ChangeStoreDetails 2", IM + "ChangeQnt true", IM + "ChangeQnt true");
        Assert.Equal("inactive", play.Print("Panel_CantSell", true));
        Assert.Equal("+10", play.Print("Text_Store_TotalValue Text.text"));

        // Slot 12, the last one, is followed by none: selling its last unit empties it and redraws the list.
        play.Run(IM + "ChangeStoreDetails 12", IM + "BuySell");
        Assert.Equal(FullLastSlotEmpty, Items());
        Assert.False(Play.Get<Text>("StoreText_12").enabled);
        play.NoErrors();
    }

    [Fact]
    public void PickingUpItemsAndGoldWithTheActionBalloonAndUsedOnesStayGone()
    {
        // Entering the pickup's trigger alone shows the balloon and the input panel, before any
        // key.
        Play play = Game().Run("enter Item_Milk", "frames 1");
        Assert.Equal("True", play.Print("ActionBalloon Animator.On"));
        Assert.Equal("True", play.Print("Panel_InputAvailable Animator.On"));
        play.Run("key E", "frames 1");
        // Taking Milk into an empty bag gives Milk*2, and flag 1 of objectsUsed is set.
        Assert.Equal("Milk*2", Items());
        Assert.Equal("0,1,0,0,0", play.Print("Manager Game_Manager.objectsUsed"));
        Assert.Equal("On", play.Print("NotificationImage_1 Animator.currentState"));
        Assert.Equal("False", play.Print("ActionBalloon Animator.On"));
        // The taken item is gone within half a second.
        play.Run("wait 0.5");
        Assert.Equal("missing", play.Print("Item_Milk", true));

        // The balloon follows the trigger: on entering the next one after the taken item, off on leaving.
        play.Run("frames 1", "enter Gold_1", "frames 1");
        Assert.Equal("True", play.Print("ActionBalloon Animator.On"));
        play.Run("exit Gold_1", "frames 1");
        Assert.Equal("False", play.Print("Panel_InputAvailable Animator.On"));
        play.Run("enter Gold_1", "key E", "frames 2");
        // The gold adds 50 to the starting 100 and sets flag 2.
        Assert.Equal(150, Inv.coins);
        Assert.Equal("0,1,1,0,0", play.Print("Manager Game_Manager.objectsUsed"));
        Assert.Equal("missing", play.Print("Gold_1", true));
        play.NoErrors();

        // Pairs of pref key and value: a saved adventure in Region_LittleCity with ObjectsUsed_1
        // stored as "1".
        play = Game("", "Adventure", "1", "PlayerActiveRegion", "Region_LittleCity", "ObjectsUsed_1", "1");
        // With those prefs the milk pickup is absent from the start while the gold remains.
        Assert.Equal("missing", play.Print("Item_Milk", true));
        Assert.Equal("active", play.Print("Gold_1", true));
        play.NoErrors();
    }

    [Fact]
    public void ChestShowsItsLootAndTakingItMovesItToCoinsOrTheInventory()
    {
        // Stage 18 is the chest view; slot 1 shows 30 coins, slot 2 BlueLiquor, and slot 3 cannot
        // be pressed.
        Play play = Game().Run("enter Chest_1", "key E", "frames 1");
        Assert.Equal("18", play.Print("Manager Game_Manager.stage"));
        Assert.Equal("30", play.Print("ChestText_1 Text.text"));
        Assert.Equal("BlueLiquor (UnityEngine.Sprite)", play.Print("ChestSlot_2 Image.sprite"));
        Assert.Equal("False", play.Print("ChestSlot_3 Button.interactable"));

        // Slot 1 pays 30 coins (100 + 30 = 130); slot 2 puts BlueLiquor*2 into the empty bag.
        play.Run("call Manager Chest_Manager.GetItem 1", "call Manager Chest_Manager.GetItem 2");
        Assert.Equal(130, Inv.coins);
        Assert.Equal("BlueLiquor*2", Items());
        Assert.Equal("0,0,0,0", play.Print("Chest_1 Chest_Controller.itemQnt"));
        Assert.Equal("False", play.Print("ChestSlot_2 Button.interactable"));
        Assert.Equal("", play.Print("ChestText_2 Text.text"));
        play.NoErrors();
    }

    [Fact]
    public void ChickenCaughtWithThreeHitsInTheWindowGoesIntoTheInventory()
    {
        // Three presses inside the window light all three stars and add Chicken*1.
        Play play = CatchChicken(Game());
        foreach (int star in new[] { 1, 2, 3 }) Assert.Equal("True", play.Print("Star_ChickenCatch_" + star + " Image.enabled"));
        Assert.Equal("conclusion_On_Sprite (UnityEngine.Sprite)", play.Print("Conclusion_ChickenCatch Image.sprite"));
        Assert.Equal("Chicken*1", Items());
        // The chicken is gone one frame after the catch.
        play.Run("frames 1");
        Assert.Equal("missing", play.Print("Chicken_1", true));
        play.Run("wait 1.1");
        Assert.Equal("False", play.Print("Panel_ChickenCatch_Anim Animator.On"));
        play.NoErrors();
    }

    [Fact]
    public void ChickenCatchFailsJustOutsideTheWindow()
    {
        // 4 degrees a frame after each attempt's half-second contact delay: 44 is past the upper edge (40); the next attempt goes on from 44, so 308 and then 312 at the lower edge (310).
        Play play = Game().Run("enter Chicken_1", "frames 35", "key F", "frames 1");
        Assert.Equal("False", play.Print("Star_ChickenCatch_1 Image.enabled"));
        Assert.Equal("conclusion_Off_Sprite (UnityEngine.Sprite)", play.Print("Conclusion_ChickenCatch Image.sprite"));
        play.Run("wait 1.1", "stay Chicken_1", "frames 90", "key F", "frames 1");
        Assert.Equal("False", play.Print("Star_ChickenCatch_1 Image.enabled"));
        play.Run("wait 1.1", "stay Chicken_1", "frames 25", "key F", "frames 1");
        // The third press lands in the window and lights one star, yet the chicken is not caught:
        // the bag stays empty and the chicken stays.
        Assert.Equal("True", play.Print("Star_ChickenCatch_1 Image.enabled"));
        Assert.Equal("", Items());
        Assert.Equal("active", play.Print("Chicken_1", true));
        play.NoErrors();
    }

    [Fact]
    public void ItemsStackOntoTheirSlotAndOthersStayWhenTheInventoryIsFull()
    {
        // Milk stacks onto slot 2; the chest's BlueLiquor is not held and finds no free slot.
        Play play = Game(Full).Run("enter Item_Milk", "key E", "frames 1", "exit Item_Milk", "enter Chest_1", "key E", "frames 1",
            "call Manager Chest_Manager.GetItem 2", "call Manager Game_Manager.ChangeStage 1", "exit Chest_1");
        Assert.Equal(Full.Replace("Milk*2", "Milk*4"), Items());
        // Entry 1 is the chest's 30 coins, never taken here; entry 2 keeps its 2 BlueLiquor.
        Assert.Equal("0,30,2,0", play.Print("Chest_1 Chest_Controller.itemQnt"));
        Assert.Equal("True", play.Print("ChestSlot_2 Button.interactable"));

        // Three stars yet no free slot: the chicken stays in the world and the bag is unchanged.
        CatchChicken(play).Run("frames 1");
        Assert.Equal("True", play.Print("Star_ChickenCatch_3 Image.enabled"));
        Assert.Equal("active", play.Print("Chicken_1", true));
        Assert.Equal(Full.Replace("Milk*2", "Milk*4"), Items());
        play.NoErrors();
    }
}
