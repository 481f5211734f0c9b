/*
 * Measures how far the root bone moves during one play of clip. Start adds one event at time 0 and
 * one at the clip's length; the start event records the root bone's world position, and the end
 * event prints the difference for x, y and z.
 */
using UnityEngine;

public class TestAnimation : MonoBehaviour
{
	public AnimationClip clip;

	public Transform rootBone;

	private Vector3 rootBoneStartPos;

	private Vector3 bonesMove;

	public void AnimationEnd()
	{
		this.bonesMove = this.rootBone.position - this.rootBoneStartPos;
		print(string.Concat(new object[] { this.bonesMove.x, " ", this.bonesMove.y, " ", this.bonesMove.z }));
		print("Get the end");
	}

	public void AnimationStart()
	{
		this.rootBoneStartPos = this.rootBone.position;
		print("Get the start");
	}

	private void Start()
	{
		AnimationEvent endEvent = new AnimationEvent()
		{
			time = this.clip.length,
			functionName = "AnimationEnd",
			objectReferenceParameter = base.gameObject,
			messageOptions = SendMessageOptions.DontRequireReceiver
		};
		this.clip.AddEvent(endEvent);
		AnimationEvent startEvent = new AnimationEvent()
		{
			time = 0f,
			functionName = "AnimationStart",
			objectReferenceParameter = base.gameObject,
			messageOptions = SendMessageOptions.DontRequireReceiver
		};
		this.clip.AddEvent(startEvent);
	}

	private void Update()
	{
	}
}
