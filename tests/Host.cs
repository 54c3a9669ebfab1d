// Drives the scenes that the example builds, as its commands do, without pacing frames in real time.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Host
{
    public static void Load(int scene)
    {
        (Time.timeScale, AudioListener.volume, Application.QuitRequested) = (1, 1, false);
        Scenes.Register();
        SceneManager.LoadScene(scene);
        Engine.Frame();
    }

    public static void Run(float seconds)
    {
        for (int frame = 0; frame < MathF.Round(seconds / Engine.FrameTime); frame++) Engine.Frame();
    }

    public static void Key(string name) => Program.Key(name);

    public static GameObject Find(string name) =>
        Array.Find(Resources.FindObjectsOfTypeAll<Transform>(), t => t.gameObject.name == name).gameObject;

    public static Vector3 At(string name) => Find(name).transform.position;

    /// <summary>What the scripts print (sounds, logs) while the action runs.</summary>
    public static string Output(Action action)
    {
        TextWriter console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }
}
