/*
 * Reads the internal field a from a TestInternal on the same object and prints it.
 */
using UnityEngine;

public class TestInteranlCaller : MonoBehaviour
{
	private void Start()
	{
		MonoBehaviour.print("aaaa");
		float value = base.GetComponent<TestInternal>().a;
		MonoBehaviour.print(string.Concat(" Interanl ...........: ", value));
	}
}
