/*
 * Plays jump1, enables Jumpchip as an additive layer-10 blend halfway through it when b is set,
 * and reloads the current scene once jump1 nears its end.
 */
using System.Collections;
using UnityEngine;

public class TestClip : MonoBehaviour
{
	public bool b;

	public TestClip()
	{
		this.b = true;
	}

	private IEnumerator Start()
	{
		base.animation["Jumpchip"].blendMode = AnimationBlendMode.Additive;
		base.animation["Jumpchip"].weight = 1f;
		base.animation["Jumpchip"].layer = 10;
		base.animation["jump1"].weight = 1f;
		base.animation["jump1"].enabled = true;
		yield return null;
		float length = base.animation["jump1"].length;
		// With a 2-second jump1, Jumpchip starts 1 second after the first frame.
		yield return new WaitForSeconds(0.5f * length);
		if (this.b)
		{
			base.animation["Jumpchip"].enabled = true;
		}
	}

	private void Update()
	{
		if (base.animation["jump1"].normalizedTime > 0.99f)
		{
			Application.LoadLevel(Application.loadedLevel);
		}
	}
}
