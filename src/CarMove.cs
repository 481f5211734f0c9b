/*
 * Moves a car toward the player along negative z once the player passes a trigger point, and
 * blinks its two lights while the player is in the same lane close behind it. SetTriggerPos places
 * the car. It sets speed and a z offset by type, moves the car that far past the given position,
 * and computes the trigger z. Update then drives both the motion and the light blinking from the
 * player's position each frame.
 */
using UnityEngine;

public class CarMove : MonoBehaviour
{
    private const float slowCarOffset = 20f;
    private const float fastCarOffset = 30f;
    public BusMoveType type;
    public float CarMoveSpeed = 8;
    private float speed = 10f;
    public GameObject carLight1;
    public GameObject carLight2;
    private float triggerPos;
    private float offset;
    private bool isShow = true;
    private Vector3 position;

    Transform mTransform;
    void Awake()
    {
        mTransform = transform;
        // Static cars never move, so the component is switched off and Update does not run.
        if (type == BusMoveType.Static)
        {
            this.enabled = false;
        }
    }
    private float myX;
    private float changeTime = 0f;
    void Update()
    {
        float playerPosZ = GameController.instance.player.position.z;
        float playerPosX = GameController.instance.player.position.x;
        float myZ = mTransform.position.z;
        // triggerPos stays 0 until SetTriggerPos sets it.
        if (playerPosZ > triggerPos)
        {
            mTransform.Translate(Vector3.back * speed * Time.deltaTime);
        }

        if (carLight1 && carLight2)
        {
            // Same lane means within 1.5 units in x of the x given to SetTriggerPos. Close means
            // the car's z is below the player's z plus 20.
            if (Mathf.Abs(playerPosX - myX) < 1.5f && myZ < playerPosZ + slowCarOffset)
            {
                // The lights toggle every 0.2 seconds, so a full on-off cycle takes 0.4 seconds.
                if (Time.time > changeTime)
                {
                    changeTime = Time.time + 0.2f;
                    isShow = !isShow;
                    carLight1.active = carLight2.active = isShow;
                }
            }
            else
            {
                // Outside the warning zone the lights are held on and isShow is reset, so the next
                // blink starts from on.
                carLight1.active = carLight2.active = isShow = true;
            }
        }
    }

    public void SetLight(bool isOn)
    {
        if (carLight1 && carLight2)
        {
            carLight1.active = carLight2.active = isShow = isOn;
        }
    }

    public void SetTriggerPos(ref Vector3 pos)
    {
        if (carLight1 && carLight2)
        {
            SetLight(true);
        }

        // For any type other than Slow or Fast, speed and offset keep their current values.
        if (type == BusMoveType.Slow)
        {
            speed = CarMoveSpeed;
            this.enabled = true;
            offset = slowCarOffset;
        }
        else if (type == BusMoveType.Fast)
        {
            speed = CarMoveSpeed * 2;
            this.enabled = true;
            offset = fastCarOffset;
        }
        position = pos;
        position.z += offset;
        mTransform.position = position;
        myX = pos.x;
        float playerSpeed = GameController.instance.playerController.gameSpeed;
        // Car and player reach pos.z together if gameSpeed stays constant. For a Slow car with
        // CarMoveSpeed 8, time is 20/8 = 2.5 s; with gameSpeed 10, triggerPos is pos.z - 25.
        float time = offset / speed;
        triggerPos = pos.z - playerSpeed * time;

    }
}
