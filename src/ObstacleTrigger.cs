/*
 * Decides what happens when something enters an obstacle's trigger. An invincible object or player
 * deactivates the parent obstacle. A missile explodes on a player hit. In running mode, the
 * overlap between player and obstacle colliders is sorted into x, y and z zones. Those zones and
 * the player's move state can choose a bump-back, forward bump or jump bump instead of a hit.
 * Otherwise the obstacle type chooses which hit message the player receives.
 */
using UnityEngine;

public class ObstacleTrigger : MonoBehaviour {

	public enum XColliderPos
	{
		left,
		mid,
		right,
	}

	public enum YColliderPos
	{
		high,
		low,
	}

	public enum ZColliderPos
	{
		front,
		mid,
		back,
	}

    public bool fallBack = true;
    public ObstacleType type;

    void OnTriggerEnter(Collider other)
    {
        // Checked before the player lookup, so an object on the Invincible layer clears the
        // obstacle even without a PlayerController.
        if (other.gameObject.layer == LayerMask.NameToLayer("Invincible"))
        {
            transform.parent.gameObject.SetActiveRecursively(false);
            return;
        }

        PlayerController playerController = other.GetComponent<PlayerController>();

        // Colliders without a PlayerController, and players without a state machine, are ignored.
        if (playerController == null || playerController.fsm == null)
        {
            return;
        }

        if (playerController.invincible)
        {
            transform.parent.gameObject.SetActiveRecursively(false);
            return;
        }
        // Set before the branches below, so it holds even when a bump returns early.
        GlobalData.fallBackWard = fallBack;
        if(type == ObstacleType.Missile)
        {
            transform.parent.gameObject.SetActiveRecursively(false);
            SceneObjectsManager.instance.ShowBoom(transform.parent.position);
            // A missile's hit message is sent here; the type check at the end sends none for
            // missiles.
            other.SendMessage("OnMessage", MsgType.HitOb, SendMessageOptions.DontRequireReceiver);
        }
        if (GlobalData.currentGameMode == GameMode.Running)
        {
            XColliderPos XPos = GetXColliderPos(other, collider);
            YColliderPos YPos = GetYColliderPos(other, collider);
            ZColliderPos ZPos = GetZColliderPos(other, collider);

            // Strafing into the side of an obstacle deeper than 0.3 in z gets a bump-back: moving
            // left into its right third, or moving right into its left third.
            if (ZPos == ZColliderPos.mid && collider.bounds.size.z > 0.3f &&
                ((playerController.fsm.CurrentStateID == StateID.MoveLeft && XPos == XColliderPos.right) ||
                (playerController.fsm.CurrentStateID == StateID.MoveRight && XPos == XColliderPos.left)))
            {
                playerController.BumpBack();
                return;
            }
            else if (ZPos == ZColliderPos.back && 
                (playerController.fsm.CurrentStateID == StateID.MoveLeft || playerController.fsm.CurrentStateID == StateID.MoveRight))
            {
                // Overlap near the far z end while strafing in either direction pushes the player
                // forward.
                playerController.BumpForward();
                return;
            }
            else if (ZPos == ZColliderPos.front &&
                ((playerController.fsm.CurrentStateID == StateID.MoveLeft && XPos == XColliderPos.left) ||
                (playerController.fsm.CurrentStateID == StateID.MoveRight && XPos == XColliderPos.right)))
            {
                // Clipping the front third on the side the player is moving toward also pushes the
                // player forward.
                playerController.BumpForward();
                return;
            }
			else if(type!=ObstacleType.Car && YPos == YColliderPos.high &&
				ZPos!=ZColliderPos.front &&
                (playerController.fsm.CurrentStateID == StateID.Jump || playerController.fsm.CurrentStateID == StateID.SecondJump)
                )
            {
                // A jumping player grazing the top of a non-car obstacle, away from its front,
                // gets a jump bump.
                playerController.JumpBump();
                return;
            }
        }

		// Obstacle_Roll gets a distinct message; any other type gets none here.
		if(type == ObstacleType.Obstacle || type == ObstacleType.Car)
		{
	        other.SendMessage("OnMessage", MsgType.HitOb, SendMessageOptions.DontRequireReceiver);
		}
		else if(type == ObstacleType.Obstacle_Roll)
		{
			other.SendMessage("OnMessage", MsgType.HitObRoll, SendMessageOptions.DontRequireReceiver);
		}
    }
    
	private XColliderPos GetXColliderPos(Collider playerCollider, Collider obCollider)
	{
		Bounds pb = playerCollider.bounds;
		Bounds ob = obCollider.bounds;
		// The midpoint of the x overlap, measured from the obstacle's left edge, picks the third.
		// With obstacle x 0..3 and player x 2.2..3.0, the midpoint is 2.6, above 2.01, so the
		// result is right.
		float min = Mathf.Max(pb.min.x, ob.min.x);
		float max = Mathf.Min(pb.max.x, ob.max.x);
		
		float m = (min + max) * 0.5f;
		float v = m - ob.min.x;
		
		if (v < ob.size.x * 0.33f)
		{
			return XColliderPos.left;
		}
		else if (v > ob.size.x * 0.67f)
		{
			return XColliderPos.right;
		}
		else
		{
			return XColliderPos.mid;
		}
	}
	
	private YColliderPos GetYColliderPos(Collider playerCollider, Collider obCollider)
	{
		Bounds pb = playerCollider.bounds;
		Bounds ob = obCollider.bounds;
		// Player bounds are widened by 0.8 up and down. With obstacle y 0..1 and player y
		// 1.5..3.3, the overlap is 0.7..1, its midpoint 0.85, and v is 0.15, so high.
		float min = Mathf.Max(pb.min.y - 0.8f, ob.min.y);
		float max = Mathf.Min(pb.max.y + 0.8f, ob.max.y);
		
		float m = (min + max) * 0.5f;
		float v = ob.max.y - m;
		if (v < 0.4f)
		{
			return YColliderPos.high;
		}
		return YColliderPos.low;
	}
	
	private ZColliderPos GetZColliderPos(Collider playerCollider, Collider obCollider)
	{
		Bounds pb = playerCollider.bounds;
		Bounds ob = obCollider.bounds;
		float min = Mathf.Max(pb.min.z, ob.min.z);
		float max = Mathf.Min(pb.max.z, ob.max.z);
		
		float m = (min + max) * 0.5f;
		float v = m - ob.min.z;
		
		// Obstacles under 0.3 deep count as mid. For depth 3, front means v below 0.3 and back
		// means v above 2.85.
		if (ob.size.z < 0.3f)
		{
			return ZColliderPos.mid;
		}
		else if (v < Mathf.Min(0.3f, ob.size.z * 0.33f))
		{
			return ZColliderPos.front;
		}
		else if (v > ob.size.z - 0.15f)
		{
			return ZColliderPos.back;
		}
		else
		{
			return ZColliderPos.mid;
		}
	}
}
