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
}
