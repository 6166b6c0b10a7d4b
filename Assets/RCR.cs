using System.Collections.Generic;

/// <summary>
/// A reward: how many of one kind.
/// </summary>
public class RCR
{
	public	RCRID	ID;
	public	int		Count;
}

public enum RCRID
{
	Coins,
	Lives,
	Boosters
}

/// <summary>
/// The rewards handed out together.
/// </summary>
public class RetentionReward
{
	public	List<RCR>	Goodies = new List<RCR>();
}
