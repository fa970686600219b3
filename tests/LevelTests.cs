// Jobs 9-21: the level scenes, played from the menu through the buttons' calls.
using System.Linq;
using UnityEngine;
using UnityEngine.AI;
using Xunit;

/// <summary>
/// Every test starts with Game.Start, which resets the engine and the scripts' statics. Tests share
/// that global state, so the assembly's CollectionBehavior setting keeps them from running in
/// parallel.
/// </summary>
public class LevelTests
{
    [Fact]
    public void LevelStartSpawnsTheAircraftAndCountsDown()
    {
        Game.Start();
        Game.Call("Menupage", "ShowChallengespage");
        Game.Wait(1);
        Game.Call("Missionselectionpage", "Challengeclicked", 0);
        Game.Wait(1);
        Game.Call("Upgradepage", "Playnow");
        Game.Wait(1.5f);
        // The level is reached by hand here so the test can stop before Clickedonprelevel. After
        // Playnow plus 1.5 s the pre-level screen is up, the craft sits at height 350, and the
        // level 1 damage values are 10, 25 and 100 for bullet, projectile and missile.
        Assert.Equal(new Vector3(0, 350, 0), Aircraftcontroller.Obj.transform.position);
        Assert.Equal((10, 25, 100), (UIcontrol.Assignbulletdamagevalue, UIcontrol.Assignprojectiledamagevalue, UIcontrol.Assignmissiledamagevalue));
        Assert.Contains("TILT AND SET DEVICE", UIcontrol.Obj.Preleveltext.text);
        Game.Call("UIcontrol", "Clickedonprelevel");
        Assert.Equal("PLEASE WAIT 3 SEC...", UIcontrol.Obj.Preleveltext.text);
        // Waiting 1.05 s rather than 1 s puts the check just past the first one-second tick, so
        // frame timing cannot leave the text at 3. The later 1 s waits keep that 0.05 s margin.
        Game.Wait(1.05f);
        Assert.Equal("PLEASE WAIT 2 SEC...", UIcontrol.Obj.Preleveltext.text);
        Game.Wait(1);
        Assert.Equal("PLEASE WAIT 1 SEC...", UIcontrol.Obj.Preleveltext.text);
        // At about 2.05 s the game has not started yet. The next second crosses 3 s, where the
        // controls replace the pre-level panel.
        Assert.False(UIcontrol.IsGameStarted);
        Game.Wait(1);
        Assert.True(UIcontrol.IsGameStarted);
        Assert.True(UIcontrol.Obj.Controlsset.activeSelf);
        Assert.False(UIcontrol.Obj.Prelevelset.activeSelf);
    }

    [Fact]
    public void FlyingKeepsTheHeightBandSteersAndTheCamerasFollow()
    {
        Game.Start();
        var craft = Game.Level(1);
        // Four seconds of forward must carry the craft past z 200 while it stays inside the 299 to
        // 601 height band.
        Game.Call("UIcontrol", "Forwardclicked");
        Game.Wait(4);
        Vector3 p = craft.transform.position;
        Assert.True(p.z > 200, p.ToString());
        Assert.InRange(p.y, 299f, 601f);
        Assert.InRange(Vector3.Distance(Camfollow.Obj.transform.position, p), 0f, 150f);
        // The map camera is expected exactly above the craft at height 50, copying only its x and
        // z.
        Assert.Equal(new Vector3(p.x, 50, p.z), craft.Mapcamera.transform.position);
        // Tilting x to 0.5 with the same z must yaw the craft to a heading between 5 and 90
        // degrees within a second.
        Input.acceleration = new Vector3(0.5f, 0, -0.4f);
        Game.Wait(1);
        Assert.InRange(craft.transform.eulerAngles.y, 5f, 90f);
        // Forward is released before reverse is pressed, and 3 s of reverse must drive assignspeed
        // below zero.
        Game.Call("UIcontrol", "ForwardReleased");
        Game.Call("UIcontrol", "Reverseclicked");
        Game.Wait(3);
        Assert.True(craft.assignspeed < 0);
    }

