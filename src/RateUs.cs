/*
 * Rating prompt: rating stores status 3 and opens the app's store rating page, cancelling stores
 * status 1, and both close the window.
 */
using UnityEngine;

public class RateUs : MonoBehaviour {
	
	public void ShowRateUsWindow(){
		this.gameObject.SetActive(true);
	}
	
	public void RateButton(){
		PlayerPref.SetRateUsStatus(3);
		AndroidNativeUtility.OpenAppRatingPage("market://details?id=com.zenvolio.matchrix");
		this.gameObject.SetActive(false);
		
	}
	
	public void CancelButton(){
		PlayerPref.SetRateUsStatus(1);
		this.gameObject.SetActive(false);
	}
}
