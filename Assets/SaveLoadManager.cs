using System.Collections.Generic;

/// <summary>
/// Holds the player's save: each level's result and the rewards collected. Kept in memory.
/// </summary>
public class SaveLoadManager
{
	private	static		SaveLoadManager		s_singleton = null;

	public	static	SaveLoadManager		Instance
	{
		get
		{
			if (s_singleton == null)
				s_singleton = new SaveLoadManager();

			return s_singleton;
		}
	}

	private		SaveLoadFile	mSaveLoadFile = new SaveLoadFile();

	public		SaveLoadFile	GetSaveLoadFile()
	{
		return mSaveLoadFile;
	}

	/// <summary>
	/// The local save file.
	/// </summary>
	public class SaveLoadFile : DataFile
	{
		public	Dictionary<int, LevelSaveData>		Levels = new Dictionary<int, LevelSaveData>();
		public	Dictionary<RCRID, int>				Goodies = new Dictionary<RCRID, int>();
	}
}

/// <summary>
/// A save file, local or from the cloud, as a MergeDelegate hands it on.
/// </summary>
public class DataFile
{
}

/// <summary>
/// One level's saved result.
/// </summary>
public class LevelSaveData
{
	public	int		Score;
	public	int		StarCount;
}

/// <summary>
/// Reads the save.
/// </summary>
public static class SaveUtils
{
	/// <summary>
	/// That level's record, or an empty one for a level never played.
	/// </summary>
	public	static	LevelSaveData	GetLevelSaveData(int id)
	{
		LevelSaveData data;
		if (SaveLoadManager.Instance.GetSaveLoadFile().Levels.TryGetValue(id, out data))
			return data;
		return new LevelSaveData();
	}
}
