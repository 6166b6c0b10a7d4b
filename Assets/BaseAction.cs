/// <summary>
/// A step of a flow. Start reports whether it succeeded; an action that adds nothing reports no
/// success.
/// </summary>
public class BaseAction
{
	public virtual bool Start()
	{
		return false;
	}
}
