using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.UI;
using Xunit;

// The scripts keep statics (Instance fields, PlayerPrefs, the store controller): one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from empty prefs and an unpaid store, and starts the host as the app starts.
/// </summary>
public abstract class World
{
    protected World()
    {
        PlayerPrefs.DeleteAll();
        StoreController.paid = false;
        Environment.SetEnvironmentVariable("ANDROID_CHANNEL", null);
    }

    // A new start of the app with the prefs kept: a clean world, the scripts' statics cleared.
    protected static string Restart()
    {
        Engine.Reset();
        foreach (var field in typeof(MainMenuManager).Assembly.GetTypes().SelectMany(t => t.GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic)))
            if (!field.IsLiteral && !field.IsInitOnly && !field.FieldType.IsValueType && field.FieldType != typeof(string)) field.SetValue(null, null);
        return Capture(Host.Start);
    }

    // Starts, waits until the main menu is up, then types the commands.
    protected static string Start(params string[] commands) => Restart() + Run(commands.Prepend("wait 1.2").ToArray());

    protected static string Run(params string[] commands) => Capture(() => Array.ForEach(commands, Host.Execute));

    protected static string Capture(Action action)
    {
        var console = Console.Out;
        var output = new StringWriter();
        Console.SetOut(output);
        try { action(); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    protected static GameObject Find(string name) => Engine.Objects.FirstOrDefault(o => o.name == name);
    protected static bool Shown(string name) => Find(name)?.activeInHierarchy == true;
    protected static int Pref(string key) => PlayerPrefs.GetInt(key);
    protected static string TextOf(string name) => Find(name).GetComponent<Text>().text;
}
