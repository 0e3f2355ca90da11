/*
 * Regenerates energy over real time. Init restores how long the current step has run from a saved
 * start timestamp. Each Update adds unscaled frame time, grants whole steps up to the cap through
 * the listener, and saves the current time minus the leftover time as the new start. Energy and
 * the permanently-full flag come from outside through SyncEnergy.
 */
using System;
using System.Globalization;
using UnityEngine;

/// <summary>
/// 倒计时恢复的能量收到恢复时的回调
/// </summary>
public interface IHowinTimeCountdownEnergy
{
    void RevertEnergy(int revertNum);
}

/// <summary>
/// 能量倒计时：未满且不是永久满时，每stepTime秒恢复1点，最多恢复到maxEnergy；
/// 计时的起点存在PlayerPrefs里，关掉游戏或切换场景的时间也算
/// </summary>
public class HowinTimeCountdown
{
    private int stepTime;
    private int energy;
    private int maxEnergy;
    private bool isFull;
    private float countTime;
    private IHowinTimeCountdownEnergy energyListener;
    private string saveKey;

    public void Init(int stepTimeVal, int energyVal, int maxEnergyVal, bool isFullVal, IHowinTimeCountdownEnergy listener)
    {
        stepTime = stepTimeVal;
        maxEnergy = maxEnergyVal;
        energyListener = listener;
        // The key depends on the listener's type name, so two countdowns whose listeners share a
        // class also share one saved start time.
        saveKey = "HowinTimeCountdown" + listener.GetType().Name;
        long startTicks;
        // A start time in the future clamps to 0, and a missing or unreadable value starts a fresh
        // step.
        countTime = long.TryParse(PlayerPrefs.GetString(saveKey, ""), NumberStyles.Integer, CultureInfo.InvariantCulture, out startTicks)
            ? Mathf.Max(0f, (float)(DateTime.Now - new DateTime(startTicks)).TotalSeconds) : 0f;
        SyncEnergy(energyVal, isFullVal);
    }

    public void SyncEnergy(int energyVal, bool isFullVal)
    {
        energy = energyVal;
        isFull = isFullVal;
    }

    public void Update()
    {
        if (isFull || energy >= maxEnergy)
        {
            // While full, the step timer stays at 0, so the first point after dropping below the
            // cap takes a whole stepTime.
            countTime = 0;
        }
        else
        {
            countTime += Time.unscaledDeltaTime;
            if (countTime >= stepTime)
            {
                // With stepTime 60, countTime 150, energy 3 and maxEnergy 5, two points are
                // granted and 30 seconds carry over. With energy 4, only one point is granted and
                // 90 seconds remain.
                int revertNum = Mathf.Min((int)(countTime / stepTime), maxEnergy - energy);
                countTime -= revertNum * stepTime;
                energy += revertNum;
                energyListener.RevertEnergy(revertNum);
            }
        }
        PlayerPrefs.SetString(saveKey, DateTime.Now.AddSeconds(-countTime).Ticks.ToString(CultureInfo.InvariantCulture));
    }

    public int GetEnergy()
    {
        return energy;
    }

    /// <summary>
    /// 距下次恢复的秒数
    /// </summary>
    public int GetResetTime()
    {
        // While full, countTime is 0, so this returns stepTime.
        return Mathf.CeilToInt(stepTime - countTime);
    }

    public bool GetFull()
    {
        return isFull;
    }

    public void RemoveEnergy(int num)
    {
        energy -= num;
    }
}
