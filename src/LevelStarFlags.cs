/*
 * Holds the collected counts that LevelGameLogic compares with star thresholds: gold and four
 * fruit types. Each count lives in a HowinEncryptInt that starts at 0 and is exposed as a plain
 * int property reading and writing its Data, so callers never handle the wrapper.
 */
using UnityEngine;

public class LevelStarFlags
{
    /// <summary>
    /// Fields are created with the object, so a new LevelStarFlags reads every count as 0.
    /// </summary>
    private HowinEncryptInt m_goldCount = new HowinEncryptInt(0);
    private HowinEncryptInt m_bananaCount = new HowinEncryptInt(0);
    private HowinEncryptInt m_pineappleCount = new HowinEncryptInt(0);
    private HowinEncryptInt m_strawberryCount = new HowinEncryptInt(0);
    private HowinEncryptInt m_pingMinCount = new HowinEncryptInt(0);
    public int goldCount
    {
        get
        {
            return m_goldCount.Data;
        }
        set
        {
            m_goldCount.Data = value;
        }
    }
    public int bananaCount
    {
        get
        {
            return m_bananaCount.Data;
        }
        set
        {
            m_bananaCount.Data = value;
        }
    }
    public int pineappleCount
    {
        get
        {
            return m_pineappleCount.Data;
        }
        set
        {
            m_pineappleCount.Data = value;
        }
    }
    public int strawberryCount
    {
        get
        {
            return m_strawberryCount.Data;
        }
        set
        {
            m_strawberryCount.Data = value;
        }
    }
    public int pingMinCount
    {
        get
        {
            return m_pingMinCount.Data;
        }
        set
        {
            m_pingMinCount.Data = value;
        }
    }
}
