/*
 * Marks today's daily login by storing the local date as yyyy-MM-dd in PlayerPrefs; isReceive is
 * true only while that stored date equals today's.
 */
using System;
using UnityEngine;

/// <summary>
/// 每日登录：记录今天是否已领过每日奖励
/// </summary>
public static class DailyLogin
{
    public static bool isReceive()
    {
        return PlayerPrefs.GetString("DailyLoginDate", "") == DateTime.Now.ToString("yyyy-MM-dd");
    }

    /// <summary>
    /// 玩家当天进入游戏时记下今天已登录
    /// </summary>
    public static void Receive()
    {
        PlayerPrefs.SetString("DailyLoginDate", DateTime.Now.ToString("yyyy-MM-dd"));
    }
}
