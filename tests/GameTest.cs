using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.UI;
using UnityStandIn;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts the game in a folder of its own, through the start's scenes, and plays it
/// through the start's commands.
/// </summary>
public abstract class GameTest : IDisposable
{
    protected readonly string root = Path.Combine(Path.GetTempPath(), "racing-test-" + Guid.NewGuid().ToString("N"));
    protected readonly StringWriter output = new StringWriter();

    protected GameTest()
    {
        Directory.CreateDirectory(root);
        Runtime.Out = output;
        Start();
    }

    /// <summary>
    /// A new start of the app: the stand-in drops every object and reloads PlayerPrefs from its file,
    /// the game's statics are as a new process has them, and the garage is built.
    /// </summary>
    protected void Start()
    {
        Runtime.Restart();
        PlayerManager.Instance = new PlayerManager();
        CarManager.Instance = new CarManager();
        AdsWL.gameWLManager = new GameWLManager();
        AdsWL.bUpdateImageToBtn = false;
        Ads.action = null;
        Ads.bShowAdmobIng = false;
        Ads.bAdShowing = false;
        AdsFromResume.bShowAdsFromResume = true;
        AdsFromResume.bLeft = false;
        AdsFromResume.preTime = 0;
        GameInterface.rewardAction = null;
        GameInterface.payAction = null;
        typeof(OverView).GetField("playedCount", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, 0);
        Scenes.Boot(root);
    }

    protected void Run(params string[] commands)
    {
        foreach (string command in commands)
        {
            Commands.Run(command);
        }
    }

    protected string Screen()
    {
        return Commands.Screen();
    }

    protected static Player Player
    {
        get { return PlayerManager.Instance.player; }
    }

    protected static List<string> Android
    {
        get { return AndroidJavaClass.Calls; }
    }

    protected static GameObject Find(string view, string name)
    {
        GameObject viewObject = Runtime.RootObjects.First(go => go.name == view);
        return viewObject.GetComponentsInChildren<Transform>(true).First(t => t.name == name).gameObject;
    }

    /// <summary>
    /// The text of a view's Text object, shown or not.
    /// </summary>
    protected static string Text(string view, string name)
    {
        return Find(view, name).GetComponent<Text>().text;
    }

    protected static bool Shown(string view, string name)
    {
        return Find(view, name).activeInHierarchy;
    }

    public void Dispose()
    {
        Runtime.Restart();
        Runtime.Out = Console.Out;
        try
        {
            Directory.Delete(root, true);
        }
        catch (IOException)
        {
        }
    }
}
