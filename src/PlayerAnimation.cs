/*
 * Drives the player model's legacy Animation component from a set of clips chosen once by Init,
 * either the skate set or the hover set. The clip chosen for each AnimationType is looked up in
 * currentAnimaitonData and matched by clip name to an AnimationState on the model. Play calls
 * record that state in currentAnimState, and the finish, fade and jump/squat phase checks read it.
 * Crossfades are rate-limited by nextReadyChangeTime; a request within 0.3 s of the last crossfade
 * cuts straight to the new clip instead. Init must run before any other call, because it sets
 * mAnimation, the clip set and the speeds.
 */
using UnityEngine;


public class PlayerAnimation : MonoBehaviour {

	public const float PlayerFloorSpeed = 2.0f;

	public PlayerAnimationData skateAnimationData = null;
	public PlayerAnimationData hoverAnimationData = null;

	
	/// <summary>
	/// The clip set picked by Init; every lookup in GetAnimationClip, GetTrickAnimationClip and the
	/// frame-based checks reads it.
	/// </summary>
	PlayerAnimationData currentAnimaitonData = null;
	
	
	/// <summary>
	/// State of the clip most recently started by PlayAnimation, TryPlayAnimation,
	/// PlayAnimationInstant or PlayTrick; it stays null until one of them succeeds.
	/// </summary>
	AnimationState currentAnimState		= null;
	internal Animation mAnimation 		= null;

	PlayerController playerController	= null;

	/// <summary>
	/// Starts at -1 so the first PlayAnimation or TryPlayAnimation always crossfades, since
	/// Time.time is never negative.
	/// </summary>
	float nextReadyChangeTime 	= -1f;
	[System.NonSerializedAttribute]
	public float moveLeftAnimSpeed 	= 1f;
	[System.NonSerializedAttribute]
	public float moveRightAnimSpeed = 1f;
	[System.NonSerializedAttribute]
	public float jumpAnimSpeed		= 1f;
	/// <summary>
	/// Starts at -1 so the first random jump clip can never count as a repeat.
	/// </summary>
	int lastJumpId = -1;
	
	void Awake() {
	}
	
	public void Stop() {
		mAnimation.Stop();
	}
	
	/// <summary>
	/// Takes the Animation component from the PlayerController's model transform and logs an error
	/// when either is missing. It then selects the clip set and derives playback speeds from it, so
	/// the set must be assigned first.
	/// </summary>
	public void Init (bool isSkate) {	
		playerController = GetComponent<PlayerController>();
		if (playerController && playerController.modelTransform) {
			mAnimation = playerController.modelTransform.animation;
		}
		else {
			Debug.LogError("No animation component!!!");
		}

		if (isSkate)
			currentAnimaitonData = skateAnimationData;
		else
			currentAnimaitonData = hoverAnimationData;
		
		SetAnimSpeed();
	}
	
	
	/// <summary>
	/// Each speed is clip length divided by the gameplay duration, so the clip fits the move; for
	/// example, a 0.6 s MoveLeft clip with moveSideTime 0.3 gives speed 2. A missing clip counts as
	/// length 1 here.
	/// </summary>
	public void SetAnimSpeed() {
		moveLeftAnimSpeed = GetAnimationLength(AnimationType.MoveLeft)/playerController.moveSideTime;
		moveRightAnimSpeed = GetAnimationLength(AnimationType.MoveRight)/playerController.moveSideTime;
		jumpAnimSpeed = GetAnimJumpUpTime () / playerController.jumpUpTime;
	}
	
	/// <summary>
	/// Poses the model at a normalized time without leaving the clip playing: the state is enabled
	/// at full weight only for the single Sample call.
	/// </summary>
	public void Sample(AnimationType type, float time) {
		AnimationClip clip = GetAnimationClip(type);
		
		if (clip == null) {
			Debug.LogWarning("No such animation : " + type.ToString());
			return;
		}
		AnimationState state = mAnimation[clip.name];
		state.normalizedTime = time;
		state.enabled = true;
		state.weight = 1.0f;
		mAnimation.Sample();
		state.enabled = false;
	}
	
	
	/// <summary>
	/// Looks the state up directly by name and stops all playing clips first, so nothing else is
	/// blended into the sampled pose.
	/// </summary>
	public void Sample(string name, float time) {
		mAnimation.Stop();
		AnimationState state = mAnimation[name];
		state.normalizedTime = time;
		state.enabled = true;
		state.weight = 1.0f;
		mAnimation.Sample();
		state.enabled = false;
	}
	
