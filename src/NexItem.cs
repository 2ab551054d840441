/*
 * Wraps the child Animator's Slide bool so callers can toggle the next-item slide animation.
 */
using UnityEngine;

public class NexItem : MonoBehaviour {
	private Animator ItemAnimator;
	private int SlideId = Animator.StringToHash("Slide");
	void Awake () {
		ItemAnimator = GetComponentInChildren<Animator>();
		
	}
		
	public void AnimateSlide(bool value){
		ItemAnimator.SetBool(SlideId,value);
	}
}
