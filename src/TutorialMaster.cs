/*
 * Drives a ten-stage scripted tutorial over the normal game board. Start runs stage 0 only in
 * Tutorial mode, and each later call to the public UpdateTutorialStage runs the method for the
 * current StageNo. A stage seeds the board through GameMaster's next-turn item calls, sets
 * PlayerInteraction's static slide permissions, moves the hint panel and arrow onto that stage's
 * entries in PanelPoints and ArrowPoints, then advances StageNo. The tutorial is stored as done at
 * stage 8 or when skipped.
 */
using UnityEngine;
using UnityEngine.UI;



public class TutorialMaster : MonoBehaviour 
{
	
	public InGameMenu InGameMenu;		// InGame main menu menu
	public GameObject SkipButton;
	public RectTransform TutorialPanel;
	public RectTransform TutorialArrow;
	public Text InfoText;

	/// <summary>
	/// Indexed by stage number, so each array needs ten entries; the rotation of PanelPoints[0]
	/// also sets the hint text's orientation.
	/// </summary>
	public RectTransform[] PanelPoints;
	public RectTransform[] ArrowPoints;

	/// <summary>
	/// Only stages 0 to 8 advance it, so it stops at 9.
	/// </summary>
	int StageNo = 0;

	void Start () 
	{
		// In any other mode the tutorial panel and arrow are not switched on.
		if (GameMaster.GameMode == GameMaster.GameModeType.Tutorial) 
		{
			UpdateTutorialStage();

			TutorialPanel.gameObject.SetActive(true);
			TutorialArrow.gameObject.SetActive(true);
		}
	}

	public void UpdateTutorialStage()
	{
		switch(StageNo) 
		{
		case 0:
			
			EvaluateStage0();
			
			break;
			
		case 1:
			
			EvaluateStage1();
			
			break;

		case 2:
			
			EvaluateStage2();
			
			break;

		case 3:
			
			EvaluateStage3();
			
			break;

		case 4:
			
			EvaluateStage4();
			
			break;

		case 5:
			
			EvaluateStage5();
			
			break;

		case 6:
			
			EvaluateStage6();
			
			break;

		case 7:
			
			EvaluateStage7();
			
			break;

		case 8:
			
			EvaluateStage8();
			
			break;
		case 9:
			
			EvaluateStage9();
			
			break;
		}
	}
	
	void EvaluateStage0()
	{
		// The menu stays locked until stage 8 re-enables it.
		InGameMenu.AllowMenu = false;
		PlayerInteraction.AllowLeftSlide = false;
		PlayerInteraction.AllowTopSlide = false;

		// Stages 0 and 2 queue a fixed item set, spawn it at once and clear the queue. From stage
		// 3 on, each stage instead queues the set that the next stage spawns.
		GameMaster.Instance.CreateNextTurnItems(1,2,1,1);
		
		GameMaster.Instance.PrepareToCreateItems ();
		GameMaster.Instance.CreateNewItems ();
		GameMaster.Instance.ClearNextTurnItems ();
		
		InfoText.text = "Slide the row right to move the objects";
		TutorialPanel.position = PanelPoints [0].position;
		TutorialArrow.position = ArrowPoints [0].position;

		StageNo++;
	}

	void EvaluateStage1()
	{
		// Slides are blocked first, then PlayerInteraction.StartInteractionAfterSeconds runs as a
		// coroutine on this component with a 0.8 s delay; deactivating this GameObject would stop
		// that coroutine.
		PlayerInteraction.AllowSlide = false;
		StartCoroutine(PlayerInteraction.StartInteractionAfterSeconds (0.8f));

		PlayerInteraction.AllowLeftSlide = false;
		PlayerInteraction.AllowTopSlide = false;

		InfoText.text = "When one shape goes out, it comes back from opposite side";
		TutorialPanel.position = PanelPoints [1].position;
		TutorialArrow.position = ArrowPoints [1].position;

		StageNo++;
	}

