/*
 * Shows a frames-per-second reading. Enabling creates a text object, Update counts frames and
 * about once a second writes the rate colored by speed, and disabling destroys the text so the
 * next enable builds a new one.
 */
using UnityEngine;

public class ShowFPS : MonoBehaviour
{

    void Awake()
    {
        // Starts disabled, so OnEnable and Update only run once something enables it.
        enabled = false;
    }

    GUIText gui;
    float updateInterval = 1.0f;
    float lastInterval;
    int frames = 0;
    void OnEnable()
    {
        // The first reading covers a whole interval from now.
        lastInterval = Time.realtimeSinceStartup;
        frames = 0;
        if (!gui)
        {
            GameObject go = new GameObject("FPS_Display");
            go.AddComponent("GUIText");
            go.hideFlags = HideFlags.DontSave;
            go.transform.position = new Vector3(0.5f, 0.0f, 100);
            gui = go.guiText;
            // Puts the text at the left edge, ten pixels below the top.
            gui.pixelOffset = new Vector2(-Screen.width / 2, Screen.height - 10);
            if (Screen.width > 1024)
            { 
				gui.fontSize = 40;
			}
			else
			{
				gui.fontSize = 24;
			}
        }

    }
    void Update()
    {
        ++frames;
        float timeNow = Time.realtimeSinceStartup;
        if (timeNow > lastInterval + updateInterval)
        {
            // Example: 45 frames over 1.5 seconds gives 30.00, which is not below 30 and shows
            // green.
            float fps = frames / (timeNow - lastInterval);
            gui.text = fps.ToString("f2");
            if (fps < 20)
                gui.material.color = Color.red;
            else if (fps < 30)
                gui.material.color = Color.yellow;
            else
                gui.material.color = Color.green;
            frames = 0;
            lastInterval = timeNow;
        }
    }

    void OnDisable()
    {
        if (gui)
            DestroyImmediate(gui.gameObject);
        gui = null;
    }


}
