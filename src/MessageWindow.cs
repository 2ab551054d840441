/*
 * Shows a text message in a window that the continue button closes again.
 */
using UnityEngine;
using UnityEngine.UI;
public class MessageWindow : MonoBehaviour {
	public Text InfoText;
	
	public void ShowMessageWindow(string Info){
		InfoText.text = Info;
		this.gameObject.SetActive(true);
	}
	
	public void ContinueButtonClick(){
		this.gameObject.SetActive(false);
	}
}
