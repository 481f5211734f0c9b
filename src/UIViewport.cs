/*
 * Each LateUpdate fits this camera's viewport to the screen box between two world markers as seen
 * by sourceCamera, and scales its orthographic size by that box's height.
 */
using UnityEngine;

[ExecuteInEditMode]
[RequireComponent(typeof(Camera))]
[AddComponentMenu("NGUI/UI/Viewport Camera")]
public class UIViewport : MonoBehaviour
{
    public Camera sourceCamera;
    
    public Transform topLeft;
    
    public Transform bottomRight;

    public float fullSize = 1f;

    private Camera mCam;
	
	void Start ()
	{
		mCam = camera;
		if (sourceCamera == null) sourceCamera = Camera.main;
	}

    void LateUpdate()
    {
        if (topLeft != null && bottomRight != null)
        {
            Vector3 tl = sourceCamera.WorldToScreenPoint(topLeft.position);
            Vector3 br = sourceCamera.WorldToScreenPoint(bottomRight.position);

            // The rect is in normalized viewport units. With tl at (100, 500), br at (300, 200)
            // and a 1000×1000 screen, the rect is (0.1, 0.2, 0.2, 0.3).
            Rect rect = new Rect(tl.x / Screen.width, br.y / Screen.height,
				(br.x - tl.x) / Screen.width, (tl.y - br.y) / Screen.height);

			float os = fullSize * rect.height;
			
			// Values are assigned only when they differ from the current ones.
			if (rect != mCam.rect) mCam.rect = rect;
			if (mCam.orthographicSize != os) mCam.orthographicSize = os;
        }
    }
}
