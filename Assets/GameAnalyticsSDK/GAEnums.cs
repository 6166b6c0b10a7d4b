/*
 * Enumerations for GameAnalytics calls: gender, resource flow direction, progression status,
 * platform and error severity.
 */
namespace GameAnalyticsSDK
{
	public enum GAGender
	{
		Male = 1,
		Female = 2
	}
	
	public enum GAResourceFlowType
	{
		Source = 1,
		Sink = 2
	}
	
	public enum GAProgressionStatus
	{
		Start = 1,
		Complete = 2,
		Fail = 3
	}

	public enum GAPlatform
	{
		None = 0,
		iOS = 1,
		Android = 2
	}

	/// <summary>
	/// Sign-up platform values start at 0, unlike GAPlatform, where 0 means None.
	/// </summary>
	public enum GAPlatformSignUp
	{
		iOS = 0,
		Android = 1
	}

	public enum GAErrorSeverity
	{
		Debug = 1,
		Info = 2,
		Warning = 3,
		Error = 4,
		Critical = 5
	}
}
