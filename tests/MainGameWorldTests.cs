/*
 * Drives the MainGame scene through Play scripts to check talks, the music handover, quests,
 * region changes, sleeping, mini-game machines and world triggers. Talk exits and re-enters an
 * NPC's trigger, then presses E a given number of times with two frames after each, and several
 * quest tests chain it to run a second conversation. Most tests build a fresh Play, so Manager
 * state does not carry between them.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MainGameWorldTests
{
    /// <summary>
    /// Print targets: the Manager's audio volume, the game stage and the talk line's text.
    /// </summary>
    const string Volume = "Manager AudioSource.volume", Stage = "Manager Game_Manager.stage", Line = "TalkText Text.text";

    [Fact]
    public void TalkingToAVillagerShowsEachLineWithItsTalker()
    {
        // E on the villager starts a talk, stage 3; 15 frames after each press come before the
        // line is read.
        Play play = new Play("MainGame").Run("frames 2", "enter Villager_1", "key E", "frames 15");
        Assert.Equal("3", play.Print(Stage));
        Assert.Equal("Hello, traveler! Welcome to our little city.", play.Print(Line));
        Assert.Equal("VILLAGER (UnityEngine.Sprite)", play.Print("Image_TalkPortrait Image.sprite"));
        Assert.Equal("Villager", play.Print("NPC_Name Text.text"));

        play.Run("key E", "frames 15");
        Assert.Equal("Thank you! It looks like a nice place.", play.Print(Line));
        Assert.Equal("RUPREST_NORMAL (UnityEngine.Sprite)", play.Print("Image_TalkPortrait Image.sprite"));
        // The player's line has no talker name; the name text reads "null".
        Assert.Equal("null", play.Print("NPC_Name Text.text"));
        play.Run("key E", "frames 15");
        Assert.Equal("Talk to the farmer if you want some work.", play.Print(Line));
        Assert.Equal("3", play.Print(Stage));

        // The fourth press ends the talk and returns to stage 1.
        play.Run("key E", "frames 2");
        Assert.Equal("1", play.Print(Stage));
        play.NoErrors();
    }

    [Fact]
    public void FreeRoamMusicPlaysDucksInATalkAndGivesWayToBattleMusic()
    {
        Play play = new Play("MainGame").Run("frames 2");
        // Entry 0 is the free-roam music and entry 2 the battle music.
        AudioSource[] music = Play.Get<Music_Manager>("Manager").audioSource;
        Assert.True(music[0].isPlaying);
        play.Run("enter Villager_1", "key E", "frames 15");
        // During a talk the volume falls below 0.15, against 0.4 afterwards.
        Assert.True(float.Parse(play.Print(Volume)) < 0.4f - 0.25f);
        play.Run("key E", "frames 15", "key E", "frames 15", "key E", "frames 2");
        Assert.Equal("0.4", play.Print(Volume));

        // Each change fades the old music out over frames before the new one plays.
        play.Run("exit Villager_1", "enter EnemyGroup_1", "frames 1");
        Assert.True(music[0].isPlaying && !music[2].isPlaying && music[0].volume < 0.4f);
        play.Run("wait 4.1");
        Assert.True(music[2].isPlaying && !music[0].isPlaying);
        // Running away fades back the same way: the battle music plays until the 4.1 s wait ends.
        play.Run("call Manager Fighting_Manager.OpenRunPanel", "call Manager Fighting_Manager.RunAway", "frames 1");
        Assert.True(music[2].isPlaying && !music[0].isPlaying);
        play.Run("wait 4.1");
        Assert.True(music[0].isPlaying && !music[2].isPlaying);
        play.NoErrors();
    }

    [Fact]
    public void ASecondTalkStartsAtItsFirstLineWithThePortraitShownAgain()
    {
        // Four presses finish the first talk; leaving and entering again makes the next press a
        // new conversation.
        Play play = new Play("MainGame").Run("frames 2", "enter Villager_1", "key E", "frames 15", "key E", "frames 15", "key E", "frames 15", "key E", "frames 15",
            "exit Villager_1", "enter Villager_1", "key E", "frames 15");
        Assert.Equal("Hello, traveler! Welcome to our little city.", play.Print(Line));
        Assert.Equal("On_NPC", play.Print("Image_TalkPortrait Animator.currentState"));
        play.NoErrors();
    }

    [Fact]
    public void AQuestStartsFinishesWithTheItemAndPaysItsRewardsOnce()
    {
        // Four presses with Quester_1 accept quest 1 and spawn its quest button.
        Play play = Talk(new Play("MainGame").Run("frames 2"), "Quester_1", 4);
        Assert.Equal("1", play.Print("QuestButton(Clone) QuestButton_Controller.thisQuestNumber"));
        Assert.Equal("New Main Quest", play.Print("NewQuestTitle Text.text"));

        play.Run("enter Item_Milk", "key E", "frames 1", "exit Item_Milk");
        Talk(play, "Quester_1", 1);
        Assert.Equal("You brought the milk! Thank you!", play.Print(Line));
        Assert.Equal("Quest Complete!", play.Print("NewQuestTitle Text.text"));
        // The quest took one of the two Milk picked up.
        Assert.Equal(1, Play.Get<Inventory_Manager>("Manager").itemQnt[1]);

        // After the talk ends, the quest details open, both rewards are taken and the details open
        // again.
        play.Run("key E", "frames 2", "key E", "frames 2", "key E", "frames 2", "call QuestButton(Clone) QuestButton_Controller.SendDetailsToManager",
            "call Manager Quest_Manager.GetReward 1", "call Manager Quest_Manager.GetReward 2", "call QuestButton(Clone) QuestButton_Controller.SendDetailsToManager");
        Inventory_Manager inventory = Play.Get<Inventory_Manager>("Manager");
        // 100 starting coins plus the coin reward; LifeBeans fill slot 2 after the remaining Milk.
        Assert.Equal(200, inventory.coins);
        Assert.Equal(("LifeBeans", 1), (inventory.itemSlotName[2], inventory.itemQnt[2]));
        Assert.Equal("inactive", play.Print("QuestReward_1", true));
        Assert.Equal("inactive", play.Print("QuestReward_2", true));
        play.NoErrors();
    }

    [Fact]
    public void AQuestWithoutItsItemStaysOpenWithItsRewardsLocked()
    {
        // A second talk without the milk asked for.
        Play play = Talk(Talk(new Play("MainGame").Run("frames 2"), "Quester_1", 4), "Quester_1", 1);
        Assert.Equal("Did you find the milk yet?", play.Print(Line));
        play.Run("key E", "frames 2", "key E", "frames 2", "call QuestButton(Clone) QuestButton_Controller.SendDetailsToManager", "call Manager Quest_Manager.GetReward 1");
        Assert.Equal(1, Play.Get<Quest_Manager>("Manager").quests_Progress[1]);
        Assert.Equal("False", play.Print("QuestReward_1 Button.interactable"));
        // Taking reward 1 while locked pays nothing; the coins stay at 100.
        Assert.Equal(100, Play.Get<Inventory_Manager>("Manager").coins);
        play.NoErrors();
    }

    [Fact]
    public void AQuestItemInTheLastSlotOfAFullBagIsTaken()
    {
        Play play = Talk(new Play("MainGame").Run("frames 2"), "Quester_1", 4);
        Inventory_Manager bag = Play.Get<Inventory_Manager>("Manager");
        // All twelve slots filled, Milk only in slot 12.
        for (int i = 1; i <= 12; i++) (bag.itemSlotName[i], bag.itemQnt[i]) = (i == 12 ? "Milk" : "RedLiquor", 1);
        Talk(play, "Quester_1", 1);
        Assert.Equal("You brought the milk! Thank you!", play.Print(Line));
        // The last slot has no follower to move up, so it empties to a null name and quantity 0.
        Assert.Equal((null, 0), (bag.itemSlotName[12], bag.itemQnt[12]));
        play.NoErrors();
    }

    [Fact]
    public void AQuestTalkStartedByTouchEndsBackInFreeRoam()
    {
        Play play = new Play("MainGame").Run("frames 2");
        // With this off, touching the quester starts the talk without a key.
        Play.Get<TalkQuestActivation>("Quester_1").ActivateWithInput = false;
        play.Run("enter Quester_1", "frames 2");
        Assert.Equal("3", play.Print(Stage));
        for (int i = 0; i < 4; i++) play.Run("key E", "frames 2");
        Assert.Equal("1", play.Print(Stage));
        Assert.Equal(1, Play.Get<Quest_Manager>("Manager").quests_Progress[1]);
        // After the quest starts, the quester stays in the world.
        Assert.Equal("active", play.Print("Quester_1", true));
        play.NoErrors();
    }

    [Fact]
    public void TeleportersAndDoorsSwitchTheRegionAndMoveTheParty()
    {
        // The teleporter acts on entry alone; after 1.1 s the region has switched and the player
        // and Char02 stand together.
        Play play = new Play("MainGame").Run("frames 2", "enter Teleporter_1", "wait 1.1");
        Assert.Equal("active", play.Print("Region_BigCityEntrance", true));
        Assert.Equal("inactive", play.Print("Region_LittleCity", true));
        Assert.Equal(new Vector3(50, 2, 0), Play.Get<Transform>("Player").position);
        Assert.Equal(new Vector3(50, 2, 0), Play.Get<Transform>("Char02").position);
        play.NoErrors();

        // The door needs E; inside, the party stops following and Char02 stays near its old place.
        play = new Play("MainGame").Run("frames 2", "enter Door_1", "key E", "wait 1.1");
        Assert.Equal("active", play.Print("HouseInterior_1", true));
        Assert.Equal("inactive", play.Print("Region_LittleCity", true));
        Assert.Equal(new Vector3(100, -2, 0), Play.Get<Transform>("Player").position);
        Assert.False(Characters_Manager.partyFollowPlayer);
        Assert.True(Play.Get<Transform>("Char02").position.x < 10);
        play.NoErrors();
    }

    [Fact]
    public void SleepingAtABoughtCampsiteHealsThePartyAndStoresTheCheckpoint()
    {
        // Buys ware 5, a campsite, leaves the store, walks right for 50 frames, places the
        // campsite from slot 1, then sleeps in it with E.
        Play play = new Play("MainGame").Run("frames 2", "enter Store_1", "key E", "frames 1", "call Manager Inventory_Manager.ChangeStoreDetails 5",
            "call Manager Inventory_Manager.BuySell", "call Manager Game_Manager.ChangeStage 1", "exit Store_1", "axis Horizontal 1", "frames 50", "axis Horizontal 0", "key Q", "frames 1",
            "call Manager Inventory_Manager.ChangeItemDetails 1", "call Manager Inventory_Manager.ItemUsage", "frames 1",
            "enter Item_Campsite_Basic(Clone)", "frames 1", "key E", "frames 1");
        Group_Manager group = Play.Get<Group_Manager>("Manager");
        // Index 0 is unused; both characters return to 100 life and 50 energy.
        Assert.Equal(new[] { 0, 100, 100 }, group.charLife);
        Assert.Equal(new[] { 0, 50, 50 }, group.charEnergy);
        SleepPlace_Manager sleep = Play.Get<SleepPlace_Manager>("Manager");
        // The stored checkpoint is the player's spot after the walk and Char02's current x.
        Assert.True(sleep.player_posX > 2);
        Assert.Equal(Play.Get<Transform>("Char02").position.x, sleep.char02_posX);
        play.Run("wait 1.3");
        Assert.Equal("missing", play.Print("Item_Campsite_Basic(Clone)", true));
        play.NoErrors();
    }

    [Fact]
    public void AMiniGameMachineOpensItsPickerAndLoadsTheGameAfterSaving()
    {
        // The machine opens its picker at stage 8.
        Play play = new Play("MainGame").Run("frames 2", "enter Machine_MiniGolf", "key E", "frames 2");
        Assert.Equal("8", play.Print(Stage));
        Assert.Equal("active", play.Print("Canvas_PlayMiniGolf(Clone)", true));
        play.Run("key Escape", "frames 1", "wait 1.1");
        Assert.Equal("1", play.Print(Stage));
        Assert.Equal("missing", play.Print("Canvas_PlayMiniGolf(Clone)", true));

        // E reopens the picker; LoadMiniGolf saves Adventure as 1 before MiniGolf loads, by 2.5 s
        // later.
        play.Run("key E", "frames 2", "call Panel_PlayMiniGolf MiniGame_Play.LoadMiniGolf 1", "frames 1");
        Assert.Equal(1, Host.Pref("Adventure"));
        play.Run("wait 2.5");
        Assert.Equal("MiniGolf", SceneManager.GetActiveScene().name);
        play.NoErrors();
    }

    [Fact]
    public void BirdsCameraTriggersAndTheGetItemPopupReactInTheWorld()
    {
        // After 5 s the bird flies off with its collider off and about half its alpha, and it is
        // gone 6 s later.
        Play play = new Play("MainGame").Run("frames 2", "enter Bird_1", "wait 5");
        Assert.Equal("True", play.Print("Bird_1 Animator.Fly"));
        Assert.Equal("False", play.Print("Bird_1 BoxCollider2D.enabled"));
        Assert.InRange(Play.Get<SpriteRenderer>("Bird_1").color.a, 0.4f, 0.6f);
        play.Run("wait 6");
        Assert.Equal("missing", play.Print("Bird_1", true));

        // The camera's trigger shows the tree; after it leaves and the player enters, the sprite
        // is off.
        play.Run("enter Tree_1 MainCamera");
        Assert.Equal("True", play.Print("Tree_1 SpriteRenderer.enabled"));
        play.Run("exit Tree_1 MainCamera", "enter Tree_1");
        Assert.Equal("False", play.Print("Tree_1 SpriteRenderer.enabled"));

        // The popup takes the sprite from the Resources path it is given and fires its animation.
        play.Run("call GetItem_Popup UI_GetItem.AnimateGetItem InventoryItemSprites/Milk", "frames 1");
        Assert.Same(Resources.Load<Sprite>("InventoryItemSprites/Milk"), Play.Get<SpriteRenderer>("GetItem_Popup").sprite);
        Assert.Equal("Trigger", play.Print("GetItem_Popup Animator.currentState"));
        play.NoErrors();
    }

    static Play Talk(Play play, string npc, int presses)
    {
        // Leaving before entering makes each call a fresh trigger entry, even while the player is
        // already inside.
        play.Run("exit " + npc, "enter " + npc);
        for (int i = 0; i < presses; i++) play.Run("key E", "frames 2");
        return play;
    }
}