	public AnimationClip GetTrickAnimationClip(int idx) {
		return currentAnimaitonData.trickAnimation[idx];
	}
	
	public AnimationClip GetAnimationClip(AnimationType type) {
		switch (type) {
		case AnimationType.Begin:
			return currentAnimaitonData.begin;
		case AnimationType.MoveForward:
			return currentAnimaitonData.idle1;
		case AnimationType.Jump:
			// Random.Range on ints excludes the upper bound. A draw equal to the last one moves on
			// by one and wraps; with 3 clips and last 2, a draw of 2 becomes 0. A single-clip
			// array always gives 0.
			int jumpId = Random.Range(0, currentAnimaitonData.jump.Length);
			if (jumpId == lastJumpId)
			{
				jumpId = (jumpId + 1)%currentAnimaitonData.jump.Length;
			}
			lastJumpId = jumpId;
			return currentAnimaitonData.jump[jumpId];
		case AnimationType.DoubleJump:
			return currentAnimaitonData.doubleJump;
		case AnimationType.JumpClash:
			return currentAnimaitonData.jumpClash;
		case AnimationType.Squat:
			return currentAnimaitonData.squat;			
		case AnimationType.MoveLeft:
			return currentAnimaitonData.moveLeft;
		case AnimationType.MoveRight:
			return currentAnimaitonData.moveRight;
		case AnimationType.MoveLeftBump:
			return currentAnimaitonData.moveLeftBump;
		case AnimationType.MoveRightBump:
			return currentAnimaitonData.moveRightBump;
		case AnimationType.FaiForward:
			return currentAnimaitonData.failForward;
		case AnimationType.FailBackward:
			return currentAnimaitonData.failBackward;
		case AnimationType.SprintBegin:
			return currentAnimaitonData.sprintBegin;
		case AnimationType.Sprint:
			return currentAnimaitonData.sprint;
		case AnimationType.SprintEnd:
			return currentAnimaitonData.sprintEnd;
		case AnimationType.Wait:
			return currentAnimaitonData.wait;
		case AnimationType.FallBegin:
			return currentAnimaitonData.fallBegin;
		case AnimationType.Fall:
			return currentAnimaitonData.fall;
		case AnimationType.FallLeft:
			return currentAnimaitonData.fallLeft;
		case AnimationType.FallRight:
			return currentAnimaitonData.fallRight;
		case AnimationType.FallEnd:
			return currentAnimaitonData.fallEnd;
		case AnimationType.SummonUp:
			return currentAnimaitonData.summonUp;
		case AnimationType.SummonDown:
			return currentAnimaitonData.summonDown;
		}
		// Any type not listed, including types whose clip field is unassigned, yields null, which
		// callers log and ignore.
		return null;
	}
	
	
	public bool IsPlay (AnimationType type) {
		AnimationClip clip = GetAnimationClip(type);
		if (clip == null) {
			Debug.LogWarning("No such animation : " + type.ToString());
			return false;
		}
		return mAnimation.IsPlaying( clip.name );
	}
	
	public void PlayAnimation(AnimationType type, float speed = 1f) {
		
		AnimationClip clip = GetAnimationClip(type);
		
		if (clip == null) {
			Debug.LogWarning("No such animation : " + type.ToString());
			return;
		}
		
		currentAnimState = mAnimation[clip.name];
		
		if (currentAnimState == null) {
			Debug.LogError("No such animaiton On Model!!!");
			return;
		}
		
		currentAnimState.speed = speed;
		// A crossfade (0.2 s for Squat, 0.3 s otherwise) is allowed only once per 0.3 s window. A
		// request inside that window hard-cuts with Stop and Play so the newest clip still wins at
		// once.
		if (Time.time > nextReadyChangeTime) {
			mAnimation.CrossFade(currentAnimState.name, type == AnimationType.Squat ? 0.2f : 0.3f);
			nextReadyChangeTime = Time.time + 0.3f;
		}
		else {
			mAnimation.Stop();
			mAnimation.Play(currentAnimState.name);
		}
	}
	
