/*
 * Moves a missile toward the player along negative z once the player passes a trigger, using fixed
 * speeds. SetTriggerPos places it 30 or 40 units past the given position by type. It sets the
 * trigger so missile and player reach that position together. Static missiles are disabled.
 */
using UnityEngine;

public class MissileMove : MonoBehaviour {

    public BusMoveType type = BusMoveType.Slow;

    public const float MoveSpeed = 10f;
    const float slowCarOffset = 30f;
    const float fastCarOffset = 40f;
    Transform mTransform;
    float triggerPos;
    float offset;
    private Vector3 position;
    float speed = 10f;

	void Awake()
	{
		mTransform = transform;
        if (type == BusMoveType.Static)
        {
            this.enabled = false;
        }
	}
	
	void Update () {
        float playerPosZ = GameController.instance.player.position.z;

        if (playerPosZ > triggerPos)
            mTransform.Translate(Vector3.back * speed * Time.deltaTime);
	}

    public void SetTriggerPos(ref Vector3 pos)
    {
        if (type == BusMoveType.Static)
        {
            this.enabled = false;
        }
        else if (type == BusMoveType.Slow)
        {
            speed = MoveSpeed;
            this.enabled = true;
            offset = slowCarOffset;
        }
        else if (type == BusMoveType.Fast)
        {
            // A Fast missile with offset 40 takes 2 s, so at gameSpeed 10 the trigger is 20 units
            // before pos. A Slow missile takes 30/10 = 3 s, putting its trigger 30 units before
            // pos.
            speed = 20;
            this.enabled = true;
            offset = fastCarOffset;
        }
        position = pos;
        position.z += offset;
        mTransform.position = position;
        float playerSpeed = GameController.instance.playerController.gameSpeed;
        float time = offset / speed;
        triggerPos = pos.z - playerSpeed * time;
    }
}
