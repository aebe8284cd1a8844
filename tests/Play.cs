using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine stand-in is one static world, so the tests take turns.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Drives the game as the start does: load a scene, type commands, read the screen.
static class Play
{
    // What the scripts logged since the scene was loaded.
    public static StringWriter errors = new StringWriter();

    // Loads a scene on a fresh install, with the saved values given as key, value pairs; what it
    // printed comes before the screen.
    public static string Start(string scene, params object[] prefs)
    {
        Console.SetError(errors = new StringWriter());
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
        return Printed(() => Program.Start(scene));
    }

    // From the menu into level n, past its countdown.
    public static string Level(int n, params object[] prefs)
    {
        Start("MainMenu", prefs);
        return Do("call MainMenu LevelSelection " + n, "wait 212");
    }

    // Runs the commands; what they printed comes before the screen.
    public static string Do(params string[] commands)
    {
        return Printed(() => { foreach (string c in commands) Program.Command(c); });
    }

    static string Printed(Action run)
    {
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try { run(); }
        finally { Console.SetOut(console); }
        return printed + Program.Screen();
    }

    // The line that the screen shows for an object.
    public static string Line(string screen, string name)
    {
        foreach (string line in screen.Split('\n'))
            if (line.TrimStart().StartsWith(name + " at ")) return line;
        return null;
    }

    // Where the screen shows an object, or with "turned", its rotation.
    public static Vector3 Read(string screen, string name, string what = "at")
    {
        string[] v = Line(screen, name).Split(" " + what + " (")[1].Split(')')[0].Split(", ");
        return new Vector3(float.Parse(v[0]), float.Parse(v[1]), float.Parse(v[2]));
    }

    public static T Get<T>(string name) { return GameObject.Find(name).GetComponent<T>(); }

    public static Vector3 At(string name) { return GameObject.Find(name).transform.position; }
}
