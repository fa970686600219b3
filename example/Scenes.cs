// The scenes and prefabs, built in code as Unity's scene files would hold them: what each script's fields
// and lookups need, with blank placeholders for art and sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

/// <summary>
/// Builders for the Menu and Level scenes and the aircraft prefab, run by Engine. A scene builder
/// runs with Engine's building flag set, so no Awake or OnEnable fires while fields are being
/// wired. Once the builder returns, every root is refreshed, so each script wakes with all its
/// references already in place.
/// </summary>
public static class Scenes
{
    // Layers as the scripts' masks expect them.
    const int Enemy = 9, Player = 8, Scanlayer = 12, Playershot = 13, Enemyshot = 14, Wreck = 15;

    /// <summary>
    /// Call once, before the first Engine.Load. The scene builders are only stored here and run on
    /// each load, while the aircraft is built right away.
    /// </summary>
    public static void Register()
    {
        Engine.AddScene("Menu", Menu);
        // The loop variable is copied into level because a C# for loop shares one variable across
        // iterations. Without the copy, every lambda would see n after the loop ends, which is 4,
        // and all three scenes would build Level(4).
        for (int n = 1; n <= 3; n++) { int level = n; Engine.AddScene("Level" + n, () => Level(level)); }
        // Aircraft is built outside any scene build and marked both prefab and persistent. It
        // never wakes, and scene loads don't remove it; only its clones run.
        Engine.AddResource("Aircraft_1", Aircraft());
        // What the project's layer settings keep apart.
        foreach (var (a, b) in new[] { (Player, Playershot), (Playershot, Playershot), (Enemyshot, Enemyshot), (Enemyshot, Enemy),
            (Scanlayer, 0), (Scanlayer, Player), (Scanlayer, Enemyshot), (Scanlayer, Wreck) })
            Physics.IgnoreLayerCollision(a, b);
    }

    /// A tap on a button: calls the public method on the live instance of that script, an active one first.
    public static void Call(string type, string method, int? arg)
    {
        // The name is looked up as a full type name in the scripts' assembly. An unknown name
        // gives null and throws here, and Program prints the message as "error: ...".
        Type t = typeof(Menupage).Assembly.GetType(type) ?? throw new ArgumentException("no script " + type);
        // OrderBy is stable, so among active matches the first one attached wins, and an inactive
        // instance is used only when no active one exists. For example, Upgradepage hides itself
        // in Awake, yet "call Upgradepage Upgradeup" still finds it and shows it.
        Component target = Engine.Components().Where(t.IsInstanceOfType).OrderBy(c => c.gameObject.activeInHierarchy ? 0 : 1).FirstOrDefault()
            ?? throw new ArgumentException("no " + type + " in the scene");
        // With no argument the method must take no parameters, and with one it must take an int. A
        // missing name makes GetMethod return null, which throws, and an exception inside the
        // method arrives wrapped in TargetInvocationException, which Program unwraps.
        t.GetMethod(method).Invoke(target, arg.HasValue ? new object[] { arg.Value } : null);
    }

