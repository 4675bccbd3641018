/*
 * Adds the battle part of MainGame. Under the canvas it builds the UI_Fighting panels, buttons and
 * texts. Under TerrainBattle it builds a position, image and action object for two player slots
 * and Enemies enemy slots. It then puts Fighting_Manager on the Manager with its inspector arrays,
 * and puts an enemy group in the start region. TerrainBattle and Regions/Region_LittleCity are
 * found by name, so SceneMainGame must create them first. RegisterPrefabs registers the battle's
 * FT widget prefabs under Fighting/FT/.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using static Build;

/// <summary>MainGame's battle: Fighting_Manager on the Manager, the fight UI and the Fighting/ prefabs.</summary>
public static class SceneFight
{
    static readonly Type R = typeof(RectTransform), Im = typeof(Image), Tx = typeof(Text), Bt = typeof(Button), An = typeof(Animator);
    /// <summary>
    /// This sets both the number of enemy slots built below and enemyPossibleQnt, so the two stay
    /// equal.
    /// </summary>
    const int Enemies = 5;

    /// <summary>Placeholder sprites, one per name.</summary>
    static Sprite[] Sprites(string names) => Names(names).Select(S).ToArray();

    public static void Build(GameObject manager, GameObject canvas)
    {
        // TerrainBattle (a Teleporter_Manager region) is SceneMainGame's; the fighters stand in it, the
        // panels are under UI_Fighting, which Fighting_Manager.Start hides.
        GameObject ui = Obj("UI_Fighting", canvas, R), terrain = GameObject.Find("TerrainBattle");
        Many(ui, "Panel_StartFight_Table Panel_F_RunFromBattle Panel_Fight_Win Panel_Fight_Lose", R, Im, An);
        GameObject acts = Obj("Panel_F_PrincipalActions", ui, R, Im, An);
        Many(acts, "Button_F_Run Button_F_Punch Button_F_Skills Button_F_Skill_1..4 Button_F_Item_1..12 Button_F_UseItemNow", R, Im, Bt);
        Many(acts, "Image_F_ItemQnt_1..12", R, Im);
        Many(acts, "Text_F_Skill_1..4 Text_F_ItemQnt_1..12 Text_UseItemDetail_F", R, Tx);
        foreach (string side in new[] { "Player", "Enemy" })
            for (int i = 1; i <= (side == "Player" ? 2 : Enemies); i++)
            {
                GameObject pos = Obj(side + "Pos_" + i, terrain);
                // Players stand at x -3 and enemies at x 3, with y = 2 - i: slot 1 at y 1, slot 2
                // at y 0, slot 5 at y -3.
                pos.transform.localPosition = new Vector3(side == "Player" ? -3 : 3, 2 - i, 0);
                Obj(side + "Image_" + i, pos, typeof(SpriteRenderer), An);
                Obj(side + "Action_" + i, pos, An);
                // The inner Obj makes the queue table under ui, and the outer one makes its Text
                // child.
                Obj(side + "Text_Queue_" + i, Obj(side + "Table_Queue_" + i, ui, R, Im), R, Tx);
                Obj(side + "Panel_" + i, ui, R);
            }
        // Many keeps the order of the names, which the indexes 0 to 2 below rely on.
        var back = Many(terrain, "Backdrop_GreenForrest Backdrop_PinkForrest Backdrop_DarkForrest", typeof(SpriteRenderer));
        manager.Add<Fighting_Manager>(f =>
        {
            f.region_GreenForrest = back[0]; f.region_PinkForrest = back[1]; f.region_DarkForrest = back[2];
            f.enemyPossibleQnt = Enemies;
            // Sized in the inspector: item use in free roam also caps these.
            f.playerLife = new int[3]; f.playerMaxLife = new int[3]; f.playerEnergy = new int[3]; f.playerMaxEnergy = new int[3];
            f.poss_PlayerSprites = Sprites("Player Ruprest Feldon");
            f.enemiesSprites = Sprites("enemy Goblin_a");
            // Names expands ranges, so this gives five sprites: RuprestSkills first, then
            // RuprestSkill_1 to RuprestSkill_4.
            f.ruprestIconSkills_Sprite = Sprites("RuprestSkills RuprestSkill_1..4");
            f.feldonIconSkills_Sprite = Sprites("FeldonSkills FeldonSkill_1..4");
            f.rhinoIconSkills_Sprite = Sprites("RhinoSkills RhinoPunch");
            // Each sprite is named after the field it fills. Set also finds private fields and
            // fields of base types.
            foreach (Sprite s in Sprites("playerTable_Sprite_Normal playerTable_Sprite_Selected punchIcon_Sprite feldon_Still_Sprite rhino_Still_Sprite")) Set(f, s.name, s);
        });

        // The world's enemy group, part of the start region.
        GameObject group = Obj("EnemyGroup_1", GameObject.Find("Regions/Region_LittleCity"), typeof(BoxCollider2D), typeof(EnemyGroup_Movement));
        group.transform.position = new Vector3(7, -3);
        group.Add<Fighting_Start>(s => { s.enemiesNames = new[] { "", "Goblin_a", "Goblin_a" }; s.ableToRun = true; });
    }

    public static void RegisterPrefabs()
    {
        // Battle widgets: root RectTransform, its Text children, then its script (null: none).
        (string, Type, string)[] widgets =
        {
            ("FT_Life", typeof(FT_Life_Player), "Text_Value Text_Max"), ("FT_Energy", typeof(FT_Energy_Player), "Text_Value Text_Max"),
            ("FT_Life_Enemy", typeof(FT_Life_Enemy), "Text_Value"), ("FT_Goblin_a_Stunned", typeof(FT_SkipTurn), "Text_Turns"),
            ("FT_PowerUp", typeof(FT_PowerUp), "Text_Turns"), ("FT_DoubleAction", typeof(FT_DoubleAction), "Text_Turns"),
            ("FT_Dead", null, ""), ("FT_ShieldUpInfinity", null, ""),
        };
        // A texts string of "" yields no Text children, because empty entries are dropped when
        // names are split.
        foreach (var (name, script, texts) in widgets)
            Prefab("Fighting/FT/" + name, () =>
            {
                // A null parent makes the widget a root object, as a prefab's top object is.
                GameObject root = Obj(name, null, R);
                Many(root, texts, R, Tx);
                if (script != null) root.AddComponent(script);
                return root;
            });
    }
}
