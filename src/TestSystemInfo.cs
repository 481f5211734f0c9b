/*
 * Writes a one-time summary of processor, memory and graphics capabilities from SystemInfo into
 * the assigned label at start; it is never refreshed.
 */
using UnityEngine;

public class TestSystemInfo : MonoBehaviour
{

	public UILabel label;

	// Use this for initialization
	void Start()
	{
		label.text = "PCount   :" + SystemInfo.processorCount +
					"\nMemory : " + SystemInfo.systemMemorySize +
					"\ng   Size : " + SystemInfo.graphicsMemorySize +
					"\nPixelrate : " + SystemInfo.graphicsPixelFillrate +
					"\nShaderLv: " + SystemInfo.graphicsShaderLevel +
					"\n RenderTextures: " + SystemInfo.supportsRenderTextures+
					"\n ImageEffects: " + SystemInfo.supportsImageEffects;
	}
}
