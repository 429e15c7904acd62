// Starts the game as the console start does, on player prefs of its own, with Debug.Log captured.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Holds one temporary prefs file and the console redirect for the lifetime of a test. The assembly
/// attribute turns off parallel runs because the console and Engine are process-wide.
/// </summary>
public sealed class Game : IDisposable
{
    readonly string prefs = Path.GetTempFileName();
    readonly TextWriter console = Console.Out;
    public readonly StringWriter log = new StringWriter();

    // Boots to the menu with these saved values.
    public Game(params (string key, object value)[] saved) : this(4, saved)
    {
    }

    public Game(float seconds, params (string key, object value)[] saved)
    {
        // Each pair becomes one tab-separated line, so ("lvl", 3) is written as lvl, a tab and 3;
        // no pairs leave an empty file.
        File.WriteAllLines(prefs, saved.Select(p => p.key + "\t" + p.value));
        // Redirecting before the boot captures everything logged while booting into log, which
        // tests search with Contains.
        Console.SetOut(log);
        Scenes.Register();
        Boot(seconds);
    }

    // A new run of the game on the same saved data.
    public void Boot(float seconds = 4)
    {
        // Resetting Engine onto the same path on every boot is what lets a later Boot see what an
        // earlier run saved.
        Engine.Reset(prefs);
        SceneManager.LoadScene("logo");
        Engine.Run(seconds);
    }

    public void Dispose()
    {
        // The console is restored before the delete, so a failing delete still leaves later tests
        // writing to the real output.
        Console.SetOut(console);
        File.Delete(prefs);
    }

    /// <summary>
    /// First throws when no active object has that name, so Find demands presence while Shown only
    /// reports it.
    /// </summary>
    public static GameObject Find(string name) => Engine.Active().First(o => o.name == name);
    public static T Find<T>(string name) => Find(name).GetComponent<T>();
    public static bool Shown(string name) => Engine.Active().Any(o => o.name == name);
    public static int Count(string name) => Amplitude.Instance.events.Count(e => e.name == name);

    public static void Menu()
    {
        SceneManager.LoadScene("menu");
        Engine.Run(0.1f);
    }

    public static GameLogicController Enter(int planet)
    {
        Engine.Click("Play" + planet);
        Engine.Step();
        return GameLogicController.Inst();
    }

    public static Dictionary<string, object> Event(string name) => Amplitude.Instance.events.Last(e => e.name == name).properties;

    // Taps ButtonStart whenever the waiting cosmonaut faces up with a carrier module about to pass
    // over it, until the level ends; true when it was won.
    public static bool Play(float seconds = 30)
    {
        GameLogicController logic = GameLogicController.Inst();
        int level = logic.lvl;
        for (int frame = 0; frame < seconds / Engine.FrameTime; frame++)
        {
            if (Aimed(logic))
            {
                Engine.Click("ButtonStart");
            }
            else
            {
                Engine.Step();
            }
            // The level has ended once the scene changes, the level number moves on after a win,
            // or PopupLose appears; running out of frames returns false.
            if (Engine.scene != "main" || logic.lvl != level || Shown("PopupLose"))
            {
                return !Shown("PopupLose");
            }
        }
        return false;
    }

    static bool Aimed(GameLogicController logic)
    {
        Cosmonaut waiting = logic.cosmonautsThisLevel.FirstOrDefault(c => !c.isGo && c.gameObject.activeSelf);
        // Facing up means the rotated up vector has a y of at least 0.999, which is within about
        // 2.6 degrees of vertical.
        if (waiting == null || (waiting.transform.rotation * Vector3.up).y < 0.999f)
        {
            return false;
        }
        Rocket head = logic.listRocketModul[0].GetComponent<Rocket>();
        // flight is the time the cosmonaut needs to climb to the head module's height at
        // speedCosmonaut. shift is how far the train moves in that time, leftward when the head
        // sprite is flipped.
        float flight = (head.transform.position.y - waiting.transform.position.y) / Scenes.settings.speedCosmonaut;
        float shift = (head.GetComponent<SpriteRenderer>().flipX ? -1 : 1) * head.speedRocket * flight;
        float Gap(GameObject module) => Math.Abs(module.transform.position.x + shift - waiting.transform.position.x);
        // Aimed when, after the shift, the head is more than 0.45 from the cosmonaut and some
        // later module is within 0.3. For example, a module at x 0.1 with a shift of 0.15 and the
        // cosmonaut at 0.2 gives a gap of 0.05.
        return Gap(head.gameObject) > 0.45f && logic.listRocketModul.Skip(1).Any(m => Gap(m) < 0.3f);
    }
}
