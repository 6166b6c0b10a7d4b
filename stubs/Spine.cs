// Stand-in for the Spine runtime's SkeletonAnimation (a renderer): it reads only each animation's
// "events" timeline from the skeleton JSON and plays it in time; an animation lasts until its last
// event. Nothing is drawn.
using System;
using System.Collections.Generic;
using System.Text.Json;
using UnityEngine;

namespace Spine.Unity
{
	public class SkeletonAnimation : MonoBehaviour
	{
		public float timeScale = 1;
		public event Action<string> Event;
		public event Action Complete;

		private readonly Dictionary<string, List<(string Name, float Time)>> mAnimations = new Dictionary<string, List<(string, float)>>();
		private List<(string Name, float Time)> mPlaying;
		private bool mLoop;
		private float mTime;
		private int mNextEvent;

		public void Initialize(string skeletonJson)
		{
			using JsonDocument doc = JsonDocument.Parse(skeletonJson);
			foreach (JsonProperty animation in doc.RootElement.GetProperty("animations").EnumerateObject())
			{
				List<(string, float)> events = new List<(string, float)>();
				if (animation.Value.TryGetProperty("events", out JsonElement timeline))
				{
					foreach (JsonElement e in timeline.EnumerateArray())
						events.Add((e.GetProperty("name").GetString(), e.TryGetProperty("time", out JsonElement t) ? t.GetSingle() : 0));
				}
				events.Sort((a, b) => a.Item2.CompareTo(b.Item2));
				mAnimations[animation.Name] = events;
			}
		}

		public void SetAnimation(string name, bool loop)
		{
			mPlaying = mAnimations[name];
			mLoop = loop;
			mTime = 0;
			mNextEvent = 0;
		}

		private void Update()
		{
			if (mPlaying == null)
				return;
			mTime += UnityEngine.Time.deltaTime * timeScale;
			while (mNextEvent < mPlaying.Count && mPlaying[mNextEvent].Time <= mTime)
				Event?.Invoke(mPlaying[mNextEvent++].Name);
			// Here an animation ends at its last event; the Spine runtime uses the animation's
			// full duration from all its timelines.
			float duration = mPlaying.Count > 0 ? mPlaying[^1].Time : 0;
			if (mTime < duration)
				return;
			if (mLoop)
			{
				mTime -= duration;
				mNextEvent = 0;
			}
			else
				mPlaying = null;
			Complete?.Invoke();
		}
	}
}
