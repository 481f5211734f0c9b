/*
 * Serializable containers that are filled in the inspector. PlayerAnimationData holds one full
 * clip set, so the skate and hover sets are each one instance. JumpData and DownData give frame
 * numbers, which PlayerAnimation divides by totalFrames to get normalized times.
 */
using System;
using UnityEngine;


[Serializable]
public class AnimationData {
	public AnimationClip skateClip = null;
	public AnimationClip hoverboardClip = null;
}

[Serializable]
public class PlayerAnimationData {
	
	
	public AnimationClip begin = null;
	public AnimationClip idle1 = null;
	public AnimationClip[] jump = null;
	public AnimationClip doubleJump = null;
	public AnimationClip jumpClash = null;
	public AnimationClip squat = null;
	public AnimationClip moveLeft = null;
	public AnimationClip moveRight = null;
	public AnimationClip moveLeftBump = null;
	public AnimationClip moveRightBump = null;
	public AnimationClip sprintBegin = null;
	public AnimationClip sprint = null;
	public AnimationClip sprintEnd = null;
	public AnimationClip wait = null;
	public AnimationClip fallBegin = null;
	public AnimationClip fall = null;
	public AnimationClip fallLeft = null;
	public AnimationClip fallRight = null;
	public AnimationClip fallEnd = null;
	public AnimationClip failForward = null;
	public AnimationClip failBackward = null;
	public AnimationClip summonUp = null;
	public AnimationClip summonDown = null;
	/// <summary>
	/// Indexed directly by PlayTrick through GetTrickAnimationClip, so a trick index must be within
	/// this array.
	/// </summary>
	public AnimationClip[] trickAnimation = null;
	
	/// <summary>
	/// Read by HasStartJumpUP and GetAnimJumpUpTime; totalFrames must be non-zero for the division
	/// to give a usable time.
	/// </summary>
	public JumpData jumpData = null;
	public DownData squatData = null;
}


[Serializable]
public class JumpData {
	
	public int totalFrames;
	public int startUpFrame;
	public int topMostFrame;
	public int OnGroundFrame;
	
}

[Serializable]
public class DownData {
	
	public int totalFrames;
	public int downStartFrame;
	public int downEndFrame;
	
}
