/*
 * Lays pooled coins along a parabolic arc sized from the player's jump height and jump length.
 * Show picks a coin count from the spacing and places each coin at the curve's height. OnInvisible
 * returns the same coins to the pool. The activeCoins and coinsNum values that Show sets are what
 * OnInvisible reads.
 */
using UnityEngine;

public class CoinCurve : GameItem
{
    public const int MaxCoinNum = 20;
    public float coinSpacing = 0.5f;
    public float coinBaseHeight = 0.6f;
    public float playerSpeed = 10f;

    private int coinsNum;
    private Transform[] activeCoins;

    private Transform mTransform;

    void Awake()
    {
        mTransform = transform;
        activeCoins = new Transform[MaxCoinNum];
    }

    /// <summary>
    /// The value is 0 at x=0 and x=1 and peaks at 1 at x=0.5, so scaled by height it reaches the
    /// jump height at mid-length.
    /// </summary>
    float CurveFunction(float x)
    {
        //y = ax2 + bx + c
        return 4 * x - 4 * x * x;
    }

    public override void Show()
    {
        ItemPool coinPool = GameItemManager.instance.GetPool(ItemName.Coin);
        PlayerController pc = GameController.instance.player.GetComponent<PlayerController>();
        float height = pc.JumpHeight;
        float length = pc.JumpLength;

        // With length 9 and spacing 0.5 this gives 19 coins. Length 12 would give 25, so it is
        // capped at 20 with spacing 12/19, about 0.63, keeping the last coin at the end.
        coinsNum = (int)(length / coinSpacing) + 1;
        float realSpacing = coinSpacing;
        if (coinsNum > MaxCoinNum)
        {
            coinsNum = MaxCoinNum;
            //调整间隔
            realSpacing = length / (MaxCoinNum - 1);
        }
        for (int i = 0; i < coinsNum; i++)
        {
            Transform t = coinPool.GetOne().transform;
            // Each coin is turned 55 degrees more than the one before.
            t.eulerAngles = new Vector3(0, i * 55, 0);
            float v0 = CurveFunction(((float)i) / (coinsNum - 1)) * height + coinBaseHeight;
            t.position = mTransform.position + new Vector3(0, v0, realSpacing * i);
            activeCoins[i] = t;
        }
        ItemLength = length;
    }

    public override void OnInvisible()
    {
        ItemPool coinPool = GameItemManager.instance.GetPool(ItemName.Coin);
        for (int i = 0; i < coinsNum; i++)
        {
            coinPool.Destory(activeCoins[i].gameObject);
        }
        coinsNum = 0;
        base.OnInvisible();
    }


    public void OnDrawGizmos()
    {
        Gizmos.color = Color.yellow;

        float height = 1.6f;
        // The editor preview uses a fixed height of 1.6 and a length of 0.932 times playerSpeed,
        // not the controller values, and draws spheres 0.3 higher.
        float length = 0.932f * playerSpeed;
        int coinNum = (int)(length / coinSpacing) + 1;
        for (int i = 0; i < coinNum; i++)
        {
            float v0 = CurveFunction(((float)i) / (coinNum - 1)) * height + coinBaseHeight;
            Vector3 pos = transform.position + new Vector3(0, v0 + 0.3f, coinSpacing * i);
            Gizmos.DrawSphere(pos, 0.3f);
        }
    }
}
