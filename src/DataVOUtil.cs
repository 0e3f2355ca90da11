/*
 * Turns a comma-separated string into an int array, so "3,5,8" becomes [3, 5, 8]. Any non-integer
 * token makes int.Parse throw.
 */
using System;

public class DataVOUtil
{
    public static int[] GetIntArr(string str)
    {
        string[] strArr = str.Split(',');
        int[] intArr = new int[strArr.Length];
        for (int i = 0; i < strArr.Length; i++)
        {
            intArr[i] = int.Parse(strArr[i]);
        }
        return intArr;
    }
}
