/*
 * Runs a dialog that reveals an event's prize. It styles the panel from the current episode, lets
 * the player tap to open a present, plays build-up and burst effects, flies the reward items to
 * their slots and grants the reward. Initialize must run SetData before AnimationSetup, because
 * the particle asset name depends on mPresentName. HandleCollect drives every step from taps using
 * three flags: the first tap grants the reward and starts the opening, a tap during the opening
 * skips straight to the laid-out rewards, and a later tap closes the dialog. Once the dialog has
 * left, the current and upcoming episodes are parsed again.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class EventRewardController : DialogController
{
	// Cache the private states for updates
	private	bool				mTwoLineTitle = false;
	
	// Base Abstract Rect
	public	GameObject Panel;
	public	GameObject Darken;
	public	Text EventTitle;
	public	RectTransform TitleRect;
	public	List<Graphic> ColoredGraphics;
	private RetentionReward mReward;
	
	// The Spine container that will hold the present Spine file
	public	GameObject SpineContainer;	
	
	// The actual working present image spine asset
	public	Image PresentImage;
	
	// Where the actual "open" action is actually triggered
	public	GameObject InteractableArea;

	public	Text ButtonText;

	private ParticleSystem mBuildUp;
	private ParticleSystem mExplode;
	private ParticleSystem mPresentShrapnel;
	/// <summary>
	/// Handle returned by PlayCue for the build-up swell, kept so that a skip can stop it.
	/// </summary>
	private int	mSwellSFX;

	private string mPresentName;
	/// <summary>
	/// Tween composition that moves the rewards; a skip kills it before snapping the rewards into
	/// place.
	/// </summary>
	private TweenComp mOpenComp;
	
	// Result animator
	private SpineAnim mSpineAnim;
	/// <summary>
	/// One controller per prize; a non-empty list is what marks the rewards as already created.
	/// </summary>
	private	List<RCRUIController> mRCRUIs = new List<RCRUIController>();
    
	/// <summary>
	/// Tap state for HandleCollect: the opening has started, the opening has finished (naturally or
	/// by a skip), and the reward has been granted.
	/// </summary>
	private bool	mOpenSeqPlaying = false;
	private bool	mFinishedAllAnims = false;	
	private bool	mRewardCollected = false;
	
	private RectTransform mPanelRect;
	
    // Initialize
    // -----------------------------------------------------------------
    public override bool Initialize(string name)
    {
		base.Initialize(name);
		// Assigned before SetData, which reads its size.
		mPanelRect = Panel.GetComponent<RectTransform>();
		
		SetData();
		
		// Darken starts fully transparent; Enter fades it in.
		Darken.GetComponent<Image>().color = new Color(0,0,0,0);
		
		AnimationSetup();
		
		// Starts the panel 1100 units below its place, so Enter's SlideUp by the same distance
		// brings it back.
		MoveBy(Panel, new Vector3(0, -1100, 0));
		
        return true;
    }
    
    // Terminate
    // -----------------------------------------------------------------
    public override void Terminate()
    {
		base.Terminate();
    }
 
    // Enter
    // -----------------------------------------------------------------
    public override void Enter() 
    { 
		base.Enter();
 
		SlideUp(Panel, 1100, 0.75f, Entered, 0.0f, EaseType.EaseOutQuint);		
		Fade(Darken, 0.0f, 0.75f, 0.30f, null, 0.0f, EaseType.EaseOutSine);		
    }
    
    // Exit (when we don't know if we're overriding).
    // -----------------------------------------------------------------
    public override void Exit(bool terminate)
    {
		base.Exit(terminate);
		
		SlideDown(Panel, 1100.0f, 0.5f, null, 0.0f, EaseType.EaseInQuart);
		Fade(Darken, 0.75f, 0.00f, 0.5f, Exited, 0.0f, EaseType.EaseInQuart);
    }
    
    // Exited
    // -----------------------------------------------------------------
    public override void Exited()
    {
		base.Exited();	
		
		// Re-reads the current and upcoming episodes once the dialog has finished leaving.
		EpisodeManager.Instance.ParseCurrentAndUpcoming();
    }
    
	public	void	SetData()
	{
        // The present name selects the sprite, the Spine animation, the particle prefab and the
        // sound cues used below and in AnimationSetup.
        mPresentName = "Gigantic2";
		string eventTitle = EpisodeManager.Instance.Current.DisplayName;
		
		Color buttonColor = ColorUtils.LifeFocusButtonColor(LifeFocusType.Event);
		
		for (int ii=0; ii < ColoredGraphics.Count; ++ii)
		{
			ColoredGraphics[ii].color = buttonColor;
		}

		// A '^' in the display name marks a line break (see FormatTitle), so the panel grows 40
		// units taller and the title moves up 40 to make room for the second line.
		if (eventTitle.Contains("^"))
		{
			 Vector2 panelSize = mPanelRect.sizeDelta;
			 Panel.GetComponent<RectTransform>().sizeDelta = new Vector2(panelSize.x, panelSize.y + 40);
			Vector2 ap = TitleRect.anchoredPosition;
			TitleRect.anchoredPosition = new Vector2(ap.x, ap.y + 40);
		}
		
		EventTitle.text 	= FormatTitle(eventTitle);
		Panel.GetComponent<Image>().material  = ColorUtils.LargeDialogThemedGradient(LifeFocusType.Event);
		
		// The prize set whose Goodies CreateRewards lays out.
		mReward = EpisodeManager.Instance.Current.Data.Prizes;
		
        PresentImage.sprite =  ResourceManager.GetSprite("Present_" + mPresentName);

        // The code below treats a null result as no animation and falls back to the static
        // PresentImage with a timed burst.
        mSpineAnim = SpineAnimManager.Instance.GetSpineAnim("PresentSpine_" + mPresentName, SpineContainer.transform, false);
	}
	
	private void AnimationSetup()
	{
		// The list order fixes which effect goes into which field below: 0 is the build-up, 1 the
		// explosion, 2 the present shrapnel.
		List<GameObject> createdBursts = new List<GameObject>();
		createdBursts.Add(ResourceManager.Create("RetEffect_BuildUp"));
		createdBursts.Add(ResourceManager.Create("RetEffect_Explode"));
		createdBursts.Add(ResourceManager.Create("RetEffect_" + mPresentName));
	
		for (int ii=0; ii < createdBursts.Count; ++ii)
		{
			createdBursts[ii].transform.SetParent(SpineContainer.transform);
			createdBursts[ii].transform.localPosition = Vector3.zero;
			
			// Only the build-up effect is scaled by the dialog UI scale; the other two keep unit
			// scale.
			if (ii == 1 || ii == 2)
				createdBursts[ii].transform.localScale = Vector3.one;
			else
				createdBursts[ii].transform.localScale = Vector3.one * DialogManager.Instance.UIScale;
		}
		
		mBuildUp 		= createdBursts[0].GetComponent<ParticleSystem>();
		mExplode 		= createdBursts[1].GetComponent<ParticleSystem>();
		mPresentShrapnel = createdBursts[2].GetComponent<ParticleSystem>();
	}
	
	public		void	CreateRewards()
	{
		if (mRCRUIs.Count > 0) // Don't double create RewardsController
			return;
		
		 // Fills mReward if rewards are requested before SetData has run.
		 if (mReward == null)
			SetData();
			
		// Fixed layouts for one to three prizes, in panel coordinates: one prize centred at (0,
		// 10), two side by side at x = ±70, or three as a triangle with two low at x = ±130 and
		// one raised at (0, 40). Any other count logs a warning and creates nothing, which leaves
		// mRCRUIs empty.
		switch (mReward.Goodies.Count)
		{
		case 1:
			RCRUIController rcr_0 = (RCRUIController)DialogManager.Instance.AddModule("RCRUIModule", this, Panel);
			rcr_0.SetData(mReward.Goodies[0], true, 100);
			rcr_0.FinalDestination = new Vector2(0, 10);
			mRCRUIs.Add(rcr_0);
		break;
		
		case 2:
			RCRUIController rcr_a = (RCRUIController)DialogManager.Instance.AddModule("RCRUIModule", this, Panel);
			rcr_a.SetData(mReward.Goodies[0], true, 100);
			rcr_a.FinalDestination = new Vector2(-70, 10);
			mRCRUIs.Add(rcr_a);
			
			RCRUIController rcr_b = (RCRUIController)DialogManager.Instance.AddModule("RCRUIModule", this, Panel);
			rcr_b.SetData(mReward.Goodies[1], true, 100);
			rcr_b.FinalDestination = new Vector2(70, 10);
			mRCRUIs.Add(rcr_b);
		break;

		case 3:
			RCRUIController rcr_1 = (RCRUIController)DialogManager.Instance.AddModule("RCRUIModule", this, Panel);
			rcr_1.SetData(mReward.Goodies[0], true, 100);
			rcr_1.FinalDestination = new Vector2(-130, -20);
			mRCRUIs.Add(rcr_1);
			
			RCRUIController rcr_2 = (RCRUIController)DialogManager.Instance.AddModule("RCRUIModule", this, Panel);
			rcr_2.SetData(mReward.Goodies[1], true, 100);
			rcr_2.FinalDestination = new Vector2(130, -20);		
			mRCRUIs.Add(rcr_2);
			
			RCRUIController rcr_3 = (RCRUIController)DialogManager.Instance.AddModule("RCRUIModule", this, Panel);
			rcr_3.SetData(mReward.Goodies[2], true, 100);
			rcr_3.FinalDestination = new Vector2(0, 40);
			mRCRUIs.Add(rcr_3);
		break;

		default:
			Logger.Log("Warning! Unexpected number of Goodies in RetentionReward!", Logger.Level.WARNING, LogTag.Data);
		break;
		}
		
		// Move the rewards and the button to the top of the stack		
		for (int ii=0; ii < mRCRUIs.Count; ++ii)
		{
			// Each prize starts at half size; MoveRewards then grows it to 1.7 and settles it at
			// 1.2.
			mRCRUIs[ii].gameObject.transform.SetAsLastSibling();
			mRCRUIs[ii].gameObject.transform.localScale = Vector3.one * 0.5f;
		}
		
		// Keeps the tap area above the new prize modules so that taps still reach it.
		InteractableArea.transform.SetAsLastSibling();
	}
	
	public		void	SkipToDisplayRewardWithBurst()
	{
		if (mExplode != null)
			mExplode.Play();
		
		if (mPresentShrapnel != null)
			mPresentShrapnel.Play();
				
		// Stops the swell cue started by PlayDisplayReward before the burst sound plays.
		AudioManager.Instance.StopCue(mSwellSFX);
        AudioManager.Instance.PlayCue("Audio/Cues/" + GameUtils.SecondRetSFXName(mPresentName), 0, false);
		
		SkipToDisplayReward();
	}
	
	public		void 	SkipToDisplayReward()
	{
		// Stops the arc in flight so it does not overwrite the positions set below.
		if (mOpenComp != null)
			mOpenComp.Kill();
		
		mBuildUp.gameObject.SetActive(false);
		
		// Covers a skip that comes before the pop has created the prizes.
		if (mRCRUIs.Count == 0)
			CreateRewards();
		
		// Hide the prize award
		if (mSpineAnim != null)
			mSpineAnim.GameObj.SetActive(false);
        PresentImage.gameObject.SetActive(false);
		
		// Puts each prize at its final spot at 1.2 scale, the same end state that MoveRewards
		// reaches.
		for (int ii=0; ii < mRCRUIs.Count; ++ii)
		{
			mRCRUIs[ii].ShowGlory();
			mRCRUIs[ii].SetPosition(mRCRUIs[ii].FinalDestination);
			mRCRUIs[ii].gameObject.transform.localScale = Vector3.one * 1.2f;
		}
	}
	
	/// <summary>
	/// There are two paths. With a Spine animation, its "pop" event triggers the burst; without
	/// one, a 1.5 s wait takes its place. Either way the burst plays the effects and sound, creates
	/// the prizes if needed and flies them out through MoveRewards, which receives onComplete.
	/// </summary>
	public	void	PlayDisplayReward(System.Action onComplete = null)
	{
		if (mSpineAnim != null)
		{
			// The static sprite is hidden a moment after the Spine object appears.
			Wait.For(0.1f, () => { PresentImage.gameObject.SetActive(false); });
			mSpineAnim.GameObj.SetActive(true);
		} else
			mBuildUp.gameObject.transform.GetChild(0).gameObject.SetActive(false);

		mBuildUp.Play();
		mSwellSFX = AudioManager.Instance.PlayCue("Audio/Cues/" + GameUtils.FirstRetSFXName(mPresentName));
		
		if (mSpineAnim != null)
		{
			// The Spine object hides itself once the open animation ends.
			mSpineAnim.PlayAnimation("open", false, () =>
			{
				mSpineAnim.GameObj.SetActive(false);
			}, 1.0f);
			
			mSpineAnim.ActionOnEvent("pop", () => // Handle particle trigger in animation
			{
				AudioManager.Instance.PlayCue("Audio/Cues/" + GameUtils.SecondRetSFXName(mPresentName));
				mExplode.Play();
				mPresentShrapnel.Play();
				
				if (mRCRUIs.Count == 0)
					CreateRewards();

				MoveRewards(onComplete);
			});			
		} else
		{
			Wait.For(1.5f, () => { // Handle particle trigger on a wait, auto animation settings for older .PNG types
				if (mFinishedAllAnims) // A tap mid-way has already skipped to the prizes
					return;
				
				PresentImage.gameObject.SetActive(false);
				AudioManager.Instance.PlayCue("Audio/Cues/" + GameUtils.SecondRetSFXName(mPresentName));
				mExplode.Play();
				mPresentShrapnel.Play();
				
				if (mRCRUIs.Count == 0)
					CreateRewards();

				MoveRewards(onComplete);
			});
		}
	}
	
	/// <summary>
	/// Per prize, three sequences (scale, Y and X) start together at time 0 and each lasts 1 s:
	/// scale takes 0.6 + 0.4, and the moves take 0.3 + 0.7 of destinationTime.
	/// </summary>
	private void	MoveRewards(System.Action onComplete)
	{
		// Physically move the RCR's on an arc
        float destinationTime = 1.0f;
		float startTime = 0.0f;
		
		mOpenComp = Tween.CreateComp("RetentionOpenGift");
        for (int ii=0; ii < mRCRUIs.Count; ++ii)
        {
			mRCRUIs[ii].ShowGlory();
			
			RectTransform rect = mRCRUIs[ii].gameObject.GetComponent<RectTransform>();
			Vector3 dest = mRCRUIs[ii].FinalDestination;
			// onComplete is attached to the scale sequence of every prize, not to just one of
			// them.
			TweenSequence sizeSeq = mOpenComp.AddSequence(mRCRUIs[ii].gameObject, onComplete, startTime);
			sizeSeq.AddClip(Tween.ScaleTo(Vector3.one*1.7f, 0.6f, EaseType.EaseOutQuad, 0));
			sizeSeq.AddClip(Tween.ScaleTo(Vector3.one*1.2f, 0.4f, EaseType.EaseInQuad, 0));
			
			// Y
			TweenSequence yseq = mOpenComp.AddSequence(mRCRUIs[ii].gameObject, null, startTime);
			yseq.AddClip(Tween.UIMoveBy(rect,new Vector3(0, 80, 0), destinationTime * 0.3f, EaseType.EaseOutQuad));
			// Rises 80, then moves by -80 plus the gap to dest.y, so the net move lands on dest.y;
			// for example, from y 0 to dest.y 10 the steps are +80 and then -70.
			yseq.AddClip(Tween.UIMoveBy(rect,new Vector3(0, (-80) + dest.y - rect.anchoredPosition.y, 0), destinationTime * 0.7f, EaseType.EaseInOutQuad));
			
			// X
			TweenSequence xseq = mOpenComp.AddSequence(mRCRUIs[ii].gameObject, null, startTime);
           // The two halves add up to dest.x relative to the starting x, linear first and easing
           // out second, which bends the rising path into an arc.
           xseq.AddClip(Tween.UIMoveBy(rect, new Vector3(0.5f * dest.x, 0, 0),destinationTime * 0.3f, EaseType.Linear));
           xseq.AddClip(Tween.UIMoveBy(rect, new Vector3(0.5f * dest.x, 0, 0), destinationTime * 0.7f, EaseType.EaseOutCubic));
        }
			
		mOpenComp.Play();
	}
	
    private string FormatTitle(string s)
    {
        // For example, "Spring^Fest" becomes "SPRING" and "FEST" on two lines.
        return s.Replace('^', '\n').ToUpper();
    }
	
	public	void	HandleCollect()
	{
		// The reward is granted on the first tap only, whatever state the animation is in.
		if (!mRewardCollected)
		{
			mRewardCollected = true;
			
			ButtonText.text = "DONE";
			
            EpisodeManager.Instance.GiveEpisodeReward();
		}
		
		// The first tap starts the opening; a tap before it finishes skips to the final layout and
		// marks it finished; any tap after that removes the dialog.
		if (!mOpenSeqPlaying)
		{
			mOpenSeqPlaying = true;
			PlayDisplayReward(FinishedAnimating);
		}
		else if (!mFinishedAllAnims)
		{
			SkipToDisplayRewardWithBurst();
			FinishedAnimating();
		}
		else
			DialogManager.Instance.Remove("EventRewardDialog");
	}
    
    private void FinishedAnimating()
    {
		// The skip path in HandleCollect also sets this, so the fallback timer in
		// PlayDisplayReward sees the skip and returns early.
		mFinishedAllAnims = true;

    }
}
