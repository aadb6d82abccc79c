/*
 * Describes one step of an AnimationSequence: the sprite to animate, the animation name, and
 * options for a random suffix, for not waiting on completion, and for z positions before and
 * after.
 */
using UnityEngine;

public class AnimationSequenceVO {
	public SuperSprite target;
	public PackedSprite targetPacked;
	public string animation;
	public bool doNotWaitForComplete;
	public int maxRandomIndex;
	public bool usePreviousIndex;
	public float startZ;
	public float endZ;
	
	/// <summary>
	/// Each constructor sets only one of target and targetPacked; -1 marks maxRandomIndex, startZ
	/// and endZ as unused, and the z values apply only to a PackedSprite target.
	/// </summary>
	public AnimationSequenceVO(SuperSprite targetSprite, string animationName, bool doNotWaitForCompleteVal = false, bool usePrevIndex = false, int maxRandomIndexVal = -1, float startZVal = -1, float endZVal = -1){
		target = targetSprite;
		animation = animationName;
		maxRandomIndex = maxRandomIndexVal;
		doNotWaitForComplete = doNotWaitForCompleteVal;
		usePreviousIndex = usePrevIndex;
		startZ = startZVal;
		endZ = endZVal;
	}
	
	public AnimationSequenceVO(PackedSprite targetSprite, string animationName, bool doNotWaitForCompleteVal = false, bool usePrevIndex = false, int maxRandomIndexVal = -1, float startZVal = -1, float endZVal = -1){
		targetPacked = targetSprite;
		animation = animationName;
		maxRandomIndex = maxRandomIndexVal;
		doNotWaitForComplete = doNotWaitForCompleteVal;
		usePreviousIndex = usePrevIndex;
		startZ = startZVal;
		endZ = endZVal;
	}
	
}