    [Fact]
    public void BulletsFlyAtTheLockedTargetAndDamageIt()
    {
        Game.Start();
        Game.Level(2);
        // On level 2 the first target the scan box locks is expected to be the Bunkerturret.
        var snap = Game.Lock();
        Assert.Equal("Bunkerturret", snap.Triggeredobj.name);
        Assert.True(snap.SnaptargetIcon.activeSelf);
        var turret = Game.Enemy("Bunkerturret");
        Game.Call("UIcontrol", "Shootbulletsnow");
        Game.Wait(2);
        // Health must have dropped and stay a multiple of 10, so only whole bullet hits are
        // subtracted. The reload bar below full shows that rounds were spent.
        Assert.True(turret.Healthvalue < 50);
        Assert.Equal(0, turret.Healthvalue % 10);
        Assert.True(UIcontrol.Obj.Bulletsreloadimg.fillAmount < 1);
    }

    [Fact]
    public void BulletBarDrainsThenReloads()
    {
        Game.Start();
        Game.Level(2);
        var ui = UIcontrol.Obj;
        Game.Call("UIcontrol", "Shootbulletsnow");
        Game.Wait(1.05f);
        // About half the bar is gone after 1.05 s of firing, so a full drain takes roughly 2 s.
        Assert.InRange(ui.Bulletsreloadimg.fillAmount, 0.4f, 0.6f);
        // At 2.5 s in, the bar is near empty, firing has stopped, and the reload has begun.
        Game.Wait(1.45f);
        Assert.True(ui.Isbulletsreloading);
        Assert.False(ui.Isfiringbullets);
        Assert.InRange(ui.Bulletsreloadimg.fillAmount, 0f, 0.15f);
        // At 3.3 s the bar is refilling, and by 4.5 s it is full and the reload flag has cleared.
        Game.Wait(0.8f);
        Assert.InRange(ui.Bulletsreloadimg.fillAmount, 0.3f, 0.9f);
        Game.Wait(1.2f);
        Assert.Equal(1f, ui.Bulletsreloadimg.fillAmount);
        Assert.False(ui.Isbulletsreloading);
    }

    [Fact]
    public void ExplosivesArcToTheTargetAndExplode()
    {
        Game.Start();
        Game.Level(2);
        Game.Lock();
        var turret = Game.Enemy("Bunkerturret");
        Game.Call("UIcontrol", "Shootprojectienow");
        Game.Wait(2);
        Assert.True(turret.Healthvalue < 50);
        // Projectile hits must come off in whole steps of 25.
        Assert.Equal(0, turret.Healthvalue % 25);
        Assert.True(UIcontrol.Obj.Projectilesreloadimg.fillAmount < 1);
    }

    [Fact]
    public void MissileUsesStockAndHitsTheTarget()
    {
        Game.Start();
        Game.Level(2);
        Game.Lock();
        Game.Call("UIcontrol", "ForwardReleased");
        var bunker = Game.Enemy("Bunker");
        Game.Call("UIcontrol", "ShootMissilesnow");
        // These checks run with no wait, so the saved stock and its label must already read 1 at
        // the moment of the shot.
        Assert.Equal(1, Game.Saved(Upgradepage.Totalavailablemissiles));
        Assert.Equal("1", UIcontrol.Obj.Availablemisiletext.text);
        Game.Wait(2);
        // Two seconds after launch the locked turret must be destroyed and the bunker's health at
        // most 100.
        Assert.True(Game.Enemy("Bunkerturret").IsDamaged);
        Assert.True(bunker.Healthvalue <= 100);
        // Together with the 2 s above, this is 9.9 s after the first shot. A second press must
        // then have a missile active within 0.3 s, so any reload is expected to be over by then.
        Game.Wait(7.9f);
        Game.Call("UIcontrol", "ShootMissilesnow");
        Game.Wait(0.3f);
        Assert.Contains(Engine.Components().OfType<Missilescript>(), m => m.gameObject.activeSelf);
    }

