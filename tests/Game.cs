// Test helpers: a fresh start of the host's game, and the host's typed commands.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Game
{
    /// A first run: nothing saved, the scripts' statics as at launch, the menu loaded.
    public static void Start()
    {
        Engine.Reset();
        Menupage.Isstarted = Menupage.IsFromChallengespage = Settingspage.IsMute = UIcontrol.IsGameStarted = false;
        UIcontrol.Levelselected = 1;
        Upgradepage.Chopperindexvalue = Tutorial.Tutorialcount = 0;
        Loadinganim.Levelname = string.Empty;
        AdManager.instance = null;
        Scenes.Register();
        Engine.Load("Menu");
        Wait(0.1f);
    }

    /// Plays from the menu into the given level, up to the 3-2-1 countdown's end; the device held level.
    public static Aircraftcontroller Level(int n)
    {
        Input.acceleration = new Vector3(0, 0, -0.4f);
        PlayerPrefs.SetInt(Upgradepage.Totalmissionsunlocked, Math.Max(n, Saved(Upgradepage.Totalmissionsunlocked)));
        Call("Menupage", "ShowChallengespage");
        Wait(1);
        Call("Missionselectionpage", "Challengeclicked", n - 1);
        Wait(1);
        Call("Upgradepage", "Playnow");
        Wait(1.5f);
        Call("UIcontrol", "Clickedonprelevel");
        Wait(3.1f);
        return Aircraftcontroller.Obj;
    }

    /// Flies forward until the scan box locks a target.
    public static Checksnaping Lock()
    {
        Call("UIcontrol", "Forwardclicked");
        for (int i = 0; i < 100 && !Checksnaping.Obj.Istriggered; i++) Wait(0.1f);
        Assert.True(Checksnaping.Obj.Istriggered);
        return Checksnaping.Obj;
    }

    public static AIdamage Enemy(string name) => Engine.Components().OfType<AIdamage>().First(d => d.name == name);
    public static int Saved(string key) => PlayerPrefs.GetInt(key);

    /// What the game printed (the ad, billing and achievements stand-in logs there) while doing this.
    public static string Log(Action action)
    {
        var old = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        try { action(); } finally { Console.SetOut(old); }
        return log.ToString();
    }

    public static void Call(string type, string method, int? arg = null) => Scenes.Call(type, method, arg);
    public static void Wait(float seconds) => Engine.Run(seconds);
    public static string Screen => Scenes.Screen();
}
