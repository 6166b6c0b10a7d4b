using UnityEngine;

/// <summary>
/// Writes "[tag] message" to the engine's log, as a warning or error by level.
/// </summary>
public static class Logger
{
	public enum Level
	{
		DEBUG,
		INFO,
		WARNING,
		ERROR
	}

	public	static	void	Log(string message, Level level, LogTag tag)
	{
		string line = "[" + tag + "] " + message;
		if (level == Level.WARNING)
			Debug.LogWarning(line);
		else if (level == Level.ERROR)
			Debug.LogError(line);
		else
			Debug.Log(line);
	}
}

public enum LogTag
{
	Default,
	Data
}
