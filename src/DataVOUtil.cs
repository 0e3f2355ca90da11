using System;

/// <summary>
/// Helpers for turning delimited attribute strings into values.
/// </summary>
public class DataVOUtil
{
    /// <summary>
    /// Splits on ',' only and parses every part; "1,2" gives {1, 2}, while an empty part such as a
    /// trailing comma throws.
    /// </summary>
    public static int[] GetIntArr(string str)
    {
        string[] cs = str.Split(',');
        int[] cN = new int[cs.Length];
        for (int i = 0; i < cs.Length; i++)
        {
            cN[i] = int.Parse(cs[i]);
        }
        return cN;
    }
}
