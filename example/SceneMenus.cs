/*
 * Builds the two menu scenes. Manager makes the shared Manager object: Game_Manager, a
 * Music_Manager wired to three new AudioSources, any extra scripts, placeholder sprites for
 * InputMethod_Manager's public Sprite fields, and an EventSystem. LanguageSelector holds only a
 * tagged Game_Manager and the selector screen. StartMenu builds the Manager, then the logo canvas,
 * then the menu canvas with its start and reset buttons. Its labels read lines of the StartMenu
 * text assets.
 */
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using static Build;

/// <summary>The LanguageSelector and StartMenu scenes.</summary>
public static class SceneMenus
{
    static readonly Type[] Btn = { typeof(RectTransform), typeof(Image), typeof(Button) };


    /// <summary>
    /// The Manager (tag "Manager"): Game_Manager, Music_Manager with its three AudioSources, the given
    /// scripts (InputMethod_Manager gets a named sprite per icon), and the EventSystem.
    /// </summary>
    public static GameObject Manager(params Type[] scripts)
    {
        GameObject m = Tagged("Manager", "Manager", null, typeof(Game_Manager));
        // The three AudioSources are added inside the closure, in array order, before the array is
        // assigned.
        m.Add<Music_Manager>(mm => { mm.musicVolume = 0.4f; mm.audioSource = new[] { m.Add<AudioSource>(), m.Add<AudioSource>(), m.Add<AudioSource>() }; });
        foreach (Type t in scripts) m.AddComponent(t);
        // This applies only when InputMethod_Manager is among the scripts. GetFields() returns
        // public instance fields only, so only public Sprite fields get a sprite named after the
        // field.
        if (m.GetComponent<InputMethod_Manager>() is InputMethod_Manager im)
            foreach (var f in typeof(InputMethod_Manager).GetFields()) if (f.FieldType == typeof(Sprite)) f.SetValue(im, S(f.Name));
        Obj("EventSystem", null, typeof(EventSystem));
        return m;
    }

    public static void LanguageSelector()
    {
        // This scene does not use Manager(), so it has no Music_Manager, AudioSources or
        // EventSystem.
        Tagged("Manager", "Manager", null, typeof(Game_Manager));
        Obj("LanguageSelector", null, typeof(RectTransform), typeof(LanguageSelectorScreen));
    }

    public static void StartMenu()
    {
        GameObject m = Manager(typeof(InputMethod_Manager));
        // Opened directly (no language chosen in this run) the scene uses English, as the editor's test Manager would.
        if (Game_Manager.languageSelected == null) m.Add<Language_Manager>(l => l.languageSelected = "EN_US");
        TextAsset en = Txt("TextFiles/UI/EN_US_StartMenu"), pt = Txt("TextFiles/UI/PT_BR_StartMenu");

        GameObject logo = Obj("Canvas_Logo", null, typeof(RectTransform), typeof(CanvasLogoStart));
        // Add<Animator> returns the Animator, so .gameObject goes back to the button before the
        // script is added. Canvas points at the logo canvas.
        Obj("Button_Logo", logo, Btn).Add<Animator>().gameObject.Add<CanvasLogoStartButton>(b => { b.Canvas = logo; b.en_us = S("Logo_EN_US"); b.pt_br = S("Logo_PT_BR"); });

        GameObject canvas = Obj("Canvas_StartMenu", null, typeof(RectTransform), typeof(Animator), typeof(StageManager));
        Obj("Panel_Down", canvas, typeof(RectTransform), typeof(Animator)).Add<Panel_Down>(p => p.startAnimated = true);
        GameObject reset = Obj("ButtonResetAdventure", canvas, Btn);
        reset.Add<ResetAdventure>(r => r.adventureSaveName = "Adventure");
        GameObject start = Obj("ButtonStartAdventure", canvas, Btn);
        Obj("Text", start, typeof(RectTransform), typeof(Text));
        start.Add<ButtonStartAdventure>(b =>
        {
            b.resetButton = reset; b.txtAsset_EN_US = en; b.txtAsset_PT_BR = pt; b.txtLineNumberContinue = 1;
            b.startSprite = S("Button_Start"); b.continueSprite = S("Button_Continue"); b.startColor = Color.white; b.continueColor = new Color(1, 0.8f, 0, 1);
        });

        // StartMenu lines 2..8: reset, Options, Controls through TextLanguage; the rest through TextLanguageNew.
        string[] labels = { "Text_Reset", "Text_Options", "Text_Controls", "Text_Credits", "Text_Back", "Text_Language", "Text_PressEscape" };
        for (int i = 0; i < labels.Length; i++)
        {
            GameObject t = Obj(labels[i], i == 0 ? reset : canvas, typeof(RectTransform), typeof(Text));
            // i counts from 0, while the StartMenu text lines used here start at 2.
            int line = i + 2;
            if (i < 3) t.Add<TextLanguage>(c => { c.txtAsset_EN_US = en; c.txtAsset_PT_BR = pt; c.txtLineNumber = line; });
            else t.Add<TextLanguageNew>(c => { c.folder = "UI"; c.txtAssetName = "StartMenu"; c.txtLineNumber = line; });
        }
        Obj("Text_CreditsFull", canvas, typeof(RectTransform), typeof(Text)).Add<TextLanguageFullText>(c =>
            { c.txtAsset_EN_US = Txt("TextFiles/UI/EN_US_Credits"); c.txtAsset_PT_BR = Txt("TextFiles/UI/PT_BR_Credits"); });
        // Gamepad focus per stage (InputMethod_Manager): stage 2..6.
        Many(canvas, "ButtonPlayDemo Button_Portuguese Button_Web_JN Button_Twitter_LP ButtonCancel", Btn);
    }
}
