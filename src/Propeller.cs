/*
 * Spins its object around local up at rotationSpeed degrees per second, converted to radians for
 * RotateAroundLocal.
 */
using UnityEngine;

public class Propeller : MonoBehaviour
{
    public float rotationSpeed = 360f;

    private Transform mTransform;

    void Awake()
    {
        mTransform = transform;
    }

    void Update()
    {
        mTransform.RotateAroundLocal(Vector3.up, Time.deltaTime * rotationSpeed * Mathf.Deg2Rad);
    }
}