	void EvaluateStage2()
	{
		PlayerInteraction.AllowSlide = false;
		StartCoroutine(PlayerInteraction.StartInteractionAfterSeconds (0.8f));
		
		PlayerInteraction.AllowLeftSlide = false;
		PlayerInteraction.AllowTopSlide = false;

		GameMaster.Instance.CreateNextTurnItems(1,2,1,0);
		
		GameMaster.Instance.PrepareToCreateItems ();
		GameMaster.Instance.CreateNewItems ();
		GameMaster.Instance.ClearNextTurnItems ();
		
		InfoText.text = "Now slide the row to make a match of 3";
		TutorialPanel.position = PanelPoints [2].position;
		TutorialArrow.position = ArrowPoints [2].position;

		StageNo++;
	}

	void EvaluateStage3()
	{
		PlayerInteraction.AllowSlide = false;
		StartCoroutine(PlayerInteraction.StartInteractionAfterSeconds (1.2f));
		
		// Of the three direction flags, only left is on for this stage.
		PlayerInteraction.AllowLeftSlide = true;
		PlayerInteraction.AllowRightSlide = false;
		PlayerInteraction.AllowTopSlide = false;
	
		// These items appear now; the set queued just after is spawned by stage 4.
		GameMaster.Instance.CreateNextTurnItems(1,2,0,2);
		
		GameMaster.Instance.PrepareToCreateItems ();
		GameMaster.Instance.CreateNewItems ();

		GameMaster.Instance.CreateNextTurnItems(0,1,1,2);

		InfoText.text = "Every time you slide a row, two new objects fall down from top";
		TutorialPanel.position = PanelPoints [3].position;
		TutorialPanel.rotation = PanelPoints [3].rotation;

		TutorialArrow.position = ArrowPoints [3].position;
		TutorialArrow.rotation = ArrowPoints [3].rotation;

		// Resets the text to stage 0's orientation even though the panel itself is turned.
		InfoText.transform.rotation = PanelPoints [0].rotation;

		StageNo++;
	}

	void EvaluateStage4()
	{
		// Spawns the set queued by stage 3, then queues the set that stage 5 will spawn.
		GameMaster.Instance.PrepareToCreateItems ();
		GameMaster.Instance.CreateNewItems ();
		GameMaster.Instance.CreateNextTurnItems(2,3,3,0);
		
		PlayerInteraction.AllowLeftSlide = false;
		PlayerInteraction.AllowRightSlide = false;
		PlayerInteraction.AllowTopSlide = false;
		
		// Top-row sliding is handed to the PlayerInteraction.EnableTopRow coroutine with a 0.5 s
		// delay, after AllowTopSlide is cleared above.
		StartCoroutine (PlayerInteraction.EnableTopRow (0.5f));
		
		InfoText.text = "Slide any empty space down to drop new objects directly";
		TutorialPanel.position = PanelPoints [4].position;
		TutorialPanel.rotation = PanelPoints [4].rotation;

		TutorialArrow.position = ArrowPoints [4].position;
		TutorialArrow.rotation = ArrowPoints [4].rotation;

		InfoText.transform.rotation = PanelPoints [0].rotation;

		StageNo++;
	}

	void EvaluateStage5()
	{
		// The skip button becomes available from this stage onward.
		SkipButton.SetActive (true);
		
		GameMaster.Instance.PrepareToCreateItems ();
		GameMaster.Instance.CreateNewItems ();
		GameMaster.Instance.CreateNextTurnItems(2,3,2,2);


		PlayerInteraction.AllowTopSlide = false;
		StartCoroutine (PlayerInteraction.EnableTopRow(0.5f));

		InfoText.text = "Now slide down one more time";

		TutorialPanel.position = PanelPoints [5].position;
		TutorialArrow.position = ArrowPoints [5].position;

		StageNo++;
	}

