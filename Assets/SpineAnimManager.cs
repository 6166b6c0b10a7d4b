using System;
using Spine.Unity;
using UnityEngine;

/// <summary>
/// Creates Spine animations from the skeletons in Resources.
/// </summary>
public class SpineAnimManager
{
	private	static		SpineAnimManager		s_singleton = null;

	public	static	SpineAnimManager		Instance
	{
		get
		{
			if (s_singleton == null)
				s_singleton = new SpineAnimManager();

			return s_singleton;
		}
	}

	/// <summary>
	/// A new object under parent playing that skeleton, or null where Resources has none of that
	/// name (older presents are plain images).
	/// </summary>
	public		SpineAnim	GetSpineAnim(string name, Transform parent, bool active)
	{
		TextAsset skeleton = Resources.Load<TextAsset>(name);
		if (skeleton == null)
			return null;

		GameObject go = new GameObject(name);
		go.transform.SetParent(parent);
		go.AddComponent<SkeletonAnimation>().Initialize(skeleton.text);
		go.SetActive(active);
		return new SpineAnim(go);
	}
}

/// <summary>
/// A Spine animation's object, with its animations played by name and actions on their events.
/// </summary>
public class SpineAnim
{
	public		GameObject				GameObj;
	private		SkeletonAnimation		mSkeleton;
	private		Action					mOnComplete;

	public SpineAnim(GameObject gameObj)
	{
		GameObj = gameObj;
		mSkeleton = gameObj.GetComponent<SkeletonAnimation>();
		mSkeleton.Complete += () => { if (mOnComplete != null) mOnComplete(); };
	}

	public		void		PlayAnimation(string name, bool loop, Action onComplete, float timeScale)
	{
		mOnComplete = onComplete;
		mSkeleton.timeScale = timeScale;
		mSkeleton.SetAnimation(name, loop);
	}

	public		void		ActionOnEvent(string eventName, Action action)
	{
		mSkeleton.Event += name => { if (name == eventName) action(); };
	}
}
