/// <summary>
/// 道具生成器的随机数：同一个种子得到同一串随机数
/// </summary>
public class RandomGenerator
{
    /// <summary>
    /// The state starts at 1, so a generator that is never given a seed still produces a fixed
    /// sequence; Init replaces it.
    /// </summary>
    private uint state = 1;

    public void Init(int seed)
    {
        // Spreads nearby seeds apart by multiplying them by a large odd constant. The unsigned
        // arithmetic wraps modulo 2^32, so negative or large seeds still give a valid state.
        state = (uint)seed * 2654435761u + 1u;
    }

    /// <summary>
    /// 当前状态，作为子生成器的种子
    /// </summary>
    public int randomSeed
    {
        // Reading this does not advance the sequence, so a child generator seeded from it starts
        // where this one currently stands.
        get { return (int)state; }
    }

    private uint Next()
    {
        // One linear congruential step. The modulus 2^32 comes from the wrap-around of uint
        // multiplication and addition.
        state = state * 1664525u + 1013904223u;
        return state;
    }

    /// <summary>
    /// [0, 1)
    /// </summary>
    public float value
    {
        // Keeps the top 24 bits and divides by 2^24, so the result is k / 16777216 for some k from
        // 0 to 16777215.
        get { return (Next() >> 8) / 16777216f; }
    }

    /// <summary>
    /// [min, max)
    /// </summary>
    public int Range(int min, int max)
    {
        // 用高位：线性同余的低位周期很短（最低位交替0、1）
        return max <= min ? min : min + (int)((Next() >> 8) % (uint)(max - min));
    }

    /// <summary>
    /// [min, max]
    /// </summary>
    public float Range(float min, float max)
    {
        return min + value * (max - min);
    }
}

/// <summary>
/// 道具生成器的种类
/// </summary>
public enum ItemGeneratorType
{
    None,
    Simple,
    Random,
    Coins,
    CaveDecoration,
}
