/*
 * Base for pooled level items. It holds the pool name and length, and when it goes invisible it
 * detaches from any parent and returns itself to its pool. RemovePosition is the z of its far end,
 * which is position plus length.
 */
using UnityEngine;

public class GameItem : MonoBehaviour
{
    public ItemName itemName;
    private float _itemLength = 1.0f;

    public virtual float ItemLength
    {
        get { return _itemLength; }
        set { _itemLength = value; }
    }

    public virtual void OnInvisible()
    {
        if (transform.parent != null)
        {
            transform.parent = null;
        }
        GameItemManager.instance.GetPool(itemName).Destory(gameObject);
    }

    public virtual float RemovePosition
    {
        get
        {
            return transform.position.z + ItemLength;
        }
    }

    public virtual void Show()
    {
    }
}
