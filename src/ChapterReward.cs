/*
 * Holds one chapter's title and its coin, acorn and lottery amounts, and when claimed credits them
 * to the PlayerData singleton, advances its passed-chapter count and sets the reward-shown flag.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChapterReward {
    private int acornCount;
    private int coinsCount;
    private int lotteryCount;
    private string chapterTitle;

    public ChapterReward(string title, int coins, int acorns, int lotteries){
        acornCount = acorns;
        coinsCount = coins;
        lotteryCount = lotteries;
        chapterTitle = title;
    }
    
    /// <summary>
    /// Nothing here guards against repeats, so each call adds another chapter and credits every
    /// amount again; acorns are credited through AddEnergyRestore.
    /// </summary>
    public void GetReward(){
        PlayerData.Instance.PassedChapter += 1;
        Debug.Log("PASSED CHAPTER "+PlayerData.Instance.PassedChapter);
        PlayerData.Instance.IsChapterRewardShowed = true;
        PlayerData.Instance.Lottery += lotteryCount;
        PlayerData.Instance.AddEnergyRestore(acornCount);
        PlayerData.Instance.AddCoins(coinsCount);
    }

    public string ChapterTitle{
        get{
            return chapterTitle;
        }
    }
    
    public int AcornCount{
        get{
            return acornCount;
        }
    }    
    
    public int CoinsCount{
        get{
            return coinsCount;
        }
    }  
    
    public int LotteryCount{
        get{
            return lotteryCount;
        }
    }
}
