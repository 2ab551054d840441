using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests : GameTest
{
	[Fact]
	public void FirstLaunchStoresDefaultsConnectsOnceAndPlaysMenuMusic()
	{
		// A second load must neither reconnect nor add another purchase handler, so the list holds
		// GameTest's no-op and one more.
		Load("MainMenu");
		Load("MainMenu");

		Assert.Equal(1, PlayerPref.GetPlayerLevel());
		Assert.True(PlayerPrefs.HasKey("GameXp") && PlayerPrefs.HasKey("HighestScore_Classic") && PlayerPrefs.HasKey("HighestScore_Time"));
		Assert.Equal(0.7f, PlayerPrefs.GetFloat("SoundVolume"));
		Assert.Equal(0.4f, PlayerPrefs.GetFloat("MusicVolume"));
		Assert.True(PlayerPrefs.HasKey("TimeRushActive") && PlayerPrefs.HasKey("RateUsStatus") && PlayerPrefs.HasKey("TimeRushTryCount"));
		Assert.Equal(GPConnectionState.STATE_CONNECTED, GooglePlayConnection.state);
		Assert.Single(Regex.Matches(Log, "Game services: STATE_CONNECTED"));
		Assert.Equal(2, AndroidInAppPurchaseManager.ActionProductPurchased.GetInvocationList().Length);
		Assert.Contains("Sound MenuMusic at volume 0.4", Log);
	}

	[Fact]
	public void XpPastTheRequirementRaisesTheLevelOnceAndShowsTheRewardEarned()
	{
		// 150 XP against the 100 needed at level 1 gives one level, and the XP afterwards is 0
		// rather than the 50 left over; the slider then shows the 130 needed at level 2.
		Prefs("PlayerLevel", 1);
		Prefs("GameXp", 150);
		Load("MainMenu");

		Assert.Equal("LVL 2", TextOf("PlayerLevelText"));
		Assert.Equal(0, PlayerPref.GetGameXp());
		Assert.Equal("LevelSlider: 0/130", Screen.Split('\n').Single(l => l.StartsWith("LevelSlider")).Trim());
		Assert.Equal("Bomb Level 2", TextOf("RewardText"));
		Assert.Equal("10% Faster Power Gain", TextOf("NextRewardInfoText"));
		Player.Click("OK");
		Assert.Null(Shown<Button>("OK"));
	}

	[Fact]
	public void MaxLevelHidesTheSliderAndReward()
	{
		// Level 18 is the top level, so nothing is left to earn.
		Prefs("PlayerLevel", 18);
		Load("MainMenu");

		Assert.Equal("Max Level", TextOf("MaxLevelText"));
		Assert.Null(Shown<Slider>("LevelSlider"));
		Assert.Null(Shown<Text>("NextRewardInfoText"));
	}

	[Fact]
	public void BottomHintIsOneOfTheFour()
	{
		Load("MainMenu");

		// The hint is picked at random; GameTest seeds Random with 3, but the test accepts any of
		// the four.
		Assert.Contains(TextOf("BottomHintText"), new[] { "You gain 25% more XP in Time Rush mode", "Use the Bomb wisely, you may need it later",
			"You gain more Xp with more match count and multiplier", "Follow us : www.facebook.com/examplegame" });
	}

	[Fact]
	public void RateUsOpensFromLevelFourUntilAnswered()
	{
		// The prompt shows from level 4 while the status is 0. Rating stores 3 and opens the store
		// page, cancelling stores 1, and at level 3 the prompt stays away.
		Prefs("PlayerLevel", 4);
		Prefs("RateUsStatus", 0);
		Load("MainMenu");

		Player.Click("Rate");
		Assert.Equal(3, PlayerPref.GetRateUsStatus());
		Assert.Contains("Opening the rating page market://", Log);
		Assert.Null(Shown<Button>("Rate"));
		Load("MainMenu");
		Assert.Null(Shown<Button>("Rate"));

		Prefs("RateUsStatus", 0);
		Load("MainMenu");
		Player.Click("Cancel");
		Assert.Equal(1, PlayerPref.GetRateUsStatus());
		Assert.Null(Shown<Button>("Cancel"));
		Prefs("PlayerLevel", 3);
		Prefs("RateUsStatus", 0);
		Load("MainMenu");
		Assert.Null(Shown<Button>("Rate"));
	}

	[Fact]
	public void LockedTimeRushTriesToBuyAndTheUnpaidAnswerShowsAProblem()
	{
		Load("MainMenu");
		Load("MainMenu");
		Assert.Equal("Unlock Time Rush", TextOf("TimeRushButtonText"));

		Player.Click("TimeRush");
		Assert.True(Shown<Button>("TimeRush").interactable);
		Assert.Equal("There was a problem with your purchase! Please try again later.", TextOf("MessageText"));
		Assert.Equal("MainMenu", Engine.SceneName);
		Player.Click("OK");
		Assert.Null(Shown<Text>("MessageText"));
	}

	[Fact]
	public void TimeRushTrialCountsTwoTriesFromLevelTwo()
	{
		Prefs("PlayerLevel", 2);
		PlayerPref.SetTutorialStatus(true);
		// From level 2 the first two presses start Time Rush for free, each one added to the try
		// count, and the third visit shows the button as a purchase again.
		for (int tries = 1; tries <= 2; tries++) {
			Load("MainMenu");
			Assert.Equal("Free try", TextOf("TimeRushTryInfo"));
			Assert.Equal("Time Rush", TextOf("TimeRushButtonText"));
			Player.Click("TimeRush");
			Engine.Step();
			Assert.Equal("SlideScene", Engine.SceneName);
			Assert.Equal(GameMaster.GameModeType.Time, GameMaster.GameMode);
			Assert.Equal(tries, PlayerPref.GetTimeRushTryCount());
		}
		Load("MainMenu");
		Assert.Null(Shown<Text>("TimeRushTryInfo"));
		Assert.Equal("Unlock Time Rush", TextOf("TimeRushButtonText"));
	}

	[Fact]
	public void PlayStartsTheTutorialUntilItIsDoneThenAClassicGame()
	{
		Load("MainMenu");
		Player.Click("Play");
		Engine.Step();
		Assert.Equal(GameMaster.GameModeType.Tutorial, GameMaster.GameMode);
		Assert.Equal("Slide the row right to move the objects", TextOf("InfoText"));

		PlayerPref.SetTutorialStatus(true);
		Load("MainMenu");
		Player.Click("Play");
		Engine.Step();
		Assert.Equal(GameMaster.GameModeType.Slide, GameMaster.GameMode);
		Assert.Null(Shown<Text>("InfoText"));
	}

	[Fact]
	public void OptionsSetVolumesShowCreditsAndRestoreTimeRush()
	{
		AndroidInAppPurchaseManager.instance.inventory.Purchases.Add("timerush");
		Load("MainMenu");
		Player.Click("Options");
		Assert.Equal(0.7f, Shown<Slider>("Sound").value);
		Assert.Equal(0.4f, Shown<Slider>("Music").value);
		Assert.True(Shown<Button>("Restore").interactable);

		// The sound slider applies to AudioManager at once, and both volumes are found stored
		// after Continue.
		Player.SetSlider("Sound", 0.2f);
		Assert.Equal(0.2f, AudioManager.SoundVolume);
		Player.SetSlider("Music", 0.1f);
		Player.Click("Credits");
		Assert.Null(Shown<Text>("PlayerLevelText"));
		Player.Click("Back");
		Assert.NotNull(Shown<Text>("PlayerLevelText"));
		Player.Click("Restore");
		Assert.True(PlayerPref.IsTimeRushActive());
		Assert.Equal("Time Rush", TextOf("TimeRushButtonText"));
		Player.Click("Continue");
		Assert.Null(Shown<Slider>("Sound"));
		Assert.Equal(0.2f, PlayerPref.GetSoundVolume());
		Assert.Equal(0.1f, PlayerPref.GetMusicVolume());

		Player.Click("Options");
		// Once Time Rush is active, Restore is disabled.
		Assert.False(Shown<Button>("Restore").interactable);
		Player.Click("Tutorial");
		Engine.Step();
		Assert.Equal(GameMaster.GameModeType.Tutorial, GameMaster.GameMode);
		Assert.Equal("SlideScene", Engine.SceneName);
	}

	[Fact]
	public void LeaderboardShowsTheBestScoreOfEachBoard()
	{
		// Two Classic games of 40 and 25 and one Time Rush game of 12; each board reports its best
		// score.
		foreach (int score in new[] { 40, 25 }) {
			Game(GameMaster.GameModeType.Slide).Score = score;
			GameMaster.Instance.GameOver();
		}
		Game(GameMaster.GameModeType.Time).Score = 12;
		GameMaster.Instance.GameOver();
		Load("MainMenu");

		Player.Click("Leaderboard");
		Assert.Contains("YOUR_CLASSIC_LEADERBOARD_ID: 40", Log);
		Assert.Contains("YOUR_RUSH_LEADERBOARD_ID: 12", Log);
	}

	[Fact]
	public void EscapeQuits()
	{
		Load("MainMenu");
		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void MenuLightsFireNowAndThenButNotWithinTheirWait()
	{
		Load("MainMenu");
		var lights = Engine.Find<MenuButtonAnimations>().Single().SliderAnimator;
		var firedAt = new System.Collections.Generic.List<float>();
		// The time of every frame that adds a light trigger is recorded; over 3000 frames there
		// must be more than one trigger, and consecutive triggers must be at least 2 seconds
		// apart.
		for (int frame = 0; frame < 3000; frame++) {
			int before = lights.triggers.Count;
			Engine.Step();
			if (lights.triggers.Count > before) firedAt.Add(Time.time);
		}
		Assert.True(firedAt.Count > 1);
		Assert.All(firedAt.Zip(firedAt.Skip(1), (a, b) => b - a), gap => Assert.True(gap >= 2));
	}
}
