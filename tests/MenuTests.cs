// Jobs 1-8: the menu scene's pages, run from a first start through the buttons' calls.
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts with Game.Start, so it runs from a first start. The Game.Wait calls after a
/// page change let timed transitions finish before the asserts read object state.
/// </summary>
public class MenuTests
{
    [Fact]
    public void MenuOpensWithStartingValuesAndMusic()
    {
        // Game.Log wraps the start, so the returned text can be searched for the ad message sent
        // when the menu page opens.
        string log = Game.Log(Game.Start);
        Assert.Contains("Ads: Menu page", log);
        // These are the first-start defaults: no cash, one mission unlocked, two missiles and two
        // airstrikes. TooLittleCashBuysNothing relies on the counts of 2 as its unchanged
        // baseline.
        Assert.Equal(0, Game.Saved(Upgradepage.Totalcash));
        Assert.Equal(1, Game.Saved(Upgradepage.Totalmissionsunlocked));
        Assert.Equal(2, Game.Saved(Upgradepage.Totalavailablemissiles));
        Assert.Equal(2, Game.Saved(Upgradepage.Totalavailableairstrikes));
        // Menu music must be playing and audible while the selection track stays muted;
        // MissionSelectionUnlocksBySavedCountAndGoesBack checks that it unmutes on the mission
        // page.
        Assert.True(Menupage.Obj.AudiosourceMenu.isPlaying && !Menupage.Obj.AudiosourceMenu.mute);
        Assert.True(Menupage.Obj.Selectionaudiosource.mute);
        Assert.Contains("Playbutton", Game.Screen);
    }

    [Fact]
    public void SettingsTurnSoundOffAndOnThenClose()
    {
        Game.Start();
        Game.Call("Menupage", "ShowSettingsnow");
        // The short wait lets the settings page finish opening before its buttons are called.
        Game.Wait(0.1f);
        Game.Call("Settingspage", "Soundofffunc");
        // Sound off sets the global AudioListener volume to 0 and swaps the buttons, so only the
        // sound-on button is on screen.
        Assert.Equal(0f, AudioListener.volume);
        Assert.Contains("Soundon", Game.Screen);
        Assert.DoesNotContain("Soundoff", Game.Screen);
        Game.Call("Settingspage", "Soundonfunc");
        Assert.Equal(1f, AudioListener.volume);
        Assert.Contains("Soundoff", Game.Screen);
        Game.Call("Settingspage", "SettingsDown");
        // The 1.1 second wait runs past the close transition, so the page is inactive when
        // checked.
        Game.Wait(1.1f);
        Assert.False(Settingspage.Obj.gameObject.activeSelf);
    }

    [Fact]
    public void MissionSelectionUnlocksBySavedCountAndGoesBack()
    {
        Game.Start();
        // The saved count is set before the page opens so the page reads 2 when shown. The first
        // two missions then show unlock markers and the third shows a lock.
        PlayerPrefs.SetInt(Upgradepage.Totalmissionsunlocked, 2);
        Game.Call("Menupage", "ShowChallengespage");
        Game.Wait(1.1f);
        var page = Missionselectionpage.Obj;
        Assert.Equal(new[] { true, true, false }, page.Totalunlocks.ConvertAll(o => o.activeSelf));
        Assert.Equal(new[] { false, false, true }, page.Totallocks.ConvertAll(o => o.activeSelf));
        // The scroll position is expected at 0.2, to three decimal places.
        Assert.Equal(0.2f, page._scrollrectref.value, 3);
        Assert.False(Menupage.Obj.gameObject.activeSelf);
        Assert.False(Menupage.Obj.Selectionaudiosource.mute);
        Game.Call("Missionselectionpage", "ShowMenunow");
        Game.Wait(1.1f);
        Assert.True(Menupage.Obj.gameObject.activeSelf);
        Assert.False(page.gameObject.activeSelf);
    }

    [Fact]
    public void UnlockedMissionOpensTheUpgradePageForIt()
    {
        Game.Start();
        Game.Call("Menupage", "ShowChallengespage");
        Game.Wait(1);
        // Index 0 is the first mission, so Levelselected is 1, one higher than the index. The flag
        // records that the upgrade page was reached from mission selection.
        Game.Call("Missionselectionpage", "Challengeclicked", 0);
        Game.Wait(0.6f);
        Assert.True(Upgradepage.Obj.gameObject.activeSelf);
        Assert.Equal(1, UIcontrol.Levelselected);
        Assert.True(Menupage.IsFromChallengespage);
    }

    [Fact]
    public void LockedMissionAsksBillingAndStaysLocked()
    {
        Game.Start();
        Game.Call("Menupage", "ShowChallengespage");
        Game.Wait(1);
        // Index 1 is the second mission, which is locked at the default count of 1. The log must
        // report billing item 2 as not bought. The checks after the wait show nothing was
        // unlocked: the upgrade page is hidden, the saved count stays 1 and the unlock marker
        // stays off.
        Assert.Contains("Billing: item 2 not bought", Game.Log(() => Game.Call("Missionselectionpage", "Challengeclicked", 1)));
        Game.Wait(1);
        Assert.False(Upgradepage.Obj.gameObject.activeSelf);
        Assert.Equal(1, Game.Saved(Upgradepage.Totalmissionsunlocked));
        Assert.False(Missionselectionpage.Obj.Totalunlocks[1].activeSelf);
    }

