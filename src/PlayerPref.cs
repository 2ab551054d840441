using UnityEngine;

public class PlayerPref : MonoBehaviour 
{
	/// <summary>
	/// PlayerPrefs
	/// </summary> 
	/// Constant Prefs
	const string PREF_TUTORIAL      		= "TutorialStatus"; 		// int - 0 not started, 1 finished	
	const string PREF_RATEUS      			= "RateUsStatus"; 			// int - 0 never clicked, -1 later, -2 never
	const string PREF_SOUND      			= "SoundVolume";   			// float - vol(0-1)
	const string PREF_MUSIC      			= "MusicVolume";  			// float - vol(0-1)
	const string PREF_HIGHESTSCORE_CLASSIC	= "HighestScore_Classic";   // int - 
	const string PREF_HIGHESTSCORE_TIME		= "HighestScore_Time";   	// int - 
	const string PREF_GAMEXP      			= "GameXp";   				// int - 
	const string PREF_PLAYERLEVEL      		= "PlayerLevel";   			// int = 
 	// Setting Timerush
	const string PREF_TIMERUSH_ACTIVE		= "TimeRushActive";			// int - 0 not active after use, 1 active
	const string PREF_TIMERUSH_TRYCOUNT		= "TimeRushTryCount";		// int - 0 no try yet, increases evey try


	/// Public Methods
	/// Get Methods

	// Checks if player have Login
	public static bool GetLogedinBefore()
	{
		return PlayerPrefs.HasKey (PREF_PLAYERLEVEL);
	}
	// Checks if player finished Tutorial before
	public static bool GetTutorialDone()
	{
		return PlayerPrefs.GetInt (PREF_TUTORIAL) == 1 ? true : false;
	}

	// Get if player want disable rate us again
	public static int GetRateUsStatus()
	{
		return PlayerPrefs.GetInt (PREF_RATEUS);
	}

	// Get Sound Volume from PlayerPrefs
	public static float GetSoundVolume()
	{
		float Volume = 0.7f;  

		if (PlayerPrefs.HasKey(PREF_SOUND))
			Volume = PlayerPrefs.GetFloat(PREF_SOUND);

		return Volume;
	}
	
	// Get Music Volume from PlayerPrefs
	public static float GetMusicVolume()
	{
		float Volume = 0.4f;    

		if (PlayerPrefs.HasKey(PREF_MUSIC))
			Volume = PlayerPrefs.GetFloat(PREF_MUSIC);

		return Volume;
	}

	/// Set Methods
	// Set Tutorial status
	public static void SetTutorialStatus(bool TutorialStatus)
	{
		int TUTORIAL = 0;
		if (TutorialStatus)
			TUTORIAL = 1;
		
		PlayerPrefs.SetInt (PREF_TUTORIAL, TUTORIAL);
	}

	// Set Rate us status
	public static void SetRateUsStatus(int Status)
	{
		PlayerPrefs.SetInt (PREF_RATEUS, Status);
	}

	// Set Sound Volume fo PlayerPrefs
	public static void SetSoundVolume(float Volume)
	{
		PlayerPrefs.SetFloat (PREF_SOUND, Volume);
	}
	
	// Set Music Volume fo PlayerPrefs
	public static void SetMusicVolume(float Volume)
	{
		PlayerPrefs.SetFloat (PREF_MUSIC, Volume);
	}

	// Set HighestScore
	public static void SetHighestScore_Classic(int Score)
	{
		PlayerPrefs.SetInt (PREF_HIGHESTSCORE_CLASSIC, Score);
	}
	
	// Set HighestScore
	public static void SetHighestScore_Time(int Score)
	{
		PlayerPrefs.SetInt (PREF_HIGHESTSCORE_TIME, Score);
	}

	// Set GameXp
	public static void SetGameXp(int GameXp)
	{
		PlayerPrefs.SetInt (PREF_GAMEXP, GameXp);
	}

	// Set PlayerLevel
	public static void SetPlayerLevel(int PlayerLevel)
	{
		PlayerPrefs.SetInt (PREF_PLAYERLEVEL, PlayerLevel);
	}

	// Set TimeRushActive
	public static void SetTimeRushActive(int Active)
	{
		PlayerPrefs.SetInt (PREF_TIMERUSH_ACTIVE, Active);
	}

	// Set TimeRushTryCount
	public static void SetTimeRushTryCount(int Count)
	{
		PlayerPrefs.SetInt (PREF_TIMERUSH_TRYCOUNT, Count);
	}


	// Get Highest Score

