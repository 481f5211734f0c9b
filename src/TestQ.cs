/*
 * Prints the rotation from +z to -z, the cross product of those two vectors, which is zero, and
 * the rotation's Euler angles.
 */
using UnityEngine;

public class TestQ : MonoBehaviour
{
	private void Start()
	{
		Quaternion rotation = Quaternion.identity;
		rotation.SetFromToRotation(new Vector3(0f, 0f, 1f), new Vector3(0f, 0f, -1f));
		MonoBehaviour.print(Vector3.Cross(new Vector3(0f, 0f, 1f), new Vector3(0f, 0f, -1f)));
		MonoBehaviour.print(rotation);
		MonoBehaviour.print(rotation.eulerAngles);
	}

	private void Update()
	{
	}
}
