/*
 * Plays level 1 from the main menu through to its success screen, checking each result on the
 * console. Every script call is followed by Engine.Step or Engine.Run, because a script's Start
 * only runs on the first frame after its scene loads. A scene load that a script requests only
 * takes effect at the end of a frame.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's start: plays the engine's part (registers and loads the scenes, steps frames,
/// delivers input and trigger events) and plays level 1 as a person would.
/// </summary>
public static class Program
{
    static void Say(string line)
    {
        Console.WriteLine("> " + line);
    }

    public static void Main()
    {
        Scenes.Register();
        Application.platform = RuntimePlatform.Android;
        Engine.LoadScene(0);
        // This single 0.1 s frame runs Start on the menu's active scripts before any button
        // handler is called.
        Engine.Step(0.1f);
        Say("main menu loaded");

        var menu = Scenes.Get<MainMenuManager>();
        menu.play();
        Say("play: level selection shown " + menu.levelSelectionPanel.activeSelf);
        menu.currentLevelNo(GameObject.Find("1"));
        Say("level 1 chosen: levelno " + PlayerPrefs.GetInt("levelno"));
        menu.Next();
        Say("next: loading shown " + menu.loading.activeSelf);
        var bar = Scenes.Get<Loading>().bar;
        // Scene 0 stays loaded until some frame ends with the pending GamePlay switch. Each
        // Run(1f) is ten 0.1 s frames, so the bar is printed once per simulated second.
        while (Engine.LoadedScene == 0)
        {
            Engine.Run(1f);
            Say("loading bar " + bar.fillAmount);
        }
        // The new scene's scripts have only been woken at this point, so one more frame is needed
        // to run their Start before the level objects are read.
        Engine.Step(0.1f);
        Say("GamePlay loaded: level " + PlayerPrefs.GetInt("levelno") + " active " + LevelsManager._instance.levels[0].activeSelf);

        var story = Scenes.Get<UITextTypeWriter>();
        Engine.Run(10f);
        Say("mission text: " + story.txt.text);
        story.OkButton();
        Say("ok: UI shown " + story.UI.activeSelf);
        GamePlayUI._instance.skipObjective();
        Engine.Run(3f);
        Say("objective skipped: timer " + GamePlayUI._instance.timer.GetComponent<Text>().text);

        var lifeguard = GamePlaymanager._instance.players[0];
        var stage = LevelsManager._instance.levels[0].transform.GetChild(0);
        // Level 1's Stage holds ShorePoint, ExitWater and girl in that order. Child 2 is therefore
        // the swimmer, and child 0, used next, is the shore point.
        lifeguard.SendMessage("OnTriggerEnter", stage.GetChild(2).GetComponent<Collider>());
        Engine.Step(0.1f);
        Say("swimmer reached: carrying girl " + GamePlaymanager._instance.victimGirl.activeSelf + ", arrow to " + LookingTarget._instance.target.name);
        lifeguard.SendMessage("OnTriggerEnter", stage.GetChild(0).GetComponent<Collider>());
        Engine.Run(3f);
        Say("shore reached: success panel " + GamePlayUI._instance.successPanel.activeSelf + ", levelno " + PlayerPrefs.GetInt("levelno")
            + ", totallevels " + PlayerPrefs.GetInt("totallevels"));

        GamePlayUI._instance.next();
        Engine.Step(0.1f);
        // A scene switch happens at the end of a frame, and the rebuilt menu runs Start only on
        // the frame after, so two frames are stepped.
        Engine.Step(0.1f);
        // Reloading scene 0 destroyed the earlier menu object, so the new MainMenuManager is
        // looked up again.
        menu = Scenes.Get<MainMenuManager>();
        Say("next: menu opens on level selection " + menu.levelSelectionPanel.activeSelf + " with level "
            + PlayerPrefs.GetInt("levelno") + " selected " + menu.levelSelectors[1].activeSelf);
    }
}
