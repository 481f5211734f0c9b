/*
 * Plays the assigned animation to open a box; Reset stops it.
 */
using UnityEngine;

public class Box : MonoBehaviour {
    public Animation animation;

    public void OpenBox()
    {

        animation.Play();
    }

    public void Reset()
    {
        animation.Stop();
    }
}
