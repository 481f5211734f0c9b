/*
 * Level item whose inspector length is copied into ItemLength on Awake.
 */
using UnityEngine;
public class Obstacle : GameItem
{
    public float length = 1f;

    void Awake()
    {
        ItemLength = length;
    }
}
