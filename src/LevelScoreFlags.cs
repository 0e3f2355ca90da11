/*
 * Keeps a running level score and pays fixed bonuses when counters for coins, fruit, and kills of
 * NPCs, penguins and cars reach set thresholds. It also adds points on each AddJump call, scaled
 * by frame time. Each Add method raises its counter, scans its count array, and on an exact match
 * passes the score at the same index to AddScore. AddScore adds the points and asks for a tip,
 * which shows only in versus play. The int properties for level score, jump score and kill counts
 * read and write through the Data of their HowinEncryptInt fields.
 */
using UnityEngine;

public class LevelScoreFlags
{
    #region Score

    public HowinEncryptInt m_levelScore = new HowinEncryptInt(0);

    /// <summary>
    /// levelScore += n is a get of Data followed by a set, so every change to the score goes
    /// through the wrapper's setter.
    /// </summary>
    public int levelScore
    {
        get
        {
            return m_levelScore.Data;
        }
        set
        {
            m_levelScore.Data = value;
        }
    }

    /// <summary>
    /// This bonus path both adds points and requests a tip, while the plain overload below only
    /// adds, which is what AddJump uses.
    /// </summary>
    private void AddScore(ScoreTipType type,int id,int score)
    {
        AddScore(score);
        ShowViewScore(type, id, score);
    }

    private void AddScore(int score)
    {
        levelScore += score;
    }

    private void ShowViewScore(ScoreTipType type,int id,int score)
    {
        // The score tip only shows in versus play, but the score is added in every mode.
        if (VersusMgr.instance.GetState() != VersusState.versus) return;
        PortMgr.portUI.GameViewAddScore(type, id, score);
    }
    #endregion

    /// <summary>
    /// A combo score is given only when the running count equals one of these values exactly, so
    /// counts between them give nothing.
    /// </summary>
    public int[] goldCombo = new int[] { 10, 20, 30,50};

    /// <summary>
    /// Each goldScore entry pairs with the goldCombo entry at the same index, so the two arrays
    /// must stay the same length or a match near the end would index past the scores.
    /// </summary>
    public int[] goldScore = new int[] { 1000, 2000, 3000,5000};

    public int[] fruitCombo = new int[] { 10, 20, 30, 50 };

    public int[] fruitScore = new int[] { 1000, 2000, 3000, 5000 };

    /// <summary>
    /// Points per second of jumping; AddJump multiplies this by the frame's delta time.
    /// </summary>
    public int jumpScoreSpeed = 1000;

    /// <summary>
    /// Kill counts and scores pair by index like the gold arrays; for penguins and cars, kills 2 to
    /// 4 and 6 to 9 give nothing.
    /// </summary>
    public int[] killNPCCount = new int[] {1,3,5};
    public int[] killNPCScore = new int[] { 1000, 3000, 5000 };
    public int[] killPenguinCount = new int[] { 1, 5, 10 };
    public int[] killPenguinScore = new int[] { 1000, 2000, 3000 };
    public int[] killCarCount = new int[] { 1, 5, 10 };
    public int[] killCarScore = new int[] { 1000, 2000, 3000 };

	public void Update()
	{
		float deltaT = Time.deltaTime;
	}

    #region Gold
    private int goldNum = 0;
    /// <summary>
    /// The pre-increment makes the first coin count as 1, so the tenth coin hits the first tier and
    /// earns 1000.
    /// </summary>
    public void AddGold()
    {
        AddGold(++goldNum);
    }

    public void AddGold(int val)
    {
        for (int i = 0; i < goldCombo.Length; i++)
        {
            if (goldCombo[i] == val)
            {
                // The matching index picks both the score and the tip shown, for example a 20 coin
                // combo gives 2000.
                AddScore(ScoreTipType.Gold,i, goldScore[i]);
                break;
            }
        }
    }
    #endregion

    #region Fruit
    private int fruitNum = 0;
    public void AddFruit()
    {
        AddFruit(++fruitNum);
    }

    /// <summary>
    /// Called directly with a count, this checks that value against the tiers and leaves fruitNum
    /// unchanged.
    /// </summary>
    public void AddFruit(int val)
    {
        for (int i = 0; i < fruitCombo.Length; i++)
        {
            if (fruitCombo[i] == val)
            {
                AddScore(ScoreTipType.Fruit, i, fruitScore[i]);
                break;
            }
        }
    }

    #endregion

    #region Jump
    public HowinEncryptInt m_jumpScore = new HowinEncryptInt(0);
    public int jumpScore
    {
        get
        {
            return m_jumpScore.Data;
        }
        set
        {
            m_jumpScore.Data = value;
        }
    }
    /// <summary>
    /// This clears only the jump total shown in the tip; points already added to levelScore stay.
    /// </summary>
    public void RestJump()
    {
        jumpScore = 0;
    }

    public void AddJump()
    {
        float speed = jumpScoreSpeed;
        speed *= Time.deltaTime;
        // Rounding up gives at least one point on every airborne frame, for example ceil(1000 ×
        // 0.016) = 16.
        int val = Mathf.CeilToInt(speed);

        jumpScore += val;
        AddScore(val);
        // The tip shows the jump total, not this frame's increment.
        ShowViewScore(ScoreTipType.Jump, 0, jumpScore);
    }
    #endregion

    #region KillNPC

    public HowinEncryptInt m_killNPCNum = new HowinEncryptInt(0);

    public int killNPCNum
    {
        get
        {
            return m_killNPCNum.Data;
        }
        set
        {
            m_killNPCNum.Data = value;
        }
    }

    public void AddKillNPC()
    {
        // Kill counts only rise, so each tier's bonus is paid once per run, at kills 1, 3 and 5.
        killNPCNum += 1;
        for (int i = 0; i < killNPCCount.Length; i++)
        {
            if (killNPCCount[i] == killNPCNum)
            {
                AddScore(ScoreTipType.KillNPC, i, killNPCScore[i]);
                break;
            }
        }
    }

    #endregion

    #region KillPenguin

    public HowinEncryptInt m_killPenguinNum = new HowinEncryptInt(0);

    public int killPenguinNum
    {
        get
        {
            return m_killPenguinNum.Data;
        }
        set
        {
            m_killPenguinNum.Data = value;
        }
    }

    public void AddKillPenguin()
    {
        killPenguinNum += 1;
        for (int i = 0; i < killPenguinCount.Length; i++)
        {
            if (killPenguinCount[i] == killPenguinNum)
            {
                AddScore(ScoreTipType.KillPenguin, i, killPenguinScore[i]);
                break;
            }
        }
    }

    #endregion

    #region KillCar

    public HowinEncryptInt m_killCarNum = new HowinEncryptInt(0);

    public int killCarNum
    {
        get
        {
            return m_killCarNum.Data;
        }
        set
        {
            m_killCarNum.Data = value;
        }
    }

    public void AddKillCar()
    {
        killCarNum += 1;
        for (int i = 0; i < killCarCount.Length; i++)
        {
            if (killCarCount[i] == killCarNum)
            {
                AddScore(ScoreTipType.KillCar, i, killCarScore[i]);
                break;
            }
        }
    }

    #endregion

}
