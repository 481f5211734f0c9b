/*
 * Holds the camera references and per-mode framing values that CameraController reads through its
 * static instance. It also carries its own shake coroutine and fly up/down routines, which parent
 * its own transform under camAnim, play a clip, and unparent it when the Finish call arrives.
 * Reset has no body, so the Finish calls only unparent and toggle enabled.
 */
using UnityEngine;
using System.Collections;

public class CameraData : MonoBehaviour 
{
    public static CameraData instance;

    public Transform camPos;
    public Transform camAnim;
    public GameObject speedEffect;
    public GameObject resultEffect;

    [System.NonSerialized]
    public Transform mTransform;
    private bool isShaking = false;
    private Vector3 shakeOffset;

    [System.NonSerialized]
    public Transform target;
    private Vector3 posCamera;
    private Vector3 angleCam;

    /// <summary>
    /// The running group is applied by the ground state and the fly group by the cloud state, as
    /// fov, height, distance and angle.
    /// </summary>
    public float angle_running = 15.0f;
    public float distance_running = -4.0f;
    public float height_running = 2.5f;
    public float fov_running = 90.0f;

    public float angle_fly = 19.5f;
    public float distance_fly = -3.12f;
    public float height_fly = 3.7f;
    public float fov_fly = 120.0f;

    private float vX;
    private float vY;

    private PlayerController player;

    void Awake()
    {
        instance = this;
        mTransform = transform;

        // The starting position and angles are captured once, in Awake.
        posCamera = mTransform.position;
        angleCam = mTransform.eulerAngles;
    }

    public void Reset()
    {
    }

    public void Shake()
    {
        StartCoroutine(_Shake());
    }

    IEnumerator _Shake()
    {
        float duration = 0.4f;
        float startTime = Time.time;
        float endTime = startTime + duration;
        float t = 1f;
        isShaking = true;
        while(Time.time < endTime)
        {
            float timePassed = (Time.time - startTime);
            t = timePassed / duration;
            
            float offsetX = Mathf.Sin(timePassed * 35) * Mathf.Lerp(0.15f, 0, t);
            float offsetY = Mathf.Sin(timePassed * 50) * Mathf.Lerp(0.2f, 0, t);
            shakeOffset.x = offsetX;
            shakeOffset.y = offsetY;
            yield return null;
        }
        isShaking = false;
    }
    
    public void StartFlyUp()
    {
        camPos.position = target.position;
        mTransform.parent = camAnim;
        mTransform.localPosition = Vector3.zero;
        camAnim.animation.Rewind();
        camAnim.animation.Play("SummonUP");
    }

    public void FinishUp()
    {
        mTransform.parent = null;
        Reset();
    }

    public void StartDown()
    {
        camPos.position = target.position;
        mTransform.parent = camAnim;
        mTransform.localPosition = Vector3.zero;
        camAnim.animation.Rewind();
        camAnim.animation.Play("SummonDown");
        // The component is disabled for the length of the down clip, and FinishDown turns it back
        // on.
        enabled = false;
    }

    public void FinishDown()
    {
        mTransform.parent = null;
        enabled = true;
        Reset();
    }
}
