/*
 * Holds a length value; Start and Update do nothing.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Mode : MonoBehaviour
{
    public float length = 20f;

    void Start()
    {

    }

    void Update()
    {

    }
}
