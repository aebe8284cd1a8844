using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the start does: load a scene, type commands, read the screen.
static class Play
{
    // Loads a scene on a fresh install, with the saved values given as key, value pairs.
    public static string Start(string scene, params object[] prefs)
    {
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        AdsManager.noVideoLoaded = false;
        Input.acceleration = Vector3.zero;
        Host.held.Clear();
        MainMenu.CurrentBike = 0;
        GarageCar_Script.freezeCar = false;
        for (int i = 0; i < prefs.Length; i += 2)
        {
            if (prefs[i + 1] is int) PlayerPrefs.SetInt((string)prefs[i], (int)prefs[i + 1]);
            else PlayerPrefs.SetString((string)prefs[i], (string)prefs[i + 1]);
        }
        Program.Start(scene);
        return Program.Screen();
    }

    // From the menu into level n, past its countdown.
    public static string Level(int n, params object[] prefs)
    {
        Start("MainMenu", prefs);
        return Do("call MainMenu LevelSelection " + n, "wait 210");
    }

    // Runs the commands; what they printed comes before the screen.
    public static string Do(params string[] commands)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { foreach (string c in commands) Program.Command(c); }
        finally { Console.SetOut(console); }
        return printed + Program.Screen();
    }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
}
