/*
 * Keeps the running score for a round and the best score stored in PlayerPrefs. AddScore and
 * PrefectAddScore add points. SaveHistoryScore compares the round's score with the stored best,
 * saves it if higher, and resets the round to zero.
 */
using UnityEngine;

public class ScoreMgr
{
    private static string Key_HistoryScore = "KeyHistoryScore";

    private static ScoreMgr _instance;

    private int score;

    public static ScoreMgr Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ScoreMgr();
            }
            return _instance;
        }
    }

    /// <summary>
    /// 当前最高分数
    /// </summary>
    public int HistoryScore
    {
        get;
        set;
    }

    public void Init()
    {
        HistoryScore = PlayerPrefs.GetInt(Key_HistoryScore, 0);
    }

    /// <summary>
    ///  玩家分数
    /// </summary>
    public int PlayerScore
    {
        get { return score; }
    }

    /// <summary>
    /// 加分
    /// </summary>
    public void AddScore(int number)
    {
        score = score + number;
    }

    /// <summary>
    /// 加完美分数
    /// </summary>
    public int PrefectAddScore(int sum)
    {
        // Zero or negative input returns 0 without changing the score.
        if (sum <= 0)
        {
            return 0;
        }
        int addScore = 0;
        // Finds the smallest i whose total 1+...+i reaches sum. For sum 4, i=2 gives 3 and i=3
        // gives 6, so the result is 3; for sum 20 the search reaches 6 and is clamped to 5.
        for (int i = 1; i < sum + 1; i++)
        {
            int temp = 0;
            for (int j = i; j > 0; j--)
            {
                temp = temp + j;
            }
            if (temp > sum - 1)
            {
                addScore = i;
                break;
            }
        }
        // Keeps the bonus between 1 and 5.
        if (addScore <= 1)
        {
            addScore = 1;
        }
        if (addScore >= 5)
        {
            addScore = 5;
        }
        // score gains the clamped bonus that is returned and shown.
        score = score + addScore;
        return addScore;
    }

    /// <summary>
    /// 保存历史记录
    /// </summary>
    public void SaveHistoryScore()
    {


        // Reloads the stored best first, so the comparison uses saved data.
        HistoryScore = GetHistoryScore();

        if (HistoryScore < score)
        {
            HistoryScore = score;
            PlayerPrefs.SetInt(Key_HistoryScore, HistoryScore);
        }
        // The reset happens whether or not a new record was saved.
        score = 0;
    }

    /// <summary>
    /// 获取最高得分记录
    /// </summary>
    public int GetHistoryScore()
    {
        // Returns 0 when nothing has been stored.
        return PlayerPrefs.GetInt(Key_HistoryScore);
    }

}
