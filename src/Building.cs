using UnityEngine;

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
