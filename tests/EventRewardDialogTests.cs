/*
 * Drives the event reward dialog frame by frame: a first collect tap opens the present and lays
 * out the prizes, and a second closes the dialog, grants the goodies and moves to the next
 * episode. Open and Dispose reset the shared singletons around each test.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class EventRewardDialogTests : IDisposable
{
	private readonly Episode mNext = new Episode { DisplayName = "Summer Fair" };

	private EventRewardController Open(int prizes)
	{
		Game main = Scene.Main;
		SaveLoadManager.Instance.GetSaveLoadFile().Goodies.Clear();
		Episode festival = new Episode { DisplayName = "Spring^Festival" };
		for (int ii = 0; ii < prizes; ++ii)
			festival.Data.Prizes.Goodies.Add(new RCR { ID = (RCRID)(ii % 3), Count = 10 + ii });
		EpisodeManager.Instance.Episodes = new List<Episode> { festival, mNext };
		EpisodeManager.Instance.ParseCurrentAndUpcoming();
		EventRewardController dialog = (EventRewardController)DialogManager.Instance.Add("EventRewardDialog");
		// One second of frames runs before any assertion or tap.
		Scene.Play(1);
		return dialog;
	}

	private static void AssertPrizesInPlace(EventRewardController dialog, params string[] counts)
	{
		List<RCRUIController> prizes = dialog.Modules.Cast<RCRUIController>().ToList();
		Assert.Equal(counts, prizes.Select(p => p.Count.text));
		foreach (RCRUIController prize in prizes)
		{
			Assert.Equal(prize.FinalDestination.x, prize.transform.localPosition.x, 2);
			Assert.Equal(prize.FinalDestination.y, prize.transform.localPosition.y, 2);
			Assert.Equal(1.2f, prize.transform.localScale.x, 3);
		}
	}

	public void Dispose()
	{
		// Removing the dialog and playing a second of frames leaves no dialog behind for the next
		// test, since the singletons are shared.
		DialogManager.Instance.Remove("EventRewardDialog");
		Scene.Play(1);
	}

	[Fact]
	public void CollectingGrantsThePrizesOnceFliesThemToTheirPlacesAndClosesOnTheNextEpisode()
	{
		EventRewardController dialog = Open(3);
		Assert.Equal("SPRING\nFESTIVAL", dialog.EventTitle.text);
		Assert.Equal(40, dialog.Panel.GetComponent<RectTransform>().sizeDelta.y);
		Assert.Equal(0, dialog.Panel.transform.localPosition.y, 2);

		dialog.HandleCollect();
		Assert.Equal("DONE", dialog.ButtonText.text);
		Scene.Play(2);
		AssertPrizesInPlace(dialog, "x10", "x11", "x12");

		dialog.HandleCollect();
		Scene.Play(1);
		Assert.Null(GameObject.Find("EventRewardDialog"));
		Assert.Same(mNext, EpisodeManager.Instance.Current);
		// The goodies match the counts one to one, so the prizes were granted exactly once despite
		// two collect taps.
		Assert.Equal(new Dictionary<RCRID, int> { [RCRID.Coins] = 10, [RCRID.Lives] = 11, [RCRID.Boosters] = 12 },
			SaveLoadManager.Instance.GetSaveLoadFile().Goodies);
	}

	[Fact]
	public void ATapWhileThePresentOpensSkipsToThePrizesInPlace()
	{
		EventRewardController dialog = Open(3);
		dialog.HandleCollect();
		Scene.Play(0.3f);
		// At 0.3 seconds the present is still opening, and no prizes are laid out yet.
		Assert.Empty(dialog.Modules);

		dialog.HandleCollect();
		Scene.Play(2);
		AssertPrizesInPlace(dialog, "x10", "x11", "x12");
		Assert.NotNull(GameObject.Find("EventRewardDialog"));
	}

	[Fact]
	public void FourPrizesLogAWarningAndLayOutNone()
	{
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		// Console output is captured so the warning can be read, and it is restored in finally
		// even if an assertion fails.
		Console.SetOut(log);
		try
		{
			EventRewardController dialog = Open(4);
			dialog.HandleCollect();
			Scene.Play(2);
			Assert.Empty(dialog.Modules);
		}
		finally
		{
			Console.SetOut(console);
		}
		Assert.Contains("Warning: [Data] Warning! Unexpected number of Goodies in RetentionReward!", log.ToString());
	}

	[Fact]
	public void APresentWithNoSkeletonStillLaysOutItsPrizesAndATapMidWaySkipsThere()
	{
		string skeleton = Path.Combine(AppContext.BaseDirectory, "Resources", "PresentSpine_Gigantic2.json");
		// The skeleton file is moved aside to test the path without it, and moved back in finally.
		File.Move(skeleton, skeleton + ".hidden");
		try
		{
			EventRewardController dialog = Open(1);
			dialog.HandleCollect();
			Scene.Play(3);
			AssertPrizesInPlace(dialog, "x10");

			// Dispose closes the first dialog before the second one is opened.
			Dispose();
			dialog = Open(3);
			dialog.HandleCollect();
			Scene.Play(0.3f);
			dialog.HandleCollect();
			Scene.Play(2);
			AssertPrizesInPlace(dialog, "x10", "x11", "x12");
		}
		finally
		{
			File.Move(skeleton + ".hidden", skeleton);
		}
	}
}
