using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's root behaviour, on the scene's "Main" object: holds the levels and drives the per-frame
/// systems.
/// </summary>
public class Game : MonoBehaviour
{
	public	static	Game	Instance { get; private set; }

	public	List<Level>		LevelsList = new List<Level>();

	void Awake()
	{
		Instance = this;
	}

	void Update()
	{
		VFXWind.Instance.Update();
		Tween.Update(Time.deltaTime);
	}
}

/// <summary>
/// A level of the game, known by its ID.
/// </summary>
public class Level
{
	public	int		ID;
}
