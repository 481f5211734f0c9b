/*
 * Loading screen. It spins an indicator every frame and, after a garbage collection and a
 * one-second wait, loads the scene whose build index is in the static nextLevel asynchronously.
 */
using UnityEngine;
using System.Collections;

public class Loading : MonoBehaviour
{
    public static int nextLevel = 1;

    public Transform rotationObj;
    public float speed = 360f;


    AsyncOperation async = null;

    IEnumerator Start()
    {
        System.GC.Collect();
        yield return new WaitForSeconds(1);
        async = Application.LoadLevelAsync(nextLevel);
        yield return async;
    }

    void Update()
    {
        // Turns about the forward axis by speed degrees per second, converted to radians for this
        // overload.
        rotationObj.RotateAround(Vector3.forward, -Time.smoothDeltaTime * speed * Mathf.Deg2Rad);
    }
}
