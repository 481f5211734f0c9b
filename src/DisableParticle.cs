/*
 * Deactivates its object and children a set number of seconds after each enable.
 */
using UnityEngine;

public class DisableParticle : MonoBehaviour
{
    public float time;
    float disableTime;

    void OnEnable()
    {
        disableTime = Time.time + time;
    }

    void Update()
    {
        if (Time.time > disableTime)
        {
            gameObject.SetActiveRecursively(false);
        }
    }
}
