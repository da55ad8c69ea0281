// Test helper: one game on the start's scenes and input, with its own data folder; captures what is printed.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each instance owns one Host and the data folder that holds its saved prefs.
/// </summary>
public class Play
{
    public readonly string data;
    public Host host;

    public Play(string scene = "Marquesina", int seed = 1, string data = null)
    {
        // A new GUID folder under temp keeps each launch's prefs apart from every other test.
        this.data = data ?? Path.Combine(Path.GetTempPath(), "game-tests", Guid.NewGuid().ToString("N"));
        // Startup output is captured by Do and thrown away.
        Do(() => host = new Host(this.data, seed, scene));
    }

    /// <summary>
    /// Sends stdout and stderr into one buffer, restores both streams even if the action throws,
    /// and returns the text.
    /// </summary>
    string Do(Action a)
    {
        TextWriter old = Console.Out, oldError = Console.Error;
        StringWriter sw = new StringWriter();
        Console.SetOut(sw);
        Console.SetError(sw);
        try { a(); }
        finally { Console.SetOut(old); Console.SetError(oldError); }
        return sw.ToString();
    }

    /// <summary>Runs command lines; returns everything printed and said, errors included.</summary>
    public string Run(params string[] lines) => Do(() => { foreach (string l in lines) Console.WriteLine(host.Run(l)); });

    /// <summary>
    /// Prefers a live, active object; falls back to an inactive one so hidden panels can still be
    /// checked; null if none.
    /// </summary>
    public static GameObject Obj(string name) =>
        Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name && o.activeInHierarchy) ?? Engine.objects.FirstOrDefault(o => !o.destroyed && o.name == name);
    public static T Get<T>(string name) => Obj(name).GetComponent<T>();
    public static string Text(string name) => Get<UnityEngine.UI.Text>(name).text;
    /// <summary>
    /// Reads the prefs file by tab-separated columns, key in the first and value in the third; null
    /// if the key is absent.
    /// </summary>
    public string Pref(string key) => File.ReadAllLines(Path.Combine(data, "playerprefs.txt")).Select(l => l.Split('\t')).Where(p => p[0] == key).Select(p => p[2]).FirstOrDefault();
    public static string Scene => UnityEngine.SceneManagement.SceneManager.GetActiveScene().name;
}
