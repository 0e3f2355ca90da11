/*
 * Logs the arguments joined by single spaces, printing null as "null"; Log and Print both use
 * Debug.Log, and Error uses Debug.LogError.
 */
using UnityEngine;

namespace Howin { }

/// <summary>
/// 日志：各参数用空格连接后输出
/// </summary>
public static class HowinLog
{
    public static void Log(params object[] args)
    {
        Debug.Log(Join(args));
    }

    public static void Print(params object[] args)
    {
        Debug.Log(Join(args));
    }

    public static void Error(params object[] args)
    {
        Debug.LogError(Join(args));
    }

    static string Join(object[] args)
    {
        return string.Join(" ", System.Array.ConvertAll(args, a => a == null ? "null" : a.ToString()));
    }
}
