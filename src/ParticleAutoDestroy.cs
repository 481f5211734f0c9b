/*
 * Restarts the object's particle system whenever the object is enabled, and deactivates the whole
 * object once no particles remain alive.
 */
using UnityEngine;

public class ParticleAutoDestroy : MonoBehaviour
{
	private ParticleSystem ps;

	private GameObject mGO;

	private void Awake()
	{
		this.mGO = base.gameObject;
		this.ps = base.particleSystem;
	}

	private void OnEnable()
	{
		this.ps.Play();
	}

	private void Update()
	{
		if (this.ps && !this.ps.IsAlive())
		{
			this.ps.Stop();
			this.mGO.SetActiveRecursively(false);
		}
	}
}