    [Fact]
    public void UpgradePageShowsCashAndPlayLoadsTheLevel()
    {
        Game.Start();
        // Cash is saved before the upgrade page opens, so its cash label reads 700.
        PlayerPrefs.SetInt(Upgradepage.Totalcash, 700);
        Game.Call("Menupage", "ShowUpgradenow");
        Game.Wait(0.6f);
        Assert.Contains("Upgradecash \"700\"", Game.Screen);
        var loading = Menupage.Obj.Loadingset.GetComponent<Loadinganim>();
        Game.Call("Upgradepage", "Playnow");
        Game.Wait(0.3f);
        // After 0.3 s of loading the bar is partly filled. The label shows the fill as a
        // percentage truncated by the int cast, so a fill of 0.456 shows "45".
        Assert.InRange(loading._ProgressBarSlider.fillAmount, 0.2f, 0.9f);
        Assert.Equal(((int)(loading._ProgressBarSlider.fillAmount * 100)).ToString(), loading._Loadingnumbertext.text);
        Game.Wait(1);
        // After another second the level has loaded. Both checks use Unity's object truth test,
        // which is false for null or destroyed objects, so the menu page object must be gone.
        Assert.True(UIcontrol.Obj);
        Assert.False(Menupage.Obj);
    }

    [Fact]
    public void StoreShowsCashAndGoesOnToTheUpgradePage()
    {
        Game.Start();
        PlayerPrefs.SetInt(Upgradepage.Totalcash, 300);
        // The store is opened directly after the start, without going through a menu page call.
        Game.Call("Storepage", "Storeup");
        Assert.Contains("Storecash \"300\"", Game.Screen);
        Game.Call("Storepage", "Showupgradenow");
        Game.Wait(1.1f);
        Assert.True(Upgradepage.Obj.gameObject.activeSelf);
        Assert.False(Storepage.Obj.gameObject.activeSelf);
    }

    [Fact]
    public void CashBuysMissilesAndAirstrikes()
    {
        Game.Start();
        // From 2000, missile pack 0 leaves 1500, so it costs 500 and adds 5 missiles (2 to 7).
        // Airstrike pack 1 then takes the remaining 1500 and also adds 5 (2 to 7), leaving 0.
        PlayerPrefs.SetInt(Upgradepage.Totalcash, 2000);
        Game.Call("Menupage", "ShowUpgradenow");
        Game.Wait(0.6f);
        Game.Call("Purchasegrenades", "OpenMissilepoupup");
        Game.Call("Purchasegrenades", "PurchaseMissilessnow", 0);
        Assert.Equal(1500, Game.Saved(Upgradepage.Totalcash));
        Assert.Equal(7, Game.Saved(Upgradepage.Totalavailablemissiles));
        // One purchase refreshes three labels: the popup's cash, the missile count and the upgrade
        // page's cash.
        Assert.Contains("Missilepopupcash \"1500\"", Game.Screen);
        Assert.Contains("Missiles \"7\"", Game.Screen);
        Assert.Contains("Upgradecash \"1500\"", Game.Screen);
        Game.Call("Purchasegrenades", "PurchaseAirstrikenow", 1);
        Assert.Equal(0, Game.Saved(Upgradepage.Totalcash));
        Assert.Equal(7, Game.Saved(Upgradepage.Totalavailableairstrikes));
        Assert.Contains("Airstrikes \"7\"", Game.Screen);
    }

    [Fact]
    public void TooLittleCashBuysNothing()
    {
        Game.Start();
        // 400 is less than the 500 that missile pack 0 costs in CashBuysMissilesAndAirstrikes.
        // Airstrike pack 0 is expected to be refused as well, leaving cash and both counts at
        // their starting values.
        PlayerPrefs.SetInt(Upgradepage.Totalcash, 400);
        Game.Call("Purchasegrenades", "PurchaseMissilessnow", 0);
        Game.Call("Purchasegrenades", "PurchaseAirstrikenow", 0);
        Assert.Equal(400, Game.Saved(Upgradepage.Totalcash));
        Assert.Equal(2, Game.Saved(Upgradepage.Totalavailablemissiles));
        Assert.Equal(2, Game.Saved(Upgradepage.Totalavailableairstrikes));
    }

    [Fact]
    public void AchievementsAndLeaderboardsReachTheServices()
    {
        Game.Start();
        // Both calls run inside one Game.Log, so a single log text must hold both service
        // messages.
        string log = Game.Log(() => { Game.Call("Menupage", "Showachievements"); Game.Call("Menupage", "Showleaderboard"); });
        Assert.Contains("Achievements shown", log);
        Assert.Contains("Leaderboards shown", log);
    }
}