    [Fact]
    public void NoMissileFiresWithoutStock()
    {
        Game.Start();
        // Stock is zeroed before the level loads. The press must then launch no missile and must
        // not take the saved count below zero.
        PlayerPrefs.SetInt(Upgradepage.Totalavailablemissiles, 0);
        Game.Level(2);
        Game.Call("UIcontrol", "ShootMissilesnow");
        Game.Wait(0.1f);
        Assert.DoesNotContain(Engine.Components().OfType<Missilescript>(), m => m.gameObject.activeSelf);
        Assert.Equal(0, Game.Saved(Upgradepage.Totalavailablemissiles));
    }

    [Fact]
    public void AirstrikeFliesItsArcAndStrikesTheTarget()
    {
        Game.Start();
        Game.Level(2);
        Game.Lock();
        Game.Call("UIcontrol", "ForwardReleased");
        // CheckAirstrikenow only arms the strike and shows the missile object. AttackAitstrikenow
        // hides it again and spends one airstrike, leaving 1 saved and on the label.
        Game.Call("UIcontrol", "CheckAirstrikenow");
        Assert.True(Checksnaping.Obj.Missileobj.activeSelf);
        Game.Call("UIcontrol", "AttackAitstrikenow");
        Assert.False(Checksnaping.Obj.Missileobj.activeSelf);
        Assert.Equal(1, Game.Saved(Upgradepage.Totalavailableairstrikes));
        Assert.Equal("1", UIcontrol.Obj.Availableairstriketext.text);
        Game.Wait(0.2f);
        Assert.True(Airstrike.Obj.gameObject.activeSelf);
        // Timeline from the attack: craft active by 0.2 s, strike missiles flying by 1.9 s, the
        // Bunker below its 200 health by 4.2 s, and the strike group gone by 5.2 s.
        Game.Wait(1.7f);
        Assert.Contains(Engine.Components().OfType<MissileStrikescript>(), m => m.gameObject.activeSelf);
        Game.Wait(2.3f);
        Assert.True(Game.Enemy("Bunker").Healthvalue < 200, Game.Enemy("Bunker").Healthvalue.ToString());
        Game.Wait(1);
        Assert.False(Airstrike.Obj.gameObject.activeSelf);
        // The second attack comes 9.9 s after the first and must launch strike missiles again
        // within 2.1 s.
        Game.Wait(4.7f);
        Game.Call("UIcontrol", "AttackAitstrikenow");
        Game.Wait(2.1f);
        Assert.Contains(Engine.Components().OfType<MissileStrikescript>(), m => m.gameObject.activeSelf);
    }

    [Fact]
    public void StrikeCraftReachingItsLastPointStopsAndIsReset()
    {
        Game.Start();
        Game.Level(2);
        // The airstrike here has no lock, and it is launched right after the countdown.
        Game.Call("UIcontrol", "AttackAitstrikenow");
        Game.Wait(0.3f);
        // By 3.8 s after the attack, pointcount -1 marks the end of craft 0's path, and the craft
        // must be back at its recorded starting local position.
        var craft = Airstrike.Obj.Aircrafts[0].GetComponent<parable>();
        Game.Wait(3.5f);
        Assert.Equal(-1, craft.pointcount);
        Assert.Equal(Airstrike.Obj.Initialaircraftspos[0], craft.transform.localPosition);
    }

    [Fact]
    public void LockClearsOnExitAndWhenTheTargetIsDestroyed()
    {
        Game.Start();
        Game.Level(2);
        var snap = Game.Lock();
        Game.Call("UIcontrol", "ForwardReleased");
        // Full damage to the locked turret must clear the lock and its icon at once, with no wait.
        // One 0.1 s step later the scan box has picked up the Bunker.
        snap.Triggeredobj.GetComponent<AIdamage>().Applyfulldamage();
        Assert.False(snap.Istriggered);
        Assert.False(snap.SnaptargetIcon.activeSelf);
        Game.Wait(0.1f);
        Assert.True(snap.Istriggered);
        Assert.Equal("Bunker", snap.Triggeredobj.name);
        // Moving the Bunker 5000 units sideways takes it out of the scan box, and the lock must
        // drop on the next 0.1 s step.
        snap.Triggeredobj.transform.position += new Vector3(5000, 0, 0);
        Game.Wait(0.1f);
        Assert.False(snap.Istriggered);
    }

