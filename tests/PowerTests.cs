/*
 * Checks the power bar using the combo board built by Combo. A second match in one turn gains
 * power and animates shapes to the bar, the gain per match grows with level, and a full bar
 * readies a bomb that clears rows.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Item.ItemTypes;

public class PowerTests : GameTest
{
	// Row 0 Circle Square Circle Circle under Triangle Square Star Plus; a left slide matches the circles, the
	// squares fall beside the one brought to column 0 and the next squares complete a second match.
	static GameMaster Combo(int powerGain = 0)
	{
		var game = Game(GameMaster.GameModeType.Slide);
		// A gain of 1000 fills the bar from a single combo, which the bomb test needs.
		if (powerGain > 0) game.PowerGainMultiplier = powerGain;
		Place(0, Circle, 1, Square);
		Place(2, Circle, 3, Circle);
		Place(0, Triangle, 1, Square);
		Place(2, Star, 3, Plus);
		game.CreateNextTurnItems(1, 3, (int)Square, (int)Square);
		Player.Drag(2.5f, 0.5f, 0.5f, 0.5f);
		Player.Wait(3);
		return game;
	}

	static int Triggers(GameMaster game, string name)
	{
		// Animator triggers are stored as hashes, so the name is hashed before they are counted.
		return game.AnimManager.GetComponent<Animator>().triggers.Count(t => t == Animator.StringToHash(name));
	}

	[Fact]
	public void TheSecondMatchOfATurnGainsPowerAndSendsItsShapesToTheBar()
	{
		var game = Combo();
		Assert.Equal(2, game.TotalMatchCount);
		// 25 is the level-1 gain per combo match, and the button stays unusable until the bar is
		// full.
		Assert.Equal(25, Get<int>(game, "Power"));
		Assert.Equal(25, Shown<Slider>("PowerSlider").value);
		Assert.False(Shown<Button>("Power").interactable);
		Assert.Contains("Sound PowerGainSound at volume 0.7", Log);
		Player.Wait(2);
		Assert.Equal(3, Triggers(game, "PowerGain"));
	}

	[Fact]
	public void FasterPowerRewardRaisesTheGainPerMatch()
	{
		foreach (var (level, gain) in new[] { (1, 25), (3, 27), (9, 37), (18, 50) }) {
			Prefs("PlayerLevel", level);
			Assert.Equal(gain, Game(GameMaster.GameModeType.Slide).PowerGainMultiplier);
		}
	}

	[Fact]
	public void AFullBarReadiesTheBombThatClearsTheBottomRowsWithoutScore()
	{
		Prefs("PlayerLevel", 2);
		var game = Combo(1000);
		Assert.Equal(1000, Get<int>(game, "Power"));
		Assert.True(Shown<Button>("Power").interactable);
		Assert.Equal("2", TextOf("BombLevelText"));
		Assert.Single(Engine.Objects, o => o.name == "BombReadyEffect(Clone)");
		Assert.Equal(1, Triggers(game, "BombReady"));
		Assert.Contains("Sound BombReadysound at volume 0.7", Log);
		int score = game.Score;

		Player.Click("Power");
		// At bomb level 2 the bomb empties rows 0 and 1 and leaves the score as it was.
		Assert.Equal("- - - -", Row(0));
		Assert.Equal("- - - -", Row(1));
		Assert.Equal(score, game.Score);
		Assert.Equal(0, Shown<Slider>("PowerSlider").value);
		Assert.False(Shown<Button>("Power").interactable);
		Assert.DoesNotContain(Engine.Objects, o => o.name == "BombReadyEffect(Clone)");
		Assert.Contains("Sound UsePowerSound at volume 0.7", Log);
	}
}
