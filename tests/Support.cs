using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>Helpers for the tests: a clean world for rule tests, and the built example for job tests.</summary>
static class World
{
    /// <summary>Destroys every live object and clears the saved prefs and the game's plain singletons.</summary>
    public static void Fresh()
    {
        foreach (GameObject go in new List<GameObject>(EngineHost.Objects))
        {
            if (go.transform.parent == null)
            {
                UnityEngine.Object.Destroy(go);
            }
        }
        EngineHost.Frame(0.02f);
        EngineHost.SetPlayerPrefsFile(null);
        foreach (Type t in new[] { typeof(SkinMgr), typeof(ScoreMgr), typeof(JewelMgr), typeof(MissionMgr), typeof(SoundManager) })
        {
            t.GetField("_instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        }
    }

    /// <summary>An inactive object carrying T, so that nothing of it runs until the test says so.</summary>
    public static T Inactive<T>(string name = "obj") where T : Component
    {
        GameObject go = new GameObject(name);
        go.SetActive(false);
        return go.AddComponent<T>();
    }

    public static Text NewText(string name)
    {
        return new GameObject(name).AddComponent<Text>();
    }

    /// <summary>StartGame with the skin table of src/Config/SkinConfig.csv, read through ResetData.</summary>
    public static StartGame Loading()
    {
        StartGame start = Inactive<StartGame>("Loading");
        start._skinConfig = new SkinConfig();
        List<List<string>> rows = new List<List<string>>();
        foreach (string line in File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, "Config", "SkinConfig.csv")))
        {
            rows.Add(new List<string>(line.Split(',')));
        }
        start._skinConfig.ResetData(rows);
        StartGame.Instance = start;
        return start;
    }

    /// <summary>What the game writes to standard error while action runs.</summary>
    public static string Log(Action action)
    {
        TextWriter old = Console.Error;
        StringWriter log = new StringWriter();
        Console.SetError(log);
        try
        {
            action();
        }
        finally
        {
            Console.SetError(old);
        }
        return log.ToString();
    }
}

/// <summary>The built example, started as a player starts it.</summary>
static class Play
{
    public static string NewPrefs()
    {
        return Path.Combine(Directory.CreateTempSubdirectory().FullName, "PlayerPrefs.txt");
    }

    /// <summary>Types the commands; returns the screens: the start's, then one for each command that ran.</summary>
    public static List<string> Run(string prefs, params string[] commands)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet")
        {
            RedirectStandardInput = true,
            RedirectStandardOutput = true,
            RedirectStandardError = true,
        };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Example.dll"));
        start.ArgumentList.Add(prefs);
        using (Process game = Process.Start(start))
        {
            game.ErrorDataReceived += (sender, e) => { };
            game.BeginErrorReadLine();
            foreach (string command in commands)
            {
                game.StandardInput.WriteLine(command);
            }
            game.StandardInput.Close();
            List<string> screens = new List<string>();
            string screen = "";
            string line;
            while ((line = game.StandardOutput.ReadLine()) != null)
            {
                screen += line + "\n";
                if (line.StartsWith("Clips:"))
                {
                    screens.Add(screen);
                    screen = "";
                }
            }
            game.WaitForExit();
            if (screen.Length > 0)
            {
                screens.Add(screen);
            }
            return screens;
        }
    }
}
