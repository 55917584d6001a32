/*
 * Gives UI tests a shared base: the constructor resets static game state, Start loads the scene
 * and starts the UI, and the helpers drive it by child path. Because singletons, prefs, time scale
 * and console output are process-wide, tests run one at a time.
 */
using System;
using System.IO;
using System.Reflection;
using belviren;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts from a new player and a new scene; Start() starts the UI as the example does.
/// </summary>
public abstract class UiTest
{
    protected GameObject root;

    protected UiTest()
    {
        // Every singleton of the game is dropped, so the next use makes it anew.
        foreach (Type type in typeof(UIManager).Assembly.GetTypes())
        {
            for (Type t = type; t != null; t = t.BaseType)
            {
                // Only closed generic types are looked at, since an open one has no static storage
                // to set; walking BaseType reaches the generic base a singleton derives from.
                FieldInfo instance = t.IsGenericType && !t.ContainsGenericParameters ? t.GetField("instance", BindingFlags.NonPublic | BindingFlags.Static) : null;
                if (instance != null)
                {
                    instance.SetValue(null, null);
                }
            }
        }
        PlayerPrefs.DeleteAll();
        Time.timeScale = 1f;
        AudioListener.pause = false;
    }

    protected DataPlayerInfo Player
    {
        get { return DataManager.Instance.dataPlayerInfo; }
    }

    protected void Start()
    {
        root = GameScene.Load();
        root.AddComponent<GameUIRoot>();
        root.AddComponent<UIManager>();
        // SendMessage calls Start on every component on root, so both added components start.
        root.SendMessage("Start");
    }

    protected void Frame()
    {
        root.SendMessage("Update");
    }

    protected GameObject Find(string path)
    {
        return root.transform.Find(path).gameObject;
    }

    protected bool Shown(string path)
    {
        return Find(path).active;
    }

    protected void Click(string path)
    {
        Find(path).SendMessage("OnClick");
    }

    protected static string Log(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try
        {
            action();
        }
        finally
        {
            // Console output is restored even when the action throws.
            Console.SetOut(console);
        }
        return log.ToString();
    }
}
