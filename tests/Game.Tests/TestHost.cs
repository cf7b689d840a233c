// Shared test host: one stand-in server for the whole run, a fresh engine and data folder per test.
using System;
using System.IO;
using System.Reflection;
using UnityEngine;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

public static class TestHost
{
    static GameServer.Server s_Server;

    /// <summary>The repository's data/ folder (what the stand-in server serves).</summary>
    public static string DataDir
    {
        get
        {
            string dir = Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath);
            while (dir != null && !File.Exists(Path.Combine(dir, "data", "Config.xml")))
                dir = Path.GetDirectoryName(dir);
            return Path.Combine(dir, "data");
        }
    }

    /// <summary>The stand-in server on 127.0.0.1, started on first use and kept for the run.</summary>
    public static GameServer.Server Server
    {
        get
        {
            lock (typeof(TestHost))
            {
                if (s_Server == null)
                    s_Server = GameServer.Server.Start(DataDir);
                return s_Server;
            }
        }
    }

    /// <summary>
    /// Empties the engine, points the game at this machine (server type 7) and at a new data folder.
    /// </summary>
    public static string NewGame()
    {
        Engine.Reset();
        JFSocket.m_serverType = 7;
        string dir = Path.Combine(Path.GetTempPath(), "game-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Application.persistentDataPath = dir;
        return dir;
    }

    /// <summary>An inactive GameObject with these components (a panel, or a prefab's template).</summary>
    public static GameObject Off(string name, params Type[] comps)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        foreach (var c in comps) go.AddComponent(c);
        return go;
    }

    /// <summary>A GameObject with these components under parent.</summary>
    public static GameObject Child(GameObject parent, string name, params Type[] comps)
    {
        var go = new GameObject(name, comps);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>An 11-digit phone number not used before in this run.</summary>
    public static string NewPhone() => "139" + ((uint)Guid.NewGuid().GetHashCode() % 100000000).ToString("D8");

    /// <summary>
    /// A GameObject holding the script T as a loaded scene would give it: its engine-typed references
    /// filled with blank objects, then setup, then activated (Awake and OnEnable run).
    /// </summary>
    public static T Make<T>(Action<T> setup = null, string name = null, string tag = null) where T : Component
    {
        GameObject go = new GameObject(name ?? typeof(T).Name);
        go.SetActive(false);
        if (tag != null)
            go.tag = tag;
        T t = go.AddComponent<T>();
        Engine.FillBlankReferences(t);
        if (setup != null)
            setup(t);
        go.SetActive(true);
        return t;
    }
}
