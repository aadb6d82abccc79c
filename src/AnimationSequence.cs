/*
 * Plays groups of sprite animations one after another: every entry in a group starts at once, and
 * the next group starts only when all of them report completion. A counter tracks the entries
 * still running, and each completion callback decrements it and re-enters play. After the last
 * group, that group's sprites return to "idle" unless doNotReturnToIdle is set, and then
 * sequenceComplete fires.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class AnimationSequence {
	
	public event AnimationSequenceCompleteDelegate sequenceComplete;
	private List<List<AnimationSequenceVO>> _animations = new List<List<AnimationSequenceVO>>();
	public bool doNotReturnToIdle = false;
	private int _currentAnimationIndex = 0;
	
	private int _playingAnimsCount = 0; 
	
	
	public void addAnimationList(List<AnimationSequenceVO> animationList) {
		_animations.Add(animationList);
	}
	
	public void nextGroup() {
		_animations.Add(new List<AnimationSequenceVO>());
	}
	
	/// <summary>
	/// Appends to the most recently added group, so a group must already exist, for example from
	/// nextGroup.
	/// </summary>
	public void addToTop(AnimationSequenceVO sequenceVO) {
		_animations[_animations.Count-1].Add(sequenceVO);
	}
	
	public void playSequence(){
		_playingAnimsCount = 0;
		_currentAnimationIndex = 0;
		play();
	}
	
	private void play(){
		if(_currentAnimationIndex >= _animations.Count) { //done 
			if(!doNotReturnToIdle) {
				// Indexes the last group, so playing needs at least one group unless
				// doNotReturnToIdle is set.
				List<AnimationSequenceVO> animation = _animations[(_currentAnimationIndex-1)];
				
				for(int i=0;i<animation.Count;i++) {
					AnimationSequenceVO vo = animation[i];
					if(vo.target != null) {
						vo.target.PlayAnim("idle");
					} else if(vo.targetPacked != null) {
						if(vo.endZ != -1){
							vo.targetPacked.transform.position = new Vector3(vo.targetPacked.transform.position.x,vo.targetPacked.transform.position.y,(float)vo.endZ);
						}
						vo.targetPacked.PlayAnim("idle");
					}
				}
			}
			if(sequenceComplete != null) sequenceComplete(this);
		} else {
			
			List<AnimationSequenceVO> animation = _animations[_currentAnimationIndex];
			_currentAnimationIndex++;
			
			// The whole group is counted before any entry starts, so entries that finish at once
			// cannot drop the count below 1 and skip ahead; an empty group adds nothing and never
			// advances.
			_playingAnimsCount += animation.Count;
			AnimationSequenceVO vo;
			//search through animations to see if any need to be triggered
			string randString = String.Empty;
			for(int i=0;i<animation.Count;i++) {
				vo = animation[i];
				// With maxRandomIndex 3 the suffix is 1, 2 or 3, so "hit" becomes for example
				// "hit2"; usePreviousIndex reuses the previous entry's suffix within this group.
				randString = vo.usePreviousIndex? randString : vo.maxRandomIndex != -1? Mathf.Round(UnityEngine.Random.Range(1,(vo.maxRandomIndex+1))).ToString():String.Empty;
								
				if(vo.target == null){
					if(vo.targetPacked == null){
						animCompleteDelegate();
					} else {
						if(vo.startZ != -1){
							vo.targetPacked.transform.position = new Vector3(vo.targetPacked.transform.position.x,vo.targetPacked.transform.position.y,(float)vo.startZ);
						}
						if(vo.doNotWaitForComplete == true) {
							vo.targetPacked.PlayAnim(vo.animation+randString);
							animCompleteDelegate();
						} else {
							vo.targetPacked.SetAnimCompleteDelegate(animCompleteDelegate);
							vo.targetPacked.PlayAnim(vo.animation+randString); //play it
						}
					}
				} else if(vo.doNotWaitForComplete == true) {
					vo.target.PlayAnim(vo.animation+randString);
					animCompleteDelegate();
				} else {
					vo.target.SetAnimCompleteDelegate(animCompleteDelegate);
					vo.target.PlayAnim(vo.animation+randString); //play it
				}
			}
		}
	}
	
	private void animCompleteDelegate(){ 
		_playingAnimsCount--;
		if(_playingAnimsCount<1){
			play();
		}
	}
	/// <summary>
	/// These overloads adapt the parameterless handler to each sprite type's completion delegate
	/// signature.
	/// </summary>
	private void animCompleteDelegate(SuperSprite sprite){ 
		animCompleteDelegate();
	}
	
	private void animCompleteDelegate(SpriteBase sprite) { 
		animCompleteDelegate();
	}
	private void animCompleteDelegate(PackedSprite sprite) { 
		animCompleteDelegate();
	}
	
}
