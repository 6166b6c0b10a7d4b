/*
 * Singleton that builds dialogs from their prefabs by name, initializes and enters them, and keeps
 * top-level dialogs by name for Remove. Modules are placed under a given parent and added to their
 * owner's Modules; they are not tracked here and are not entered.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Opens dialogs by name from their prefabs, adds their modules and removes them.
/// </summary>
public class DialogManager
{
	private	static		DialogManager		s_singleton = null;

	public	static	DialogManager		Instance
	{
		get
		{
			if (s_singleton == null)
				s_singleton = new DialogManager();

			return s_singleton;
		}
	}

	public		float		UIScale = 1.0f;
	private		Dictionary<string, DialogController>		mDialogs = new Dictionary<string, DialogController>();

	public		DialogController	Add(string name)
	{
		DialogController dialog = ResourceManager.Create(name).GetComponent<DialogController>();
		dialog.Initialize(name);
		dialog.Enter();
		// Adding the same name again replaces the entry, so Remove reaches only the newest dialog
		// of that name.
		mDialogs[name] = dialog;
		return dialog;
	}

	public		DialogController	AddModule(string name, DialogController owner, GameObject parent)
	{
		GameObject go = ResourceManager.Create(name);
		go.transform.SetParent(parent.transform);
		DialogController module = go.GetComponent<DialogController>();
		module.Initialize(name);
		owner.Modules.Add(module);
		return module;
	}

	public		void		Remove(string name)
	{
		DialogController dialog;
		// An unknown name does nothing; in the base DialogController, Exit(true) only sets the
		// flag and the object goes when Exited runs.
		if (mDialogs.Remove(name, out dialog))
			dialog.Exit(true);
	}
}
