/*
 * On each fixed step in which AnimationManager reports ready, a 1-in-500 draw fires the light
 * rotation trigger and then calls WaitForAnimations(2).
 */
using UnityEngine;

public class MenuButtonAnimations : MonoBehaviour {
	public Animator SliderAnimator;
	private int LightRotateId = Animator.StringToHash("LightRotate"); 
	// Use this for initialization
	void Start () {
	
	}
	
	void FixedUpdate () {
		if(AnimationManager.ReadyToMove() && Random.Range(0,500) == 1){
			SliderAnimator.SetTrigger(LightRotateId);
			AnimationManager.WaitForAnimations(2);
		}
	}
}
