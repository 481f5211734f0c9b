/*
 * Spins its object around up or forward at rotateSpeed degrees per second unless stop is set. It
 * turns off when no longer visible and back on when visible, except at low quality.
 */
using UnityEngine;

public class Rotation : MonoBehaviour {

    public float rotateSpeed = 60f;
    public bool rotationY = true;
    public bool stop = false;
    Transform mTransform;
    Vector3 axis;
    void Awake()
    {
        mTransform = transform;
        // The axis is chosen once here; later changes to rotationY have no effect.
        if (rotationY)
        {
            axis = Vector3.up;
        }
        else
        {
            axis = Vector3.forward;
        }
    }

    void OnDisable()
    {
        // Clearing stop lets an object stopped by Coin.MoveToTarget spin again after it is
        // disabled and re-enabled.
        stop = false;
    }

    void OnBecameInvisible()
    {
        this.enabled = false;
    }

    void OnBecameVisible()
    {
        if (QualityManager.CurrentQuality != Quality.Low)
            this.enabled = true;
    }

	void Update () {
        if (stop)
            return;
        mTransform.Rotate(axis, Time.deltaTime * rotateSpeed);
	}
}
