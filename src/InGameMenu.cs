/*
 * Pause menu used during play: ShowMenu fills the sliders from AudioManager, sets the restart
 * label and pauses through UIManager, while each of the three exit paths saves the slider volumes
 * before resuming.
 */
using UnityEngine;
using UnityEngine.UI;

public class InGameMenu : MonoBehaviour {
	public Text RestartText;
	public Slider SoundSlider;
	public Slider MusicSlider;
	/// <summary>
	/// While false, ShowMenu does nothing, so the menu cannot be opened.
	/// </summary>
	internal bool AllowMenu = true;
	
	public void ShowMenu(){
		if(AllowMenu){
			SoundSlider.value = AudioManager.SoundVolume;
			MusicSlider.value = AudioManager.MusicVolume;
			if(GameMaster.GameMode == GameMaster.GameModeType.Tutorial){
				RestartText.text = "New Game";
			} else {
				RestartText.text = "Restart";
			}
			this.gameObject.SetActive(true);
			UIManager.PauseGame();
		}
		
	}
	
	public void Restart(){
		SetVolumesToPlayerPref();
		UIManager.ResumeGame();
		// Restarting returns to the mode the game was started in and reloads the slide scene with
		// it.
		GameMaster.GameMode = GameMaster.StartedGameMode;
		Application.LoadLevel("SlideScene");
	}
	
	public void ReturnMainMenu(){
		SetVolumesToPlayerPref();
		UIManager.ResumeGame();
		Application.LoadLevel("MainMenu");
	}
	
	public void ResumeGame(){
		SetVolumesToPlayerPref();
		UIManager.ResumeGame();
		this.gameObject.SetActive(false);
	}
	
	public void SoundValueChanged(){
		AudioManager.SoundVolume = SoundSlider.value;
	}
	/// <summary>
	/// Writes both slider values to PlayerPref and AudioManager; only the sound slider is applied
	/// live, so the music value reaches AudioManager here.
	/// </summary>
	private void SetVolumesToPlayerPref(){
		PlayerPref.SetSoundVolume(SoundSlider.value);
		PlayerPref.SetMusicVolume(MusicSlider.value);
		AudioManager.SoundVolume = SoundSlider.value;
		AudioManager.MusicVolume = MusicSlider.value;
	}
}
