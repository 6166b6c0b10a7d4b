/*
 * Holds a fixed set of achievements and marks those that become met. Construction loads two
 * hard-coded entries. EvaluateAchievements asks each unmet entry to check itself against the save
 * data of every level in Game.Instance.LevelsList, collects the indices that pass, and flags them
 * Achieved in a second pass. Achieved is never cleared, so later evaluations skip those entries.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Achievements
{
    private List<Achievement> AchievementList = new List<Achievement>();

	public Achievements()
	{
        Initialize();
	}

    /// <summary>
    /// Initialize appends to AchievementList, so each extra call adds the same entries again.
    /// </summary>
    public void Initialize()
    {
        LoadAchievementData(); 
        UpdateAchievements();
    }

    private void LoadAchievementData()
    {
        AchievementList.Add(new Achievement("StarsAchievement_01", AchievementType.Stars, 5));
        AchievementList.Add(new Achievement("ScoreAchievement_01", AchievementType.Score, 5000));
    }
    
    private void UpdateAchievements()
    {
        int count = AchievementList.Count;  
        for (int i = 0; i < count; i++)
        {

        }
    }
    
    /// <summary>
    /// Returns true only when at least one achievement becomes met during this call. With unchanged
    /// save data, a second call returns false because the met entries are now skipped.
    /// </summary>
    public bool EvaluateAchievements()
    {
        // Holds positions in AchievementList. These stay valid because the list is not changed
        // between collecting and awarding.
        List<int> achievedList = new List<int>();
        int count = AchievementList.Count;
        for(int i = 0; i < count; i++)
        {
            if (!AchievementList[i].Achieved && AchievementList[i].CheckAchievement())
            {
                achievedList.Add(i);
            }
        }

        AwardAchievements(achievedList);

        return achievedList.Count > 0;
    }

    private void AwardAchievements(List<int> achievedList)
    {
        int count = achievedList.Count;
        for (int i = 0; i < count; i++)
        {
            AchievementList[achievedList[i]].Achieved = true;
        }
    }
}

public class Achievement
{
    public int GUID;
    public string Name;

    public string LocalizedName;

    public AchievementType Type;
    public int Target;
    public int Current;
    public bool Achieved;
    public List<RCR> Rewards;

    /// <summary>
    /// GUID starts at 0 and LocalizedName copies name. Current, Achieved and Rewards keep their
    /// defaults of 0, false and null.
    /// </summary>
    public Achievement(string name, AchievementType type, int target)
    {
        this.GUID = 0;
        this.LocalizedName = name;
        this.Name = name;
        this.Type = type;
        this.Target = target;
    }
    
    public bool CheckAchievement()
    {
        // A type without a case returns false, so an achievement of that type is never met.
        switch (this.Type)
        {
            case AchievementType.Stars:
                return CheckStars();
            case AchievementType.Score:
                return CheckScore();
            case AchievementType.Quotes:
                return CheckStars();
            default:
                return false;
        }
    }

    /// <summary>
    /// Totals StarCount over all levels and is met once the total reaches Target. For example,
    /// levels with 3 and 2 stars give 5, which meets the Target of 5 set for StarsAchievement_01.
    /// </summary>
    public bool CheckStars()
    {
        int starCount = 0;
        int score = 0;
        SaveLoadManager.SaveLoadFile saveLoadFile = SaveLoadManager.Instance.GetSaveLoadFile();
        int count = Game.Instance.LevelsList.Count;
        for (int i = 0; i < count; ++i)
        {
            LevelSaveData data = SaveUtils.GetLevelSaveData(Game.Instance.LevelsList[i].ID);
            score += data.Score;
            starCount += data.StarCount;
        }

        Logger.Log("Total Stars: " + starCount + " - Total Score: " + score, Logger.Level.DEBUG, LogTag.Default);

        if (starCount >= this.Target)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Sums the score over every level in Game.Instance.LevelsList; met when it reaches Target.
    /// </summary>
    public bool CheckScore()
    {
        int score = 0;
        int count = Game.Instance.LevelsList.Count;
        for (int i = 0; i < count; ++i)
        {
            score += SaveUtils.GetLevelSaveData(Game.Instance.LevelsList[i].ID).Score;
        }

        return score >= this.Target;
    }

    public bool CheckQuotes()
    {
        return true;
    }
}
