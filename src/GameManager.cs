/*
 * Creates the shared BDFramework, keeps it across scenes, and runs two purchased boost timers,
 * experience and gold. GetBoost reads the user's shop items, sets each timer's current and maximum
 * seconds, and starts a one-second InvokeRepeating tick. Each tick counts up and updates the coin
 * UI, and once the count reaches the maximum it ends the boost and deletes the item.
 * OnApplicationPause stops both ticks and records the wall-clock second, and OnApplicationFocus
 * restarts active ticks and adds the paused seconds to both timers.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Spine.Unity;

public class GameManager : Singleton<GameManager>
{
    [NonSerialized]
    public BDFramework bdFramework;
    public bool user_isGoldBoost;
    public bool user_isExBoost;
    /// <summary>
    /// Timers count up in seconds from limit_date toward buy_date; a boost ends when its current
    /// value reaches its maximum.
    /// </summary>
    public int MaxExTimer;
    public int MaxGoldTimer;
    public int ExTimer;
    public int GoldTimer;
    string ExItemName;
    string GoldItemName;
    /// <summary>
    /// Seconds since the Unix epoch in local time, recorded at pause.
    /// </summary>
    int IntervalTime = 0;

    bool isPause = false;

    public void OnApplicationPause()
    {
        // isPause keeps the first recorded time through repeated pause calls and lets only the
        // first focus after a pause apply the elapsed time.
        if (isPause == false)
        {
            isPause = true;
            CancelInvoke("GameManagerExTimer1Sec");
            CancelInvoke("GameManagerGoldTimer1Sec");
            System.DateTime CurrentDateTime = System.DateTime.Now.ToLocalTime();
            System.TimeSpan ts = CurrentDateTime - new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
            IntervalTime = (int)ts.TotalSeconds;
        }
    }
    public void OnApplicationFocus()
    {
        if(isPause == true)
        {
            isPause = false;
            if(user_isExBoost == true)
            {
                CancelInvoke("GameManagerExTimer1Sec");
                InvokeRepeating("GameManagerExTimer1Sec", 1f, 1f);
            }
            if (user_isGoldBoost == true)
            {
                CancelInvoke("GameManagerGoldTimer1Sec");
                InvokeRepeating("GameManagerGoldTimer1Sec", 1f, 1f);
            }
            System.DateTime CurrentDateTime = System.DateTime.Now.ToLocalTime();
            System.TimeSpan ts = CurrentDateTime - new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime();
            int Timer = (int)ts.TotalSeconds;
            // IntervalTime - Timer is negative, so subtracting it adds the paused seconds: paused
            // at 1000 and resumed at 1060 gives -60, and ExTimer grows by 60. Both timers are
            // adjusted whether or not their boost is active.
            int TimerResult = IntervalTime - Timer;
            ExTimer -= TimerResult;
            GoldTimer -= TimerResult;
            
        }


    }
    public void GetBoost()
    {
        // Nothing happens until bdFramework has a user.
        if (bdFramework.user == null) return;
        bdFramework.user.Get_User_InAppShop((data) =>
        {
            if (data.Equals(null) == false)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    // Only day-type purchases count as boosts; an item name containing the first
                    // search term feeds the experience timer, one containing the second feeds the
                    // gold timer, and other items are ignored.
                    if (DefineClass.LineSeach(data[i]["buy_type"], "day"))
                    {
                        if (DefineClass.LineSeach(data[i]["item_name"].Value, "경험치"))
                        {
                            ExItemName = data[i]["item_name"].Value;
                            ExTimer = data[i]["limit_date"].AsInt;
                            MaxExTimer = data[i]["buy_date"].AsInt;
                            // A count at or past the maximum leaves the boost off; otherwise
                            // ticking starts at once with no delay. Example: limit_date 3500 and
                            // buy_date 3600 leave 100 one-second ticks.
                            if (ExTimer >= MaxExTimer)
                            {
                                user_isExBoost = false;
                            }
                            else
                            {
                                user_isExBoost = true;                                
                                CancelInvoke("GameManagerExTimer1Sec");
                                InvokeRepeating("GameManagerExTimer1Sec", 0f, 1f);
                            }
                        }
                        else if (DefineClass.LineSeach(data[i]["item_name"].Value, "골드"))
                        {
                            GoldItemName = data[i]["item_name"].Value;
                            GoldTimer = data[i]["limit_date"].AsInt;
                            MaxGoldTimer = data[i]["buy_date"].AsInt;
                            if (GoldTimer >= MaxGoldTimer)
                            {
                                user_isGoldBoost = false;
                            }
                            else
                            {
                                user_isGoldBoost = true;
                                
                                CancelInvoke("GameManagerGoldTimer1Sec");
                                InvokeRepeating("GameManagerGoldTimer1Sec", 0f, 1f);
                            }
                        }
                    }
                }
                // Refreshes the boost display once after all items are read, even if none matched.
                bdFramework.coinDataManager.BoostRefresh();
            }
        });
    }


    /// <summary>
    /// Each tick adds one second; on reaching the maximum it resets the count to 0, stops
    /// repeating, clears the flag, refreshes the UI and asks the server to delete the expired item
    /// by name.
    /// </summary>
    void GameManagerExTimer1Sec()
    {
        if (user_isExBoost == false) return;
        ExTimer++;
        bdFramework.coinDataManager.ExpBoostUpdate();
        if (ExTimer >= MaxExTimer)
        {
            ExTimer = 0;
            CancelInvoke("GameManagerExTimer1Sec");
            user_isExBoost = false;
            bdFramework.coinDataManager.BoostRefresh();
            bdFramework.user.Delete_InAppShop(ExItemName);
        }
    }
    void GameManagerGoldTimer1Sec()
    {
        if (user_isGoldBoost == false) return;
        GoldTimer++;
        bdFramework.coinDataManager.GoldBoostUpdate();
        if (GoldTimer >= MaxGoldTimer)
        {
            GoldTimer = 0;
            CancelInvoke("GameManagerGoldTimer1Sec");
            user_isGoldBoost = false;
            bdFramework.coinDataManager.BoostRefresh();
            bdFramework.user.Delete_InAppShop(GoldItemName);
        }
    }
    public void TopUIRefresh()
    {
        bdFramework.coinDataManager.UIRefresh();
    }
    void Awake()
    {
        bdFramework = new GameObject("BDFramework").AddComponent<BDFramework>();
        // Passing the component to DontDestroyOnLoad keeps its BDFramework GameObject alive across
        // scene loads, and only when Init reports success.
        bdFramework.Init((success) =>
        {
            if (success)
            {
                DontDestroyOnLoad(bdFramework);
            }
        });

        DontDestroyOnLoad(this);
    }
    public Dictionary<string, Spine.Unity.SkeletonDataAsset> skelCutScene = new Dictionary<string, Spine.Unity.SkeletonDataAsset>();
}
