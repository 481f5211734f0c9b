/*
 * Assigns its renderer a fixed lightmap index at start, in the editor too.
 */
using UnityEngine;

[ExecuteInEditMode]
public class SetLightmap : MonoBehaviour
{
	public int lightMapIndex;

    void  Start()
    {
		renderer.lightmapIndex = lightMapIndex;
    }
}