    [Fact]
    public void EnemiesFireAtThePlayerTurnToItAndWander()
    {
        Game.Start();
        var craft = Game.Level(2);
        var tank = Game.Enemy("Tank").transform;
        Vector3 start = tank.position;
        // Eight seconds with the craft idle give the enemies time to fire, turn and move.
        Game.Wait(8);
        Assert.True(craft.PlayerHealthvalue < 100);
        // The health bar's fill must equal health divided by 100, checked to three decimal places.
        Assert.Equal(craft.PlayerHealthvalue / 100, UIcontrol.Obj.Healthbarimg.fillAmount, 3);
        var chopper = Engine.Components().OfType<AIchopper>().Single();
        Assert.True(chopper.Enemywithintherange);
        // The chopper's Chopperobj must face within 30 degrees of the line from the chopper to the
        // craft.
        Assert.InRange(Vector3.Angle(chopper.Chopperobj.transform.forward, craft.transform.position - chopper.transform.position), 0f, 30f);
        Assert.NotEqual(start, tank.position);
        // The tank must have moved but must still lie inside the first NavMesh area.
        Assert.True(NavMesh.areas[0].Contains(tank.position));
    }

    [Fact]
    public void DestroyedEnemyBecomesAWreckTakesItsTurretAndCounts()
    {
        Game.Start();
        Game.Level(2);
        var bunker = Game.Enemy("Bunker");
        // A copy of the turret is parented to the bunker and added to its attack list, so
        // destroying the bunker has two turrets to take down with it.
        var second = (GameObject)Object.Instantiate(Game.Enemy("Bunkerturret").gameObject, new Vector3(20, 40, 900), Quaternion.identity);
        second.transform.parent = bunker.transform;
        bunker._AIattackscriptref.Add(second.GetComponent<AIattackscript>());
        Game.Lock();
        Game.Call("UIcontrol", "ForwardReleased");
        // A 50 damage hit leaves the bar at 0.75, which fits a bunker health of 200, since (200 -
        // 50) / 200 = 0.75.
        bunker.CheckDamage(50);
        Assert.Equal(0.75f, bunker.Healthbar.transform.localScale.x, 3);
        // Another 150 damage brings health to zero. The bunker becomes a wreck on layer 15 with
        // its damaged material and a playing explosion, damages both turrets, and counts once in
        // NoofcanonsDestroyed, without completing the level yet.
        bunker.CheckDamage(150);
        Assert.True(bunker.IsDamaged);
        Assert.Equal(15, bunker.gameObject.layer);
        Assert.Equal(bunker.Damagedmaterial, bunker.Allrenderers[0].material);
        Assert.True(bunker.Explosionobj.activeSelf && bunker.Explosionobj.GetComponent<AudioSource>().isPlaying);
        Assert.True(Game.Enemy("Bunkerturret").IsDamaged && second.GetComponent<AIdamage>().IsDamaged);
        Assert.Equal(1, UIcontrol.Obj.NoofcanonsDestroyed);
        Assert.False(UIcontrol.Obj.Prelevelcompleteset.activeSelf);
        // ToList takes the undamaged set before any damage is applied, so nothing the damage
        // changes can alter the loop. Clearing every enemy must show the level-complete panel, and
        // each other enemy type is counted once.
        foreach (var d in Engine.Components().OfType<AIdamage>().Where(d => !d.IsDamaged).ToList()) d.Applyfulldamage();
        Assert.True(UIcontrol.Obj.Prelevelcompleteset.activeSelf);
        Assert.Equal((1, 1, 1, 1), (UIcontrol.Obj.Noofpropertiesdestroyed, UIcontrol.Obj.Noofchoppersdestroyed, UIcontrol.Obj.Nooftankersdestroyed, UIcontrol.Obj.Noofboatsdestroyed));
    }

