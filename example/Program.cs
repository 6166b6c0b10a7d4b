// The start. It does only the engine's part: makes the scene's "Main" object with Game, plays frames,
// delivers taps and Android's replies, and prints what the game's objects then hold.
using System;
using System.Linq;
using UnityEngine;

// Adding the component calls Game.Awake at once, so Game.Instance is set before anything below
// runs; Reply later finds this object by its name.
new GameObject("Main").AddComponent<Game>();

Console.WriteLine("== Share through Android's share sheet");
NativeShare.Instance.Share("3 stars on level 12!", "/sdcard/level12.png", "", "", PrintShare);
// The same reply is sent twice, so the output shows what a second answer to one share does.
Reply("{\"completed\":true,\"error\":false,\"activityType\":\"com.example.chat\"}");
Reply("{\"completed\":true,\"error\":false,\"activityType\":\"com.example.chat\"}");

Console.WriteLine("== Share straight to one app");
NativeShare.Instance.ShareDirect("/sdcard/level12.png", "com.example.photos", "3 stars on level 12!", PrintShare);
Reply("{\"completed\":false,\"error\":false,\"activityType\":\"com.example.photos\"}");

Console.WriteLine("== Achievements");
Achievements achievements = new Achievements();
Console.WriteLine("No levels: newly met = " + achievements.EvaluateAchievements());
// Levels 1 to 3 get 1 star each, 3 stars in all, and scores that sum to 1500 + 2000 + 1800 = 5300.
int[] stars = { 1, 1, 1 };
int[] scores = { 1500, 2000, 1800 };
for (int ii = 0; ii < stars.Length; ++ii)
{
	Game.Instance.LevelsList.Add(new Level { ID = ii + 1 });
	SaveLoadManager.Instance.GetSaveLoadFile().Levels[ii + 1] = new LevelSaveData { StarCount = stars[ii], Score = scores[ii] };
}
Console.WriteLine("3 stars, score 5300: newly met = " + achievements.EvaluateAchievements());
// Nothing has changed since the last call, so this line shows what a repeated evaluation reports.
Console.WriteLine("Again: newly met = " + achievements.EvaluateAchievements());
// Level 1 goes from 1 to 3 stars, making 3 + 1 + 1 = 5 stars in all.
SaveLoadManager.Instance.GetSaveLoadFile().Levels[1].StarCount = 3;
Console.WriteLine("5 stars: newly met = " + achievements.EvaluateAchievements());

Console.WriteLine("== Event reward dialog");
Episode festival = new Episode { DisplayName = "Spring^Festival" };
festival.Data.Prizes.Goodies.Add(new RCR { ID = RCRID.Coins, Count = 500 });
festival.Data.Prizes.Goodies.Add(new RCR { ID = RCRID.Lives, Count = 3 });
festival.Data.Prizes.Goodies.Add(new RCR { ID = RCRID.Boosters, Count = 2 });
EpisodeManager.Instance.Episodes.Add(festival);
EpisodeManager.Instance.Episodes.Add(new Episode { DisplayName = "Summer Fair" });
// The festival is the first unrewarded episode, so it becomes Current and Summer Fair becomes
// Upcoming.
EpisodeManager.Instance.ParseCurrentAndUpcoming();
// The cast needs the first DialogController on the EventRewardDialog prefab to be an
// EventRewardController.
EventRewardController dialog = (EventRewardController)DialogManager.Instance.Add("EventRewardDialog");
PrintDialog("Opened");
// Thirty frames of 1/30 s make one second, in which Game.Update advances the dialog's tweens.
EngineLoop.Play(1.0f / 30, 30);
PrintDialog("Slid in");
// Called directly in place of a tap.
dialog.HandleCollect();
PrintDialog("Tapped");
EngineLoop.Play(1.0f / 30, 60);
PrintDialog("Present opened");
// The loop's cast requires every module of the dialog to be an RCRUIController.
foreach (RCRUIController prize in dialog.Modules)
	Console.WriteLine($"  prize {prize.Count.text} at {prize.transform.localPosition}, scale {prize.transform.localScale}");
dialog.HandleCollect();
EngineLoop.Play(1.0f / 30, 30);
Console.WriteLine("Tapped again: dialog exists = " + (GameObject.Find("EventRewardDialog") != null) + ", current episode: " + EpisodeManager.Instance.Current.DisplayName);

void PrintDialog(string step)
{
	string goodies = string.Join(", ", SaveLoadManager.Instance.GetSaveLoadFile().Goodies.Select(g => g.Key + " " + g.Value));
	// Newlines in the title are printed as \n so each step stays on one line.
	Console.WriteLine($"{step}: title \"{dialog.EventTitle.text.Replace("\n", "\\n")}\", panel at {dialog.Panel.transform.localPosition}, "
		+ $"size {dialog.Panel.GetComponent<RectTransform>().sizeDelta}, button \"{dialog.ButtonText.text}\", rewards [{goodies}]");
}

Console.WriteLine("== Wind");
Transform right = Plant("Grass_Right", 100);
Transform left = Plant("Grass_Left", 0);
// Twelve seconds of 30 frames each; each second prints the largest wind value sampled at the right
// plant's x, which is 100 since it has no parent.
for (int second = 1; second <= 12; ++second)
{
	float gust = 0;
	for (int frame = 0; frame < 30; ++frame)
	{
		EngineLoop.Play(1.0f / 30);
		gust = Math.Max(gust, VFXWind.Instance.GetWindValue(right.position.x));
	}
	Console.WriteLine($"t={second,2}s  strongest gust at x=100: {gust:F2}  sway: left {left.localRotation.eulerAngles.z:F2}, right {right.localRotation.eulerAngles.z:F2}");
}

Console.WriteLine("== Smoke flow actions");
Console.WriteLine("Smoke_Initialize.Start() = " + new Smoke_Initialize().Start());
Console.WriteLine("Smoke_SelectFocusLevel.Start() = " + new Smoke_SelectFocusLevel().Start());

static void PrintShare(bool success, string socialActivity)
{
	Console.WriteLine($"Share callback: success={success}, activity={socialActivity}");
}

static void Reply(string json)
{
	Console.WriteLine("Android replies: " + json);
	// SendMessage calls SocialSharingCallback on every behaviour of Main, so the receiver must be
	// a component on that object.
	GameObject.Find("Main").SendMessage("SocialSharingCallback", json);
}

// AddComponent runs Awake at once; Start and Update come only from EngineLoop.Play.
static Transform Plant(string name, float x)
{
	GameObject go = new GameObject(name);
	go.transform.localPosition = new Vector3(x, 0, 0);
	go.AddComponent<WindBehavior>();
	return go.transform;
}