    /// The screen: each active object holding a UI part, in hierarchy order, then the saved totals.
    public static string Screen()
    {
        var s = new StringBuilder();
        void Walk(GameObject g, int depth)
        {
            // An inactive object hides its whole subtree, because activeInHierarchy is false for
            // every descendant too.
            if (!g.activeInHierarchy) return;
            string line = "";
            if (g.GetComponent<Text>() is Text text) line += " \"" + text.text + "\"";
            // A fill of 1 or more is left out, so only partly filled bars, such as the loading bar
            // or reload bars, show a number.
            if (g.GetComponent<Image>() is Image image && image.fillAmount < 1) line += " fill " + image.fillAmount.ToString("0.00");
            if (g.GetComponent<Scrollbar>() is Scrollbar bar) line += " value " + bar.value.ToString("0.00");
            // Objects with none of the three UI parts print nothing, but their children are still
            // walked at depth + 1. The indentation therefore follows the real hierarchy, unprinted
            // levels included.
            if (g.GetComponent<Text>() || g.GetComponent<Image>() || g.GetComponent<Scrollbar>()) s.Append(new string(' ', depth * 2) + g.name + line + "\n");
            for (int i = 0; i < g.transform.childCount; i++) Walk(g.transform.GetChild(i).gameObject, depth + 1);
        }
        // Roots come in creation order, so the screen lists objects in the order the builders made
        // them.
        foreach (var root in Engine.Roots()) Walk(root, 0);
        // PlayerPrefs.GetInt gives 0 for a key never set, so before Upgradepage.Initializedata
        // runs every total shows 0.
        s.Append("cash " + PlayerPrefs.GetInt(Upgradepage.Totalcash) + ", missions unlocked " + PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked)
            + ", missiles " + PlayerPrefs.GetInt(Upgradepage.Totalavailablemissiles) + ", airstrikes " + PlayerPrefs.GetInt(Upgradepage.Totalavailableairstrikes) + "\n");
        return s.ToString();
    }

    static GameObject Make(string name, GameObject parent = null, float x = 0, float y = 0, float z = 0, bool active = true)
    {
        var g = new GameObject(name);
        if (parent != null) g.transform.parent = parent.transform;
        g.transform.localPosition = new Vector3(x, y, z);
        // While a scene is being built, SetActive skips Refresh, so the Awake of an inactive
        // object waits until it is first shown. Outside a build, SetActive(true) on a new object
        // does nothing, because objects start active.
        g.SetActive(active);
        return g;
    }
    static T Add<T>(GameObject g) where T : Component, new() => g.AddComponent<T>();
    static Image Img(string name, GameObject parent, bool active = true) => Add<Image>(Make(name, parent, active: active));
    static Text Txt(string name, GameObject parent, string text = "") { var t = Add<Text>(Make(name, parent)); t.text = text; return t; }
    static AudioSource Sound(GameObject g) => Add<AudioSource>(g);
    static GameObject Canvas(string name)
    {
        var g = Make(name);
        Add<Canvas>(g); Add<GraphicRaycaster>(g); Add<CanvasScaler>(g); Add<Canvashandler>(g);
        return g;
    }
    static T Asset<T>(string name) where T : UnityEngine.Object, new() => new T { name = name };

    static void Menu()
    {
        // AdManager keeps the first instance and marks it to survive loads, and a later one
        // destroys its own object. Reloading Menu therefore leaves one manager.
        Add<AdManager>(Make("AdManager"));
        var canvas = Canvas("Menucanvas");
        var bg = Img("Background", canvas);
        var fade = Make("Fade", canvas, active: false);
        Add<Disableit>(fade).Timedelay = 1f;
        // The loading panel starts hidden. Upgradepage.Playnow sets Loadinganim.Levelname and only
        // then shows it, so the level is named before the panel appears.
        var loading = Make("Loadingset", canvas, active: false);
        var anim = Add<Loadinganim>(loading);
        anim._ProgressBarSlider = Img("Loadingbar", loading);
        anim._Loadingnumbertext = Txt("Loadingpercent", loading);

        var menuobj = Make("Menupage", canvas);
        var menu = Add<Menupage>(menuobj);
        menu.Setanim = Add<Animator>(menuobj);
        menu.Bganim = Add<Animator>(bg.gameObject);
        menu.Fadeobj = fade;
        menu.AudiosourceMenu = Sound(Make("Menumusic", menuobj));
        menu.Selectionaudiosource = Sound(Make("Selectionmusic", menuobj));
        menu.Butttonsound = Sound(Make("Buttonsound", menuobj));
        menu.Bgimage = bg;
        menu.Normlabg = Asset<Sprite>("Menubackground");
        menu.Levelsbg = Asset<Sprite>("Levelsbackground");
        menu.Upgradebg = Asset<Sprite>("Upgradebackground");
        menu.Loadingset = loading;
        menu.Colorvalue = Color.white;
        // These buttons are bare images that only show on the screen; taps reach scripts through
        // Scenes.Call, not through these objects.
        foreach (var b in new[] { "Playbutton", "Upgradebutton", "Settingsbutton", "Achievementsbutton", "Leaderboardbutton" }) Img(b, menuobj);

        var missionsobj = Make("Missionselectionpage", canvas);
        var missions = Add<Missionselectionpage>(missionsobj);
        missions.Setanim = Add<Animator>(missionsobj);
        missions.Levelscontainer = Make("Levelscontainer", missionsobj);
        missions.Unlockallchallenges = Img("Unlockallchallenges", missionsobj).gameObject;
        missions.Totallocks = new List<GameObject>();
        missions.Totalunlocks = new List<GameObject>();
        var sets = new GameObject[3];
        // Each mission set gets a Locked and an Unlocked child, so Totallocks[i] and
        // Totalunlocks[i] both belong to "Mission" + (i + 1).
        for (int i = 0; i < 3; i++)
        {
            sets[i] = Img("Mission" + (i + 1), missions.Levelscontainer).gameObject;
            missions.Totallocks.Add(Img("Locked", sets[i]).gameObject);
            missions.Totalunlocks.Add(Img("Unlocked", sets[i]).gameObject);
        }
        (missions.Levelset1, missions.Levelset2, missions.Levelset3) = (sets[0], sets[1], sets[2]);
        missions._scrollrectref = Add<Scrollbar>(Make("Scrollbar", missionsobj));
        missions.Colorvalue = Color.white;
        Img("Backbutton", missionsobj);

        var settingsobj = Make("Settingspage", canvas);
        var settings = Add<Settingspage>(settingsobj);
        settings.Setanim = Add<Animator>(settingsobj);
        settings.Soundon = Img("Soundon", settingsobj).gameObject;
        settings.Soundoff = Img("Soundoff", settingsobj).gameObject;
        Img("Closebutton", settingsobj);

        var storeobj = Make("Storepage", canvas);
        var store = Add<Storepage>(storeobj);
        store.Setanim = Add<Animator>(storeobj);
        store.Availablecashtext = Txt("Storecash", storeobj);
        Img("Upgradebutton", storeobj);

        var upgradeobj = Make("Upgradepage", canvas);
        // Made active, but Upgradepage.Awake hides its own object, so the page stays hidden until
        // Upgradeup shows it again.
        var upgrade = Add<Upgradepage>(upgradeobj);
        upgrade.Setanim = Add<Animator>(upgradeobj);
        upgrade.Availablecashtext = Txt("Upgradecash", upgradeobj);
        Img("Playbutton", upgradeobj);
        Img("Storebutton", upgradeobj);

        // Shop is a child of the upgrade page, so it is hidden and shown with that page. Each
        // price array has as many entries as its count array: two offers for missiles and two for
        // airstrikes.
        var shopobj = Make("Shop", upgradeobj);
        var shop = Add<Purchasegrenades>(shopobj);
        shop.Missilepopup = Make("Missilepopup", shopobj);
        shop.Availabetext1 = Txt("Missilepopupcash", shop.Missilepopup);
        shop.Missilesprices = new[] { 500, 900 };
        shop.AssignMissiles = new[] { 5, 10 };
        shop.Airstrikepopup = Make("Airstrikepopup", shopobj);
        shop.Availabletext2 = Txt("Airstrikepopupcash", shop.Airstrikepopup);
        shop.Airstikeprices = new[] { 800, 1500 };
        shop.AssignAirstrke = new[] { 2, 5 };
        shop.AvailableMissilestext = Txt("Missiles", shopobj);
        shop.AvailableAirstriketext = Txt("Airstrikes", shopobj);
    }

    static void Level(int n)
    {
        var ground = Make("Ground");
        ground.tag = "Ground";
        var box = Add<BoxCollider>(ground);
        (box.size, box.center) = (new Vector3(20000, 10, 20000), new Vector3(0, -5, 0));
        // NavMesh.areas is static and outlives scene loads, so it is cleared first. The one area
        // spans x −50 to 50 and z 2350 to 2450, which holds the tank placed at z 2400.
        NavMesh.areas.Clear();
        NavMesh.areas.Add(new Bounds(new Vector3(0, 0, 2400), new Vector3(100, 0, 100)));

        // The Tutorial object is made here, so its hints list ahead of the game canvas on the
        // screen. Its script is added at the end, once the control images it takes exist.
        var tutorialobj = Make("Tutorial");
        Add<CreatePlayer>(Make("CreatePlayer", null, 0, 350, 0));
        Pools();
        Scanbox();
        Camerarig();
        Airstrike();
        Enemies(n);

        var canvas = Canvas("Gamecanvas");
        var ui = Add<UIcontrol>(canvas);
        var controls = ui.Controlsset = Make("Controlsset", canvas);
        ui.Healthbarimg = Img("Health", controls);
        ui.Bulletsreloadimg = Img("Bulletsbar", controls);
        ui.Projectilesreloadimg = Img("Explosivesbar", controls);
        // The same six images go to Tutorial.Allcontrolimgs below.
        var buttons = new[] { "Forwardbutton", "Reversebutton", "Bulletsbutton", "Explosivesbutton", "Missilebutton", "Airstrikebutton" }.Select(b => Img(b, controls)).ToArray();
        ui.Availablemisiletext = Txt("Missilesleft", controls);
        ui.Availableairstriketext = Txt("Airstrikesleft", controls);
        Img("Pausebutton", controls);
        ui.Prelevelset = Make("Prelevelset", canvas);
        ui.Preleveltext = Txt("Preleveltext", ui.Prelevelset);
        // These panels start hidden; only the controls and the pre-level text show when a level
        // opens.
        ui.Prelevelcompleteset = Make("Prelevelcompleteset", canvas, active: false);
        ui.Targetachievedtext = Txt("Targetachieved", ui.Prelevelcompleteset, "ALL TARGETS DESTROYED");
        Img("Continuebutton", ui.Prelevelcompleteset);
        var done = ui.Levelcompleteset = Make("Levelcompleteset", canvas, active: false);
        ui.Totalpropertiesdestroyed = Txt("Propertiesdestroyed", done);
        ui.TotalArmorsdestroyed = Txt("Armorsdestroyed", done);
        ui.TotalReward = Txt("Reward", done);
        ui.Cashearnedtext = Txt("Cash", done);
        ui.StatusButtontext = Txt("Statusbutton", done);
        ui.Unlockallhelicopterbutton = Img("Unlockallhelicopters", done).gameObject;
        ui.UnlockallMissionsbtn = Img("Unlockallmissions", done).gameObject;
        Img("Rewardvideobutton", done);
        Img("Homebutton", done);
        ui.Pauseset = Make("Pauseset", canvas, active: false);
        Img("Resumebutton", ui.Pauseset);
        Img("Homebutton", ui.Pauseset);
        ui.Loadingset = Make("Loadingset", canvas, active: false);
        Txt("Loadingtext", ui.Loadingset, "LOADING...");
        ui.Resumepage = Make("Resumepage", canvas, active: false);
        ui.Resumecountdownimg = Img("Resumecountdown", ui.Resumepage);
        Img("Watchvideobutton", ui.Resumepage);
        // The per-upgrade tables have one entry each, so only index 0 exists.
        ui.Allmissilemodels = new[] { 0 };
        ui.Allbulletmaterialindexvalues = new[] { 0 };
        ui.BulletDamagevalues = new[] { 10 };
        ui.ProjectileDamagevalues = new[] { 25 };
        ui.MissileDamagevalues = new[] { 100 };
        ui.Bulletsoundindexvalues = new[] { 0 };
        // Four entries give indexes 0 to 3, which cover the level numbers 1 to 3 that Register
        // builds.
        ui.LevelRewardvalues = new[] { 0, 1000, 1500, 2000 };
        ui.Ambiencesource = Sound(canvas);
        ui.Othersoundsource = Sound(Make("Othersounds", canvas));
        ui.Othersoundclips = new[] { Asset<AudioClip>("Ambience"), Asset<AudioClip>("Win"), Asset<AudioClip>("Fail") };

        var tutorial = Add<Tutorial>(tutorialobj);
        tutorial.Allcontrolimgs = buttons;
        string[] hints = { "PRESS FORWARD TO FLY", "PRESS REVERSE TO SLOW DOWN", "HOLD FIRE FOR BULLETS", "HOLD FIRE FOR EXPLOSIVES",
            "FIRE TWO MISSILES", "AIM AND CALL THE AIRSTRIKE", "ALL CONTROLS ARE READY" };
        // The indexed Select names the hints Hint0 to Hint6 and makes each one an active child of
        // Tutorial.
        tutorial.Alltutoralobjs = hints.Select((h, i) => Txt("Hint" + i, tutorialobj, h).gameObject).ToArray();
    }

    /// <summary>
    /// Every reference set below points into this hierarchy. When Instantiate clones it,
    /// Engine.Remap points these fields, and the copied arrays, at the clone's own children.
    /// </summary>
    static GameObject Aircraft()
    {
        var root = Make("Aircraft_1");
        root.layer = Player;
        Add<BoxCollider>(root).size = new Vector3(40, 20, 60);
        Sound(root);
        var craft = Add<Aircraftcontroller>(root);
        craft.Targetobjscanradiusvalue = 300;
        craft.Chopperobj = Make("Choppermodel", root);
        Add<Renderer>(craft.Chopperobj);
        craft.AItargetobj = Make("Aimpoint", root);
        // Offsets are local to the aircraft: the follow point sits 15 up and 60 behind, and the
        // look point 100 ahead.
        craft.Followobj = Make("Followpoint", root, 0, 15, -60);
        craft.Lookobj = Make("Lookpoint", root, 0, 0, 100);
        craft.Targetobjectforcam = Make("Camtarget", root, 0, 5, 0);
        craft.Mapcamera = Make("Mapcamera", root, 0, 50, 0);
        Add<Camera>(craft.Mapcamera);
        craft.Engineparticles = new[] { Add<ParticleSystem>(Make("Engineparticles", root)) };
        craft.Shootingparticles = new[] { Make("Muzzleflash", root) };
        var guns = Add<Weaponsystem>(Make("Guns", root));
        guns.Bulletpos = new[] { Make("Gunleft", guns.gameObject, -5, 0, 35), Make("Gunright", guns.gameObject, 5, 0, 35) };
        var launcher = Add<Weaponsystem>(Make("Launcher", root));
        launcher.Explosivepos = new[] { Make("Launchpoint", launcher.gameObject, 0, -5, 35) };
        var pods = Add<Weaponsystem>(Make("Missilepods", root));
        pods.Missilepos = new[] { Make("Podleft", pods.gameObject, -10, -5, 35), Make("Podright", pods.gameObject, 10, -5, 35) };
        craft._Weaponsystemref = new[] { guns, launcher, pods };
        return root;
    }

    /// <summary>
    /// A shot prefab is inactive, has no gravity and has a radius-1 sphere. Clone copies its
    /// inactive state and layer, so pooled copies stay asleep until handed out.
    /// </summary>
    static GameObject Shot(string name, int layer, out Rigidbody body)
    {
        var g = Make(name, active: false);
        g.layer = layer;
        body = Add<Rigidbody>(g);
        body.useGravity = false;
        Add<SphereCollider>(g).radius = 1f;
        return Engine.Prefab(g);
    }

    static void Pools()
    {
        // Only slots 0–3, 10, 11, 15, 16, 18, 19 and 20 are filled. Poolmanager.Awake skips null
        // prefabs, so the other pools stay empty and GetPoolobject returns null for them. The 11
        // filled slots × Poolsize 20 give 220 copies.
        var prefabs = new GameObject[21];
        // The out variable body is reused by each Shot call and wired before the next one replaces
        // it.
        var bullet = Add<Bulletscript>(prefabs[0] = Shot("Bullet", Playershot, out Rigidbody body));
        bullet.Thisrigidbody = body;
        bullet.Bulletrender = Add<Renderer>(bullet.gameObject);
        bullet.Allbulletmaterials = new[] { Asset<Material>("Bulletmaterial") };
        bullet._Thisaudiosource = Sound(bullet.gameObject);
        bullet.Bulletclips = new[] { Asset<AudioClip>("Bulletsound") };
        Add<Projectilescript>(prefabs[1] = Shot("Explosive", Playershot, out body)).myRigidBody = body;
        var missile = Add<Missilescript>(prefabs[2] = Shot("Missile", Playershot, out body));
        missile.Thisrigidbody = body;
        missile.Missiletype = new[] { Make("Missilemodel", missile.gameObject) };
        Add<MissileStrikescript>(prefabs[3] = Shot("Strikemissile", Playershot, out body)).Thisrigidbody = body;
        var enemymissile = Add<AImissilescript>(prefabs[10] = Shot("Enemymissile", Enemyshot, out body));
        enemymissile.Thisrigidbody = body;
        enemymissile.Thissource = Sound(enemymissile.gameObject);
        Add<AIbulletscript>(prefabs[11] = Shot("Enemybullet", Enemyshot, out body)).Thisrigidbody = body;
        foreach (int i in new[] { 15, 16, 18, 19, 20 })
        {
            prefabs[i] = Engine.Prefab(Make("Explosion" + i, active: false));
            Add<Disableit>(prefabs[i]).Timedelay = 1f;
        }
        // Added last, with the array complete. Poolmanager.Awake runs after the build, once
        // Poolprefabs is set, and its copies come out inactive.
        Add<Poolmanager>(Make("Poolmanager")).Poolprefabs = prefabs;
    }

    /// <summary>
    /// A trigger box on the scan layer. Register's ignore list leaves its pairs with Enemy,
    /// Playershot and the scan layer itself untouched.
    /// </summary>
    static void Scanbox()
    {
        var g = Make("Scanbox");
        g.layer = Scanlayer;
        var snap = Add<Checksnaping>(g);
        snap.Thiscollider = Add<BoxCollider>(g);
        snap.Thiscollider.isTrigger = true;
        snap.Missileobj = Make("Airstrikemarker", g, active: false);
        snap.Snaptarget = Make("Snaptarget", g);
        snap.SnaptargetIcon = Make("Lockicon", g, active: false);
    }

    static void Camerarig()
    {
        var rig = Make("Camerarig");
        var follow = Add<Camfollow>(rig);
        follow.Targetcamobj = Make("Targetcam");
        follow.Maincameraobj = Make("Maincamera");
        // The tag Unity's Camera.main looks for. Targetcam and Maincamera are roots, not children
        // of the rig.
        follow.Maincameraobj.tag = "MainCamera";
        Add<Camera>(follow.Maincameraobj);
        follow.Camanim = Add<Animator>(follow.Maincameraobj);
        // The aim ray looks ahead and down from the rig, so it meets the ground in front of the aircraft.
        follow.Directionobj = Make("Direction", rig);
        follow.Directionobj.transform.localEulerAngles = new Vector3(35, 0, 0);
        follow.Radius = 40;
    }

    static void Airstrike()
    {
        var g = Make("Airstrike");
        var strike = Add<Airstrike>(g);
        var target = Make("Striketarget", g);
        var crafts = new List<GameObject>();
        for (int i = 0; i < 2; i++)
        {
            // side is −20 for the first craft and 20 for the second, giving two lanes 40 apart.
            float side = i * 40 - 20;
            // Each craft starts on its own start marker at x −800 and height 600; its end marker
            // lies at x 800 in the same lane.
            var craft = Make("Strikecraft" + (i + 1), g, -800, 600, side);
            var flight = Add<parable>(craft);
            flight.one = Make("Strikestart" + (i + 1), g, -800, 600, side);
            flight.two = Make("Strikeend" + (i + 1), g, 800, 600, side);
            flight.speed = 800;
            flight.Targetobj = target;
            // Three missile points per craft: left, centre and right, 5 below and 10 ahead.
            flight.Missilepoints = new[] { Make("Missilepoint", craft, -15, -5, 10), Make("Missilepoint", craft, 0, -5, 10), Make("Missilepoint", craft, 15, -5, 10) };
            crafts.Add(craft);
        }
        strike.Aircrafts = crafts.ToArray();
    }

    /// <summary>
    /// Builds a damageable enemy on the Enemy layer. Its list of attack scripts starts empty and is
    /// filled by Turret.
    /// </summary>
    static AIdamage Target(string name, AIdamage.AItype type, GameObject parent, float x, float y, float z, int health, float size = 40)
    {
        var g = Make(name, parent, x, y, z);
        g.layer = Enemy;
        var box = Add<BoxCollider>(g);
        (box.size, box.center) = (Vector3.one * size, new Vector3(0, size / 2, 0));
        var damage = Add<AIdamage>(g);
        damage._CurrentAItype = type;
        damage.Healthvalue = health;
        damage.Allrenderers = new[] { Add<Renderer>(Make("Model", g)) };
        damage.Damagedmaterial = Asset<Material>("Wreck");
        // The health bar pivot floats 10 above the box top, at y 50 for size 40.
        damage.Healthbarpivot = Make("Healthbarpivot", g, 0, size + 10, 0);
        damage.Healthbar = Make("Healthbar", damage.Healthbarpivot);
        damage.Iconobj = Make("Mapicon", g);
        damage.Explosionobj = Make("Blast", g);
        Sound(damage.Explosionobj);
        damage.Allblastclips = new[] { Asset<AudioClip>("Blastsound") };
        damage._AIattackscriptref = new List<AIattackscript>();
        return damage;
    }

    static void Turret(AIdamage owner, AIattackscript.Weaponobjettype weapon)
    {
        // A turret is itself a damageable Target with type None, health 50 and size 15. It sits at
        // y 40 on its owner, the top of a size-40 box, and is named after the owner, such as
        // "Bunkerturret".
        var turret = Target(owner.name + "turret", AIdamage.AItype.None, owner.gameObject, 0, 40, 0, 50, 15);
        var attack = Add<AIattackscript>(turret.gameObject);
        attack._Currentweapontype = weapon;
        attack.Firepos = Make("Firepos", turret.gameObject, 0, 8, 20);
        attack.Muzzeleffect = Make("Muzzle", attack.Firepos);
        // The turret's attack script is listed on the owner, not on the turret's own Target.
        owner._AIattackscriptref.Add(attack);
    }

    static void Enemies(int level)
    {
        // Health scales with the level: 100, 200 or 300. Turrets keep a fixed 50.
        int health = 100 * level;
        Turret(Target("Bunker", AIdamage.AItype.Canons, null, 0, 0, 900, health), AIattackscript.Weaponobjettype.Bullet);
        Turret(Target("Depot", AIdamage.AItype.Properties, null, 60, 0, 1400, health), AIattackscript.Weaponobjettype.Missile);
        var chopper = Target("Enemychopper", AIdamage.AItype.Chopper, null, 0, 60, 1150, health);
        // No gravity, so the chopper stays at its height of 60 unless moved.
        Add<Rigidbody>(chopper.gameObject).useGravity = false;
        var ai = Add<AIchopper>(chopper.gameObject);
        ai.Chopperobj = chopper.Allrenderers[0].gameObject;
        ai._Thisanim = Add<Animator>(chopper.gameObject);
        ai.Winganim = new[] { Add<Animator>(Make("Rotor", chopper.gameObject)) };
        ai.fireobj = Make("Fire", chopper.gameObject);
        Sound(chopper.gameObject);
        // The tank is the only target with a NavMeshAgent. Engine.Frame moves every live agent
        // after Update.
        var tank = Target("Tank", AIdamage.AItype.Tanker, null, 0, 0, 2400, health);
        var agent = Add<Agentmovescript>(tank.gameObject);
        agent._CurrentAItype = Agentmovescript.AItype.Dynamic;
        agent._Agent = Add<NavMeshAgent>(tank.gameObject);
        Target("Boat", AIdamage.AItype.Boat, null, 0, 0, 2900, health);
    }
}
