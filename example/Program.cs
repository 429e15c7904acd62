// The console start of the game, doing Unity's part with the engine stand-in: it loads the "logo"
// scene, then reads commands from standard input: wait SECONDS, click NAME, key escape, pause,
// resume, screen, quit (also at the end of input). Progress is kept in playerprefs.txt.
using System;
using System.Globalization;
using UnityEngine;
using UnityEngine.SceneManagement;

Scenes.Register();
Engine.Reset("playerprefs.txt");
SceneManager.LoadScene("logo");
Engine.Step();
for (string line; (line = Console.ReadLine()?.Trim()) != null && line != "quit";)
{
    Console.WriteLine("> " + line);
    string[] words = line.Split(' ', 2);
    string argument = words.Length > 1 ? words[1] : "";
    switch (words[0])
    {
        case "wait":
            Engine.Run(float.Parse(argument, CultureInfo.InvariantCulture));
            break;
        case "click":
            if (!Engine.Click(argument))
            {
                Console.WriteLine("no active button " + argument);
            }
            break;
        case "key":
            Engine.PressKey(KeyCode.Escape);
            break;
        case "pause":
            Engine.Pause(true);
            break;
        case "resume":
            Engine.Pause(false);
            break;
        case "screen":
            Console.WriteLine(Scenes.Describe());
            break;
        default:
            Console.WriteLine("commands: wait SECONDS, click NAME, key escape, pause, resume, screen, quit");
            break;
    }
}
Engine.Quit();
