/*
 * Serializable item layouts: an ItemPattern is a length plus an array of named items with
 * positions.
 */
using System;
using UnityEngine;

[Serializable]
public class ItemInfo
{
    public ItemName name;
    public Vector3 position;
    public float extend = 0;
    public float extend2 = 0;
}

[Serializable]
public class ItemPattern
{
    public ItemInfo[] itemArray;
    public float length;
}

public class ItemPatterns:MonoBehaviour
{
    
}
