using UnityEngine;

/// <summary>
/// The colours and gradients themed by life focus.
/// </summary>
public static class ColorUtils
{
	public	static	Color		LifeFocusButtonColor(LifeFocusType type)
	{
		return new Color(0.95f, 0.45f, 0.15f);
	}

	public	static	Material	LargeDialogThemedGradient(LifeFocusType type)
	{
		return Resources.Load<Material>("LargeDialogGradient_" + type);
	}
}

public enum LifeFocusType
{
	Event
}