	void EvaluateStage6()
	{
		GameMaster.Instance.PrepareToCreateItems ();
		GameMaster.Instance.CreateNewItems ();
		GameMaster.Instance.CreateNextTurnItems(2,3,2,2);

		
		PlayerInteraction.AllowTopSlide = false;
		StartCoroutine (PlayerInteraction.EnableTopRow(0.5f));
		
		InfoText.text = "Match 4 or more objects to get Multiplier, it will multiply with every points you gain.";
		TutorialPanel.position = PanelPoints [6].position;
		TutorialPanel.rotation = PanelPoints [6].rotation;

		// Only the arrow's position changes here, so it keeps the rotation last set in stage 4.
		TutorialArrow.position = ArrowPoints [6].position;
		InfoText.transform.rotation = PanelPoints [0].rotation;

		StageNo++;
	}
	
	void EvaluateStage7()
	{		
		// Set before this stage's items spawn; the class never sets it back.
		GameMaster.Instance.PowerGainMultiplier = 1000;
		
		GameMaster.Instance.PrepareToCreateItems ();
		GameMaster.Instance.CreateNewItems ();
		GameMaster.Instance.CreateNextTurnItems(1,3,2,2);

		PlayerInteraction.AllowLeftSlide = true;
		PlayerInteraction.AllowRightSlide = false;
		PlayerInteraction.AllowTopSlide = false;
		// AllowedSlider is 0 only during this stage; stages 8 and 9 set it to -1.
		PlayerInteraction.AllowedSlider = 0;

		InfoText.text = "For every combo match you gain power. Fill the power bar to use  the Bomb!";
		TutorialPanel.position = PanelPoints [7].position;
		TutorialPanel.rotation = PanelPoints [7].rotation;
		
		TutorialArrow.position = ArrowPoints [7].position;
		TutorialArrow.rotation = ArrowPoints [7].rotation;
		
		InfoText.transform.rotation = PanelPoints [0].rotation;

		StageNo++;
	}
	
	void EvaluateStage8()
	{
		InGameMenu.AllowMenu = true;
		
		// Saved at this stage, so a player who leaves after reaching it is counted as finished by
		// GetTutorialDone.
		PlayerPref.SetTutorialStatus (true);
		
		GameMaster.Instance.PrepareToCreateItems ();
		GameMaster.Instance.CreateNewItems ();
		GameMaster.Instance.CreateNextTurnItems(2,3,2,0);

		PlayerInteraction.AllowLeftSlide = false;
		PlayerInteraction.AllowRightSlide = false;
		PlayerInteraction.AllowTopSlide = false;
		PlayerInteraction.AllowedSlider = -1;
		
		InfoText.text = "Use the Bomb to clear rows!";
		TutorialPanel.position = PanelPoints [8].position;
		TutorialPanel.rotation = PanelPoints [8].rotation;
		
		TutorialArrow.position = ArrowPoints [8].position;
		TutorialArrow.rotation = ArrowPoints [8].rotation;
		
		InfoText.transform.rotation = PanelPoints [0].rotation;
		
		StageNo++;
	}
	
	/// <summary>
	/// StageNo is not advanced here, so further UpdateTutorialStage calls rerun this final stage,
	/// spawning its queued items and queueing the same set again.
	/// </summary>
	void EvaluateStage9()
	{
		GameMaster.Instance.PrepareToCreateItems ();
		GameMaster.Instance.CreateNewItems ();
		GameMaster.Instance.CreateNextTurnItems(2,3,2,3);
		
		PlayerInteraction.AllowLeftSlide = false;
		PlayerInteraction.AllowRightSlide = false;
		PlayerInteraction.AllowTopSlide = false;
		PlayerInteraction.AllowedSlider = -1;
		
		InfoText.text = "Now you are ready! Use the menu button to start a new game";
		TutorialPanel.position = PanelPoints [9].position;
		TutorialPanel.rotation = PanelPoints [9].rotation;
		
		TutorialArrow.position = ArrowPoints [9].position;
		TutorialArrow.rotation = ArrowPoints [9].rotation;
		
		InfoText.transform.rotation = PanelPoints [0].rotation;
	}
	
	/// <summary>
	/// Stores the tutorial as done first, then restarts through InGameMenu.
	/// </summary>
	public void SkipTutorial()
	{
		PlayerPref.SetTutorialStatus (true);
		
		InGameMenu.Restart ();
	}
}
