/*
 * Main-menu options panel: it loads the volume sliders from AudioManager and saves them to
 * PlayerPref when leaving for the main menu, credits or tutorial. It swaps between the main menu
 * and the credits screen, and offers restoring the Time Rush purchase through MainMenu.
 */
using UnityEngine;
using UnityEngine.UI;

public class OptionsMenu : MonoBehaviour {
	public GameObject MainMenuUIObj;
	public GameObject CreditsScreenObj;
	public Button RestoreButton;
	public Slider SoundSlider;
	public Slider MusicSlider;
	public MainMenuUIActions MainMenu;
	
	
	public void ShowOptionsMenu(){
		// Restore is usable only when the purchase is recorded and Time Rush is not already active
		// on the main menu.
		if(StoreLibrary.TimeRushPurchesed && !MainMenu.TimeRushActive){
			RestoreButton.interactable = true;
		} else {
			RestoreButton.interactable = false;
		}
		SoundSlider.value = AudioManager.SoundVolume;
		MusicSlider.value = AudioManager.MusicVolume;
		this.gameObject.SetActive(true);
	}
	public void ContinueButtonClick(){
		SetVolumesToPlayerPref();
		this.gameObject.SetActive(false);
	}
	
	public void CreditsButtonClick(){
		SetVolumesToPlayerPref();
		CreditsScreenObj.SetActive(true);
		MainMenuUIObj.SetActive(false);
	}
	
	public void CreditsContinueButton(){
		CreditsScreenObj.SetActive(false);
		MainMenuUIObj.SetActive(true);
	}
	
	
	public void StartTutorial(){
		SetVolumesToPlayerPref();
		GameMaster.GameMode = GameMaster.GameModeType.Tutorial;
		Application.LoadLevel("SlideScene");
	}
	
	public void RestorePurchases(){
		// Marks Time Rush active in PlayerPref and has the main menu redraw its button so the
		// change shows at once.
		PlayerPref.SetTimeRushActive(1);
		MainMenu.RefreshTimeRushButton();
	}
	
	public void SoundValueChanged(){
		AudioManager.SoundVolume = SoundSlider.value;
	}
	
	private void SetVolumesToPlayerPref(){
		PlayerPref.SetSoundVolume(SoundSlider.value);
		PlayerPref.SetMusicVolume(MusicSlider.value);
		AudioManager.SoundVolume = SoundSlider.value;
		AudioManager.MusicVolume = MusicSlider.value;
	}
}
