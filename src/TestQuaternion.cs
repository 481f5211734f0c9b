/*
 * Start prints a fixed quaternion applied to a fixed vector. Each frame applies inputEulerAngles
 * to the transform and exposes the resulting rotation beside Quaternion.Euler's result and its
 * Euler angles, so they can be compared.
 */
using UnityEngine;

public class TestQuaternion : MonoBehaviour
{
	public Vector3 inputEulerAngles;

	public Vector3 outEulerAngles;

	public Quaternion unityQuaternion;

	public Quaternion outQuaternion;

	private void Start()
	{
		Quaternion rotation = new Quaternion(-0.707f, 0f, 0f, 0.707f);
		MonoBehaviour.print(rotation * new Vector3(1.94f, 7.47f, 23.7f));
	}

	private void Update()
	{
		base.transform.eulerAngles = this.inputEulerAngles;
		this.unityQuaternion = base.transform.rotation;
		this.outQuaternion = Quaternion.Euler(this.inputEulerAngles);
		this.outEulerAngles = this.outQuaternion.eulerAngles;
	}
}
