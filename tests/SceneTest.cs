using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// The engine stand-in's state is static and shared: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test loads one of the example's scenes and drives it as the player's clicks and hits would.</summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        PlayerPrefs.DeleteAll();
        MainMenuController.selectionshow = false;
    }

    protected static void Load(int scene)
    {
        Scenes.Load(scene);
        Wait(Engine.frameTime);
    }

    protected static GameObject O(string name) => Scenes.Find(name);
    protected static T C<T>(string name) => O(name).GetComponent<T>();
    protected static void Send(string name, string method, object value = null) => O(name).SendMessage(method, value);
    protected static void Wait(float seconds) => Engine.Run(seconds);
    protected static bool Active(string name) => O(name).activeSelf;
    protected static int Scene => SceneManager.GetActiveScene().buildIndex;

    /// <summary>What the action writes to the log (ad, analytics, sound and URL lines).</summary>
    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
