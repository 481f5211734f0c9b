/*
 * Pulls any coin entering its trigger toward this object.
 */
using UnityEngine;

public class Magnet : MonoBehaviour {

    void OnTriggerEnter(Collider other)
    {
        Coin coin = other.GetComponent<Coin>();
        if (coin)
        {
            coin.MoveToTarget(transform);
        }
    }
}
