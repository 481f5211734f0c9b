/*
 * Scrolls the level-map camera along z with one-finger vertical drags and lets it coast after
 * release. LateUpdate turns touch phases into DragStart, Drag and DragEnd. Drag moves the camera
 * and records per-frame speeds in a ten-slot ring buffer. DragEnd either pulls an out-of-range
 * camera back to the nearest bound in 0.2 s or starts a slowing glide from the averaged speed,
 * which any new press stops through isPressed. On enable the camera is placed by the player's next
 * level between zMin and zMax.
 */
using UnityEngine;
using System.Collections;

public class MoveCamera : MonoBehaviour
{
    //因为drag是有惯性的，我们需要记录下速度
    private class DragSpeed
    {
        /// <summary>
        /// Ring buffer of the latest drag speeds, where a zero slot counts as unused.
        /// </summary>
        public const int LEN = 10;
        private float[] list;
        private int index;

        public DragSpeed()
        {
            list = new float[LEN];
            index = 0;
        }

        public void Clear()
        {
            for (int i = 0; i < LEN; i++)
            {
                list[i] = 0;
            }
            index = 0;
        }

        public void addSp(float sp)
        {
            list[index] = sp;
            index = (index + 1) % LEN;
        }

        public float avgSp()
        {
            int count = LEN;
            // If the slot about to be overwritten is still 0, the buffer has not wrapped, so only
            // the first index entries count. Three samples of 30, 60 and 90 give index 3 and an
            // average of 60. After wrapping, all ten count.
            if (list[index] == 0)
            {
                count = index;
            }
            float sum = 0;
            for (int i = 0; i < LEN; i++)
            {
                sum += list[i];
            }
            if (count == 0)
            {
                return 0;
            }
            return sum / count;
        }
    }

    private DragSpeed dragSpeed;

    Transform cameraTrans;
    UICamera uiCamera;
    Camera cam;
    //移动灵敏度
    public float moveFactor = 0.05f;
    //多大的速度才会有移动的过度效果
    public float speedThreold = 1f;
    //移动范围
    public float zMin = -1.32f;
    public float zMax = 40f;
    //点下去的信息
    private bool isPressed = false;
    private bool isDrag = false;
    private Vector2 lastPos;
    private Vector2 delta;

    void Awake()
    {
        dragSpeed = new DragSpeed();
        cameraTrans = UIScene.instance.sceneMainCamera.transform;
        uiCamera = cameraTrans.GetComponent<UICamera>();
        cam = cameraTrans.camera;
    }

    void OnEnable()
    {
        //将相机定位到第i个地上去
        int i = PlayerDataManager.instance.playerData.nextLevel;
        // Levels where nextLevel % 9 is 4 are placed as the level before, so level 13 is placed as
        // level 12.
        if (i % 9 == 4)
        {
            i = i - 1;
        }
        // Maps levels 0 to 99 linearly onto zMin to zMax; level 50 gives -1.32 + 41.32 × 50/99 ≈
        // 19.55.
        float z = Mathf.Lerp(zMin, zMax, i / 99.0f);
        cameraTrans.SetLocalPositionZ(z);
        cam.enabled = true;
        uiCamera.enabled = true;
    }

    public void OnDisable()
    {
        if (uiCamera)
        {
            uiCamera.enabled = false;
        }
    }

    void LateUpdate()
    {
        if (Input.touchCount < 1)
        {
            return;
        }

        Touch touch = Input.GetTouch(0);

        // A touch that begins over a UI element is left to the UI; once pressed, hovering no
        // longer blocks the drag.
        if (!isPressed && UICamera.hoveredObject != null)
        {
            return;
        }

        switch (touch.phase)
        {
            case TouchPhase.Began:
                lastPos = touch.position;
                isPressed = true;
                DragStart();
                break;
            case TouchPhase.Moved:
                // A touch first seen while moving, such as one that slid off a UI element, starts
                // here and uses this frame's position only as the reference.
                if (!isPressed)
                {
                    DragStart();
                    isPressed = true;
                    lastPos = touch.position;
                    return;
                }
                delta = touch.position - lastPos;

                //有一定的阈值才认为是一个拖动
                if (!isDrag && Mathf.Abs(delta.y) > 10)
                {
                    isDrag = true;
                }
                if (isDrag)
                {
                    lastPos = touch.position;
                    Drag(delta);
                }
                break;
            case TouchPhase.Canceled:
            case TouchPhase.Ended:
                if (isDrag)
                {
                    // DragEnd runs while isPressed is still true; isPressed is cleared just after.
                    DragEnd();
                    isDrag = false;
                }
                isPressed = false;
                break;
        }
    }

