// Test helpers: a fresh start of the host's game, and the host's typed commands.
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

    public static void Call(string type, string method, int? arg = null) => Scenes.Call(type, method, arg);
    public static void Wait(float seconds) => Engine.Run(seconds);
    public static string Screen => Scenes.Screen();
}
