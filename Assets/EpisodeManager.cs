using System.Collections.Generic;

/// <summary>
/// The game's episodes, which one is current and the next, and the current one's reward.
/// </summary>
public class EpisodeManager
{
	private	static		EpisodeManager		s_singleton = null;

	public	static	EpisodeManager		Instance
	{
		get
		{
			if (s_singleton == null)
				s_singleton = new EpisodeManager();

			return s_singleton;
		}
	}

	public		List<Episode>	Episodes = new List<Episode>();
	public		Episode			Current;
	public		Episode			Upcoming;

	/// <summary>
	/// Current is the first episode not yet rewarded, Upcoming the one after; null where none.
	/// </summary>
	public		void		ParseCurrentAndUpcoming()
	{
		int index = Episodes.FindIndex(episode => !episode.Rewarded);
		Current = index >= 0 ? Episodes[index] : null;
		Upcoming = index >= 0 && index + 1 < Episodes.Count ? Episodes[index + 1] : null;
	}

	/// <summary>
	/// Adds Current's prizes to the save's rewards, once, and marks Current rewarded.
	/// </summary>
	public		void		GiveEpisodeReward()
	{
		if (Current.Rewarded)
			return;

		Dictionary<RCRID, int> goodies = SaveLoadManager.Instance.GetSaveLoadFile().Goodies;
		foreach (RCR rcr in Current.Data.Prizes.Goodies)
		{
			int count;
			goodies.TryGetValue(rcr.ID, out count);
			goodies[rcr.ID] = count + rcr.Count;
		}
		Current.Rewarded = true;
	}
}

/// <summary>
/// An episode of the game's event, with its prizes.
/// </summary>
public class Episode
{
	public	string			DisplayName;
	public	EpisodeData		Data = new EpisodeData();
	public	bool			Rewarded;
}

/// <summary>
/// An episode's data: its prizes.
/// </summary>
public class EpisodeData
{
	public	RetentionReward		Prizes = new RetentionReward();
}
