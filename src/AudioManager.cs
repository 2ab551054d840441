/*
 * Plays the game's sound effects and music. Effects are fired at the world origin at the shared
 * SoundVolume, while menu and game music reuse the AudioSource on the same GameObject at
 * MusicVolume. Awake must run first, so that the volumes are read from PlayerPref and the source
 * is found.
 */
using UnityEngine;
using System;

public class AudioManager : MonoBehaviour
{
	/// <summary>
	/// Static, so every instance shares one value, and each Awake overwrites it from the stored
	/// preference.
	/// </summary>
	public static float SoundVolume;
	public static float MusicVolume;

	public AudioClip GameMusic1;
	public AudioClip GameMusic_Classic1;
	public AudioClip GameMusic_Time1;
	public AudioClip MenuMusic;
	public AudioClip SlideSound;
	public AudioClip TileSound;
	public AudioClip BonusSound;
	public AudioClip PowerGainSound;
	public AudioClip UsePowerSound;
	public AudioClip BombReadysound;
	public AudioClip GameOverSound;
	/// <summary>
	/// Stays null when the GameObject has no AudioSource, and both music methods then do nothing.
	/// </summary>
	AudioSource AudioS;

	void Awake()
	{
		// set audio source if not already
		if (!this.AudioS)
		{
			AudioS = this.gameObject.GetComponent<AudioSource>();			
		}

		// get current volume
		SoundVolume = PlayerPref.GetSoundVolume();
		MusicVolume = PlayerPref.GetMusicVolume();
	}

	// play slide
	public void PlaySlide()
	{
		// PlayClipAtPoint plays through a temporary source, so effects never replace the clip
		// playing on AudioS.
		AudioSource.PlayClipAtPoint(this.SlideSound, new Vector3(0,0,0), AudioManager.SoundVolume);			
	}

	// play tile
	public void PlayTile()
	{
		AudioSource.PlayClipAtPoint(this.TileSound, new Vector3(0,0,0), AudioManager.SoundVolume);			
	}

	// play bonus
	public void PlayBonus()
	{
		AudioSource.PlayClipAtPoint(this.BonusSound, new Vector3(0,0,0), AudioManager.SoundVolume);			
	}

	// play power gain 
	public void PlayPowerGain()
	{
		AudioSource.PlayClipAtPoint(this.PowerGainSound, new Vector3(0,0,0), AudioManager.SoundVolume);			
	}

	// play game over
	public void PlayGameOver()
	{
		AudioSource.PlayClipAtPoint(this.GameOverSound, new Vector3(0,0,0), AudioManager.SoundVolume);			
	}

	// play use power
	public void PlayUsePower()
	{
		AudioSource.PlayClipAtPoint(this.UsePowerSound, new Vector3(0,0,0), AudioManager.SoundVolume);
	}

	// play bomb ready
	public void PlayBombReady()
	{
		AudioSource.PlayClipAtPoint(this.BombReadysound, new Vector3(0,0,0), AudioManager.SoundVolume);
	}


	// play menu music
	public void PlayMenuMusic()
	{
		try 
		{
			if (AudioS)
			{
				AudioS.clip = this.MenuMusic;
				AudioS.volume = AudioManager.MusicVolume;
				AudioS.Play();
			}
		}	
		catch
		{}
	}

	// play game music
	public void PlayGameMusic()
	{
		try 
		{
			if (AudioS)
			{
				// get random
				int RandSong = UnityEngine.Random.Range(0,2);
				// Both branches can pick GameMusic1; only the alternative track differs, with
				// GameMusic_Time1 for Time mode and GameMusic_Classic1 for any other mode.
				if (GameMaster.GameMode == GameMaster.GameModeType.Time)
				{
					if (RandSong == 0)
						AudioS.clip = this.GameMusic1;
					else
						AudioS.clip = this.GameMusic_Time1;

				}
				else
				{
					if (RandSong == 0)
						AudioS.clip = this.GameMusic1;
					else
						AudioS.clip = this.GameMusic_Classic1;

				}
				AudioS.volume = AudioManager.MusicVolume;
				AudioS.Play();
			}
		}	
		catch
		{}
	}
}
