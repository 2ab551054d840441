/*
 * Checks the flow around the board: Time Rush's timed drops, the hardness steps of both modes, the
 * score screen's XP and high score, the pause menu, the tutorial driven by the Moves table, and
 * the sound and music volumes. Elapsed time is faked either with Player.Wait or by moving
 * Time.time.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameFlowTests : GameTest
{
	/// <summary>
	/// Counts occupied cells, since the Unity object-to-bool conversion treats empty cells as
	/// false.
	/// </summary>
	static int Shapes() { return Board.Cast<Item>().Count(i => i); }

	[Fact]
	public void TimeRushBringsShapesOnATimerAndSlidesBringNone()
	{
		var game = Game(GameMaster.GameModeType.Time);
		// In Time Rush the first shape reaches the board between 1.6 and 2 seconds in, and the
		// second by 3.6 seconds, with no slide.
		Player.Wait(1.6f);
		Assert.Equal(0, Shapes());
		Player.Wait(0.4f);
		Assert.Equal(1, Shapes());
		Player.Wait(1.6f);
		Assert.Equal(2, Shapes());
		Player.Drag(2.5f, 0.5f, 0.5f, 0.5f);
		Engine.Step();
		// A slide still counts in this mode but queues nothing.
		Assert.Equal(1, game.TotalSlideCount);
		Assert.False(game.CreateNewitemsNextTurn);
	}

	[Fact]
	public void HardnessStepsGoByCreationsInClassicAndByTimeInTimeRush()
	{
		var game = Game(GameMaster.GameModeType.Slide);
		foreach (var (creations, shapes) in new[] { (30, 4), (31, 5), (91, 6), (251, 7), (501, 8) }) {
			// Passing 30, 90, 250 and 500 creations each raises MaxShapeCount by one, from 4 up to
			// 8.
			Set(game, "CreateCount", creations);
			Engine.Step();
			Assert.Equal(shapes, Get<int>(game, "MaxShapeCount"));
		}

		game = Game(GameMaster.GameModeType.Time);
		foreach (var (seconds, shapes, atOnce, locked, cooldown) in new[] { (29, 4, 1, false, 1.5f), (61, 5, 1, true, 1.5f),
			(91, 5, 2, true, 1.5f), (121, 6, 2, true, 1.4f), (241, 7, 2, true, 1.3f), (361, 8, 2, true, 1.2f), (721, 8, 2, true, 1f) }) {
			// Time.timeSinceLevelLoad is time minus the load time, so this fakes the seconds
			// played without stepping through them.
			Time.time = Engine.levelLoadTime + seconds;
			Engine.Step();
			Assert.Equal(shapes, Get<int>(game, "MaxShapeCount"));
			Assert.Equal(atOnce, Get<int>(game, "MaxItemCreateCount"));
			Assert.Equal(locked, game.AllowLockedItems);
			// The cooldown is compared after rounding to three decimals.
			Assert.Equal(cooldown, Get<float>(game, "NewItemCooldown"), 3);
		}
	}

	[Fact]
	public void ScoreScreenShowsTheGameStoresXpAndANewHighScoreThenReturnsToTheMenu()
	{
		Prefs("PlayerLevel", 1);
		Prefs("GameXp", 10);
		Prefs("HighestScore_Classic", 50);
		var game = Game(GameMaster.GameModeType.Slide);
		game.Score = 60;
		game.TotalSlideCount = 7;
		game.TotalMatchCount = 12;
		game.Bonus = 5;
		// At level 1 with 10 XP, a score of 60 beats the best of 50: the game gives 4 XP, stores
		// 60 as the Classic high score and shows the new-high-score line in place of the old best.
		game.GameOver();

		Assert.Equal(new[] { "60", "7", "12", "+ 4 XP", "Level 1 :", "New High Score!" },
			new[] { "FinalScore", "SlideCount", "MatchCount", "GameXp", "LevelText", "NewHighScoreInfo" }.Select(TextOf));
		Assert.Null(Shown<Text>("HighestScore"));
		Assert.Equal(60, PlayerPref.GetHighestScore_Classic());
		Assert.Equal(14, PlayerPref.GetGameXp());
		// The XP slider starts at the old 10 and reaches 14 within a second.
		Assert.Equal(10, Shown<Slider>("XpSlider").value);
		Player.Wait(1);
		Assert.Equal(14, Shown<Slider>("XpSlider").value);

		Player.Click("Back");
		Engine.Step();
		Assert.Equal(14, Shown<Slider>("LevelSlider").value);
	}

	[Fact]
	public void TimeRushScoreGainsAQuarterMoreXpAndMaxLevelGainsNone()
	{
		Prefs("PlayerLevel", 2);
		Prefs("HighestScore_Time", 100);
		var game = Game(GameMaster.GameModeType.Time);
		game.Score = 30;
		game.TotalMatchCount = 20;
		game.GameOver();
		// Time Rush with 30 points and 20 matches gives 6 XP, and since 30 is below the best of
		// 100, that best stays shown.
		Assert.Equal("+ 6 XP", TextOf("GameXp"));
		Assert.Equal("100", TextOf("HighestScore"));
		Assert.Equal("High Score", TextOf("HighestScoreInfo"));
		Assert.Null(Shown<Text>("NewHighScoreInfo"));

		Prefs("PlayerLevel", 18);
		Prefs("GameXp", 0);
		// At level 18 a game gives no XP: the screen shows Max and the stored XP stays 0.
		Game(GameMaster.GameModeType.Slide).GameOver();
		Assert.Equal("Max", TextOf("GameXp"));
		Assert.Equal(0, PlayerPref.GetGameXp());
	}

	[Fact]
	public void InGameMenuPausesTheGameAndItsButtonsStoreVolumesAndUnpause()
	{
		var game = Game(GameMaster.GameModeType.Slide);
		game.CreateNextTurnItems(0, 1, 0, 1);
		game.CreateNewItems();
		Player.Click("Menu");
		Assert.Equal(0.7f, Shown<Slider>("Sound").value);
		Assert.Equal(0.4f, Shown<Slider>("Music").value);
		Assert.Equal("Restart", TextOf("RestartText"));
		Player.Wait(1);
		// The menu pauses the game: a second later the new shape is still in its top cell, row 7
		// at height 7.5.
		Assert.Equal(7.5f, Board[0, 7].transform.position.y);

		Player.SetSlider("Sound", 0.3f);
		Player.Click("Resume");
		Assert.Equal(0.3f, PlayerPref.GetSoundVolume());
		Player.Wait(1.5f);
		Assert.True(Board[0, 0]);

		Input.PressKey(KeyCode.Escape);
		Engine.Step();
		Player.Click("Restart");
		Engine.Step();
		Assert.Equal(0, Shapes());
		// Neither Restart nor the trip to the main menu may leave timeScale anywhere other than 1.
		Assert.Equal(1, Time.timeScale);
		Assert.Equal(GameMaster.GameModeType.Slide, GameMaster.GameMode);
		Player.Click("Menu");
		Player.Click("MainMenu");
		Engine.Step();
		Assert.Equal("MainMenu", Engine.SceneName);
		Assert.Equal(1, Time.timeScale);
	}

	static readonly string[] Hints = {
		"Slide the row right to move the objects",
		"When one shape goes out, it comes back from opposite side",
		"Now slide the row to make a match of 3",
		"Every time you slide a row, two new objects fall down from top",
		"Slide any empty space down to drop new objects directly",
		"Now slide down one more time",
		"Match 4 or more objects to get Multiplier, it will multiply with every points you gain.",
		"For every combo match you gain power. Fill the power bar to use  the Bomb!",
		"Use the Bomb to clear rows!",
		"Now you are ready! Use the menu button to start a new game" };

	/// <summary>
	/// Move i is made while hint i shows and should bring up hint i+1. The moves are three right
	/// drags and one left drag of row 0, three down-drags from the empty area, another left drag,
	/// then the bomb.
	/// </summary>
	static readonly System.Action[] Moves = {
		() => Player.Drag(0.5f, 0.5f, 2.5f, 0.5f), () => Player.Drag(0.5f, 0.5f, 2.5f, 0.5f), () => Player.Drag(0.5f, 0.5f, 2.5f, 0.5f),
		() => Player.Drag(2.5f, 0.5f, 0.5f, 0.5f), () => Player.Drag(1.5f, 6, 1.5f, 5), () => Player.Drag(1.5f, 6, 1.5f, 5),
		() => Player.Drag(1.5f, 6, 1.5f, 5), () => Player.Drag(2.5f, 0.5f, 0.5f, 0.5f), () => Player.Click("Power") };

	static void StartTutorial()
	{
		Load("MainMenu");
		Player.Click("Play");
		Engine.Step();
		Player.Wait(2);
	}

	[Fact]
	public void TutorialGivesItsTenHintsInOrderAsTheMovesAreMade()
	{
		StartTutorial();
		Assert.Equal(Hints[0], TextOf("InfoText"));
		for (int move = 0; move < Moves.Length; move++) {
			Moves[move]();
			Engine.Step();
			Assert.Equal(Hints[move + 1], TextOf("InfoText"));
			// The tutorial counts as done from the eighth move on, and only from then does the
			// menu offer Resume.
			Assert.Equal(move >= 7, PlayerPref.GetTutorialDone());
			Player.Click("Menu");
			Assert.Equal(move >= 7, Shown<Button>("Resume") != null);
			if (move >= 7) Player.Click("Resume");
			Player.Wait(move == 7 ? 3 : 2);
		}
		Player.Click("Menu");
		Assert.Equal("New Game", TextOf("RestartText"));
	}

	[Fact]
	public void SkipShowsFromTheSixthHintAndRestartsInTheStartedMode()
	{
		StartTutorial();
		// No Skip button appears over the first five hints; after five moves the sixth hint is
		// showing, and Skip ends the tutorial into a Classic game.
		for (int move = 0; move < 5; move++) {
			Assert.Null(Shown<Button>("Skip"));
			Moves[move]();
			Engine.Step();
			Player.Wait(2);
		}
		Player.Click("Skip");
		Engine.Step();
		Assert.True(PlayerPref.GetTutorialDone());
		Assert.Equal(GameMaster.GameModeType.Slide, GameMaster.GameMode);
		Assert.Null(Shown<Text>("InfoText"));
	}

	[Fact]
	public void MusicIsOneOfTheModesTwoTracksAndSoundsPlayAtTheSoundVolume()
	{
		Prefs("PlayerLevel", 1);
		Prefs("MusicVolume", 0.25f);
		Prefs("SoundVolume", 0.5f);
		Game(GameMaster.GameModeType.Slide);
		// Assert.Matches searches the whole log, so either of the mode's two tracks passes, as
		// long as it plays at the stored music volume.
		Assert.Matches("Sound (GameMusic1|GameMusic_Classic1) at volume 0.25", Log);
		int slideLog = Log.Length;
		Game(GameMaster.GameModeType.Time);
		// Only the log written after the Classic game is searched, so that game's track cannot
		// satisfy the Time Rush check.
		Assert.Matches("Sound (GameMusic1|GameMusic_Time1) at volume 0.25", Log.Substring(slideLog));
		Player.Wait(3);
		Player.Drag(2.5f, 0.5f, 0.5f, 0.5f);
		Assert.Contains("Sound SlideSound at volume 0.5", Log);
	}
}
