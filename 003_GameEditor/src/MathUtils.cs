using UnityEngine;

/// <summary>
/// 数学工具
/// </summary>
public static class MathUtils
{
    /// <summary>
    /// [min, max)之间的整数打乱顺序
    /// </summary>
    public static int[] RandomArrayInRange(int min, int max)
    {
        int[] result = new int[max - min];
        for (int i = 0; i < result.Length; i++)
        {
            result[i] = min + i;
        }
        for (int i = result.Length - 1; i > 0; i--)
        {
            int j = Random.Range(0, i + 1);
            int temp = result[i];
            result[i] = result[j];
            result[j] = temp;
        }
        return result;
    }
}
