/*
 * Each enable resets local Y to -1.2, raises it about four units per second, and deactivates the
 * object after time seconds; with the default 0.2 it ends near -0.4.
 */
using UnityEngine;

public class ParticleAutoDisable : MonoBehaviour
{
	private Transform mT;

	private GameObject mGO;

	public float time;

	private float lastY;

	public ParticleAutoDisable()
	{
		this.time = 0.2f;
		this.lastY = -1.2f;
	}

	private void Awake()
	{
		this.mGO = base.gameObject;
		this.mT = base.transform;
	}

	private void Disable()
	{
		this.mGO.SetActiveRecursively(false);
	}

	private void OnEnable()
	{
		this.lastY = -1.2f;
		base.Invoke("Disable", this.time);
	}

	private void Update()
	{
		this.lastY = this.lastY + Time.smoothDeltaTime * 4f;
		this.mT.SetLocalPositionY(this.lastY);
	}
}
