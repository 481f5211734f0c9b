using UnityEngine;

public class ShootTarget : GameItem {
	public Transform face = null;
	
	Transform target = null;
	Transform mTransform = null;
	
	bool isShowFace = false;	// show shoot face
	float myXPosMin = -1f;
	float myXPosMax = 1f;		// my x position range
	float myZPos;				// my z position
	
	float xOffset = 1f;
	
	
	void Awake() {
		mTransform = transform;
		eulerAngle = Vector3.zero;
	}
	
	
	void OnDisable () {
		if (isShowFace) {
			// Turns the face off only while it was shown; the slot is cleared without checking
			// that this target holds it.
			isShowFace = false;
			// delete myself in active target list
			activeTarget = null;
		}
	}
	
	public void GetShoot (float time) {
		// can not click any button			
		UIManager.instance.gameWin.SetClick(false);
		
		// The blast is delayed by time seconds and buttons stay locked until then.
		Invoke("ShootFinish", time);
	}
	
	void ShootFinish () {
		AudioManager.Instance.PlayBlastTarget();
		SceneObjectsManager.instance.ShowBoom(mTransform.position);		
		// show coin
		GameItemManager.instance.ShowCoin(mTransform.position);
		gameObject.SetActiveRecursively(false);
		// Counts the hit only once the delayed blast has played.
		GameController.instance.playerController.playerState.shootCnt++;
	}
	
	void AddShootCnt () {
		GameController.instance.playerController.playerState.shootCnt++;
	}
	
	// A pooled target is placed again at a new spot, so it takes that spot afresh.
	public override void Show () {
		base.Show();
		Start();
	}
	
	void Start () {
		target = GameController.instance.player;
		float thisX = mTransform.position.x;
		myXPosMax = thisX + xOffset;
		myXPosMin = thisX - xOffset;
		myZPos = mTransform.position.z;
		isShowFace = false;
	}


	void Update () {
		
		// if target is my front , don't shoot it
		targetPosition = target.position;
		// Acts only while the rider is behind this target and within 30 units of it; e.g. with
		// myZPos 100 it runs for rider z from 70 up to, but not including, 100.
		if (targetPosition.z + 30f < myZPos || targetPosition.z >= myZPos)
			return;
		
		// The face shows when the rider's x lies strictly inside thisX ± xOffset, e.g. 4 < x < 6
		// for a target at x 5.
		if (!isShowFace && targetPosition.x < myXPosMax && targetPosition.x > myXPosMin) {
			// show face
			isShowFace = true;
			// can click button			
			UIManager.instance.gameWin.SetClick(true);
			
			ChangeFace();
		}
		else if (isShowFace && (targetPosition.x >= myXPosMax || targetPosition.x <= myXPosMin)) {
			// hide face
			isShowFace = false;
			// can not click button			
			UIManager.instance.gameWin.SetClick(false);
			ChangeFace();
		}
		
		// Keeps writing the angle for one second past the turn's end, so timeLeft goes negative
		// and Lerp clamps the face to its final angle.
		if (Time.time < changeEndTime + 1f) {
			// Remaining share of the turn: 1 at ChangeFace, 0 at changeEndTime; changeTime must
			// not be zero.
			float timeLeft = (changeEndTime - Time.time)/changeTime;
			if (isShowFace) {
				eulerAngle.y = Mathf.Lerp(HideTargetEuler.y, ShowTargetEuler.y, 1 - timeLeft);
			} else {
				eulerAngle.y = Mathf.Lerp(ShowTargetEuler.y, HideTargetEuler.y, 1 - timeLeft);
				// A target that is turning away gives up the shared slot so another shown target
				// can take it.
				if (activeTarget == mTransform) {
					activeTarget = null;
				}
			}
			face.eulerAngles = eulerAngle;
		}
		
		// judge whether I am active target
		if (isShowFace) {
			// Of all shown targets the one with the smallest z holds activeTarget, which is the
			// one closest to a rider coming from lower z.
			if (activeTarget == null || (activeTarget != mTransform && activeTarget.position.z > mTransform.position.z))
				activeTarget = mTransform;
		}
	}
	
	Vector3 ShowTargetEuler = new Vector3(0f,0f,0f);
	Vector3 HideTargetEuler = new Vector3(0f,180f,0f);
	public float changeTime = 0.2f;
	float changeEndTime;

	public static Transform activeTarget;
	
	float eulerY;
	Vector3 eulerAngle;
	Vector3 targetPosition;
	
	void ChangeFace () {
		changeEndTime = Time.time + changeTime;
		
	}
	
}
