using UnityEngine;

public enum BuildingType
{
	Mode_Normal,
	Mode_Wooden,
	Mode_Shaped,
	Mode_Windmill,
	Mode_Slope
}

/// <summary>
/// A track building piece; length is its size along the track.
/// </summary>
public class Building : MonoBehaviour {
    public float length;
    public int index;
    public BuildingType type;

    // Use this for initialization
    void Awake()
    {

    }
}
