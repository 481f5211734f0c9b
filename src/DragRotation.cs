using UnityEngine;

/// <summary>
/// Attaching this script to an object allows you to rotate it by dragging it with the mouse.
/// </summary>

[AddComponentMenu("NGUI/Examples/Drag Rotation")]
public class DragRotation : MonoBehaviour
{
	Transform mTransform;

	public bool OnlyY = true;
	public float rotationSpeed = 100f;


	void Awake ()
	{
		mTransform = transform;
	}

	void OnDrag (Vector2 delta)
	{
		// Dividing by DPI keeps turn speed steady across screens; an unknown or low DPI counts as
		// 100.
		float dpi = Mathf.Max(Screen.dpi, 100);

		if (NGUITools.GetActive(this))
		{
			// Dragging sideways turns the model around world up; vertical tilt happens only when
			// OnlyY is off.
			mTransform.Rotate(Vector3.up, -delta.x / dpi * rotationSpeed, Space.World);
			if(!OnlyY)
			     mTransform.Rotate(Vector3.left, -delta.y / dpi * rotationSpeed, Space.World);
		}
	}
}
