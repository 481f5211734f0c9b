/*
 * Leapfrogs a fixed ring of floor segments. Each time the player's z passes the next 30-unit mark,
 * the segment at nextFloorIdx is moved ahead by the ring's whole length and the index wraps. With
 * 3 floors, the first crossing at z 30 shifts floors[0] by 90 and sets the next mark to 60.
 */
using UnityEngine;

public class FloorController : MonoBehaviour {
	public const float FloorLength = 30.0f;
	public const float FloorPlayerRightPos = 1.8f;

	public static FloorController instance;

	public Transform player;

	public Transform[] floors;

	public int nextFloorIdx = 0;

	public float nextCheckPos;

	Transform cameraTransform;

	// Use this for initialization
	void Awake () {
        instance = this;
        cameraTransform = CameraData.instance.mTransform;
	}
	
	void Start() 
	{
		nextCheckPos = FloorLength;
	}

	public void Update()
	{
		if(player.position.z >= nextCheckPos)
		{
			nextCheckPos += FloorLength;
			MoveFloor();
		}
	}

	void MoveFloor()
	{
		int length = floors.Length;
		floors[nextFloorIdx].AddTransformPosZ(length * FloorLength);
		nextFloorIdx = (nextFloorIdx + 1) % length;
	}
}
