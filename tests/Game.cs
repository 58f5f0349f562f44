using System;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One game from a clean state, driven as the example drives it; what it prints is kept.
/// </summary>
public sealed class Game : IDisposable
{
    readonly StringWriter output = new StringWriter();
    readonly TextWriter console = Console.Out;
    readonly Host host = new Host();

    public Game(bool boot = true)
    {
        Console.SetOut(output);
        PlayerPrefs.path = Path.Combine(Path.GetTempPath(), "stickman-tests-prefs.txt");
        Engine.Reset();
        // IAPManager keeps its store in statics across scenes; a new game starts without one.
        foreach (string field in new[] { "m_StoreController", "m_StoreExtensionProvider" })
        {
            typeof(IAPManager).GetField(field, BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
        Scenes.Register();
        if (boot)
        {
            host.Boot();
        }
    }

    public string Out
    {
        get { return output.ToString(); }
    }

    public int Scene
    {
        get { return SceneManager.GetActiveScene().buildIndex; }
    }

    public void Do(params string[] lines)
    {
        foreach (string line in lines)
        {
            host.Do(line);
        }
    }

    public void Clear()
    {
        output.GetStringBuilder().Clear();
    }

    public static GameObject Obj(string name)
    {
        return Host.Find(name);
    }

    public static T Get<T>(string name)
    {
        return Host.Find(name).GetComponent<T>();
    }

    public static int Pref(string key)
    {
        return PlayerPrefs.GetInt(key);
    }

    /// <summary>Loads a level at a game mode and closes its item panel.</summary>
    public void Play(int index, int mode = 1)
    {
        PlayerPrefs.SetInt("GameMode", mode);
        PlayerPrefs.SetInt("IsShowPanelGetItem", 0);
        Do("load " + index);
    }

    public void Dispose()
    {
        Console.SetOut(console);
    }
}
