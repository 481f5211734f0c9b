// Stand-in for the NGUI plug-in (global namespace): written for this project. Widgets hold what the
// scripts set, tweens run over time, and the start program's touches reach objects through UICamera.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public int depth;
	public int width = 100;
	public int height = 100;
	public float alpha = 1f;
}

public class UILabel : UIWidget
{
	public string text = "";
}

public class UISprite : UIWidget
{
	public string spriteName = "";
	public float fillAmount = 1f;
}

public class UITexture : UIWidget { }

public class UIPanel : MonoBehaviour
{
	public int depth;
	public Vector2 clipOffset;
}

public class UIScrollView : MonoBehaviour
{
	// Stops the scroll's momentum; this stand-in's views never drift, so there is nothing to stop.
	public void Stop() { }
}

public class UIButton : MonoBehaviour
{
	// A disabled button takes no touches: NGUI turns its collider off.
	public bool isEnabled
	{
		get { Collider c = GetComponent<Collider>(); return enabled && (c == null || c.enabled); }
		set { Collider c = GetComponent<Collider>(); if (c != null) c.enabled = value; else enabled = value; }
	}
}

public class UIButtonScale : MonoBehaviour { }

// Runs once from 0 to 1 over duration while enabled, then turns itself off.
public class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public float tweenFactor;

	void Update()
	{
		tweenFactor = Mathf.Min(1f, tweenFactor + RealTime.deltaTime / Mathf.Max(duration, 0.0001f));
		if (tweenFactor >= 1f) enabled = false;
	}
	public void ResetToBeginning() { tweenFactor = 0f; }
	public void PlayForward() { enabled = true; }
}

public static class RealTime
{
	public static float time { get { return Time.realtimeSinceStartup; } }
	public static float deltaTime { get { return Engine.FrameTime; } }
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);
	public VoidDelegate onClick;
	public BoolDelegate onPress;

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener l = go.GetComponent<UIEventListener>();
		return l != null ? l : go.AddComponent<UIEventListener>();
	}
}

// Carries the start program's touches to objects: a touch reaches an object only through an enabled
// UICamera whose camera sees the object's layer, and only an object with an enabled collider or a
// handler takes it.
public class UICamera : MonoBehaviour
{
	public static GameObject hoveredObject;

	static UICamera For(GameObject go)
	{
		foreach (GameObject o in Engine.Objects)
		{
			UICamera ui = o.GetComponent<UICamera>();
			Camera cam = o.GetComponent<Camera>();
			if (ui != null && o.activeInHierarchy && (cam == null || (cam.enabled && (cam.cullingMask & (1 << go.layer)) != 0))) return ui;
		}
		return null;
	}
	// Whether a touch on go would reach it now.
	public static bool CanTouch(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		UICamera ui = For(go);
		if (ui == null || !ui.enabled) return false;
		Collider c = go.GetComponent<Collider>();
		return c == null || c.enabled;
	}
	public static bool Press(GameObject go, bool pressed)
	{
		if (!CanTouch(go)) return false;
		hoveredObject = pressed ? go : null;
		go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l != null && l.onPress != null) Handle(() => l.onPress(go, pressed));
		return true;
	}
	public static bool Click(GameObject go)
	{
		if (!Press(go, true)) return false;
		Press(go, false);
		if (!CanTouch(go)) return true;
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		UIEventListener l = go.GetComponent<UIEventListener>();
		if (l != null && l.onClick != null) Handle(() => l.onClick(go));
		return true;
	}
	// A handler's exception is logged and the game goes on, as in the engine.
	static void Handle(System.Action handler)
	{
		try { handler(); }
		catch (System.Exception e) { Debug.LogException(e); }
	}
	public static bool Drag(GameObject go, Vector2 delta)
	{
		if (!CanTouch(go)) return false;
		hoveredObject = go;
		go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
		return true;
	}
}

public static class NGUITools
{
	public static GameObject AddChild(GameObject parent, GameObject prefab)
	{
		GameObject go = (GameObject)Object.Instantiate(prefab);
		go.name = prefab.name;
		Transform t = go.transform;
		t.parent = parent.transform;
		t.localPosition = Vector3.zero;
		t.localRotation = Quaternion.identity;
		t.localScale = Vector3.one;
		go.layer = parent.layer;
		return go;
	}
	public static bool GetActive(Behaviour mb) { return mb != null && mb.enabled && mb.gameObject.activeInHierarchy; }
}
