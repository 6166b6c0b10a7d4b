/*
 * Checks that Achievements reports an achievement only when newly met, over levels seeded into the
 * shared game and save file.
 */
using Xunit;

public class AchievementsTests
{
	private static Achievements Play(params (int Stars, int Score)[] levels)
	{
		// Scene.Main creates the shared Game if absent, so Game.Instance is set before the loop
		// uses it.
		Scene.Main.LevelsList.Clear();
		SaveLoadManager.Instance.GetSaveLoadFile().Levels.Clear();
		for (int ii = 0; ii < levels.Length; ++ii)
		{
			Game.Instance.LevelsList.Add(new Level { ID = ii });
			SaveLoadManager.Instance.GetSaveLoadFile().Levels[ii] = new LevelSaveData { StarCount = levels[ii].Stars, Score = levels[ii].Score };
		}
		return new Achievements();
	}

	[Fact]
	public void AnAchievementIsReportedWhenNewlyMetAndNotAgain()
	{
		Achievements achievements = Play((2, 100), (3, 100), (1, 100));
		Assert.True(achievements.EvaluateAchievements());
		Assert.False(achievements.EvaluateAchievements());
	}

	[Fact]
	public void WithNoLevelsNothingIsMet()
	{
		Assert.False(Play().EvaluateAchievements());
	}

	[Fact]
	public void TheScoreAchievementIsJudgedOnTheTotalScore()
	{
		// Totals of 5000 and 4999 place the score threshold between them.
		Assert.True(Play((1, 3000), (1, 2000)).EvaluateAchievements());
		Assert.False(Play((1, 3000), (1, 1999)).EvaluateAchievements());
	}
}
