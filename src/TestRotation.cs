/*
 * Logs Time.time in Awake and in Start, prints a plane's normal, distance and distance to a point,
 * and on click prints the target's Euler angles, rotation and inverse.
 */
using UnityEngine;

public class TestRotation : MonoBehaviour
{
	public Transform target;

	private void Awake()
	{
		MonoBehaviour.print(string.Concat("awake: ", Time.time));
	}

	private void OnClick()
	{
		MonoBehaviour.print("---------------------OnClick()-------------------------");
		MonoBehaviour.print(string.Concat("Euler Angle: ", this.target.eulerAngles));
		MonoBehaviour.print(string.Concat("Quaterning: ", this.target.rotation));
		MonoBehaviour.print(string.Concat("inverse: ", Quaternion.Inverse(this.target.rotation)));
	}

	private void Start()
	{
		MonoBehaviour.print(string.Concat("start : ", Time.time));
		// The normal (0,2,0) is normalized to (0,1,0) and the plane passes through (0,1,0), so it
		// is y = 1 with distance -1.
		Plane plane = new Plane(new Vector3(0f, 2f, 0f), new Vector3(0f, 1f, 0f));
		MonoBehaviour.print(string.Concat(plane.normal, " ", plane.distance));
		// The point (1,1,1) lies on the plane y = 1, so this prints 0.
		MonoBehaviour.print(plane.GetDistanceToPoint(Vector3.one));
	}
}