    //不需要update，达到立即响应的效果,有一定的记忆效果。
    public void Drag(Vector2 delta)
    {
        //如果超过边界则阻尼一部分
        float z = cameraTrans.position.z;
        // Beyond the bounds the drag moves only 30% as far, which resists overscrolling.
        if (z < zMin || z > zMax)
        {
            delta.y *= 0.3f;
        }
        // Speed is stored in pixels per second with the opposite sign to the finger, matching the
        // camera's direction of motion.
        dragSpeed.addSp(-delta.y / Time.deltaTime);
        // The offset is -delta.y times moveFactor, so a 20-pixel upward move with 0.05 gives -1.
        cameraTrans.AddTransformPosZ(-delta.y * moveFactor);
    }

    public void DragStart()
    {
        dragSpeed.Clear();
    }

    public void DragEnd()
    {
        float z = cameraTrans.position.z;
        //如果超过界限则返回边界
        if (z < zMin)
        {
            StartCoroutine(MoveToPos(z, zMin));
            return;
        }
        if (z > zMax)
        {
            StartCoroutine(MoveToPos(z, zMax));
            return;
        }
        // Example: an average of 1500 px/s becomes 1500 × 0.7 = 1050, which is within ±2000, then
        // × 0.05 = 52.5 units per second. That is above speedThreold 1, so a glide starts.
        float sp = dragSpeed.avgSp();
        sp = Mathf.Clamp(sp * 0.7f, -2000, 2000) * moveFactor;
        if (Mathf.Abs(sp) > speedThreold)
        {
            StartCoroutine(MoveOn(sp));
        }
    }

    IEnumerator MoveOn(float sp)
    {
        // Waits one frame because DragEnd runs before isPressed is cleared; checking at once would
        // end the glide straight away.
        yield return null;
        // Glide time grows with speed: 52.5 gives about 2.6 s while the speed falls linearly to 0.
        float duration = Mathf.Abs(sp) / 20.0f;
        float timeEnd = Time.time + duration;
        float timeStart = Time.time;
        float speed = 0;
        while (Time.time <= timeEnd)
        {
            if (isPressed)
            {
                break;
            }
            //速度是一个随时间而不断减少的过程
            speed = Mathf.Lerp(sp, 0, (Time.time - timeStart) / duration);
            float z = cameraTrans.position.z;
            z += speed * Time.deltaTime;
            // Reaching a bound clamps the camera there and ends the glide.
            if (z < zMin)
            {
                //若超出范围，则返回
                cameraTrans.SetTransformPosZ(zMin);
                break;
            }
            if (z > zMax)
            {
                cameraTrans.SetTransformPosZ(zMax);
                break;
            }
            cameraTrans.SetTransformPosZ(z);

            yield return null;
        }
    }

    /// <summary>
    /// Moves linearly from start to end over 0.2 s, then sets end exactly, since the last frame's
    /// fraction is below 1.
    /// </summary>
    IEnumerator MoveToPos(float start, float end)
    {
        float timeEnd = Time.time + 0.2f;
        float timeStart = Time.time;
        while (Time.time <= timeEnd)
        {
            float z = Mathf.Lerp(start, end, (Time.time - timeStart) / 0.2f);
            cameraTrans.SetTransformPosZ(z);
            yield return null;
        }
        cameraTrans.SetTransformPosZ(end);
    }
}
