using UnityEngine;
using Xunit;

public class WindTests
{
	[Fact]
	public void GustsCrossTheWholeRangeOfObjectsRegisteredRightToLeftAndSwayThem()
	{
		Game main = Scene.Main;
		GameObject right = new GameObject("Right");
		right.transform.localPosition = new Vector3(100, 0, 0);
		right.AddComponent<WindBehavior>();
		new GameObject("Left").AddComponent<WindBehavior>();

		// The chance of a gust reaches certainty within ten seconds, and a gust lasts two at most.
		float strongest = 0;
		for (int frame = 0; frame < 13 * 30; ++frame)
		{
			EngineLoop.Play(1.0f / 30);
			strongest = System.Math.Max(strongest, VFXWind.Instance.GetWindValue(100));
		}
		Assert.True(strongest >= 0.1f, "the gust front never reached the rightmost object");
		Assert.NotEqual(0, right.transform.localRotation.eulerAngles.z);
	}
}
