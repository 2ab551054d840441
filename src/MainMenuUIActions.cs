/*
 * Runs the main menu. On a first launch it seeds the saved player settings, and each Start then
 * connects the game service and store once per app run and subscribes to purchase results. Start
 * also applies any pending level-up, picks a random hint, decides whether the free Time Rush trial
 * is offered and sets the Time Rush button to match. The button handlers start a mode, routing
 * through the tutorial if it is not yet done, or begin a Time Rush purchase whose result arrives
 * through PurchaseCallbackListener.
 */
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUIActions : MonoBehaviour {
	public Text PlayerLevelText;
	
	public Text NextRewardInfoText;
	
	public Text NextRewardLevelText;
	
	public Text BottomHintText;
	
	public Text TimeRushButtonText;
	
	public GameObject RewardImageObj;
	
	public GameObject MaxLevelTextObj;
	
	public GameObject LockImage;
	
	public GameObject TimeRushTryInfoPanel;
	
	public Button TimeRushButton;
	
	public Image NextRewardImage;
	
	public Sprite BombSprite;
	
	public Sprite PowerSprite;
	
	public Slider LevelSlider;
	
	public LevelUpScreen LevelUpScreen;
	
	public OptionsMenu OptionsMenu;
	
	public RateUs RateUsWindow;
	
	public MessageWindow MessageWindow;
	
	public AudioManager AudioManager;
	
	/// <summary>
	/// Set to true by RefreshTimeRushButton when the mode is bought or on trial; nothing here sets
	/// it back to false.
	/// </summary>
	internal bool TimeRushActive;

	/// <summary>
	/// True while a free Time Rush try is offered; only EvaluatePromotions changes it.
	/// </summary>
	bool TimeRushPromotionActive = false;

	/// <summary>
	/// Static, so it survives menu reloads: game service connection and store setup happen once per
	/// app run, while the store is reconnected on every Start.
	/// </summary>
	static bool Initiated = false;

	/// <summary>
	/// Seeds defaults only for a player never logged in before; Awake runs before Start, so CheckXP
	/// and EvaluatePromotions read these values.
	/// </summary>
	void Awake() {
		if(!PlayerPref.GetLogedinBefore()) {
			PlayerPref.SetGameXp(0);
			PlayerPref.SetHighestScore_Classic(0);
			PlayerPref.SetHighestScore_Time(0);
			PlayerPref.SetPlayerLevel(1);
			PlayerPref.SetSoundVolume(0.7f);
			PlayerPref.SetMusicVolume(0.4f);
			PlayerPref.SetTimeRushActive(0);
			PlayerPref.SetRateUsStatus(0);
			PlayerPref.SetTimeRushTryCount(0);
		}
	}

	void Start () {
		// Exceptions from service or store setup are swallowed so the menu below still gets built.
		try {
			if(!Initiated) {
				ConnectGameService();
				StoreLibrary.InitiateStore();
			}
			// Added on every Start and removed in OnDestroy, so a reloaded menu leaves no handler
			// on a destroyed instance.
			StoreLibrary.PurchaseCallback += PurchaseCallbackListener;
			StoreLibrary.ConnectStore();
		}
		catch {}
		CheckXP();
		UpdateBottomHintText();
		// Must precede RefreshTimeRushButton, which unlocks the button when
		// TimeRushPromotionActive is true.
		EvaluatePromotions();
		RefreshTimeRushButton();
		AudioManager.PlayMenuMusic();
		Initiated = true;
	}
	
	void OnDestroy () {
		StoreLibrary.PurchaseCallback -= PurchaseCallbackListener;
	}

	void Update () {
		if(Input.GetKeyDown(KeyCode.Escape)) {
			Application.Quit();
		}
	}
	
	
	void EvaluatePromotions () {
		int playerlevel = PlayerPref.GetPlayerLevel();
		int rateusstatus = PlayerPref.GetRateUsStatus();
		int timerushrycount = PlayerPref.GetTimeRushTryCount();
		
		if(rateusstatus == 0 && playerlevel > 3) {
			RateUsWindow.ShowRateUsWindow();
		}
		
		// Trial is offered while fewer than two tries are used, the level is above 1 and the mode
		// is not bought; level 2 with one try used shows the panel.
		if(timerushrycount < 2 && playerlevel > 1 && PlayerPref.IsTimeRushActive() == false) {
			TimeRushPromotionActive = true;
			TimeRushTryInfoPanel.SetActive(true);
		}
		else {
			TimeRushPromotionActive = false;
			TimeRushTryInfoPanel.SetActive(false);
		}
	}
	
	void PurchaseCallbackListener (StoreLibrary.PurchaseResultTypes Type) {
		// Re-enables the button NewTimeGame disabled for the purchase, whatever the result type.
		TimeRushButton.interactable = true;
		
		if(Type == StoreLibrary.PurchaseResultTypes.Failed) {
			MessageWindow.ShowMessageWindow("There was a problem with your purchase! Please try again later.");
		}
		else if(Type == StoreLibrary.PurchaseResultTypes.TimeRush) {
			PlayerPref.SetTimeRushActive(1);
			RefreshTimeRushButton();
			MessageWindow.ShowMessageWindow("Thank you, Time Rush mode is ready to play!");
		}
	}
	
	public void RefreshTimeRushButton () {
		if(PlayerPref.IsTimeRushActive() || TimeRushPromotionActive) {
			TimeRushButtonText.text = "Time Rush";
			TimeRushActive = true;
			LockImage.SetActive(false);
		}
		else {
			TimeRushButtonText.text = "Unlock Time Rush";
			LockImage.SetActive(true);
		}
	}

	/// <summary>
	/// Levels up at most one step per call, and only when XP strictly exceeds the requirement:
	/// level 5 with 120 XP against 100 required becomes level 6 with XP reset to 0. Level 18 and
	/// above hides the slider and reward image and shows the max-level text.
	/// </summary>
	void CheckXP () {
		int plvl = PlayerPref.GetPlayerLevel();
		int pxp = PlayerPref.GetGameXp();
		int requiredxp = PlayerPref.GetNextLevelRequiredXp(plvl);
		PlayerPref.UpdateXPRewards();

		if(plvl < 18) {
			// Fills the reward image and text before the level-up screen copies them.
			UpdateNextLevelReward();

			if(pxp > requiredxp) {
				plvl++;
				pxp = 0;
				requiredxp = PlayerPref.GetNextLevelRequiredXp(plvl);
				PlayerPref.SetPlayerLevel(plvl);
				PlayerPref.SetGameXp(pxp);
				LevelUpScreen.ShowLevelUpScreen(NextRewardImage.sprite, NextRewardInfoText.text, plvl);
				PlayerPref.UpdateXPRewards();
			}
			LevelSlider.maxValue = requiredxp;
			LevelSlider.value = pxp;
		}

		// Runs again after a possible level-up so the display follows the recomputed rewards.
		if(plvl < 18) {
			UpdateNextLevelReward();
		}
		else {
			LevelSlider.gameObject.SetActive(false);
			LevelSlider.gameObject.SetActive(false);
			RewardImageObj.SetActive(false);
			MaxLevelTextObj.SetActive(true);
		}
		PlayerLevelText.text = "LVL " + plvl.ToString();
	}

	void UpdateBottomHintText () {
		// The integer overload excludes the upper bound, so hint is 0 to 3 and every case is
		// reachable.
		int hint = UnityEngine.Random.Range(0, 4);

		switch(hint) {
			case 0 :
				BottomHintText.text = "You gain 25% more XP in Time Rush mode";
				break;

			case 1 :
				BottomHintText.text = "Use the Bomb wisely, you may need it later";
				break;

			case 2 :
				BottomHintText.text = "You gain more Xp with more match count and multiplier";
				break;
				
			case 3 :
				BottomHintText.text = "Follow us : www.facebook.com/examplegame";
				break;
		}
	}

	void UpdateNextLevelReward () {
		if(PlayerPref.NextLevelRewardType == PlayerPref.RewardType.Bomb) {
			int bomblvl = PlayerPref.BomblLevel + 1;
			NextRewardLevelText.gameObject.SetActive(true);
			NextRewardLevelText.text = bomblvl.ToString();
			NextRewardInfoText.text = "Bomb Level " + bomblvl.ToString();
			NextRewardImage.sprite = BombSprite;
		}
		else {
			int multlevel = PlayerPref.PowerMultiplierBonus + 1;
			NextRewardLevelText.gameObject.SetActive(false);
			// A bonus of 2 gives multlevel 3, shown as "30% Faster Power Gain".
			NextRewardInfoText.text = (multlevel * 10).ToString() + "% Faster Power Gain";
			NextRewardImage.sprite = PowerSprite;
		}
	}
	
	public void NewSlideGame () {
		// StartedGameMode is recorded even when the tutorial runs first; GameMode is set only when
		// the scene loads directly.
		GameMaster.StartedGameMode = GameMaster.GameModeType.Slide;
		if(PlayerPref.GetTutorialDone()) {
			GameMaster.GameMode = GameMaster.GameModeType.Slide;
			Application.LoadLevel("SlideScene");
		}
		else {
			OptionsMenu.StartTutorial();
		}
	}
	
	public void NewTimeGame () {
		// A trial play uses up one try; after two, EvaluatePromotions stops the offer on the next
		// menu load. Without access, a purchase starts instead.
		if(TimeRushActive) {
			if(TimeRushPromotionActive) {
				PlayerPref.SetTimeRushTryCount(PlayerPref.GetTimeRushTryCount() + 1);
			}
			GameMaster.StartedGameMode = GameMaster.GameModeType.Time;
			if(PlayerPref.GetTutorialDone()) {
				GameMaster.GameMode = GameMaster.GameModeType.Time;
				Application.LoadLevel("SlideScene");
			}
			else {
				OptionsMenu.StartTutorial();
			}
		}
		else {
			TimeRushButton.interactable = false;
			StoreLibrary.BuyTimeRush();
		}
	}
	
	public void Options () {
		OptionsMenu.ShowOptionsMenu();
	}
	
	public void ShowLeaderBoard () {
		GooglePlayManager.instance.ShowLeaderBoardsUI();
	}
	private void ConnectGameService()
	{
		// Replaces any earlier handler; the result is only printed.
		GooglePlayConnection.ActionConnectionResultReceived = delegate(GooglePlayConnectionResult Result) {
			print(Result);
		};
		
		if(GooglePlayConnection.state != GPConnectionState.STATE_CONNECTED) {
			GooglePlayConnection.instance.connect();
		}
	}
}
