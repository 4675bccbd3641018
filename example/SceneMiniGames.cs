/*
 * Builds the two mini-game scenes and registers their prefabs, using Build's helpers to create
 * named objects with component types and to configure components. Both scenes share one UI canvas
 * from Canvas, which differs only in its focus button. Each scene then adds its manager to the
 * InputMethod_Manager object and lays out world objects at fixed positions through At.
 * RegisterPrefabs registers the BouncyBalls enemies, their shadows and the cactus, and the three
 * MiniGolf tracks.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>The BouncyBalls and MiniGolf scenes and their prefabs.</summary>
public static class SceneMiniGames
{
    /// <summary>
    /// Component sets shared by the UI objects below, so each call names one array instead of
    /// listing the types.
    /// </summary>
    static readonly Type[] Img = { typeof(RectTransform), typeof(Image) }, Lbl = { typeof(RectTransform), typeof(Text) },
        Btn = { typeof(RectTransform), typeof(Image), typeof(Button) }, Anim = { typeof(RectTransform), typeof(Animator) };

    /// <summary>
    /// Extension method that sets the local position with z at 0 and returns the same object, so it
    /// can be chained after Obj or Tagged.
    /// </summary>
    static GameObject At(this GameObject go, float x, float y) { go.transform.localPosition = new Vector3(x, y, 0); return go; }

    /// <summary>Both mini-games' UI: the action icon, the pause button and InputMethod_Manager's focus buttons.</summary>
    static GameObject Canvas(string focus)
    {
        GameObject c = Obj("Canvas", null, typeof(RectTransform));
        Obj("Image_Input_ActionButton_1", c, Img);
        // The trailing space keeps the focus button's name apart from Button_Cancel in the
        // space-separated list.
        Many(c, "Button_Pause Button_Sounds Button_Cancel " + focus, Btn);
        return c;
    }

    public static void BouncyBalls()
    {
        GameObject ui = Canvas("Button_PlayAgain");
        // The manager gets the canvas built above, which is why Canvas runs first.
        SceneMenus.Manager(typeof(InputMethod_Manager)).Add<BouncyBalls_Manager>(b => { b.enemyForce = 400; b.ui = ui; });
        Many(ui, "BallsCounter Text_ScoreNow Text_BestScore", Lbl);
        Obj("Panel_BestScore", ui, Anim);
        Obj("Text_BouncyBalls_BestScore", ui, Lbl).Add<BouncyBalls_BestScore>();
        // The ground line and ground collider sit at y = -2, the same height the player starts at,
        // and the walls at x = -5 and 5 enclose it.
        Obj("GroundLine", null).At(0, -2);
        Obj("Coll_Ground", null, typeof(BoxCollider2D)).At(0, -2);
        Obj("Coll_Left", null, typeof(BoxCollider2D)).At(-5, 0);
        Obj("Coll_Right", null, typeof(BoxCollider2D)).At(5, 0);
        Tagged("Player", "BouncyBalls_Player", null, typeof(SpriteRenderer), typeof(Rigidbody2D), typeof(Animator), typeof(BoxCollider2D))
            .At(0, -2).Add<BouncyBalls_PlayerMovement>(p => p.velocity = 3);
        // The tube is a child at the spawner's own origin, so both appear at (-4, 3).
        GameObject spawner = Obj("EnemyInstantiator", null).At(-4, 3);
        Obj("Tube", spawner, typeof(Animator)).At(0, 0);
        spawner.Add<BouncyBalls_EnemyInstantiator>(s => s.instantiateTime = 2);
        Obj("Main Camera", null, typeof(CameraFollowNew));
    }

    public static void MiniGolf()
    {
        GameObject ui = Canvas("Button_NextTrack");
        SceneMenus.Manager(typeof(InputMethod_Manager)).Add<MiniGolf_Manager>(g => g.wonStage = 5);
        Obj("Image_MeterBar", Obj("Panel_MeterBar", ui, Anim), Img);
        Obj("Panel_Input", ui, Anim);
        Many(ui, "TextHole TextHole2", Lbl);
        // Many returns the three buttons named 1, 2 and 3, and each gets its own Text child and
        // hole selector.
        foreach (GameObject b in Many(ui, "1 2 3", Btn))
        {
            Obj("Text", b, Lbl);
            b.Add<MiniGolf_ButtonSelectHole>(s => { s.trackType = "Green"; s.disabledColor = Color.black; });
        }
        GameObject ball = Tagged("Player", "Player", null, typeof(Animator), typeof(Collider2D));
        // With drag 1, each step scales the velocity by 1 - dt, which is 0.98 per step at dt 0.02,
        // so a hit ball slows to rest.
        ball.Add<Rigidbody2D>(r => { r.drag = 1; r.gravityScale = 0; });
        ball.Add<MiniGolf_PlayerMovement>(p => { p.maxForce = 500; p.rotationSpeed = 200; p.setBallVelocity = new Vector2(2, 2); p.stopBallVelocity = new Vector2(0.1f, 0.1f); });
        Obj("PlayerAim", ball, typeof(SpriteRenderer), typeof(Animator));
        Obj("PlayerArrow", ball, typeof(SpriteRenderer));
        Obj("BallShadow", ball, typeof(SpriteRenderer), typeof(MiniGolf_BallShadow));
        Obj("Main Camera", null, typeof(CameraFollowNew));
    }

    public static void RegisterPrefabs()
    {
        // A foreach variable is fresh on each pass, so each lambda keeps its own name: EnemyBall
        // gives EnemyShadow and EnemyBall_Small gives EnemyShadow_Small.
        foreach (string n in new[] { "EnemyBall", "EnemyBall_Small" })
        {
            Prefab("BouncyBalls/" + n, () => Tagged(n, "BouncyBalls_Enemy", null, typeof(Animator), typeof(Rigidbody2D), typeof(Collider2D), typeof(AudioSource), typeof(BouncyBalls_EnemyMovement)));
            Prefab("BouncyBalls/" + n.Replace("Ball", "Shadow"), () => Obj(n.Replace("Ball", "Shadow"), null, typeof(SpriteRenderer), typeof(BouncyBalls_EnemyShadow)));
        }
        Prefab("BouncyBalls/Cactus", () => Tagged("Cactus", "BouncyBalls_Weapon", null, typeof(Animator), typeof(BoxCollider2D), typeof(BouncyBalls_Weapon)));
        // Tracks: the ball's start point and the hole (a trigger tagged MiniGolfHole) 6 units above it.
        for (int i = 1; i <= 3; i++)
        {
            // The for variable is shared across passes and is 4 once the loop ends, so k is copied
            // here for the lambda to capture; without it all three tracks would build as t4.
            int k = i;
            Prefab("MiniGolf/MiniGolf_Green_t" + k, () =>
            {
                GameObject t = Obj("MiniGolf_Green_t" + k, null);
                // The track number shifts the start sideways: t1 starts at (0, -3) and t3 at (2,
                // -3).
                Obj("BallStartPosition", t).At(k - 1, -3);
                Tagged("Hole", "MiniGolfHole", t).At(k - 1, 3).Add<Collider2D>(c => c.isTrigger = true);
                return t;
            });
        }
    }
}
