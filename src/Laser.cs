/*
 * Laser bolt that flies along a set direction at 200 units per second, faces the camera each
 * frame, and switches itself off after a given time. Move must be called to set the direction and
 * schedule End.
 */
using UnityEngine;

public class Laser : MonoBehaviour
{
    public const float LaserSpeed = 200f;
    [System.NonSerialized]
    public Transform trans;
    GameObject mGO;

    Transform cameraTrans;
    Vector3 cameraVPos;
    Vector3 direction;

    void Awake()
    {
        trans = transform;
        mGO = gameObject;
        cameraTrans = Camera.main.transform;
    }

    public void Move(Vector3 dir, float time)
    {
        direction = dir;
        Invoke("End", time);
    }

    public void End()
    {
        mGO.SetActiveRecursively(false);
    }

    void Update()
    {
        trans.Translate(direction * Time.deltaTime * LaserSpeed, Space.World);
        LookAtCamera();
    }

    void LookAtCamera()
    {
        cameraVPos = cameraTrans.position;
        // The camera point is moved to the laser's own z, so the bolt turns toward the camera only
        // within its x-y plane.
        cameraVPos.z = trans.position.z;
        trans.LookAt(cameraVPos);
    }
}
