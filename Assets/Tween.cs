using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds tween comps and clips, and advances the playing comps once a frame (Game.Update).
/// </summary>
public static class Tween
{
	private	static	List<TweenComp>		s_playing = new List<TweenComp>();

	public	static	TweenComp	CreateComp(string name)
	{
		return new TweenComp(name);
	}

	public	static	void	Update(float dt)
	{
		foreach (TweenComp comp in s_playing.ToArray())
		{
			if (s_playing.Contains(comp) && comp.Advance(dt))
				s_playing.Remove(comp);
		}
	}

	internal	static	void	SetPlaying(TweenComp comp, bool playing)
	{
		s_playing.Remove(comp);
		if (playing)
			s_playing.Add(comp);
	}

	public	static	TweenClip	ScaleTo(Vector3 to, float seconds, EaseType ease, float delay)
	{
		Vector3 from = Vector3.zero;
		return new TweenClip(seconds, ease, delay,
			target => from = target.transform.localScale,
			(target, before, now) => target.transform.localScale = from + (to - from) * now);
	}

	/// <summary>Relative and incremental, so sequences moving one rect at once add up.</summary>
	public	static	TweenClip	UIMoveBy(RectTransform rect, Vector3 by, float seconds, EaseType ease)
	{
		return new TweenClip(seconds, ease, 0, null, (target, before, now) => rect.localPosition += by * (now - before));
	}

	/// <summary>Tweens the alpha of the target's Image.</summary>
	public	static	TweenClip	UIFade(float from, float to, float seconds, EaseType ease)
	{
		return new TweenClip(seconds, ease, 0, null, (target, before, now) =>
		{
			Image image = target.GetComponent<Image>();
			Color color = image.color;
			color.a = from + (to - from) * now;
			image.color = color;
		});
	}

	public	static	float	Evaluate(EaseType ease, float t)
	{
		switch (ease)
		{
		case EaseType.EaseInQuad:		return t * t;
		case EaseType.EaseOutQuad:		return 1 - (1 - t) * (1 - t);
		case EaseType.EaseInOutQuad:	return t < 0.5f ? 2 * t * t : 1 - 2 * (1 - t) * (1 - t);
		case EaseType.EaseOutCubic:		return 1 - MathF.Pow(1 - t, 3);
		case EaseType.EaseInQuart:		return MathF.Pow(t, 4);
		case EaseType.EaseOutQuint:		return 1 - MathF.Pow(1 - t, 5);
		case EaseType.EaseOutSine:		return MathF.Sin(t * MathF.PI / 2);
		default:						return t;
		}
	}
}

public enum EaseType
{
	Linear,
	EaseInQuad,
	EaseOutQuad,
	EaseInOutQuad,
	EaseOutCubic,
	EaseInQuart,
	EaseOutQuint,
	EaseOutSine
}

/// <summary>
/// A set of sequences played together; done when all are. Kill stops it where it is, with no
/// onComplete.
/// </summary>
public class TweenComp
{
	public	string		Name;
	private	List<TweenSequence>		mSequences = new List<TweenSequence>();

	public TweenComp(string name)
	{
		Name = name;
	}

	public	TweenSequence	AddSequence(GameObject target, Action onComplete, float startTime)
	{
		TweenSequence sequence = new TweenSequence(target, onComplete, startTime);
		mSequences.Add(sequence);
		return sequence;
	}

	public	void	Play()
	{
		Tween.SetPlaying(this, true);
	}

	public	void	Kill()
	{
		Tween.SetPlaying(this, false);
	}

	internal	bool	Advance(float dt)
	{
		bool done = true;
		foreach (TweenSequence sequence in mSequences)
			done &= sequence.Advance(dt);
		return done;
	}
}

/// <summary>
/// Clips that run one after another on one target from startTime; onComplete fires after the last.
/// </summary>
public class TweenSequence
{
	private	GameObject			mTarget;
	private	Action				mOnComplete;
	private	float				mStartTime;
	private	float				mTime;
	private	bool				mDone;
	private	List<TweenClip>		mClips = new List<TweenClip>();

	public TweenSequence(GameObject target, Action onComplete, float startTime)
	{
		mTarget = target;
		mOnComplete = onComplete;
		mStartTime = startTime;
	}

	public	void	AddClip(TweenClip clip)
	{
		mClips.Add(clip);
	}

	internal	bool	Advance(float dt)
	{
		if (mDone)
			return true;
		mTime += dt;
		float t = mTime - mStartTime;
		if (t < 0)
			return false;
		foreach (TweenClip clip in mClips)
		{
			if (!clip.Advance(mTarget, t))
				return false;
			t -= clip.Delay + clip.Duration;
		}
		mDone = true;
		if (mOnComplete != null)
			mOnComplete();
		return true;
	}
}

/// <summary>
/// One eased change over Duration seconds after Delay; Step gets the eased progress before and now.
/// </summary>
public class TweenClip
{
	public	float		Duration;
	public	float		Delay;
	public	EaseType	Ease;
	private	Action<GameObject>						mBegin;
	private	Action<GameObject, float, float>		mStep;
	private	float		mProgress = -1.0f;

	public TweenClip(float duration, EaseType ease, float delay, Action<GameObject> begin, Action<GameObject, float, float> step)
	{
		Duration = duration;
		Ease = ease;
		Delay = delay;
		mBegin = begin;
		mStep = step;
	}

	/// <summary>Plays the clip to its time t; true once it has ended.</summary>
	internal	bool	Advance(GameObject target, float t)
	{
		if (t < Delay)
			return false;
		float progress = Duration > 0 ? Mathf.Min(1.0f, (t - Delay) / Duration) : 1.0f;
		if (mProgress < 0)
		{
			if (mBegin != null)
				mBegin(target);
			mProgress = 0;
		}
		if (progress > mProgress)
		{
			mStep(target, Tween.Evaluate(Ease, mProgress), Tween.Evaluate(Ease, progress));
			mProgress = progress;
		}
		return progress >= 1.0f;
	}
}

/// <summary>
/// Runs an action after that many seconds of frames.
/// </summary>
public static class Wait
{
	public	static	void	For(float seconds, Action action)
	{
		TweenComp comp = Tween.CreateComp("Wait");
		comp.AddSequence(null, action, seconds);
		comp.Play();
	}
}
