/*
 * Simulates occasional gusts of wind sweeping across the scene and makes objects sway in them.
 * VFXWind is one lazily created shared instance: each WindBehavior registers its x position in
 * Start to widen the swept range, reads a wind value for its x every frame, and turns that value
 * into a damped spring rotation about z. VFXWind is not a component, so its Update starts and
 * moves gusts only when something calls it.
 */
using UnityEngine;
using UnityEngine.UI;

public class VFXWind
{
	private	const float kMinWindSpeed = 0.5f;
	private	const float kMaxWindSpeed = 2.0f;
	private const float kMinWindStrength = 0.1f;
	private	const float kMaxWindStrength = 1.0f;
	private	const float kWindFalloff = 0.01f;
	
	// Singleton
	private	static		VFXWind			s_singleton = null;
	
	public	static	VFXWind		Instance
	{
		get
		{
			if (s_singleton == null)
				s_singleton = new VFXWind();
			
			return s_singleton;
		}
	}
	
	public		bool		Initialize(float frequency, float strength)
	{
		mWindStrengthModifier = strength;
		// Frequency scales how fast the chance of a gust grows; for example, a frequency of 1 adds
		// 10 percentage points per second.
		mWindProbabilityIncrease = 10.0f * frequency;
		return true;
	}
	
	public		void		RegisterWindBehavior(Vector3 pos)
	{
		if (pos.x < mWindMinPos)
		{
			mWindMinPos = pos.x;
		}
		if (pos.x > mWindMaxPos)
		{
			mWindMaxPos = pos.x;
		}
		
		// Positions are normalised to 0..1 over the registered span; a span of 1 unit or less
		// keeps the previous inverse range, which starts at 1.
		float range = mWindMaxPos - mWindMinPos;
		
		// Sanity check
		if (range > 1.0f)
		{
			mWindInvRange = 1.0f / range;
		}
	}
	
	public		void		Shutdown()
	{
		// Nothing at the moment.
	}
	
	public		void		Update()
	{
		float dt = Time.deltaTime;
		
		if (!mWindActive)
		{
			// The gust chance, in percent, climbs each frame until a roll succeeds; it then resets
			// to 1, and a gust with random speed and strength starts at position 0.
			mWindProbability += dt * mWindProbabilityIncrease;
			if (Random.value * 100.0f < mWindProbability)
			{
				mWindPos = 0.0f;
				mWindSpeed = Random.Range(kMinWindSpeed, kMaxWindSpeed);
				mWindStrength = Random.Range(kMinWindStrength, kMaxWindStrength);
				mWindProbability = 1.0f;
				mWindActive = true;
			}
		}
		else
		{
			// The gust front crosses the normalised span 0..1; at speed 0.5 that takes 2 s.
			mWindPos += mWindSpeed * dt;
			if (mWindPos > 1.0f)
			{
				mWindActive = false;
			}
		}
	}
	
	// Given your X position. Get magic wind value.
	// Note: VFXWind has to be registered on the wind affected object, at least once in order 
	//  to work properly.
	public		float		GetWindValue(float xPos) 
	{
		if (!mWindActive) 
			return 0.0f;
		
		// Strength is full within 0.1 of the gust front (squared distance 0.01) and falls off as
		// 0.01 over the squared distance beyond it, so a point 0.2 away gets a quarter.
		xPos = (xPos - mWindMinPos) * mWindInvRange;
		float x = xPos - mWindPos;
		x *= x;
		if (x > kWindFalloff)
		{
			return mWindStrength * Mathf.Min(1.0f, kWindFalloff / x) * mWindStrengthModifier;
		}
		return mWindStrength * mWindStrengthModifier;
	}
	
	/// <summary>
	/// The bounds start inverted so that the first registered position sets both of them.
	/// </summary>
	private		float		mWindMinPos = 999999.0f;
	private		float		mWindMaxPos = -999999.0f;
	private		float		mWindInvRange = 1.0f;
	
	
	private		float		mWindProbability;
	private		float		mWindProbabilityIncrease = 10.0f;		// Higher = more often.
	
	private		float		mWindPos;
	private		float		mWindSpeed = 0.1f;
	
	private		bool		mWindActive;
	private		float		mWindStrengthModifier = 1.0f;
	private		float		mWindStrength = 1.0f;
}

public class WindBehavior : MonoBehaviour 
{
	public		bool		mReverseDirection = false;

	public		float		mSpringK = 2.0f;
	public		float		mSpringDamp = 0.1f;
	
	void Start() 
	{
		mOriginalRotation = transform.localRotation.eulerAngles.z;
		VFXWind.Instance.RegisterWindBehavior(transform.position);
		
		// A random starting spin between -1 and 1 keeps objects out of step with each other.
		mAngularVelocity = Random.Range(-0.5f, 0.5f) * 2.0f;
	}
		
	void Update() 
	{
		float wind = VFXWind.Instance.GetWindValue(transform.position.x);
		if (mReverseDirection) wind *= -1.0f;
		
		// Wind speeds up the sway; then a spring on the offset from the original angle, plus a
		// damping term, pulls it back each frame.
		mAngularVelocity -= wind * Time.deltaTime;
		
		mRotation +=  mAngularVelocity * Time.deltaTime;
		
		// Calculate the force using a spring.
		mForce = mSpringK * (-mRotation) - mSpringDamp * mAngularVelocity;
		
		mAngularVelocity += mForce * Time.deltaTime;
		
		Vector3 targetAngles = transform.localRotation.eulerAngles;
		// The swing is an offset added to the z angle captured in Start; the x and y angles stay
		// as they are.
		targetAngles.z = mOriginalRotation + mRotation;
		
		Quaternion newRot = new Quaternion();
		newRot.eulerAngles = targetAngles;
		transform.localRotation = newRot;
	}
	
	private		float		mOriginalRotation = 0.0f;
	private		float		mRotation = 0.0f;
	private		float		mAngularVelocity = 0.0f;
	
	// Per frame state
	private		float		mForce = 0.0f;
}
