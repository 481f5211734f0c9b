/*
 * Raises the pitch by 0.1 per second and wraps it back to 0.3 once it passes 2.
 */
using UnityEngine;

public class TestAudio : MonoBehaviour
{
	private AudioSource audio;

	private void Start()
	{
		this.audio = base.GetComponent<AudioSource>();
	}

	private void Update()
	{
		this.audio.pitch += Time.deltaTime * 0.1f;
		if (this.audio.pitch > 2)
		{
			this.audio.pitch = 0.3f;
		}
	}
}
