/*
 * Base behaviour for dialogs and their modules. Initialize names the object, Enter shows it, Exit
 * only records whether to terminate, and a later Exited terminates it if so, modules first. The
 * slide and fade helpers each start a one-clip tween comp, which Tween.Update advances every frame
 * and which calls onDone when the clip ends.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the dialogs and their modules: their life cycle and the slides and fades they play.
/// </summary>
public class DialogController : MonoBehaviour
{
	public		List<DialogController>		Modules = new List<DialogController>();
	/// <summary>
	/// Kept from Exit until Exited, so nothing is destroyed while an exit is still running.
	/// </summary>
	private		bool		mTerminateOnExit = false;

	public virtual bool Initialize(string name)
	{
		gameObject.name = name;
		return true;
	}

	public virtual void Enter()
	{
		gameObject.SetActive(true);
	}

	public virtual void Entered()
	{
	}

	public virtual void Exit(bool terminate)
	{
		mTerminateOnExit = terminate;
	}

	public virtual void Exited()
	{
		if (mTerminateOnExit)
			Terminate();
	}

	public virtual void Terminate()
	{
		foreach (DialogController module in Modules)
			module.Terminate();
		Destroy(gameObject);
	}

	public	void	MoveBy(GameObject go, Vector3 by)
	{
		go.GetComponent<RectTransform>().localPosition += by;
	}

	public	void	SlideUp(GameObject go, float distance, float seconds, Action onDone, float delay, EaseType ease)
	{
		// The move is relative, so SlideUp by 100 raises y by 100 in total, in eased steps; delay
		// becomes the sequence's start time.
		Play(go, onDone, delay, Tween.UIMoveBy(go.GetComponent<RectTransform>(), new Vector3(0, distance, 0), seconds, ease));
	}

	public	void	SlideDown(GameObject go, float distance, float seconds, Action onDone, float delay, EaseType ease)
	{
		SlideUp(go, -distance, seconds, onDone, delay, ease);
	}

	public	void	Fade(GameObject go, float from, float to, float seconds, Action onDone, float delay, EaseType ease)
	{
		// The clip's step reads the Image on go, so the object being faded needs that component.
		Play(go, onDone, delay, Tween.UIFade(from, to, seconds, ease));
	}

	private	void	Play(GameObject go, Action onDone, float delay, TweenClip clip)
	{
		// Each call makes its own comp, so two slides on one object run at once and their offsets
		// add up.
		TweenComp comp = Tween.CreateComp(go.name);
		comp.AddSequence(go, onDone, delay).AddClip(clip);
		comp.Play();
	}
}
