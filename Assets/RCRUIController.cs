using UnityEngine;

/// <summary>
/// The reward module the event dialog lays out: a prize's icon and count, its glory and its place.
/// </summary>
public class RCRUIController : EpisodeRewardModuleController
{
	public		GameObject		Glory;
	public		Vector2			FinalDestination;
	private		bool			mGlory = false;

	public		void		SetData(RCR rcr, bool glory, int size)
	{
		SetUp(rcr.ID, rcr.Count);
		Icon.GetComponent<RectTransform>().sizeDelta = new Vector2(size, size);
		mGlory = glory;
		Glory.SetActive(false);
	}

	public		void		ShowGlory()
	{
		Glory.SetActive(mGlory);
	}

	public		void		SetPosition(Vector2 position)
	{
		GetComponent<RectTransform>().anchoredPosition = position;
	}
}
