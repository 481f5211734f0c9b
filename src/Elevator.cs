/*
 * Runs an elevator sequence: two lights blink while it rises, then the doors slide open and hand
 * the player out. MoveUp starts the light coroutine, which starts OpenDoor after about 3 seconds
 * of cycles. OpenDoor slides both doors apart over one second, snaps them to their open x, and
 * notifies the building mode manager. SetElevatorCamera(true) closes the doors before enabling the
 * camera.
 */
using UnityEngine;
using System.Collections;

public class Elevator : MonoBehaviour {
	public Camera camera;
	public Material mat0;
	public Material mat1;
	public Texture lightOff;
	public Texture lightOn;

	public Transform leftDoor;
	public Transform rightDoor;

	public Transform playerStartPos;

	public Transform playerPos;
	
	IEnumerator MovingUp()
	{
		yield return new WaitForSeconds (0.5f);
		// The end time is checked only after each full 1.5-second three-step cycle, so the last
		// cycle always completes.
		float time = (Time.time + 3);
		while(Time.time < time)
		{
			mat0.mainTexture = lightOff;
			mat1.mainTexture = lightOff;
			yield return new WaitForSeconds(0.5f);
			
			mat0.mainTexture = lightOn;
			mat1.mainTexture = lightOff;
			yield return new WaitForSeconds(0.5f); 
			
			mat0.mainTexture = lightOn;
			mat1.mainTexture = lightOn;
			yield return new WaitForSeconds(0.5f);
		}
		
		mat0.mainTexture = lightOff;
		mat1.mainTexture = lightOff;
		StartCoroutine (OpenDoor ());
	}
	
	IEnumerator OpenDoor()
	{
		float endTime = (Time.time + 1f);
		Vector3 pos = leftDoor.position;
		AudioManager.Instance.Elevator();
		while (Time.time < endTime) 
		{
			// The offset shrinks from 0.821 to 0, so the left door moves from -0.295 to -1.116 and
			// the right door from 0.5369 to 1.3579.
			pos.x = -1.116f + (0.821f * (endTime - Time.time));
			leftDoor.position = pos;
			pos.x = 1.3579f - (0.821f * (endTime - Time.time));
			rightDoor.position = pos;
			yield return null;
		}
		// The last frame can stop short, so both doors are snapped to their exact open x.
		pos.x = -1.116f;
		leftDoor.position = pos;
		pos.x = 1.3579f;
		rightDoor.position = pos;

		// Waits one more frame before handing the player out.
		yield return null;
        BuildingModeMgr.instance.PlayerOutElevator();
	}
	
	void Awake()
	{
		// The camera stays off until SetElevatorCamera(true).
		camera.enabled = false;
	}

	void OnEnable()
	{
		mat0.mainTexture = lightOff;
		mat1.mainTexture = lightOff;
	}

	public void SetElevatorCamera(bool b)
	{
		if(b)
		{
			ResetDoor();
		}
		camera.enabled = b;
	}
	
	public void MoveUp()
	{
		StartCoroutine (MovingUp ());
	}

	public void ResetDoor()
	{
		Vector3 pos = leftDoor.position;
		// Closed positions are the open ones moved 0.821 toward the middle.
		pos.x = -1.116f + 0.821f;
		leftDoor.position = pos;
		pos = rightDoor.position;
		pos.x = 1.3579f - 0.821f;
		rightDoor.position = pos;
	}
}
