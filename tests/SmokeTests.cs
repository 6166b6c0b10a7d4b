/*
 * Initialize's Start returns true; SelectFocusLevel's Start returns false.
 */
using Xunit;

public class SmokeTests
{
	[Fact]
	public void InitializeSucceedsAndSelectFocusLevelIsAPlainAction()
	{
		Assert.True(new Smoke_Initialize().Start());
		Assert.False(new Smoke_SelectFocusLevel().Start());
	}
}
