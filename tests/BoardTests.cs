/*
 * Plays Classic-mode games through the GameTest helpers to pin down the board rules. A row drag
 * shifts the row with wrap-around, and a down-drag from empty space drops the queued shapes.
 * Touching groups of three or more vanish and score, while locked shapes unlock instead. Two quick
 * drops end the game, and a full power bar at game over first offers a paid bomb.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static Item.ItemTypes;

public class BoardTests : GameTest
{
	static void DropRow()
	{
		Place(0, Circle, 1, Triangle);
		Place(2, Square, 3, Star);
	}

	[Fact]
	public void ClassicGameShowsNextShapesAndADragRowShiftsRound()
	{
		var game = Game(GameMaster.GameModeType.Slide);
		Assert.Equal(2, Engine.Find<NexItem>().Count(n => n.transform.position.y == 8.5f));
		DropRow();
		Assert.Equal("Circle Triangle Square Star", Row(0));

		// A 0.7-cell drag leaves the row alone, while a one-cell drag shifts it right, with the
		// Star wrapping from column 3 to column 0.
		Player.Drag(0.5f, 0.5f, 1.2f, 0.5f);
		Engine.Step();
		Assert.Equal("Circle Triangle Square Star", Row(0));
		Player.Drag(0.5f, 0.5f, 1.5f, 0.5f);
		Engine.Step();
		Assert.Equal("Star Circle Triangle Square", Row(0));
		Assert.Contains("Sound SlideSound at volume 0.7", Log);
		Player.Wait(1.5f);
		// A counted slide queues two shapes, which land on row 1.
		Assert.Equal(2, Enumerable.Range(0, 4).Count(c => Board[c, 1]));
		Player.Drag(2.5f, 0.5f, 1.5f, 0.5f);
		Engine.Step();
		Assert.Equal("Circle Triangle Square Star", Row(0));
		Assert.Equal(2, game.TotalSlideCount);
	}

	[Fact]
	public void DraggingDownFromTheEmptyAreaDropsTheNextShapes()
	{
		var game = Game(GameMaster.GameModeType.Slide);
		DropRow();
		// Down-drags start in the empty area: 0.4 of a cell drops nothing, while 0.6 drops the
		// queued pair and counts as a slide.
		Player.Drag(1.5f, 6, 1.5f, 5.6f);
		Engine.Step();
		Assert.False(game.CreateNewitemsNextTurn);
		Player.Drag(1.5f, 6, 1.5f, 5.4f);
		Engine.Step();
		Assert.Equal(1, game.TotalSlideCount);
		Player.Wait(1.5f);
		Assert.Equal(2, Enumerable.Range(0, 4).Count(c => Board[c, 1]));
	}

	[Fact]
	public void ThreeAlikeThatTouchVanishAndFourRaiseTheMultiplier()
	{
		var game = Game(GameMaster.GameModeType.Slide);
		Place(0, Triangle, 1, Triangle);
		Place(2, Triangle, 3, Square);
		Assert.Equal("- - - Square", Row(0));
		Assert.Equal(3, game.Score);
		Assert.Equal(1, game.Bonus);
		Assert.Contains("Sound TileSound at volume 0.7", Log);

		Place(0, Circle, 1, Circle);
		Assert.Equal("Circle Circle - Square", Row(0));
		// The second pair lands on the first, making a 2×2 block of four circles, so the
		// multiplier rises to 2 and the score goes from 3 to 11.
		Place(0, Circle, 1, Circle);
		Assert.Equal("- - - Square", Row(0));
		Assert.Equal(2, game.Bonus);
		Assert.Equal(11, game.Score);
		Assert.Equal(2, game.TotalMatchCount);
		Assert.Equal("x 2", TextOf("BonusText"));
		Assert.Equal("11", TextOf("ScoreText"));
		Assert.Contains("Sound BonusSound at volume 0.7", Log);
	}

	[Fact]
	public void LockedShapesComeFromSixtyCreationsAndUnlockInsteadOfVanishing()
	{
		var game = Game(GameMaster.GameModeType.Slide);
		// Locked shapes stay off at 60 creations and turn on at 61, with a drop chance of 29.
		Set(game, "CreateCount", 60);
		Engine.Step();
		Assert.False(game.AllowLockedItems);
		Set(game, "CreateCount", 61);
		Engine.Step();
		Assert.True(game.AllowLockedItems);
		Assert.Equal(44 - 5 * 3, game.LockItemDropChance);

		Set(game, "CreateCount", 0);
		Place(0, Circle, 1, Circle);
		Board[1, 0].EnableLock();
		// The locked Circle still completes the match of three and scores, but it stays on the
		// board, unlocked.
		Place(2, Circle, 3, Star);
		Assert.Equal("- Circle - Star", Row(0));
		Assert.False(Board[1, 0].Locked);
		Assert.Equal(3, game.Score);
	}

	/// <summary>
	/// Two drops with no wait between them; the tests below show that this ends the game.
	/// </summary>
	static void EndGame(GameMaster game)
	{
		game.CreateNextTurnItems(0, 1, 0, 1);
		game.CreateNewItems();
		game.CreateNextTurnItems(1, 2, 2, 3);
		game.CreateNewItems();
	}

	// Game over with a full power bar, one frame on: the use-bomb screen stands in for the score screen.
	static GameMaster BombOffered()
	{
		var game = Game(GameMaster.GameModeType.Slide);
		Set(game, "Power", 1000);
		EndGame(game);
		Engine.Step();
		return game;
	}

	[Fact]
	public void GameEndsWhenANewShapeFindsItsTopCellTaken()
	{
		var game = Game(GameMaster.GameModeType.Slide);
		game.Score = 5;
		EndGame(game);
		Assert.True(game.isGameOver);
		Assert.Contains("Sound GameOverSound at volume 0.7", Log);
		Assert.Null(Shown<Button>("UseBomb"));
		Assert.Equal("5", TextOf("FinalScore"));
	}

	[Fact]
	public void FullPowerAtGameOverOffersTheBombThatTheUnpaidStoreRefuses()
	{
		BombOffered();
		Assert.Null(Shown<Text>("FinalScore"));
		Player.Click("UseBomb");
		Assert.Contains("Billing: the purchase of usebomb was not paid", Log);
		Assert.Null(Shown<Button>("UseBomb"));
		Assert.NotNull(Shown<Text>("FinalScore"));
		Assert.Equal("There was a problem with your purchase!", TextOf("MessageText"));

		BombOffered();
		Player.Click("EndGame");
		Assert.NotNull(Shown<Text>("FinalScore"));
		Assert.Null(Shown<Text>("MessageText"));
	}

	[Fact]
	public void ALeftUseBombScreenIgnoresTheMenusPurchase()
	{
		// A failed Time Rush purchase from the menu, made after the bomb offer was left, must not
		// be taken as the bomb's: it gives no XP from the 500-point game and shows the menu's
		// message.
		BombOffered().Score = 500;
		Player.Click("Menu");
		Player.Click("MainMenu");
		Engine.Step();
		Player.Click("TimeRush");
		Assert.Equal(0, PlayerPref.GetGameXp());
		Assert.Equal("There was a problem with your purchase! Please try again later.", TextOf("MessageText"));
	}

	[Fact]
	public void APaidBombClearsTheRowsAndTheGameGoesOn()
	{
		var game = BombOffered();
		// The success callback is fired by hand, and afterwards the inventory no longer holds the
		// product, so the bomb purchase has been consumed.
		AndroidInAppPurchaseManager.instance.inventory.Purchases.Add("usebomb");
		AndroidInAppPurchaseManager.ActionProductPurchased(new BillingResult(true, "usebomb"));
		Assert.False(AndroidInAppPurchaseManager.instance.inventory.IsProductPurchased("usebomb"));
		Assert.Null(Shown<Button>("UseBomb"));
		Assert.Null(Shown<Text>("FinalScore"));
		Assert.False(game.isGameOver);
		Assert.Equal(0, Get<int>(game, "Power"));
		Assert.Equal("- - - -", Row(0));
	}
}
