// Test helper: a fresh start of the game through the example's scenes, in a new save folder.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using GoogleMobileAds.Api;
using GooglePlayGames;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Game
{
    public static string Folder;
    public static GameData Data => GameData.Instance;

    // A new save folder (or the given one, for a restart), a fresh GameData and stand-ins, then "1_Game" until loaded.
    public static void Start(string folder = null, int seed = 1)
    {
        if (folder == null) { folder = Path.Combine(Path.GetTempPath(), "monster-" + Guid.NewGuid().ToString("N")); Directory.CreateDirectory(folder); }
        Folder = folder;
        Environment.SetEnvironmentVariable("PERSISTENT_DATA_PATH", folder);
        typeof(GameData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        Host.Reset();
        UnityEngine.Random.InitState(seed);
        RewardBasedVideoAd.Instance = new RewardBasedVideoAd();
        RewardBasedVideoAd.NextEndsUnwatched = false;
        PlayGamesPlatform.Instance = new PlayGamesPlatform();
        Social.Active = null;
        Scenes.Register();
        Host.LoadScene("1_Game");
        for (int i = 0; i < 300 && Data._gm._gameState == GM.GameState.initialization && !Data._tutorialMN._isTutorial; i++) Host.Run(0.1f);
        Host.Run(1);
    }

    public static void Restart() => Start(Folder);

    // A player who finished the tutorial: the start goes to the lobby.
    public static void Lobby()
    {
        Start();
        Data._playerData._tutorialChk = true;
        Data.SaveData();
        Restart();
        Assert.Equal(GM.GameState.lobby, Data._gm._gameState);
    }

    public static void Run(float seconds) => Host.Run(seconds);

    public static void Touch(float seconds)
    {
        Program.Touch(1); Host.Run(seconds); Program.Touch(0); Host.Frame();
    }

    // What a scene button does; the object must be active, as a button must be shown to be pressed.
    public static void Send(string obj, string method)
    {
        var target = GameObject.Find(obj);
        Assert.True(target != null, "no active object " + obj);
        target.SendMessage(method);
        Host.Frame();
    }

    public static void WaitFor(Func<bool> done) { for (int i = 0; i < 300 && !done(); i++) Run(0.1f); }

    static GameObject Coming(float right, float left, bool big) => Data._enemyMN._existEnemyObj
        .FirstOrDefault(e => e.transform.localPosition.x <= right && e.transform.localPosition.x > left && e.transform.localScale.x > 1 == big);

    // Touches when the next small (big) enemy is where the scene's comment says a smash (a dodge) begins.
    public static void TouchFor(bool big)
    {
        for (int i = 0; i < 2000 && Coming(big ? -300 : -170, big ? -320 : -200, big) == null; i++) Host.Frame();
        Touch(big ? 0.8f : 0.5f);
        Run(1);
    }

    // A run from the lobby in which the monster (after smashing the first small enemy) stands still
    // until an enemy runs into it and the lobby shows.
    public static void RunUntilDeath(bool smashFirst = false)
    {
        Send("GM", "GameStartStateChange"); Run(1);
        if (smashFirst) TouchFor(false);
        WaitFor(() => Data._gm._gameState == GM.GameState.lobby);
        Run(1);
    }

    public static void Key() { Input.PressKey(KeyCode.Escape); Host.Frame(); }

    // What the game prints (Debug.Log, and the exceptions the engine stand-in catches) while it runs.
    public static string Output(Action play)
    {
        var old = Console.Out;
        var text = new StringWriter();
        Console.SetOut(text);
        try { play(); } finally { Console.SetOut(old); }
        return text.ToString();
    }

    public static string Label(string name) => Host.Objects.FirstOrDefault(g => g.name == name)?.GetComponent<UILabel>()?.text;
    public static bool Shown(string name) => GameObject.Find(name) != null;
}
