/*
 * Starts a coroutine that prints once at the end of the first frame, then waits three seconds and
 * finishes.
 */
using System.Collections;
using UnityEngine;

public class TestCocor : MonoBehaviour
{
	private void Start()
	{
		base.StartCoroutine(this.Push());
	}

	private IEnumerator Push()
	{
		yield return new WaitForEndOfFrame();
		MonoBehaviour.print("111");
		yield return new WaitForSeconds(3f);
	}

	private void Update()
	{
	}
}