	public void TryPlayAnimation(AnimationType type) {
		AnimationClip clip = GetAnimationClip(type);
		
		if (clip == null) {
			Debug.LogWarning("No such animation : " + type.ToString());
			return;
		}
		// Comparing against the current state makes repeated calls with the same type a no-op, so
		// a looping clip is not restarted every frame.
		if (mAnimation[clip.name] == currentAnimState) {
			return;
		}
		currentAnimState = mAnimation[clip.name];
		if (Time.time > nextReadyChangeTime) {
			mAnimation.CrossFade(currentAnimState.name, 0.3f);
			nextReadyChangeTime = Time.time + 0.3f;
		}
		else {
			mAnimation.Stop();
			mAnimation.Play(currentAnimState.name);
		}
	}
	
	/// <summary>
	/// Always hard-cuts, ignoring and not updating the crossfade window.
	/// </summary>
	public void PlayAnimationInstant(AnimationType type) {
		AnimationClip clip = GetAnimationClip(type);
		
		if (clip == null) {
			Debug.LogWarning("No such animation : " + type.ToString());
			return;
		}
		
		currentAnimState = mAnimation[clip.name];
		mAnimation.Stop();
		mAnimation.Play(currentAnimState.name);
	}
	
	public void PlayTrick(int index) {
		AnimationClip clip = GetTrickAnimationClip(index);
		if (clip == null) {
			Debug.LogWarning("No such animation ! ");
			return;
		}

		currentAnimState = mAnimation[clip.name];
		mAnimation.CrossFade(currentAnimState.name, 0.3f);
	}
	
	public float GetAnimationLength (AnimationType type) {
		AnimationClip clip = GetAnimationClip(type);
		
		if (clip == null) {
			Debug.LogError("No such animation : " + type.ToString());
			return 1f;
		}
		return clip.length;
	}
	
	/// <summary>
	/// With earlyFade, compares playback seconds against the point 0.3 s before the end, so a
	/// following crossfade can overlap the tail. Otherwise it compares normalized time against
	/// 0.99.
	/// </summary>
	public bool HasFinishAnimation (bool earlyFade = false) {
		
		if (earlyFade) {
			return (currentAnimState.time > GetStartFadeTime(0.3f));
		}
		
		return currentAnimState.normalizedTime > 0.99f;
	}
	
	/// <summary>
	/// Returns the time t seconds before the clip ends. A clip no longer than t gives its midpoint
	/// instead; for t 0.3, a 1.0 s clip gives 0.7 and a 0.2 s clip gives 0.1.
	/// </summary>
	public float GetStartFadeTime (float t) {
		if (currentAnimState == null) {
			Debug.LogError("GetStartFadeTime!");
			return 0f;
		}
		
		if (currentAnimState.length <= t) {
			return currentAnimState.length * 0.5f;
		}
		
		return currentAnimState.length - t;
	}
	
	public float GetAnimationNTime () {
		return currentAnimState.normalizedTime;
	}
	
	
	public bool HasStartJumpUP() {
		
		// Converts the take-off frame into normalized time; for example, frame 6 of 30 gives 0.2.
		// The check is true once the current state reaches that point.
		float normalizedTime = (float)currentAnimaitonData.jumpData.startUpFrame/(float)currentAnimaitonData.jumpData.totalFrames;		
		if (currentAnimState && (currentAnimState.normalizedTime >= normalizedTime)) {
			return true;
		}
		return false;
	}
	
	public float GetAnimJumpUpTime () {
		// Treats each frame as 0.03333 seconds, so startUpFrame 6 and topMostFrame 21 give 15
		// frames, about 0.5 s of rise.
		return (float)(currentAnimaitonData.jumpData.topMostFrame - currentAnimaitonData.jumpData.startUpFrame) * 0.03333f;
	}
	
	public bool HasDown () {
		
		// True only while normalized time is inside the inclusive squat window, for example frames
		// 5 to 20 of 25, which is 0.2 to 0.8.
		float downStartNormalTime = (float)currentAnimaitonData.squatData.downStartFrame/(float)currentAnimaitonData.squatData.totalFrames;
		float downEndNormalTime = (float)currentAnimaitonData.squatData.downEndFrame/(float)currentAnimaitonData.squatData.totalFrames;
		
		if (currentAnimState.normalizedTime < downStartNormalTime || currentAnimState.normalizedTime > downEndNormalTime)
			return false;
		
		return true;
	}
	
	
	/// <summary>
	/// Multiplies rather than sets the speed, so two calls with the default factor make the clip
	/// four times its earlier speed.
	/// </summary>
	public void SpeedUpAnimation(float factor = 2.0f)
	{
		currentAnimState.speed *= factor;
	}
}
