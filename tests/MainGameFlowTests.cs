/*
 * Plays MainGame outside battle through Play script commands: the save and continue round trip,
 * the starting values with no save, walking by keys and by the on-screen pad, the input method
 * with its prompts, and the menu keys. State prints every Saved path as text, so two moments of a
 * run compare as plain string arrays. Static fields outlive "load MainGame", so the save test sets
 * partyFollowPlayer by hand to stand for a fresh run. In these checks Game_Manager.stage reads 1
 * in free roam, 2 in the inventory, 4 when paused, 6 on the map and 11 at the discard question.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class MainGameFlowTests
{
    /// <summary>
    /// The save test demands that every entry differ between a fresh scene and the played one, so
    /// an entry the adventure leaves unchanged fails it.
    /// </summary>
    static readonly string[] Saved = { "Player Transform.position", "Char02 Transform.position", "Manager Teleporter_Manager.ActiveRegion",
        "Manager Characters_Manager.partyFollowPlayer", "Manager SleepPlace_Manager.player_posX", "Manager SleepPlace_Manager.char02_posX",
        "Manager Inventory_Manager.coins", "Manager Inventory_Manager.itemSlotName", "Manager Inventory_Manager.itemQnt",
        "Manager Game_Manager.objectsUsed", "Manager Group_Manager.charLife", "Manager Group_Manager.charEnergy", "Manager Quest_Manager.quests_Progress" };

    // An empty slot's name comes back from the save as "" instead of null; a quantity of 0 marks it free either way.
    static string[] State(Play play) => Saved.Select(s => play.Print(s).Replace("null", "")).ToArray();

    static string Focus() => Play.Get<EventSystem>("EventSystem").currentSelectedGameObject?.name;

    [Fact]
    public void SavingBeforeAMiniGameThenContinuingGivesBackTheSameAdventure()
    {
        Play play = new Play("MainGame").Run("frames 2");
        string[] fresh = State(play);
        // Milk picked up, quest started, a campsite bought, placed and slept in, then through the teleporter.
        play.Run("enter Item_Milk", "key E", "frames 1", "exit Item_Milk", "enter Quester_1", "key E", "frames 1", "key E", "frames 1",
            "key E", "frames 1", "key E", "frames 1", "exit Quester_1", "enter Store_1", "key E", "frames 1",
            "call Manager Inventory_Manager.ChangeStoreDetails 5", "call Manager Inventory_Manager.BuySell", "call Manager Game_Manager.ChangeStage 1",
            "exit Store_1", "axis Horizontal 1", "frames 25", "axis Horizontal 0", "key Q", "frames 1",
            "call Manager Inventory_Manager.ChangeItemDetails 2", "call Manager Inventory_Manager.ItemUsage", "frames 1",
            "enter Item_Campsite_Basic(Clone)", "key E", "wait 1.3", "enter Teleporter_1", "wait 1.1");
        // Turned off by hand because this static must also differ from the fresh snapshot.
        Characters_Manager.partyFollowPlayer = false;
        string[] before = State(play);
        Assert.All(Enumerable.Range(0, Saved.Length), i => Assert.NotEqual(fresh[i], before[i]));

        play.Run("enter Machine_BouncyBalls", "key E", "frames 2", "call Panel_PlayBouncyBalls MiniGame_Play.GoToMiniGame BouncyBalls", "frames 1");
        Assert.Equal("True", play.Print("Manager Game_Manager.gameSaved"));
        Assert.Equal(1, Host.Pref("Adventure"));

        // A new run of the game starts with the statics' own values.
        Characters_Manager.partyFollowPlayer = true;
        // Only the save can bring partyFollowPlayer back to false, since it was set to true just
        // before the reload.
        play.Run("load MainGame", "frames 2");
        Assert.Equal(before, State(play));
        Assert.Equal("active", play.Print("Region_BigCityEntrance", true));
        Assert.Equal("Milk for the Farmer", play.Print("QuestButton(Clone)/Text_QuestName Text.text"));
        play.NoErrors();
    }

    [Fact]
    public void WithNoSaveTheSceneKeepsItsStartingValues()
    {
        // As after Reset Adventure: the old save's keys stay, its flag is 0.
        Play play = new Play("MainGame", "Adventure", "0", "Quest_1", "1", "PlayerActiveRegion", "Region_BigCityEntrance").Run("frames 2");
        Assert.Equal("Region_LittleCity", Teleporter_Manager.ActiveRegion);
        Assert.Equal("active", play.Print("Region_LittleCity", true));
        Assert.Equal("100", play.Print("Manager Inventory_Manager.coins"));
        Assert.Equal("0,80,70", play.Print("Manager Group_Manager.charLife"));
        Assert.Equal("0,40,30", play.Print("Manager Group_Manager.charEnergy"));
        Assert.Equal("active", play.Print("Image_NoQuest", true));
        play.NoErrors();
    }

    [Fact]
    public void WalkingWithThePartyByKeysAndByThePad()
    {
        // 50 frames at 0.02 s each make one second of game time.
        Play play = new Play("MainGame").Run("frames 2", "key D", "axis Horizontal -1", "axis Vertical 0.5", "frames 50");
        Transform player = Play.Get<Transform>("Player"), char02 = Play.Get<Transform>("Char02");
        Assert.True(player.position.x < -2.5f && player.position.y > 1.4f);
        // A rotation y of 1 is a half turn about the up axis (Axis gives sin of 90° for 180°), so
        // the player faces left; 0 below means facing right.
        Assert.Equal(1f, player.rotation.y, 3);
        // Char02 trails the player, so while walking left it stays to the player's right.
        Assert.True(char02.position.x < -2f && char02.position.x > player.position.x);
        // The camera follows the player's x to one decimal place.
        Assert.Equal(player.position.x, Play.Get<Transform>("MainCamera").position.x, 1);
        // The player gets the lower sortingOrder, so Char02 draws over it.
        Assert.Equal(-147, Play.Get<SpriteRenderer>("Player").sortingOrder);
        Assert.Equal(-127, Play.Get<SpriteRenderer>("Char02").sortingOrder);

        // At its stopper Char02 waits while the player turns right and walks on.
        float stopped = char02.position.x;
        play.Run("enter Char02 Char02_Stopper", "axis Horizontal 1", "axis Vertical 0", "frames 50");
        Assert.True(player.position.x > 0);
        Assert.Equal(0f, player.rotation.y, 3);
        // Exact equality: Char02 did not move at all while at its stopper.
        Assert.Equal(stopped, char02.position.x);
        Assert.Equal("False", play.Print("Char02 Animator.Walk"));
        play.Run("exit Char02 Char02_Stopper", "frames 10");
        Assert.True(char02.position.x > stopped);

        // The on-screen pad once the screen is touched.
        play.Run("axis Horizontal 0", "touches 1", "frames 1", "touches 0", "call Player Player_Movement.MoveX -1", "call DPad DPad_SpriteSwap.ImageSwap 4");
        Vector3 start = player.position;
        // Together with MoveX -1 this moves up and left, more than half a unit each way in 10
        // frames.
        play.Run("call Player Player_Movement.MoveYDiag 1", "frames 10");
        Assert.True(player.position.x < start.x - 0.5f && player.position.y > start.y + 0.5f);
        Assert.Equal(1f, player.rotation.y, 2);
        Assert.Equal("left", Play.Get<Image>("DPad").sprite.name);
        play.Run("call Player Player_Movement.MoveXDiag 0", "call DPad DPad_SpriteSwap.ImageSwap 0", "frames 10");
        Assert.Equal(Vector2.zero, Play.Get<Rigidbody2D>("Player").velocity);
        Assert.Equal("still", Play.Get<Image>("DPad").sprite.name);
        play.NoErrors();
    }

    [Fact]
    public void InputDeviceSwapsPromptsIsSavedAndGivesGamepadFocus()
    {
        // The first key opens the inventory on a Chicken, which hides the use button.
        Play play = new Play("MainGame").Run("frames 2");
        Inventory_Manager bag = Play.Get<Inventory_Manager>("Manager");
        (bag.itemSlotName[1], bag.itemQnt[1]) = ("Chicken", 1);
        play.Run("key Q", "frames 1");
        Assert.Equal("inactive", play.Print("ButtonItemUsage", true));
        // Keys give input method 2 with the _k prompt sprites, stored at once in the InputMethod
        // pref.
        Assert.Equal("2", play.Print("Manager InputMethod_Manager.inputMethod"));
        Assert.Equal("button_E_k", Play.Get<Image>("Image_Input_ActionButton_1").sprite.name);
        Assert.Equal(2, Host.Pref("InputMethod"));
        play.Run("key Q", "frames 1");

        play.Run("touches 1", "frames 1", "touches 0", "frames 1");
        Assert.Equal("1", play.Print("Manager InputMethod_Manager.inputMethod"));
        Assert.False(Play.Get<Image>("Image_Input_ActionButton_1").enabled);
        Assert.Equal("inactive", play.Print("Image_Input_ChickenCatch", true));
        Assert.Equal(1, Host.Pref("InputMethod"));

        // Gamepad button 3 gives method 3: _j prompts, no pause button image, and the quest access
        // prompt shown.
        play.Run("key Joystick1Button3", "frames 1");
        Assert.Equal("3", play.Print("Manager InputMethod_Manager.inputMethod"));
        Assert.Equal("button_A_j", Play.Get<Image>("Image_Input_ActionButton_1").sprite.name);
        Assert.False(Play.Get<Image>("Button_Pause").enabled);
        Assert.True(Play.Get<Image>("Image_Input_QuestAccess").enabled);
        Assert.Equal(3, Host.Pref("InputMethod"));

        play.Run("key Joystick1Button7", "frames 1");
        // Focus is read from the EventSystem, which here only records the last
        // SetSelectedGameObject.
        Assert.Equal("Button_Sounds", Focus());
        play.Run("key Joystick1Button7", "frames 1");
        Assert.Null(Focus());

        // PlayerPrefs stays in memory for the whole process, so the reload reads InputMethod 3
        // back and shows gamepad prompts again.
        play.Run("load MainGame", "frames 2");
        Assert.Equal("button_A_j", Play.Get<Image>("Image_Input_ActionButton_1").sprite.name);
        play.NoErrors();
    }

    [Fact]
    public void MenusOpenWithTheirKeysAndCloseBackToFreeRoam()
    {
        Play play = new Play("MainGame").Run("frames 2", "key Q", "frames 1");
        Assert.Equal("2", play.Print("Manager Game_Manager.stage"));
        Assert.Equal("True", play.Print("DarkBackground Animator.On"));
        play.Run("key Q", "frames 1");
        Assert.Equal("1", play.Print("Manager Game_Manager.stage"));
        Assert.Equal("False", play.Print("DarkBackground Animator.On"));

        play.Run("key M", "frames 1");
        Assert.Equal("6", play.Print("Manager Game_Manager.stage"));
        // With LittleCity the active region, its map entry takes colorEnabled and BigCityEntrance
        // takes colorDisabled.
        Assert.Equal(Play.Get<Game_Manager>("Manager").colorEnabled, Play.Get<Image>("Panel_Map/Region_LittleCity").color);
        Assert.Equal(Play.Get<Game_Manager>("Manager").colorDisabled, Play.Get<Image>("Panel_Map/Region_BigCityEntrance").color);
        play.Run("key M", "frames 1");
        Assert.Equal("1", play.Print("Manager Game_Manager.stage"));
        play.Run("key Joystick1Button6", "frames 1");
        Assert.Equal("6", play.Print("Manager Game_Manager.stage"));
        play.Run("key Joystick1Button6", "frames 1");
        Assert.Equal("1", play.Print("Manager Game_Manager.stage"));

        play.Run("key Escape", "frames 1");
        Assert.Equal("4", play.Print("Manager Game_Manager.stage"));
        // deltaTime is FrameSeconds times timeScale, so at timeScale 0 it is 0 too and the game
        // stands still while paused.
        Assert.Equal(0f, Time.timeScale);
        play.Run("key Escape", "frames 1");
        Assert.Equal("1", play.Print("Manager Game_Manager.stage"));
        Assert.Equal(1f, Time.timeScale);

        // Stage 5 is set directly and its content refreshed; Escape leaves it for free roam as
        // well.
        play.Run("call Manager Game_Manager.ChangeStage 5", "call Manager Quest_Manager.RefreshQuestsContent", "frames 1", "key Escape", "frames 1");
        Assert.Equal("1", play.Print("Manager Game_Manager.stage"));

        // The discard question (gamepad button 3 in the inventory) closes with Escape back to the inventory.
        play.Run("key Q", "frames 1", "key Joystick1Button3", "frames 1");
        Assert.Equal("11", play.Print("Manager Game_Manager.stage"));
        play.Run("key Escape", "frames 1");
        // Escape from the discard question goes back to the inventory, not to free roam.
        Assert.Equal("2", play.Print("Manager Game_Manager.stage"));
        play.NoErrors();
    }
}
