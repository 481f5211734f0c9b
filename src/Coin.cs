/*
 * Coin that, once a magnet pulls it, flies toward a target with rising speed and is collected on
 * arrival. MoveToTarget enables the component and stops its spin. LateUpdate moves it each frame
 * until it is within one step, then deactivates it and credits it to the player state. Disabling
 * clears the target.
 */
using UnityEngine;

public class Coin : BoostItem
{

    private Transform target;
    private float speed;
    private Transform mTransform;
    private float startMoveTime;

    void OnDisable()
    {
        target = null;
    }

    public void MoveToTarget(Transform t)
    {
        // An inactive coin ignores the pull.
        if (!gameObject.active)
            return;
        target = t;
        mTransform = transform;
        startMoveTime = RealTime.time;
        this.enabled = true;
        GetComponentInChildren<Rotation>().stop = true;
    }

    public void LateUpdate()
    {
        if (target == null)
        {
            this.enabled = false;
            return;
        }

        Vector3 direction = target.position - mTransform.position;
        float distance = direction.magnitude;
        direction /= distance;
        // Speed starts at 20 and grows by 20 per second, so after 0.5 s it is 30 units per second.
        speed = 20 + (RealTime.time - startMoveTime) * 20;
        float moveDis = RealTime.deltaTime * speed;
        // When the remaining distance fits in this frame's step, the coin is collected instead of
        // moved, so it never overshoots.
        if (distance <= moveDis)
        {
            this.enabled = false;
			gameObject.SetActiveRecursively(false);
            GameController.instance.playerController.playerState.GetItem(BoostType.Coin, gameObject);
        }
        else
        {
            mTransform.Translate(direction * moveDis, Space.World);
        }
    }
}
