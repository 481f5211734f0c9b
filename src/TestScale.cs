/*
 * Prints localScale, taken as a vector with w = 0, transformed by the parent's local-to-world
 * matrix.
 */
using UnityEngine;

public class TestScale : MonoBehaviour
{
	private void Start()
	{
		MonoBehaviour.print(base.transform.parent.localToWorldMatrix * base.transform.localScale);
	}

	private void Update()
	{
	}
}
