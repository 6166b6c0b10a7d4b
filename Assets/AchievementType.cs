using UnityEngine;

/// <summary>
/// The kind of progress an achievement tracks.
/// </summary>
public enum AchievementType
{
	Stars = 0,
	Score = 1,
	Quotes = 2
}
