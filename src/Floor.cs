/*
 * Stretches a floor along z to its length, in the editor too, tiling the texture once per 10 units
 * and centring it at length/2.
 */
using UnityEngine;

[ExecuteInEditMode]
public class Floor : MonoBehaviour
{
    public int length = 100;
    void Start()
    {

    }

    void Update()
    {
        // Integer division: a length of 105 gives 10, so scale rounds down to whole tens.
        renderer.sharedMaterial.mainTextureScale = new Vector2(1, length / 10);
        transform.localScale = new Vector3(1, 1, length / 10);
        transform.position= new Vector3(0, 0, length / 2);
    }
}
