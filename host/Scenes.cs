// Stand-in for Unity's player: builds the game's two scenes in code from its real classes, wired as the
// scene files would wire them. Art and sound are blank placeholders.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
	/// <summary>
	/// Engine.Load looks builders up with the dictionary indexer, so a scene must be registered
	/// here before it is loaded, or Load throws KeyNotFoundException.
	/// </summary>
	public static void Register()
	{
		Engine.Register("MainMenu", MainMenu);
		Engine.Register("SlideScene", SlideScene);
	}

	/// <summary>
	/// Runs while Engine.Load has building set, so nothing here gets Awake until the whole scene
	/// exists. Objects hidden here are skipped by that Awake pass and wake only when first shown
	/// with SetActive(true).
	/// </summary>
	static void MainMenu()
	{
		Add<Camera>("Main Camera");
		// Each scene builds its own AudioManager, since Load clears every object of the previous
		// scene first.
		var audio = Audio();

		var actions = Add<MainMenuUIActions>("MainMenuUI");
		var menu = actions.transform;
		actions.AudioManager = audio;
		actions.PlayerLevelText = Label("PlayerLevelText", menu);
		actions.LevelSlider = Slider("LevelSlider", menu, 100);
		// The reward image object holds the Image itself, and both reward texts are its children,
		// so hiding it hides them too.
		actions.RewardImageObj = Node("RewardImage", menu);
		actions.NextRewardImage = actions.RewardImageObj.AddComponent<Image>();
		actions.NextRewardInfoText = Label("NextRewardInfoText", actions.RewardImageObj.transform);
		actions.NextRewardLevelText = Label("NextRewardLevelText", actions.RewardImageObj.transform);
		actions.BombSprite = new Sprite { name = "Bomb" };
		actions.PowerSprite = new Sprite { name = "Power" };
		// Hidden hands back its argument, so the field gets the label's object, already inactive.
		actions.MaxLevelTextObj = Hidden(Label("MaxLevelText", menu, "Max Level").gameObject);
		actions.BottomHintText = Label("BottomHintText", menu);
		Button("Play", menu, actions.NewSlideGame);
		actions.TimeRushButton = Button("TimeRush", menu, actions.NewTimeGame);
		actions.TimeRushButtonText = Label("TimeRushButtonText", actions.TimeRushButton.transform);
		actions.LockImage = Add<Image>("LockImage", actions.TimeRushButton.transform).gameObject;
		actions.TimeRushTryInfoPanel = Label("TimeRushTryInfo", menu, "Free try").gameObject;
		Button("Options", menu, actions.Options);
		Button("Leaderboard", menu, actions.ShowLeaderBoard);
		var lights = Add<MenuButtonAnimations>("MenuLights", menu);
		lights.SliderAnimator = lights.gameObject.AddComponent<Animator>();

		// The options menu and the main menu hold references to each other. The options object
		// stays hidden until it is opened.
		var options = Add<OptionsMenu>("OptionsMenu");
		options.MainMenu = actions;
		actions.OptionsMenu = options;
		options.MainMenuUIObj = actions.gameObject;
		// Sound and Music both range from 0 to 1, starting at 0.7 and 0.4. Only Sound gets a
		// change handler.
		options.SoundSlider = Slider("Sound", options.transform, 1, 0.7f, options.SoundValueChanged);
		options.MusicSlider = Slider("Music", options.transform, 1, 0.4f);
		Button("Continue", options.transform, options.ContinueButtonClick);
		Button("Credits", options.transform, options.CreditsButtonClick);
		Button("Tutorial", options.transform, options.StartTutorial);
		options.RestoreButton = Button("Restore", options.transform, options.RestorePurchases);
		// CreditsScreen is a root of its own, not a child of the options menu. Its Back button is
		// its child, so that button shows only when the screen does.
		options.CreditsScreenObj = Hidden(Node("CreditsScreen"));
		Button("Back", options.CreditsScreenObj.transform, options.CreditsContinueButton);
		Hidden(options.gameObject);

		var levelUp = Add<LevelUpScreen>("LevelUpScreen");
		levelUp.NextRewardImage = levelUp.gameObject.AddComponent<Image>();
		levelUp.LevelText = Label("NewLevelText", levelUp.transform);
		levelUp.NextRewardInfoText = Label("RewardText", levelUp.transform);
		Button("OK", levelUp.transform, levelUp.ContinueButtonClick);
		// Hidden returns the component with its type kept, so the LevelUpScreen is stored with its
		// object already inactive.
		actions.LevelUpScreen = Hidden(levelUp);

		var rateUs = Add<RateUs>("RateUs");
		Button("Rate", rateUs.transform, rateUs.RateButton);
		Button("Cancel", rateUs.transform, rateUs.CancelButton);
		actions.RateUsWindow = Hidden(rateUs);
		// Message builds a separate hidden window each time it is called; the bomb screen gets
		// another one.
		actions.MessageWindow = Message();
	}

	static void SlideScene()
	{
		Add<Camera>("Main Camera");
		var audio = Audio();
		var game = Add<GameMaster>("GameMaster");
		game.AudioManager = audio;
		game.ItemContainer = Node("ItemContainer").transform;

		var ui = Add<UIManager>("UIManager");
		game.UIManager = ui;
		ui.AudioManager = audio;
		ui.ScoreText = Label("ScoreText", ui.transform, "0");
		ui.BonusText = Label("BonusText", ui.transform, "x 1");
		ui.PowerSlider = Slider("PowerSlider", ui.transform, 1000);
		// The AnimationManager sits on the power slider's object, and the Animator is added after
		// it. This works because its Awake, which looks the Animator up, runs only once the scene
		// is built.
		game.AnimManager = ui.PowerSlider.gameObject.AddComponent<AnimationManager>();
		ui.PowerSlider.gameObject.AddComponent<Animator>();
		ui.PowerButton = Button("Power", ui.transform, ui.PowerButtonClick);
		ui.PowerButtonLevelText = Label("BombLevelText", ui.PowerButton.transform);
		ui.PowerLevelTextEnabledColor = new Color32(255, 255, 255, 255);
		ui.PowerLevelTextDisabledColor = new Color32(128, 128, 128, 255);
		ui.PowerParticlePoint = Node("PowerParticlePoint", ui.transform, 4.5f, 9);
		game.PowerParticlePoint = ui.PowerParticlePoint.transform;
		// Prefab takes the node and its children out of Engine.Objects, so it is neither found nor
		// updated and serves only as a template for Instantiate.
		ui.PowerParticlePrefab = Engine.Prefab(Node("BombReadyEffect"));
		Button("Menu", ui.transform, ui.MenuButtonClick);

		var menu = ui.InGameMenu = Add<InGameMenu>("InGameMenu");
		menu.SoundSlider = Slider("Sound", menu.transform, 1, 0.7f, menu.SoundValueChanged);
		menu.MusicSlider = Slider("Music", menu.transform, 1, 0.4f);
		Button("Resume", menu.transform, menu.ResumeGame);
		// RestartText is a label inside the Restart button and starts as Restart.
		menu.RestartText = Label("RestartText", Button("Restart", menu.transform, menu.Restart).transform, "Restart");
		Button("MainMenu", menu.transform, menu.ReturnMainMenu);
		Hidden(menu);

		var score = ui.ScoreScreen = Add<ScoreScreen>("ScoreScreen");
		score.ScoreText = Label("FinalScore", score.transform);
		score.SlideCountText = Label("SlideCount", score.transform);
		score.MatchCountText = Label("MatchCount", score.transform);
		score.HighestScoreInfoObj = Label("HighestScoreInfo", score.transform, "High Score").gameObject;
		score.HighestScoreText = Label("HighestScore", score.transform);
		score.HighestScoreObj = score.HighestScoreText.gameObject;
		score.NewHighScoreInfoObj = Label("NewHighScoreInfo", score.transform, "New High Score!").gameObject;
		score.LevelText = Label("LevelText", score.transform);
		score.XpSlider = Slider("XpSlider", score.transform, 100);
		score.GameXpText = Label("GameXp", score.transform);
		Button("Back", score.transform, score.ReturnMainMenu);
		Hidden(score);

		var useBomb = ui.UseBombScreen = Add<UseBombScreen>("UseBombScreen");
		Button("UseBomb", useBomb.transform, useBomb.UseBombButtonClick);
		Button("EndGame", useBomb.transform, useBomb.EndGameButtonClick);
		Hidden(useBomb);
		useBomb.MessageWindow = Message();

		// The board: column c is centred at x = c + 0.5 and row r at y = r + 0.5.
		game.RowLights = new GameObject[8];
		game.RowSliders = new GameObject[8];
		// Each row slider is centred at x 2 with a localScale of 4 by 1, so its box covers x 0 to
		// 4 and y row to row + 1. A point at (1.3, 3.7) falls in RowSlider3.
		for (int row = 0; row < 8; row++) {
			game.RowLights[row] = Node("RowLight" + row, null, 2, row + 0.5f);
			game.RowSliders[row] = Slots("RowSlider" + row, global::RowSlider.SliderTypes.Normal, row, row + 0.5f, 1);
		}
		// Centred at y 4 with height 8, this box covers the same area as the eight row boxes
		// together. Raycast returns the first enabled box in creation order, and the row boxes
		// were created first.
		game.NextItemRowSlider = Slots("NextItemRowSlider", global::RowSlider.SliderTypes.NextItem, 0, 4, 8);
		// Spawn points sit in the top row at y 7.5, and the next-item points sit one row above at
		// y 8.5.
		game.SpawnPoints = Enumerable.Range(0, 4).Select(c => Node("SpawnPoint" + c, null, c + 0.5f, 7.5f)).ToArray();
		game.NextItemPoints = Enumerable.Range(0, 4).Select(c => Node("NextItemPoint" + c, null, c + 0.5f, 8.5f)).ToArray();
		// Index i holds the prefab of ItemTypes value i, for i from 0 to 7.
		game.ItemPrefabs = Enumerable.Range(0, 8).Select(ItemPrefab).ToArray();
		game.NextItemPrefabs = Enumerable.Range(0, 8).Select(type => {
			// The name is Next plus the type name, the form that Player.Show strips back to the
			// type.
			var next = Add<NexItem>("Next" + (Item.ItemTypes)type);
			next.gameObject.AddComponent<Animator>();
			Engine.Prefab(next.gameObject);
			return next;
		}).ToArray();
		game.MultiplierPrefab = Engine.Prefab(Node("Multiplier"));
		game.PowerParticlePrefab = Engine.Prefab(Add<PowerGainParticle>("PowerGainParticle").gameObject);

		Add<PlayerInteraction>("PlayerInteraction").UIManager = ui;

		var tutorial = game.TutorialMaster = Add<TutorialMaster>("TutorialMaster");
		tutorial.InGameMenu = menu;
		tutorial.SkipButton = Hidden(Button("Skip", null, tutorial.SkipTutorial).gameObject);
		// These casts hold because Node gives every object a RectTransform.
		tutorial.TutorialPanel = (RectTransform)Hidden(Node("TutorialPanel")).transform;
		tutorial.InfoText = Label("InfoText", tutorial.TutorialPanel);
		tutorial.TutorialArrow = (RectTransform)Hidden(Node("TutorialArrow")).transform;
		// All ten panel points and all ten arrow points sit at (2, 4), the middle of the board.
		tutorial.PanelPoints = Enumerable.Range(0, 10).Select(i => (RectTransform)Node("PanelPoint" + i, null, 2, 4).transform).ToArray();
		tutorial.ArrowPoints = Enumerable.Range(0, 10).Select(i => (RectTransform)Node("ArrowPoint" + i, null, 2, 4).transform).ToArray();
	}

	/// <summary>
	/// Shape and Lock are children of the item, so they leave the scene with it when it becomes a
	/// prefab. Its particle nodes are separate prefab roots.
	/// </summary>
	static Item ItemPrefab(int type)
	{
		var item = Add<Item>(((Item.ItemTypes)type).ToString());
		item.ItemType = (Item.ItemTypes)type;
		item.Speed = 10;
		item.gameObject.AddComponent<Animator>();
		item.ShapeSprite = Add<SpriteRenderer>("Shape", item.transform);
		item.LockSprite = Add<SpriteRenderer>("Lock", item.transform);
		item.UnlockParticle = Engine.Prefab(Node("UnlockParticle")).AddComponent<ParticleSystem>();
		item.DestroyPrefab = Engine.Prefab(Node("DestroyParticle"));
		Engine.Prefab(item.gameObject);
		return item;
	}

	static GameObject Slots(string name, RowSlider.SliderTypes type, int number, float y, float height)
	{
		// The stub's Physics2D reads position and localScale as the box, so this one is centred at
		// x 2 and y, 4 wide and height tall.
		var slider = Add<RowSlider>(name, null, 2, y);
		slider.Type = type;
		slider.SliderNo = number;
		slider.transform.localScale = new Vector3(4, height, 1);
		slider.gameObject.AddComponent<BoxCollider2D>();
		return slider.gameObject;
	}

	static AudioManager Audio()
	{
		var audio = Add<AudioManager>("AudioManager");
		audio.gameObject.AddComponent<AudioSource>();
		// Every public AudioClip field of AudioManager gets a blank clip named after the field, so
		// a played sound prints that field's name.
		foreach (var field in typeof(AudioManager).GetFields().Where(f => f.FieldType == typeof(AudioClip)))
			field.SetValue(audio, new AudioClip { name = field.Name });
		return audio;
	}

	static MessageWindow Message()
	{
		var window = Add<MessageWindow>("MessageWindow");
		window.InfoText = Label("MessageText", window.transform);
		Button("OK", window.transform, window.ContinueButtonClick);
		return Hidden(window);
	}

	static GameObject Node(string name, Transform parent = null, float x = 0, float y = 0)
	{
		// Position is set after the parent and as a world position. So x and y are world
		// coordinates, not offsets from the parent, and every node starts at z 0.
		var node = new GameObject(name, typeof(RectTransform));
		node.transform.parent = parent;
		node.transform.position = new Vector3(x, y, 0);
		return node;
	}

	static T Add<T>(string name, Transform parent = null, float x = 0, float y = 0) where T : Component
	{
		return Node(name, parent, x, y).AddComponent<T>();
	}

	/// <summary>
	/// Takes a Component or a GameObject and deactivates its object. For any other T, the
	/// expression gives null and SetActive throws.
	/// </summary>
	static T Hidden<T>(T window)
	{
		((window as Component)?.gameObject ?? window as GameObject).SetActive(false);
		return window;
	}

	static Text Label(string name, Transform parent, string text = "")
	{
		var label = Add<Text>(name, parent);
		label.text = text;
		return label;
	}

	static Button Button(string name, Transform parent, Action onClick)
	{
		var button = Add<Button>(name, parent);
		button.onClick = onClick;
		return button;
	}

	/// <summary>
	/// The value is stored without being checked against max.
	/// </summary>
	static Slider Slider(string name, Transform parent, float max, float value = 0, Action onValueChanged = null)
	{
		var slider = Add<Slider>(name, parent);
		slider.maxValue = max;
		slider.value = value;
		slider.onValueChanged = onValueChanged;
		return slider;
	}
}
