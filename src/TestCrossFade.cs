/*
 * Cross-fades into Squat, then after jump1's clip length minus a quarter second cross-fades into
 * jump1, logging each clip's time on every frame it plays.
 */
using System.Collections;
using UnityEngine;

public class TestCrossFade : MonoBehaviour
{
	private IEnumerator Start()
	{
		MonoBehaviour.print(base.animation["Squat"].clip.frameRate);
		base.animation.CrossFade("Squat");
		yield return null;
		float length = base.animation["jump1"].clip.length;
		MonoBehaviour.print(length);
		// With a 1.25-second jump1, the switch comes one second after the first frame.
		yield return new WaitForSeconds(length - 0.25f);
		MonoBehaviour.print("**************Jump*******************");
		base.animation.CrossFade("jump1");
	}

	private void Update()
	{
		if (base.animation.IsPlaying("Squat"))
		{
			MonoBehaviour.print(string.Concat("Squat: ", base.animation["Squat"].time));
		}
		if (base.animation.IsPlaying("jump1"))
		{
			MonoBehaviour.print(string.Concat("jump1: ", base.animation["jump1"].time));
		}
	}
}
