/*
 * Holds three floats; only b is serialized by Unity, since a is internal and c is NonSerialized.
 */
using System;
using UnityEngine;

public class TestInternal : MonoBehaviour
{
	internal float a;

	[NonSerialized]
	public float c;

	public float b;

	public TestInternal()
	{
		this.a = 3f;
		this.c = 1f;
		this.b = 5f;
	}

	private void Start()
	{
		MonoBehaviour.print(this.a);
	}

	private void Update()
	{
	}
}