	public static int GetHighestScore_Classic()
	{
		return PlayerPrefs.GetInt (PREF_HIGHESTSCORE_CLASSIC);
	}
	public static int GetHighestScore_Time()
	{
		return PlayerPrefs.GetInt (PREF_HIGHESTSCORE_TIME);
	}


	// Get Game Xp
	public static int GetGameXp()
	{
		return PlayerPrefs.GetInt (PREF_GAMEXP);
	}

	// Get Player Level
	public static int GetPlayerLevel()
	{
		return PlayerPrefs.GetInt (PREF_PLAYERLEVEL);
	}

	// Get Is TimeRush
	public static bool IsTimeRushActive()
	{
		return PlayerPrefs.GetInt (PREF_TIMERUSH_ACTIVE) == 1 ? true : false;
	}

	// Get TimeRushTryCount
	public static int GetTimeRushTryCount()
	{
		return PlayerPrefs.GetInt (PREF_TIMERUSH_TRYCOUNT);
	}

	public static int BomblLevel;
	public static int PowerMultiplierBonus = 0;

	public enum RewardType
	{
		Bomb,
		FastPower
	}

	public static RewardType NextLevelRewardType;

	public static int PowerMultiplier = 25;

	public static int GetNextLevelRequiredXp(int CurrentLevel)
	{
		float RequiredXp = 100f; // Starting Xp point for level 1 (increases 30% each level)
		for (int i = 1; i < CurrentLevel; i++) {
			RequiredXp *= 1.3f;
				}
		
		return (int)RequiredXp;
	}

	public static void UpdateXPRewards()
	{
		int PlayerLevel = PlayerPref.GetPlayerLevel ();

		switch(PlayerLevel) 
		{
		case 1: // Bomb Level 1
			BomblLevel = 1;
			PowerMultiplierBonus = 0;
			NextLevelRewardType = RewardType.Bomb;
			break;
		case 2: // Fast Power
			
			BomblLevel = 2;
			PowerMultiplierBonus = 0;
			NextLevelRewardType = RewardType.FastPower;
			break;
		case 3: // Empty

			BomblLevel = 2;
			PowerMultiplierBonus = 1;
			NextLevelRewardType = RewardType.FastPower;
			break;
		case 4: // Bomb Level
			
			BomblLevel = 2;
			PowerMultiplierBonus = 2;
			NextLevelRewardType = RewardType.Bomb;
			break;
		case 5: // Fast Power

			BomblLevel = 3;
			PowerMultiplierBonus = 2;
			NextLevelRewardType = RewardType.FastPower;
			break;
		case 6: // Empty
			
			BomblLevel = 3;
			PowerMultiplierBonus = 3;
			NextLevelRewardType = RewardType.FastPower;
			break;
		case 7: // Bomb Level
			
			BomblLevel = 3;
			PowerMultiplierBonus = 4;
			NextLevelRewardType = RewardType.Bomb;
			break;
		case 8: // Fast Power
			
			BomblLevel = 4;
			PowerMultiplierBonus = 4;
			NextLevelRewardType = RewardType.FastPower;
			break;
		case 9: // Empty
			
			BomblLevel = 4;
			PowerMultiplierBonus = 5;
			NextLevelRewardType = RewardType.FastPower;
			break;
		case 10: // Bomb Level
			
			BomblLevel = 4;
			PowerMultiplierBonus = 6;
			NextLevelRewardType = RewardType.Bomb;
			break;
		case 11: // Fast Power
			
			BomblLevel = 5;
			PowerMultiplierBonus = 6;
			NextLevelRewardType = RewardType.FastPower;
			break;
		case 12: // Empty
			
			BomblLevel = 5;
			PowerMultiplierBonus = 7;
			NextLevelRewardType = RewardType.FastPower;
			break;
		case 13: // Bomb Level
			
			BomblLevel = 5;
			PowerMultiplierBonus = 8;
			NextLevelRewardType = RewardType.Bomb;
			break;
		case 14: // Fast Power
			
			BomblLevel = 6;
			PowerMultiplierBonus = 8;
			NextLevelRewardType = RewardType.FastPower;
			break;
		case 15: // Empty
			
			BomblLevel = 6;
			PowerMultiplierBonus = 9;
			NextLevelRewardType = RewardType.FastPower;
			break;
		case 16: // Bomb Level
			
			BomblLevel = 6;
			PowerMultiplierBonus = 10;
			NextLevelRewardType = RewardType.Bomb;
			break;
		case 17: // Empty
			
			BomblLevel = 7;
			PowerMultiplierBonus = 10;
			NextLevelRewardType = RewardType.Bomb;
			break;
		case 18: // Max Level
			
			BomblLevel = 8;
			PowerMultiplierBonus = 10;
			break;
		}
	}
}
