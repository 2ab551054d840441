/*
 * Holds one end time, shared by every instance, that WaitForAnimations only ever pushes later, and
 * fires the PowerGain and BombReady triggers on the Animator that Awake finds.
 */
using UnityEngine;

public class AnimationManager : MonoBehaviour {
	static float AnimationEndTime;
	private int PowerGainId = Animator.StringToHash("PowerGain");
	private int BombReadyId = Animator.StringToHash("BombReady");

	private Animator PowerBarAnimator;

	void Awake () {
		PowerBarAnimator = GetComponentInChildren<Animator>();
	}

	public static void WaitForAnimations(float time){
		// At time 3, calls with 2 and then 1 leave the end time at 5, not 4.
		AnimationEndTime = Mathf.Max(AnimationEndTime, Time.time + time);
	}

	public static bool ReadyToMove(){
		return Time.time >= AnimationEndTime;
	}

	public void AnimatePowerGain(){
		PowerBarAnimator.SetTrigger(PowerGainId);
	}

	public void AnimateBombReady(){
		PowerBarAnimator.SetTrigger(BombReadyId);
	}
}
