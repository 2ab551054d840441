/*
 * Fills the level number, reward text and reward image, then shows the screen; the continue button
 * only hides it again.
 */
using UnityEngine;
using UnityEngine.UI;
public class LevelUpScreen : MonoBehaviour {
	public Image NextRewardImage;
	public Text NextRewardInfoText;
	public Text LevelText;
	
	public void ShowLevelUpScreen(Sprite RewardSprite, string RewardText, int Level){
		LevelText.text = Level.ToString();
		NextRewardInfoText.text = RewardText;
		NextRewardImage.sprite = RewardSprite;
		this.gameObject.SetActive(true);
	}
	
	public void ContinueButtonClick(){
		this.gameObject.SetActive(false);
	}
}
