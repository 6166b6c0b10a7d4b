/// <summary>
/// Names of the game's images and sound cues.
/// </summary>
public static class GameUtils
{
	public	static	string	RCRIDToImageName(RCRID id)
	{
		return "RCR_" + id;
	}

	/// <summary>
	/// The swell played as a present opens.
	/// </summary>
	public	static	string	FirstRetSFXName(string present)
	{
		return "Present_" + present + "_Swell";
	}

	/// <summary>
	/// The burst played as a present pops.
	/// </summary>
	public	static	string	SecondRetSFXName(string present)
	{
		return "Present_" + present + "_Burst";
	}
}
