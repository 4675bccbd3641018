/*
 * Exercises the BouncyBalls and MiniGolf scenes through Play scripts: moving and spawning, cactus
 * hits that split or pop balls, and the game-over stage. Each mini-game stores a pref, a best
 * score or green progress, and the tests start from stored values to show each one is written only
 * when the new result is higher.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MiniGameTests
{
    [Fact]
    public void BouncyBallsRunFromMovingToTheBestScore()
    {
        // Key D and a horizontal axis of 1 for 10 frames move the player right.
        Play play = new Play("BouncyBalls").Run("frames 1", "key D", "axis Horizontal 1", "frames 10", "axis Horizontal 0", "frames 1");
        Assert.True(Play.Get<Transform>("Player").position.x > 0.5f);

        // An enemy ball has appeared by 3 s.
        play.Run("wait 3");
        Assert.Equal("active", play.Print("EnemyBall(Clone)", true));
        // After four Return presses the cactus count reads 3.
        play.Run("key Return", "frames 1", "key Return", "frames 1", "key Return", "frames 1", "key Return", "frames 1");
        Assert.Equal("3", play.Print("Player BouncyBalls_PlayerMovement.cactusCount"));

        // A big ball splits on a cactus into a small one; a small one pops.
        play.Run("hit EnemyBall(Clone) Cactus(Clone)", "frames 1");
        // The big ball's hit counts one destroyed and leaves a small ball; the big one is gone by
        // 0.6 s.
        Assert.Equal("1", play.Print("Manager BouncyBalls_Manager.enemyDestroyedCount"));
        Assert.Equal("active", play.Print("EnemyBall_Small(Clone)", true));
        play.Run("wait 0.6");
        Assert.Equal("missing", play.Print("EnemyBall(Clone)", true));
        play.Run("hit EnemyBall_Small(Clone) Cactus(Clone)", "frames 1", "wait 0.6");
        Assert.Equal("2", play.Print("Manager BouncyBalls_Manager.enemyDestroyedCount"));

        // A ball touching the player ends the game at stage 4, and the two destroyed balls become
        // the best score.
        play.Run("hit EnemyBall_Small(Clone) Player", "frames 1");
        Assert.Equal("4", play.Print("Manager Game_Manager.stage"));
        Assert.Equal(2, Host.Pref("BouncyBalls_BestScore"));
        play.NoErrors();
    }

    [Fact]
    public void BouncyBallsBestScoreIsKeptUnlessBeaten()
    {
        // A stored best of 5 survives a run that destroys none, and the best-score panel does not
        // show.
        Play play = new Play("BouncyBalls", "BouncyBalls_BestScore", "5").Run("wait 3", "hit EnemyBall(Clone) Player", "frames 2");
        Assert.Equal(5, Host.Pref("BouncyBalls_BestScore"));
        Assert.NotEqual("True", play.Print("Panel_BestScore Animator.On"));
        play.NoErrors();
    }

    [Fact]
    public void MiniGolfSlowBallSinksAndTheNextTrackLoads()
    {
        Play play = new Play("MiniGolf").Run("frames 1");
        Assert.Equal("active", play.Print("MiniGolf_Green_t1(Clone)", true));
        // The first Return starts the meter and the second shoots the ball upward.
        play.Run("key Return", "frames 1", "wait 0.1");
        Assert.Equal("True", play.Print("Panel_MeterBar Animator.On"));
        play.Run("key Return", "frames 1");
        Assert.True(Play.Get<Rigidbody2D>("Player").velocity.y > 0);

        // Entering the hole half a second after the shot counts as a win and stores progress 1.
        play.Run("wait 0.5", "enter Hole", "frames 1");
        Assert.Equal("True", play.Print("Manager MiniGolf_Manager.won"));
        Assert.Equal(1, Host.Pref("MiniGolf_Green_Progress"));

        // NextTrack 2 sets up hole 2; a second call returns to MainGame.
        play.Run("wait 0.6", "call Manager MiniGolf_Manager.NextTrack 2", "wait 1.6", "frames 1");
        Assert.Equal("2", play.Print("TextHole Text.text"));
        play.Run("wait 0.5", "call Manager MiniGolf_Manager.NextTrack 2", "wait 1.6", "frames 1");
        Assert.Equal("MainGame", SceneManager.GetActiveScene().name);
        play.NoErrors();
    }

    [Fact]
    public void MiniGolfFastBallJumpsAndProgressIsSavedOnlyWhenHigher()
    {
        // Shooting after 0.8 s on the meter and reaching the hole 3 frames later gives a ball that
        // jumps the hole: no win.
        Play play = new Play("MiniGolf", "MiniGolf_Green_Progress", "3").Run("frames 1", "key Return", "frames 1", "wait 0.8", "key Return", "frames 3", "enter Hole", "frames 1");
        Assert.Equal("True", play.Print("Player Animator.On"));
        Assert.Equal("False", play.Print("Manager MiniGolf_Manager.won"));
        play.NoErrors();

        // A slow ball wins this time, but progress 1 does not beat the stored 3, which stays.
        play = new Play("MiniGolf", "MiniGolf_Green_Progress", "3").Run("frames 1", "key Return", "frames 1", "wait 0.1", "key Return", "frames 1", "wait 0.5", "enter Hole", "frames 1");
        Assert.Equal(3, Host.Pref("MiniGolf_Green_Progress"));
        play.NoErrors();
    }
}
