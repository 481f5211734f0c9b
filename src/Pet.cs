/*
 * Drone that trails the player with smoothed motion and tilt, and fires limited laser shots at the
 * active shoot target. Awake disables it in fly mode and otherwise sets ammo to base ammo plus
 * per-level upgrade bonuses. Shoot checks cooldown, target, ammo and that the target is ahead. It
 * then spends one shot, updates the UI count, launches the laser and tells the target when it will
 * be hit. LateUpdate follows the player only in running mode.
 */
using UnityEngine;

public class Pet : MonoBehaviour {

    Transform mTransform;
    Transform followTarget;
    PlayerController pc;
    public Vector3 offset = new Vector3(-0.5f, 2.6f, -0.3f);
    public float rollMaxAngle = 15f;
    public float lerpX = 1f;
    public float lerpY = 1f;
    public float lerpZ = 2f;
    public PetStatus status;

    void Awake()
    {
        mTransform = transform;
        if (GlobalData.startGameMode == GameMode.FLy)
        {
            gameObject.SetActiveRecursively(false);
        }
        else
        {
            gameObject.SetActiveRecursively(true);

            PlayerData pd = PlayerDataManager.instance.playerData;
            UAVAData uavd = CSVData.instance.uavaData[0];

            int level = pd.uavLv;

            numTotal = uavd.ammo;
            // Level 3 adds bonus entries 0, 1 and 2; level 0 adds nothing.
            numTotal += (int)GetTotalNum(uavd.upgradeAddAbilityPerLevel, level);
            numHave = numTotal;
        }
    }

    /// <summary>
    /// index must not exceed the array length.
    /// </summary>
    float GetTotalNum(float[] array, int index)
    {
        float total = 0;
        for (int i = 0; i < index; i++)
        {
            total += array[i];
        }
        return total;
    }
    
    Vector3 eulerAngle;
    Vector3 targetPosition;
    Vector3 currentPosition;
    Vector3 followPosition;

    float rollAngle;
    float dx,dy;


    void Start()
    {
        followTarget = GameController.instance.player;
        pc = GameController.instance.playerController;
    }
    public Laser laser;
    float nextShootTime;
	public float shootCDTime = 1f;
    internal int numTotal;
    internal int numHave;

    public void Shoot()
    {
        if (Time.time < nextShootTime)
        {
            return;
        }

		if (ShootTarget.activeTarget == null) 
		{
            return;
		}

        // Ammo is spent after the ahead check below, so a target behind the drone spends no shot.
        if (numHave <= 0)
        {
            return;
        }
        Vector3 targetPos = ShootTarget.activeTarget.position;
        // A target at or behind the drone's z is skipped.
        if (targetPos.z <= mTransform.position.z)
        {
            return;
        }
        numHave--;
        UIManager.instance.gameWin.SetUav(numHave);
        // Aims 0.5 above the target's position.
        targetPos.y += 0.5f;
        laser.gameObject.SetActiveRecursively(true);
        // The bolt starts 0.3 ahead along the drone's forward axis.
        laser.trans.position = mTransform.TransformPoint(0f, 0f, 0.3f);
        Vector3 direction = targetPos - mTransform.position;
		float distance = direction.magnitude;
        // The same time drives the laser's lifetime and the target's hit delay. At distance 40 it
        // is 0.2 + 0.05 = 0.25 s.
        float time = distance / Laser.LaserSpeed + 0.05f;
        laser.Move(direction / distance, time);
        ShootTarget.activeTarget.GetComponent<ShootTarget>().GetShoot(time);

		AudioManager.Instance.PlayShoot();

		// The cooldown restarts only after a shot is fired; rejected calls leave it unchanged.
		nextShootTime = Time.time + shootCDTime;
        Tutorial.hasShoot = true;
    }
	void LateUpdate () {
        if (GlobalData.currentGameMode == GameMode.Running)
            Follow();
	}

    void Follow()
    {
        followPosition = followTarget.position;
        // Height follows pc.lastYPos, not the player's current y.
        followPosition.y = pc.lastYPos;
        targetPosition = followPosition + offset;
        currentPosition = mTransform.position;
        // The factor is deltaTime times lerpX, so at 60 frames per second with lerpX 1 about 1/60
        // of the gap closes each frame.
        currentPosition.x = Mathf.Lerp(currentPosition.x, targetPosition.x, Time.deltaTime * lerpX);
        currentPosition.y = Mathf.Lerp(currentPosition.y, targetPosition.y, Time.deltaTime * lerpY);
        // z eases only when the target is more than 0.3 ahead; otherwise it snaps, so the drone
        // never stays ahead of its target z.
        if (targetPosition.z > currentPosition.z + 0.3f)
        {
            currentPosition.z = Mathf.Lerp(currentPosition.z, targetPosition.z, Time.deltaTime * lerpZ);
        }
        else
        {
            currentPosition.z = targetPosition.z;
        }
        mTransform.position = currentPosition;
        dx = targetPosition.x - currentPosition.x;
        // Clamped gaps become tilt: up to 10 degrees roll from x lag and 30 degrees pitch from y
        // lag. For example, a dy of 0.5 gives a pitch of -15. Yaw stays 0.
        dx = Mathf.Clamp(dx, -1f, 1f);
        eulerAngle.z = dx * 10f;
        dy = targetPosition.y - currentPosition.y;
        dy = Mathf.Clamp(dy, -1f, 1f);
        eulerAngle.x = -dy * 30f ;
        mTransform.eulerAngles = eulerAngle;
    }
}
