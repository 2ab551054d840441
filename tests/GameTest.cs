/*
 * Shared by the test classes. The constructor runs before each test and sends console output to
 * Log, which Dispose undoes, and the helpers start games, drop chosen shapes, read the board and
 * screen, and reach private fields by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test starts as a new run of the game: a fresh engine, no prefs, the plugin stand-ins as at launch.
public abstract class GameTest : IDisposable
{
	/// <summary>
	/// Reaches public and private members, static or not, for the reflection helpers below.
	/// </summary>
	const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static;
	readonly StringWriter log = new StringWriter();
	readonly TextWriter console = Console.Out;

	protected GameTest()
	{
		// Statics survive between tests in one process, so each one is reset here; the assembly
		// attribute above keeps tests from running side by side on them.
		Engine.Reset();
		Scenes.Register();
		UnityEngine.Random.InitState(3);
		Console.SetOut(log);
		AndroidInAppPurchaseManager.instance = new AndroidInAppPurchaseManager();
		// No-op handlers replace any left by earlier tests, and the menu then adds its own, which
		// MenuTests counts as the second.
		AndroidInAppPurchaseManager.ActionProductPurchased = AndroidInAppPurchaseManager.ActionProductConsumed = delegate {};
		AndroidInAppPurchaseManager.ActionBillingSetupFinished = AndroidInAppPurchaseManager.ActionRetrieveProducsFinished = delegate {};
		GooglePlayConnection.state = GPConnectionState.STATE_DISCONNECTED;
		GooglePlayManager.instance = new GooglePlayManager();
		SetStatic(typeof(MainMenuUIActions), "Initiated", false);
		SetStatic(typeof(StoreLibrary), "ConnectedToStore", false);
		SetStatic(typeof(AnimationManager), "AnimationEndTime", 0f);
		SetStatic(typeof(StoreLibrary), "PurchaseCallback", null);
		StoreLibrary.TimeRushPurchesed = false;
		PlayerInteraction.AllowSlide = true;
		UIManager.ResumeGame();
	}

	public void Dispose() { Console.SetOut(console); }

	protected string Log { get { return log.ToString(); } }

	/// <summary>
	/// A wrong name makes GetField return null and the call throw, so a renamed field fails the
	/// test.
	/// </summary>
	protected static void SetStatic(Type type, string name, object value) { type.GetField(name, Any).SetValue(null, value); }

	protected static T Get<T>(object owner, string name) { return (T)owner.GetType().GetField(name, Any).GetValue(owner); }

	protected static void Set(object owner, string name, object value) { owner.GetType().GetField(name, Any).SetValue(owner, value); }

	protected static void Prefs(string key, object value)
	{
		// A value that is not an int must be a boxed float, because a boxed double would fail the
		// cast.
		if (value is int i) PlayerPrefs.SetInt(key, i); else PlayerPrefs.SetFloat(key, (float)value);
	}

	protected static void Load(string scene)
	{
		Engine.Load(scene);
		Engine.Step();
	}

	// A game of the given mode started after the menu, with the random next shapes held back so that tests place their own.
	protected static GameMaster Game(GameMaster.GameModeType mode)
	{
		Load("MainMenu");
		PlayerPref.SetTutorialStatus(true);
		GameMaster.GameMode = GameMaster.StartedGameMode = mode;
		Load("SlideScene");
		GameMaster.Instance.CreateNewitemsNextTurn = false;
		return GameMaster.Instance;
	}

	// Drops two shapes from the top, as the tutorial does, and lets them fall.
	protected static void Place(int column1, Item.ItemTypes type1, int column2, Item.ItemTypes type2)
	{
		// Columns come before types here, unlike the column-type pairs that Place takes.
		GameMaster.Instance.CreateNextTurnItems(column1, column2, (int)type1, (int)type2);
		GameMaster.Instance.CreateNewItems();
		Player.Wait(1.5f);
	}

	protected static Item[,] Board { get { return Get<Item[,]>(GameMaster.Instance, "BoardMatrix"); } }

	protected static string Row(int row)
	{
		// Reads columns 0 to 3 from left to right, with '-' for an empty cell; row 0 is the bottom
		// row.
		return string.Join(" ", Enumerable.Range(0, 4).Select(c => Board[c, row] ? Board[c, row].ItemType.ToString() : "-"));
	}

	protected static string Screen { get { return Player.Screen(); } }

	/// <summary>
	/// Takes the last match when several objects share a name, and the tests read null as not on
	/// screen.
	/// </summary>
	protected static T Shown<T>(string name) where T : Component { return Engine.Find<T>().LastOrDefault(c => c.name == name); }

	protected static string TextOf(string name) { return Shown<Text>(name)?.text; }
}
