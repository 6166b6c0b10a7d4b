using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Plays sound cues, each on an AudioSource of its own, and stops them by the handle it gave.
/// </summary>
public class AudioManager
{
	private	static		AudioManager		s_singleton = null;

	public	static	AudioManager		Instance
	{
		get
		{
			if (s_singleton == null)
				s_singleton = new AudioManager();

			return s_singleton;
		}
	}

	private		Dictionary<int, AudioSource>	mCues = new Dictionary<int, AudioSource>();
	private		int			mNextHandle = 0;

	public		int			PlayCue(string cue, int priority = 0, bool loop = false)
	{
		AudioSource source = new GameObject(cue).AddComponent<AudioSource>();
		source.clip = Resources.Load<AudioClip>(cue);
		source.priority = priority;
		source.loop = loop;
		source.Play();
		mCues[++mNextHandle] = source;
		return mNextHandle;
	}

	public		void		StopCue(int handle)
	{
		AudioSource source;
		if (mCues.Remove(handle, out source))
		{
			source.Stop();
			Object.Destroy(source.gameObject);
		}
	}
}