    [Fact]
    public void LevelCompletePaysTheFirstClearOnlyAndUnlocksTheNext()
    {
        Game.Start();
        Game.Level(1);
        // The first clear of level 1 pays 1000, unlocks level 2, shows the reward, cash and NEXT
        // on screen, and switches to sound clip 1.
        Game.Call("UIcontrol", "Levelcomplete");
        Assert.Equal(1000, Game.Saved(Upgradepage.Totalcash));
        Assert.Equal(2, Game.Saved(Upgradepage.Totalmissionsunlocked));
        Assert.Contains("Reward \"1000\"", Game.Screen);
        Assert.Contains("Cash \"1000\"", Game.Screen);
        Assert.Contains("Statusbutton \"NEXT\"", Game.Screen);
        Assert.Equal(UIcontrol.Obj.Othersoundclips[1], UIcontrol.Obj.Ambiencesource.clip);
        // Going home and replaying level 1 must neither pay again nor change the unlock count.
        Game.Call("UIcontrol", "GotoHome");
        Game.Wait(1);
        Game.Level(1);
        Game.Call("UIcontrol", "Levelcomplete");
        Assert.Equal(1000, Game.Saved(Upgradepage.Totalcash));
        Assert.Equal(2, Game.Saved(Upgradepage.Totalmissionsunlocked));
    }

    [Fact]
    public void DeathOffersResumeAndTheVideoRevivesAtHalfHealth()
    {
        Game.Start();
        var craft = Game.Level(2);
        // A 100 damage hit kills the craft from full health and stops the game on the resume page.
        craft.CheckDamage(100);
        Assert.True(UIcontrol.Obj.Resumepage.activeSelf);
        Assert.False(UIcontrol.IsGameStarted);
        // Half the countdown fill is gone after 2.5 s, so the countdown runs about 5 s, which
        // matches the 5.1 s failure in the next test.
        Game.Wait(2.5f);
        Assert.Equal(0.5f, UIcontrol.Obj.Resumecountdownimg.fillAmount, 1);
        // Resuming revives the craft at 50 health with a half bar.
        Game.Call("UIcontrol", "Resumebuttonclicked");
        Assert.Equal(50, craft.PlayerHealthvalue);
        Assert.Equal(0.5f, UIcontrol.Obj.Healthbarimg.fillAmount);
        Assert.True(UIcontrol.IsGameStarted);
        Assert.False(UIcontrol.Obj.Resumepage.activeSelf);
        // The reward video pays 1000 into saved cash, and the earned-cash label shows the same
        // amount.
        Game.Call("UIcontrol", "WatchvideoRewardbuttonclicked");
        Assert.Equal(1000, Game.Saved(Upgradepage.Totalcash));
        Assert.Equal("1000", UIcontrol.Obj.Cashearnedtext.text);
        // On the second death the countdown starts over from full and reads 0.9 after 0.5 s, the
        // same 5 s rate.
        craft.CheckDamage(100);
        Game.Wait(0.5f);
        Assert.Equal(0.9f, UIcontrol.Obj.Resumecountdownimg.fillAmount, 1);
    }

    [Fact]
    public void CountdownEndsInFailAndTheThirdDeathFailsAtOnce()
    {
        Game.Start();
        var craft = Game.Level(2);
        craft.CheckDamage(100);
        // Letting the countdown run out shows the results as a failure: RETRY, a reward of 0, and
        // sound clip 2.
        Game.Wait(5.1f);
        Assert.True(UIcontrol.Obj.Levelcompleteset.activeSelf);
        Assert.False(UIcontrol.Obj.Resumepage.activeSelf);
        Assert.Contains("Statusbutton \"RETRY\"", Game.Screen);
        Assert.Contains("Reward \"0\"", Game.Screen);
        Assert.Equal(UIcontrol.Obj.Othersoundclips[2], UIcontrol.Obj.Ambiencesource.clip);

        // From a fresh start, the first two deaths are resumed, and the third goes straight to the
        // results with no resume page.
        Game.Start();
        craft = Game.Level(2);
        for (int death = 1; death <= 2; death++)
        {
            craft.CheckDamage(100);
            Assert.True(UIcontrol.Obj.Resumepage.activeSelf);
            Game.Call("UIcontrol", "Resumebuttonclicked");
        }
        craft.CheckDamage(100);
        Assert.False(UIcontrol.Obj.Resumepage.activeSelf);
        Assert.True(UIcontrol.Obj.Levelcompleteset.activeSelf);
    }

