/*
 * Places pooled coins in a straight line along the item's forward direction and returns them to
 * the pool when hidden. Show takes the count from length and spacing, capped at 64. When the line
 * has a parent, Show parents the coins to it so they move with it. HideCoins detaches them and
 * resets rotation before pooling, and OnInvisible then pools the line itself.
 */
using UnityEngine;

public class CoinLine : GameItem
{
    public const int MaxCoinNum = 64;
	public float coinSpacing = 15;
    public float length = 100;

    private int coinsNum;
    private Transform[] activeCoins;

    private Transform mTransform;

    void Awake()
    {
        mTransform = transform;
        activeCoins = new Transform[MaxCoinNum];
    }

    public override void Show()
    {
        bool isInCarLoader = mTransform.parent != null;
        // With length 100 and spacing 15 this gives 7 coins, at 0, 15, ..., 90.
        coinsNum = (int)(length / coinSpacing) + 1;
        ItemPool coinPool = GameItemManager.instance.GetPool(ItemName.Coin);
        if (coinsNum > MaxCoinNum)
        {
            Debug.LogWarning("Too Many Coin In CoinLine!!!");
            coinsNum = MaxCoinNum;
        }
        for (int i = 0; i < coinsNum; i++)
        {
            Transform t = coinPool.GetOne().transform;
            if (isInCarLoader)
            {
                t.parent = mTransform;
            }
            t.localEulerAngles = new Vector3(0, i * 55f, 0);
            // Coins are placed along the line's forward direction, so they follow its rotation.
            t.position = mTransform.position + i * coinSpacing * mTransform.forward;
            activeCoins[i] = t;
        }
        ItemLength = length;
    }

    public void HideCoins()
    {
        // Same parent check as in Show, so coins parented there are detached before pooling.
        bool isInCarLoader = mTransform.parent != null;
        ItemPool coinPool = GameItemManager.instance.GetPool(ItemName.Coin);
        for (int i = 0; i < coinsNum; i++)
        {
            if (isInCarLoader)
            {
                activeCoins[i].parent = null;
            }
            activeCoins[i].rotation = Quaternion.identity;
            coinPool.Destory(activeCoins[i].gameObject);
        }
        // Zeroing the count makes a repeated call touch no coins.
        coinsNum = 0;
    }

    public override void OnInvisible()
    {
        HideCoins();
        base.OnInvisible();
    }


    public void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * length);
        float pos = 0f;
        while (pos < length)
        {
            Vector3 CoinPos = transform.position + transform.forward * pos;
            // Preview spheres are raised 0.4 above the line.
            CoinPos.y += 0.4f;
            Gizmos.DrawSphere(CoinPos, 0.4f);
            pos += coinSpacing;
        }
    }
}
