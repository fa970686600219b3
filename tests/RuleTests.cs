// The rules of the two classes the first commit lacked: Upgradepage's saved totals and Poolmanager's pools.
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void FirstRunValuesNeverOverwriteSavedOnesAndCashChanges()
    {
        // Stored values survive Initializedata, including a missile count of 0. The mission count
        // was not stored first, so it gets its first-run value of 1.
        Engine.Reset();
        PlayerPrefs.SetInt(Upgradepage.Totalcash, 50);
        PlayerPrefs.SetInt(Upgradepage.Totalavailablemissiles, 0);
        Upgradepage.Initializedata();
        Assert.Equal(50, Upgradepage.CheckCash());
        Assert.Equal(0, PlayerPrefs.GetInt(Upgradepage.Totalavailablemissiles));
        Assert.Equal(1, PlayerPrefs.GetInt(Upgradepage.Totalmissionsunlocked));
        // 50 + 100 − 30 = 120.
        Upgradepage.Addcash(100);
        Upgradepage.Deductcash(30);
        Assert.Equal(120, Upgradepage.CheckCash());
    }

    [Fact]
    public void PoolHandsOutEachCopyOnceUntilItIsInactiveAgain()
    {
        Engine.Reset();
        Engine.AddScene("Pool", () =>
        {
            var prefab = Engine.Prefab(new GameObject("Shot"));
            var pool = new GameObject("Poolmanager").AddComponent<Poolmanager>();
            // The null prefab at index 1, and index 2 past the end of the array, are both expected
            // to return null rather than an object.
            pool.Poolprefabs = new[] { prefab, null };
            pool.Poolsize = 2;
        });
        Engine.Load("Pool");
        // Poolsize 2 gives two distinct active copies. A third request returns null while both are
        // active, and deactivating one makes it the next copy handed out.
        GameObject first = Poolmanager.Obj.GetPoolobject(0), second = Poolmanager.Obj.GetPoolobject(0);
        Assert.True(first.activeSelf && second.activeSelf);
        Assert.NotEqual(first, second);
        Assert.Null(Poolmanager.Obj.GetPoolobject(0));
        Assert.Null(Poolmanager.Obj.GetPoolobject(1));
        Assert.Null(Poolmanager.Obj.GetPoolobject(2));
        second.SetActive(false);
        Assert.Equal(second, Poolmanager.Obj.GetPoolobject(0));
    }
}
