/*
 * Extension methods that replace or offset one or two axes of a Transform's world position, local
 * position or rotation, leaving the other axes unchanged. The SetTransform and AddTransform forms
 * work in world space, and the Local forms work relative to the parent.
 */
using UnityEngine;

public static class TransformExtend
{
    public static void SetTransformPosX(this Transform t, float x)
    {
        // position returns a copy of the Vector3, so the copy is edited and assigned back;
        // assigning t.position.x directly does not compile.
        Vector3 p = t.position;
        p.x = x;
        t.position = p;
    }

    public static void SetLocalPositionX(this Transform t, float x)
    {
        Vector3 p = t.localPosition;
        p.x = x;
        t.localPosition = p;
    }

    public static void SetLocalPositionY(this Transform t, float y)
    {
        Vector3 p = t.localPosition;
        p.y = y;
        t.localPosition = p;
    }
    public static void SetLocalPositionZ(this Transform t, float z)
    {
        Vector3 p = t.localPosition;
        p.z = z;
        t.localPosition = p;
    }

    public static void AddLocalPosY(this Transform t, float dy)
    {
        Vector3 p = t.localPosition;
        p.y += dy;
        t.localPosition = p;
    }

    public static void SetTransformPosY(this Transform t, float y)
    {
        Vector3 p = t.position;
        p.y = y;
        t.position = p;
    }

    public static void SetTransformPosZ(this Transform t, float z)
    {
        Vector3 p = t.position;
        p.z = z;
        t.position = p;
    }

    public static void SetTransformPosXY(this Transform t, float x, float y)
    {
        Vector3 p = t.position;
        p.x = x;
        p.y = y;
        t.position = p;
    }

    public static void AddTransformPosX(this Transform t, float dx)
    {
        Vector3 p = t.position;
        p.x += dx;
        t.position = p;
    }

    public static void AddTransformPosZ(this Transform t, float dz)
    {
        Vector3 p = t.position;
        p.z += dz;
        t.position = p;
    }

    public static void AddTransformPosXY(this Transform t, float x, float y)
    {
        Vector3 p = t.position;
        p.x += x;
        p.y += y;
        t.position = p;
    }
	public static void SetTransformEulerY(this Transform t, float y)
	{
		// eulerAngles reports angles in the 0 to 360 range and may give a different but equivalent
		// triple than was set, so replacing one axis acts on that returned triple.
		Vector3 e = t.rotation.eulerAngles;
		e.y = y;
		t.rotation = Quaternion.Euler(e);
	}

    public static void SetTransformEulerZ(this Transform t, float z)
    {
        Vector3 e = t.rotation.eulerAngles;
        e.z = z;
        t.rotation = Quaternion.Euler(e);
    }
    public static void AddTransformEulerY(this Transform t, float dy)
	{
		Vector3 e = t.rotation.eulerAngles;
		// 350 plus 20 gives 370, which Quaternion.Euler treats as 10.
		e.y += dy;
		t.rotation = Quaternion.Euler(e);
	}

    public static void SetLocalEulerZ(this Transform t, float z)
    {
        Vector3 e = t.localEulerAngles;
        e.z = z;
        t.localEulerAngles = e;
    }
}
