/*
 * Builds the end-of-game summary. ShowScoreScreen computes earned XP, submits the score to the
 * current mode's leaderboard, updates that mode's stored record, fills the texts and shows the
 * panel. It then animates the XP bar from the stored total toward the new one and saves the
 * increased XP.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class ScoreScreen : MonoBehaviour 
{
	public GameObject HighestScoreInfoObj;
	public GameObject HighestScoreObj;
	public GameObject NewHighScoreInfoObj;
	public Slider XpSlider;
	public Text ScoreText;
	public Text SlideCountText;
	public Text MatchCountText;
	public Text LevelText;
	public Text GameXpText;
	public Text HighestScoreText;

	// Use this for initialization
	void Start () {

	}

	void AdjustTextsForNewHighScore()
	{
		HighestScoreInfoObj.SetActive (false);
		HighestScoreObj.SetActive (false);
		NewHighScoreInfoObj.SetActive (true);
	}
	void AdjustTextsForNormalScore()
	{
		HighestScoreInfoObj.SetActive (true);
		HighestScoreObj.SetActive (true);
		NewHighScoreInfoObj.SetActive (false);
	}
	
	public void ShowScoreScreen()
	{
		int PlayerLevel = PlayerPref.GetPlayerLevel ();

		int Score = GameMaster.Instance.Score;
		int MatchCount = GameMaster.Instance.TotalMatchCount;
		// Integer division: 12 matches and a Bonus of 7 give 1 + 2 + 1 = 4 XP, and Time mode turns
		// that into (int)(4 * 1.25) = 5.
		int GainedXp = 1 + (MatchCount / 5) + (GameMaster.Instance.Bonus / 5);

		// Timer game x1.25 xp
		if (GameMaster.GameMode == GameMaster.GameModeType.Time)
			GainedXp = (int)(GainedXp * 1.25f);

		int HighestScore = 0;

		// New High Record
		if (GameMaster.GameMode == GameMaster.GameModeType.Slide)
		{
			// Only Slide mode uses the classic record; every other mode takes the branch below.
			SubmitScoreToLeaderBoard("YOUR_CLASSIC_LEADERBOARD_ID", Score);

			HighestScore = PlayerPref.GetHighestScore_Classic ();
			// The test is strictly greater, so tying the record shows the normal layout.
			if (Score > HighestScore) 
			{
				PlayerPref.SetHighestScore_Classic(Score);
				AdjustTextsForNewHighScore();
			}
			else
			{
				AdjustTextsForNormalScore();
			}
		}
		else {
			
			SubmitScoreToLeaderBoard("YOUR_RUSH_LEADERBOARD_ID", Score);

			HighestScore = PlayerPref.GetHighestScore_Time ();
			if (Score > HighestScore) 
			{
				PlayerPref.SetHighestScore_Time(Score);
				AdjustTextsForNewHighScore();
			}
			else
			{
				AdjustTextsForNormalScore();
			}
		}

		// Edit Texts
		ScoreText.text = Score.ToString ();
		SlideCountText.text = GameMaster.Instance.TotalSlideCount.ToString ();
		MatchCountText.text = MatchCount.ToString ();

		if (PlayerLevel == 18) 
		{
			// max level
			GameXpText.text = "Max";
			GainedXp = 0;
		}
		else
		{
			GameXpText.text = "+ " + GainedXp.ToString () + " XP";
		}

		HighestScoreText.text = HighestScore.ToString ();

		// Activate Screen
		gameObject.SetActive (true);

		// Called after the panel is activated, because Unity cannot start the bar coroutine on an
		// inactive object, and before SetGameXp, so UpdateXPBar reads the pre-game XP total as the
		// bar's starting point.
		UpdateXPBar (PlayerLevel, GainedXp);

		PlayerPref.SetGameXp (PlayerPref.GetGameXp () + GainedXp);
		
	}
	void UpdateXPBar(int PlayerLevel,int GainedXp)
	{
		int NextLevelRequiredXp = PlayerPref.GetNextLevelRequiredXp (PlayerLevel);
		
		int PlayerXp = PlayerPref.GetGameXp ();

		LevelText.text = "Level " + PlayerLevel.ToString () + " :";
		XpSlider.maxValue = NextLevelRequiredXp;

		if (PlayerLevel == 18) 
		{
			XpSlider.value = XpSlider.maxValue;
		}
		else
		{
			XpSlider.value = PlayerXp;
			
			StartCoroutine(AnimateXpBar(PlayerXp,GainedXp));
		}

	}

	public IEnumerator AnimateXpBar(int PlayerXp,int GainedXp)
	{
		// The step size keeps the loop near 100 steps: 250 XP moves 2 per tick, while anything
		// under 200 moves 1.
		int IncreaseAmount = Mathf.Max (GainedXp / 100, 1);
		
		yield return new WaitForSeconds (0.5f);
		
		for (int i = 0; i < GainedXp; i += IncreaseAmount) 
		{
			if (XpSlider.value >= XpSlider.maxValue)
				break;
			
			XpSlider.value += IncreaseAmount;
			yield return new WaitForSeconds (0.01f);
		}
		
		// Snaps to the exact total, which the Slider clamps to maxValue if it passes the
		// next-level requirement.
		XpSlider.value = PlayerXp + GainedXp;
	}
	public void SubmitScoreToLeaderBoard(string ID, int Score)
	{
		GooglePlayManager.instance.SubmitScoreById (ID, Score);
	}

	public void ReturnMainMenu()
	{
		Application.LoadLevel ("MainMenu");
	}
}