    [Fact]
    public void PauseStopsTimeAndHomeReopensMissionSelection()
    {
        Game.Start();
        var craft = Game.Level(2);
        Game.Call("UIcontrol", "Forwardclicked");
        Game.Wait(0.5f);
        Game.Call("UIcontrol", "Showpausepage");
        // The position is taken after pausing. It must not change during a second of pause, and
        // once unpaused, the forward press still in effect moves the craft again.
        Vector3 p = craft.transform.position;
        Game.Wait(1);
        Assert.Equal(p, craft.transform.position);
        Assert.True(UIcontrol.Obj.Pauseset.activeSelf);
        Game.Call("UIcontrol", "Hidepausepage");
        Game.Wait(0.5f);
        Assert.NotEqual(p, craft.transform.position);
        Game.Call("UIcontrol", "Showpausepage");
        // Going home from pause must land on mission selection rather than the menu. Levels 1 and
        // 2 show as unlocked, because Level(2) saved 2, and the third stays locked.
        Game.Call("UIcontrol", "GotoHome");
        Game.Wait(1.5f);
        Assert.True(Missionselectionpage.Obj.gameObject.activeSelf);
        Assert.False(Menupage.Obj.gameObject.activeSelf);
        Assert.Equal(new[] { true, true, false }, Missionselectionpage.Obj.Totalunlocks.ConvertAll(o => o.activeSelf));
    }

    [Fact]
    public void LevelOneTutorialEnablesEachControlInTurn()
    {
        Game.Start();
        Game.Level(1);
        var buttons = Tutorial.Obj.Allcontrolimgs;
        bool[] Shown() => buttons.Select(b => b.gameObject.activeSelf).ToArray();
        // Only the first of the six control buttons starts enabled, and the first hint is on
        // screen.
        Assert.Equal(new[] { true, false, false, false, false, false }, Shown());
        Assert.Contains("Hint0", Game.Screen);
        // Each press plus 2.1 s must advance the count, enable the next button and make it
        // clickable, stop clicks on the button just used, and show the next hint.
        string[] steps = { "Forwardclicked", "Reverseclicked", "Shootbulletsnow", "Shootprojectienow" };
        for (int i = 0; i < steps.Length; i++)
        {
            Game.Call("UIcontrol", steps[i]);
            Game.Wait(2.1f);
            Assert.Equal(i + 1, Tutorial.Tutorialcount);
            Assert.True(buttons[i + 1].gameObject.activeSelf && buttons[i + 1].raycastTarget);
            Assert.False(buttons[i].raycastTarget);
            Assert.Contains("Hint" + (i + 1), Game.Screen);
        }
        // The missile step takes two presses: the first leaves the count at 4, and the second
        // makes it 5.
        Game.Call("UIcontrol", "ShootMissilesnow");
        Assert.Equal(4, Tutorial.Tutorialcount);
        Game.Call("UIcontrol", "ShootMissilesnow");
        Assert.Equal(5, Tutorial.Tutorialcount);
        // The airstrike shows the last hint. 3.1 s later every button is enabled and clickable,
        // and no hint remains.
        Game.Call("UIcontrol", "AttackAitstrikenow");
        Assert.Contains("Hint6", Game.Screen);
        Game.Wait(3.1f);
        Assert.All(buttons, b => Assert.True(b.gameObject.activeSelf && b.raycastTarget));
        Assert.DoesNotContain("Hint", Game.Screen);
    }

    [Fact]
    public void BoughtStockIsKeptInLevelsOtherThanOne()
    {
        Game.Start();
        // With 500 cash and level 2 unlocked, missiles are bought from the menu at index 0.
        // Playing level 2 must keep the bought stock, which reads 7 both in the save and on the
        // label.
        PlayerPrefs.SetInt(Upgradepage.Totalcash, 500);
        PlayerPrefs.SetInt(Upgradepage.Totalmissionsunlocked, 2);
        Game.Call("Purchasegrenades", "PurchaseMissilessnow", 0);
        Game.Level(2);
        Assert.Equal(7, Game.Saved(Upgradepage.Totalavailablemissiles));
        Assert.Equal("7", UIcontrol.Obj.Availablemisiletext.text);
    }
}
