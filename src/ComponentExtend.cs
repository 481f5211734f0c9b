/*
 * Extension helpers for component lookup. GetComponentInParent checks the component's own object
 * first, then each parent up to the root, and returns the first match or null. SafeGetComponent
 * returns null for a null receiver instead of calling GetComponent on it.
 */
using UnityEngine;

public static class ComponentExtend 
{
    public static Component GetComponentInParent(this Component component, System.Type type)
    {
        for (Transform t = component.transform; t != null; t = t.parent)
        {
            if (t.GetComponent(type) != null)
                return t.GetComponent(type);
        }
        return null;
    }

    public static T GetComponentInParent<T>(this Component component) where T : Component
    {
        // The as cast turns a missing component into a null T.
        return GetComponentInParent(component, typeof(T)) as T;
    }

    public static Component SafeGetComponent(this GameObject gameObject, System.Type type)
    {
        if (gameObject == null)
            return null;

        return gameObject.GetComponent(type);
    }

    public static T SafeGetComponent<T>(this GameObject gameObject) where T : Component
    {
        return SafeGetComponent(gameObject, typeof(T)) as T;
    }

    public static Component SafeGetComponent(this Component component, System.Type type)
    {
        if (component == null)
            return null;

        return component.GetComponent(type);
    }

    public static T SafeGetComponent<T>(this Component component) where T : Component
    {
        return SafeGetComponent(component, typeof(T)) as T;
    }
}
