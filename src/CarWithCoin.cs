/*
 * Obstacle that carries a coin line, showing its coins when enabled and pooling them when the car
 * goes invisible.
 */
using UnityEngine;

public class CarWithCoin : Obstacle
{

    public CoinLine coinLine;

    public bool isEnableCoin = true;

    public override void OnInvisible()
    {
        base.OnInvisible();
        if (coinLine)
            coinLine.HideCoins();
    }
    public override void Show()
    {
        base.Show();

	if(isEnableCoin && coinLine)
            coinLine.Show();
    }
}
