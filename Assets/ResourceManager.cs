using UnityEngine;

/// <summary>
/// Loads the game's sprites and creates objects from their prefabs.
/// </summary>
public static class ResourceManager
{
	public	static	Sprite		GetSprite(string name)
	{
		return Resources.Load<Sprite>(name);
	}

	public	static	GameObject	Create(string name)
	{
		return Resources.Load<GameObject>(name);
	}
}
