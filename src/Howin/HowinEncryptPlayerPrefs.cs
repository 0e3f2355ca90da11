/*
 * Wraps PlayerPrefs so both key and value are stored as Base64 of their UTF-8 bytes XORed with a
 * repeating fixed string. Numbers are saved as invariant-culture text and parsed back the same
 * way. Loading falls back to the default when the entry is absent, is not valid Base64, or is not
 * a number.
 */
using System;
using System.Globalization;
using System.Text;
using UnityEngine;

/// <summary>
/// 加密存档：键和值都经过异或并转成Base64后存入PlayerPrefs，读取失败时返回默认值
/// </summary>
public static class HowinEncryptPlayerPrefs
{
    const string secret = "howin";

    public static void Save(string key, int val) { Save(key, val.ToString(CultureInfo.InvariantCulture)); }
    public static void Save(string key, float val) { Save(key, val.ToString("R", CultureInfo.InvariantCulture)); }
    public static void Save(string key, string val)
    {
        PlayerPrefs.SetString(Encrypt(key), Encrypt(val));
    }

    public static int Load(string key, int defVal)
    {
        int val;
        return int.TryParse(Load(key, (string)null), NumberStyles.Integer, CultureInfo.InvariantCulture, out val) ? val : defVal;
    }
    public static float Load(string key, float defVal)
    {
        float val;
        return float.TryParse(Load(key, (string)null), NumberStyles.Float, CultureInfo.InvariantCulture, out val) ? val : defVal;
    }
    public static string Load(string key, string defVal)
    {
        // A key is encoded the same way every time, so the same plain key always finds the same
        // entry.
        string data = PlayerPrefs.GetString(Encrypt(key), null);
        if (data == null) return defVal;
        try { return Decrypt(data); }
        catch (FormatException) { return defVal; }
    }

    static string Encrypt(string str)
    {
        return Convert.ToBase64String(Xor(Encoding.UTF8.GetBytes(str)));
    }

    static string Decrypt(string str)
    {
        return Encoding.UTF8.GetString(Xor(Convert.FromBase64String(str)));
    }

    static byte[] Xor(byte[] bytes)
    {
        // XOR with the same repeating bytes undoes itself, so Encrypt and Decrypt share this one
        // function, which changes the array in place.
        for (int i = 0; i < bytes.Length; i++) bytes[i] ^= (byte)secret[i % secret.Length];
        return bytes;
    }
}
