/*
 * Sends analytics to Amplitude. The UserProperties methods set or increment per-user properties
 * read from GameData. The event methods build a parameter dictionary and log a named event. Most
 * of them then refresh coins_balance: LevelEnd refreshes it before logging, PlanetUnlock updates
 * current_progress instead, and AppFirstStart, ShopVisited and Revenue touch no property.
 */
using System.Collections.Generic;
using UnityEngine;


public static class AmplitudeManager 
{
    #region UserProperties

    public static void UserProperties_CoinsBalance()
    {
        Amplitude.Instance.setUserProperty("coins_balance", GameData.Inst().GetMoney());
    }
    public static void UserProperties_CurrentProgress(int allPlanetOpen)
    {
        // The value is stored one higher than the argument, so planet id 2 gives current_progress
        // 3.
        Amplitude.Instance.setUserProperty("current_progress", allPlanetOpen+1);
    }
    public static void UserProperties_SpacemanCount()
    {
        // Counts the '/'-separated parts of the saved string and adds one, so "3/5" splits into 2
        // parts and reports 3.
        Amplitude.Instance.setUserProperty("spaceman_count", GameData.Inst().GetBuyCosmo().Split('/').Length + 1);
    }
    public static void UserProperties_LevelsPlayed()
    {
        // addUserProperty increments the stored value by 1 on each call rather than overwriting
        // it, and levels_complete works the same way.
        Amplitude.Instance.addUserProperty("levels_played", 1);
    }
    public static void UserProperties_LevelsComplete()
    {
        Amplitude.Instance.addUserProperty("levels_complete", 1);
    }
    public static void UserProperties_DaysInGame()
    {
        string date = GameData.Inst().GetFirstStartGameDate();

        // Convert.ToDateTime parses with the current culture and throws FormatException if the
        // saved string does not parse.
        System.DateTime firstStart = System.Convert.ToDateTime(date);

        // TimeSpan.Days counts only whole days, so a gap of 10 days and 23 hours reports 10.
        System.TimeSpan diff = System.DateTime.Now - firstStart;

        Amplitude.Instance.setUserProperty("days_in_game", diff.Days);

    }
    #endregion



    public static void PlanetUnlock(int idPlanet)
    {
        Dictionary<string, object> p = new Dictionary<string, object>();
        p.Add("planet_id", idPlanet);
        Amplitude.Instance.logEvent("Planet_Unlock", p);
        UserProperties_CurrentProgress(idPlanet);
    }

    public static void Surrender(int level_num)
    {
        Dictionary<string, object> p = new Dictionary<string, object>();
        p.Add("level_num", level_num);
        Amplitude.Instance.logEvent("Surrender", p);
        UserProperties_CoinsBalance();
    }

    public static void Restart(int level_num, string type)
    {
        Dictionary<string, object> p = new Dictionary<string, object>();
        p.Add("level_num", level_num);
        p.Add("type", type);
        Amplitude.Instance.logEvent("Restart", p);
        UserProperties_CoinsBalance();
    }

    public static void SpacemanUnlock(string spaceman_id)
    {
        Dictionary<string, object> p = new Dictionary<string, object>();
        p.Add("spaceman_id", spaceman_id);
        Amplitude.Instance.logEvent("Spaceman_Unlock", p);
        UserProperties_CoinsBalance();
    }

    public static void LevelStart(int level_num, int attempt_num, int mission_complete_count)
    {
        Dictionary<string, object> p = new Dictionary<string, object>();
        p.Add("level_num", level_num);
        p.Add("attempt_num", attempt_num);
        p.Add("mission_complete_count", mission_complete_count);
        Amplitude.Instance.logEvent("Level_Start", p);
        UserProperties_CoinsBalance();
    }

    public static void LevelEnd(int level_num, int attempt_num, int mission_complete_count, int spacemen_complete_count, string result)
    {
        // Here the balance is refreshed before Level_End is logged, while the other event methods
        // refresh it afterwards.
        UserProperties_CoinsBalance();

        Dictionary<string, object> p = new Dictionary<string, object>();
        p.Add("level_num", level_num);
        p.Add("attempt_num", attempt_num);
        p.Add("mission_complete_count", mission_complete_count);
        p.Add("spacemen_complete_count", spacemen_complete_count);
        p.Add("result", result);
        Amplitude.Instance.logEvent("Level_End", p);
    }

    public static void AppFirstStart()
    {
        Amplitude.Instance.logEvent("App_First_Start");
    }

    public static void ShopVisited()
    {
        Amplitude.Instance.logEvent("Shop_Visited");
    }


    public static void Revenue(string productId)
    {
        // Platform holds a single value, so at most one branch runs. Both branches log quantity 1
        // at a fixed price of 1.99, and any other platform logs no revenue.
        if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            Amplitude.Instance.logRevenue(productId, 1, 1.99);
        }

        if (Application.platform == RuntimePlatform.Android ||
            Application.platform == RuntimePlatform.WindowsEditor)
        {
            Amplitude.Instance.logRevenue(productId, 1, 1.99);
        }
    }
}
