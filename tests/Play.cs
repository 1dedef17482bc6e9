using System;
using System.IO;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new install: no saved prefs, no ad showing, the levels the example builds.
public abstract class Play
{
    protected readonly StringWriter log = new StringWriter();
    protected static System.Collections.Generic.HashSet<string> Showing => AdsManagerNew.Instance.Showing;

    protected Play()
    {
        Console.SetOut(log);
        PlayerPrefs.DeleteAll();
        Showing.Clear();
        PlayerLoop.OpenedURLs.Clear();
        PlayerLoop.Quit = false;
        Levels.Install();
    }

    protected static void Open(int level)
    {
        Application.LoadLevel(level);
        PlayerLoop.Run(0.05f);
    }
}
