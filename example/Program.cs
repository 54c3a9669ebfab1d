// The host's part, in place of the Unity player: loads the menu scene and turns typed lines into key
// presses, player input and frames, and prints what would be drawn. See the README for the commands.
using System;
using System.Diagnostics;
using System.Globalization;
using System.Threading;
using UnityEngine;
using UnityEngine.InputSystem;
using UnityEngine.SceneManagement;

public static class Program
{
    public static void Main()
    {
        Scenes.Register();
        SceneManager.LoadScene(0);
        Engine.Frame();
        string line;
        while (!Application.QuitRequested && (line = Console.ReadLine()) != null)
            Run(line.Split(' ', StringSplitOptions.RemoveEmptyEntries));
    }

    /// <summary>Presses a key for one frame, then releases it.</summary>
    public static void Key(string name)
    {
        InputAction.Send("<Keyboard>/" + name, true);
        Engine.Frame();
        InputAction.Send("<Keyboard>/" + name, false);
    }

    /// <summary>Joins a player, who starts at the next frame, as the input manager joins one a frame.</summary>
    public static void Join()
    {
        Scenes.Join();
        Engine.Frame();
    }

    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);

    static void Run(string[] words)
    {
        if (words.Length == 0 || words[0].StartsWith('#')) return;
        switch (words[0])
        {
            case "key":
                Key(words[1]);
                break;
            case "join":
                Join();
                break;
            case "p":
                string action = char.ToUpper(words[2][0]) + words[2].Substring(1);
                object value = words.Length > 4 ? new Vector2(Number(words[3]), Number(words[4])) : null;
                Scenes.players[int.Parse(words[1]) - 1].Send(action, value);
                break;
            case "wait":
                var clock = Stopwatch.StartNew();
                for (int frame = 1; frame <= MathF.Round(Number(words[1]) / Engine.FrameTime) && !Application.QuitRequested; frame++)
                {
                    Engine.Frame();
                    Thread.Sleep(Math.Max(0, (int)(frame * Engine.FrameTime * 1000 - clock.ElapsedMilliseconds)));
                }
                break;
            case "show":
                Console.Write(Engine.Draw());
                break;
            default:
                Console.WriteLine("unknown command: " + string.Join(' ', words));
                break;
        }
    }
}
