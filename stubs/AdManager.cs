// Stand-in for the ad network, in-app billing and achievements/leaderboard services: it logs each
// call, plays every reward video through, and billing always answers unpaid.
using System;
using UnityEngine;

public class AdManager : MonoBehaviour
{
    public enum PageType { Menu, LvlSelection, InGame, LC, LF }
    public static AdManager instance;

    void Awake()
    {
        if (instance && instance != this)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        DontDestroyOnLoad(gameObject);
    }

    public void RunActions(PageType page, int level, int cash) => Debug.Log("Ads: " + page + " page, level " + level + ", cash " + cash);

    public void ShowRewardVideoWithCallback(Action<bool> callback)
    {
        Debug.Log("Ads: reward video played through");
        callback(true);
    }

    public void BuyItem(int item, bool consumable, Action<bool> callback)
    {
        Debug.Log("Billing: item " + item + " not bought");
        callback?.Invoke(false);
    }

    public void ShowAchievements() => Debug.Log("Achievements shown");
    public void ShowLeaderBoards() => Debug.Log("Leaderboards shown");
}
