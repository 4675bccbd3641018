/*
 * Drives MainGame battles through Play script commands. It checks the Fighting_Manager's fields,
 * the panel texts, the music and Game_Manager.stage. Battle prepares the checkpoint, the bag and
 * the party's lives before entering EnemyGroup_1. Punch and Item chain the manager calls that make
 * up one player move, and each test alternates moves with waits that let the goblins act. The
 * goblins' life is a private array reached by reflection, and tests both read and overwrite it.
 */
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

public class FightTests
{
    static Fighting_Manager Fm => Play.Get<Fighting_Manager>("Manager");
    /// <summary>
    /// The tests take track 0 as the free-roam music and track 2 as the battle music, and check
    /// that only one of the two plays.
    /// </summary>
    static AudioSource[] Music => Play.Get<Music_Manager>("Manager").audioSource;
    /// <summary>The goblins' life (private; the live array, so a test may set it).</summary>
    static int[] Foes() => (int[])typeof(Fighting_Manager).GetField("enemyLife", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(Fm);
    /// <summary>
    /// Ruprest is 1 and any other name is 2, so Feldon's "Rhino" turn also gives 2; playerLife,
    /// playerEnergy and the PlayerPanel_N names are indexed the same way.
    /// </summary>
    static int Slot => Fm.turnName == "Ruprest" ? 1 : 2;

    /// <summary>MainGame with the given items in the bag from slot 1, the party's lives, then the group touched up to a player's turn.</summary>
    static Play Battle(int[] lives, params (string, int)[] items)
    {
        Play play = new Play("MainGame").Run("frames 5");
        SleepPlace_Manager bed = Play.Get<SleepPlace_Manager>("Manager");
        (bed.player_posX, bed.player_posY) = (3, 4); // a checkpoint away from the start spot, for a lost battle
        Inventory_Manager bag = Play.Get<Inventory_Manager>("Manager");
        // Pair i goes into slot i + 1, so the first pair fills slot 1 and slot 0 is left alone;
        // Item(play, n) then picks bag slot n.
        for (int i = 0; i < items.Length; i++) (bag.itemSlotName[i + 1], bag.itemQnt[i + 1]) = items[i];
        // Null keeps the scene's own lives; an array replaces charLife whole, with Ruprest at
        // index 1 and Feldon at 2.
        if (lives != null) Play.Get<Group_Manager>("Manager").charLife = lives;
        // Every test acts as soon as this returns, so the wait has to end on a player's turn.
        return play.Run("enter EnemyGroup_1", "wait 9");
    }

    /// <summary>
    /// A single ChooseEnemy already lands a blow (as in R1), so with the default foe 1 goblin 1
    /// takes it; the win test still ends the fight through these calls alone.
    /// </summary>
    static Play Punch(Play play, int foe = 1) => play.Run("call Manager Fighting_Manager.Punch", "call Manager Fighting_Manager.ChooseEnemy " + foe, "call Manager Fighting_Manager.ChooseEnemy 2");
    /// <summary>
    /// Opens the items, selects bag slot 'slot' and uses it, which takes one from that slot (the
    /// milk goes from 2 to 1 in its test).
    /// </summary>
    static void Item(Play play, int slot) => play.Run("call Manager Fighting_Manager.GoToItems", "call Manager Inventory_Manager.ChangeItemDetails " + slot, "call Manager Fighting_Manager.UseItem");

    [Fact]
    public void PunchesWinTheBattleWriteLifeBackAndRemoveTheGroup()
    {
        // Feldon comes in fallen (0), so every goblin hits Ruprest.
        Play play = Battle(new[] { 0, 80, 0 });
        Assert.Equal("42", play.Print("Manager Game_Manager.stage"));
        Assert.True(Music[2].isPlaying && !Music[0].isPlaying);
        // OrderBy sorts the turn order, so only its entries (0 to 4, once each) are checked, not
        // who goes first.
        Assert.Equal(new[] { 0, 1, 2, 3, 4 }, Fm.fightOrder.OrderBy(n => n));
        Assert.Equal(1, Fm.fightingStage);

        // Ruprest's punch takes 6 and Feldon's 5 at power 1; either may open the fight, so hit
        // follows turnName.
        int life = Foes()[1], hit = Fm.turnName == "Ruprest" ? 6 : 5;
        Punch(play);
        Assert.Equal(life - hit, Foes()[1]);
        Assert.Equal((life - hit).ToString(), play.Print("EnemyPanel_1/FT_Life_Enemy(Clone)/Text_Value Text.text"));
        Assert.Equal("/100", play.Print("PlayerPanel_1/FT_Life(Clone)/Text_Max Text.text"));

        // Eight punches in all, counting the one above; each later one waits 8.5 s so the goblins'
        // moves come in between.
        for (int i = 0; i < 7; i++) Punch(play.Run("wait 8.5"));
        play.Run("wait 8.5", "wait 8");
        Assert.Equal("1", play.Print("Manager Game_Manager.stage"));
        Assert.NotEqual("missing", play.Print("EnemyPanel_1/FT_Dead(Clone)", true));
        Assert.Equal("active", play.Print("UI_Freemode", true));
        Assert.Equal("inactive", play.Print("UI_Fighting", true));
        Assert.Equal("missing", play.Print("EnemyGroup_1", true));
        int[] kept = Play.Get<Group_Manager>("Manager").charLife;
        Assert.Equal(1, kept[2]);
        Assert.True(kept[1] < 80 && kept[1] == Fm.playerLife[1]);
        Assert.True(Music[0].isPlaying && !Music[2].isPlaying);
        play.NoErrors();
    }

    [Fact]
    public void SkillsStunShieldAndPowerUpsChangeTheBlows()
    {
        // Ruprest comes in at 0 (not felled, so he still acts): every goblin blow (3..5) lands on Feldon.
        Play play = Battle(new[] { 0, 0, 70 }, ("RedLiquor", 4), ("BigRedLiquor", 1));
        Fighting_Manager fm = Fm;
        Foes()[1] = Foes()[2] = 50;
        int r = 0, f = 0, life = 0;
        // r and f count Ruprest's and Feldon's turns. A turn past its own cases, such as R4, falls
        // to default and just punches until the other's cases are done.
        while (r < 3 || f < 4)
        {
            switch (fm.turnName == "Ruprest" ? "R" + ++r : "F" + ++f)
            {
            case "R1":
                play.Run("call Manager Fighting_Manager.Skill 2", "call Manager Fighting_Manager.ChooseEnemy 1");
                Assert.Equal(35, Foes()[1]);
                Assert.Equal(32, fm.playerEnergy[1]);
                break;
            case "R2":
                Item(play, 1);
                Assert.Equal(2, fm.playerPower[1]);
                Assert.Equal("active", play.Print("PlayerPanel_1/FT_PowerUp(Clone)", true));
                break;
            case "R3":
                // At power 2 Ruprest's 6-point punch takes 12: 35 to 23.
                Punch(play);
                Assert.Equal(23, Foes()[1]);
                break;
            case "F1":
                // Index 4 of fightOrderSkipTurn is read for goblin 2; the stun marker on its panel
                // is checked after one more frame.
                play.Run("call Manager Fighting_Manager.Skill 2", "call Manager Fighting_Manager.ChooseEnemy 2", "frames 1");
                Assert.Equal(2, fm.fightOrderSkipTurn[4]);
                Assert.Equal("2", play.Print("EnemyPanel_2/FT_Goblin_a_Stunned(Clone)/Text_Turns Text.text"));
                Assert.Equal(23, fm.playerEnergy[2]);
                life = fm.playerLife[2];
                break;
            case "F2":
                Item(play, 2);
                Assert.Equal(3, fm.playerPower[2]);
                break;
            case "F3":
                // The stunned goblin's two turns went by: only the other one struck, twice.
                Assert.InRange(life - fm.playerLife[2], 6, 10);
                Assert.Equal(0, fm.fightOrderSkipTurn[4]);
                Assert.Equal("missing", play.Print("EnemyPanel_2/FT_Goblin_a_Stunned(Clone)", true));
                // Skill 1 gives Feldon shield 2, and his next turn comes as the Rhino.
                play.Run("call Manager Fighting_Manager.Skill 1");
                Assert.Equal(2, fm.playerShield[2]);
                life = fm.playerLife[2];
                break;
            case "F4":
                // As a rhino (shield 2) each goblin's blow takes 1..2; its punch is 15 at power 3.
                Assert.Equal("Rhino", fm.turnName);
                Assert.InRange(life - fm.playerLife[2], 2, 4);
                Punch(play, 2);
                // 15 at power 3 leaves goblin 2 at 5, so it stood at 20 before this blow.
                Assert.Equal(5, Foes()[2]);
                break;
            default:
                Punch(play);
                break;
            }
            play.Run("wait 8.5");
        }
        play.NoErrors();
    }

    [Fact]
    public void MilkHealsAndDoubleActionGivesASecondMoveAtOnce()
    {
        Play play = Battle(null, ("Milk", 2), ("BrownLiquor", 1));
        Fighting_Manager fm = Fm;
        string drinker = fm.turnName;
        int x = Slot;
        Item(play, 2);
        play.Run("frames 2");
        Assert.Equal("2", play.Print($"PlayerPanel_{x}/FT_DoubleAction(Clone)/Text_Turns Text.text"));

        play.Run("wait 8.5");
        int y = Slot, life = fm.playerLife[y], energy = fm.playerEnergy[y];
        Item(play, 1);
        Assert.Equal(life + 10, fm.playerLife[y]);
        Assert.Equal(energy + 10, fm.playerEnergy[y]);
        Assert.Equal(1, Play.Get<Inventory_Manager>("Manager").itemQnt[1]);
        Assert.Equal((life + 10).ToString(), play.Print($"PlayerPanel_{y}/FT_Life(Clone)/Text_Value Text.text"));
        Assert.Equal((energy + 10).ToString(), play.Print($"PlayerPanel_{y}/FT_Energy(Clone)/Text_Value Text.text"));

        play.Run("wait 8.5");
        Punch(play);
        play.Run("frames 2");
        Assert.Equal(drinker, fm.turnName);
        Assert.Equal(1, fm.fightingStage);
        Punch(play);
        play.Run("frames 2");
        // Only the second punch ends the move (stage 0), and the drinker's marker counts down from
        // 2 to 1.
        Assert.Equal(0, fm.fightingStage);
        Assert.Equal("1", play.Print($"PlayerPanel_{x}/FT_DoubleAction(Clone)/Text_Turns Text.text"));
        play.NoErrors();
    }

    [Fact]
    public void LossReturnsTheFallenPartyToTheCheckpoint()
    {
        Play play = Battle(new[] { 0, 1, 1 });
        // Each goblin blow fells one; the party gets at most three turns.
        for (int i = 0; i < 3; i++) Punch(play).Run("wait 8.5");
        play.Run("wait 8");
        Assert.Equal("1", play.Print("Manager Game_Manager.stage"));
        // A loss puts the player at the (3, 4) checkpoint that Battle set.
        Assert.Equal(new Vector3(3, 4), Play.Get<Transform>("Player").position);
        // Unlike a win, a loss leaves the goblin group in the scene.
        Assert.Equal("active", play.Print("EnemyGroup_1", true));
        Assert.Equal("inactive", play.Print("UI_Fighting", true));
        play.NoErrors();
    }

    [Fact]
    public void RunningAwayTwiceReturnsToFreeRoamBothTimes()
    {
        // This test does not go through Battle, so lives and bag stay as the scene has them; 2.1 s
        // already reaches the battle stage.
        Play play = new Play("MainGame").Run("frames 5", "enter EnemyGroup_1", "wait 2.1");
        for (int i = 0; i < 2; i++)
        {
            // The second time the group's ableToRun is off: that turns the run button off; RunAway, what the
            // button calls, checks nothing of its own.
            if (i > 0)
            {
                Play.Get<Fighting_Start>("EnemyGroup_1").ableToRun = false;
                play.Run("wait 3", "enter EnemyGroup_1", "wait 2.1");
            }
            Assert.Equal("42", play.Print("Manager Game_Manager.stage"));
            Assert.Equal(i == 0, Play.Get<UnityEngine.UI.Button>("Button_F_Run").interactable);
            Assert.True(Music[2].isPlaying && !Music[0].isPlaying);
            play.Run("call Manager Fighting_Manager.OpenRunPanel", "call Manager Fighting_Manager.RunAway", "frames 1");
            // One frame after RunAway the transition canvas is up, and one more second finishes
            // the return to free roam.
            Assert.Equal("active", play.Print("Canvas_Transition(Clone)", true));
            play.Run("wait 1");
            Assert.Equal("1", play.Print("Manager Game_Manager.stage"));
            Assert.Equal("active", play.Print("UI_Freemode", true));
            Assert.Equal("inactive", play.Print("UI_Fighting", true));
            // The group stays active after running away, which lets the second pass enter it
            // again.
            Assert.Equal("active", play.Print("EnemyGroup_1", true));
            Assert.Equal("inactive", play.Print("TerrainBattle", true));
            Assert.True(Music[0].isPlaying && !Music[2].isPlaying);
        }
        play.NoErrors();
    }
}
