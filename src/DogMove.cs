/*
 * Obstacle that starts walking sideways along its right direction once the player is close enough.
 * Show picks a random delay of 1 to 5 seconds and sets the trigger z at half that delay's worth of
 * player travel before the dog.
 */
using UnityEngine;

public class DogMove : Obstacle
{
    public const float speed = 2f;
    float triggerPos;
    private Transform mTransform;
    void Awake()
    {
        mTransform = transform;
    }

    void Start()
    {

    }
	public override void Show()
	{
		base.Show();
        float delay = Random.Range(1f, 5f); //in second
        float halfDelay = delay/2; //in second
        float playerSpeed = GameController.instance.playerController.gameSpeed;
        // With a delay of 4 and gameSpeed 10, the trigger is 20 units before the dog.
        triggerPos = mTransform.position.z - playerSpeed * halfDelay;
	}

    void Update()
    {
        if (GameController.instance.player.position.z > triggerPos)
            mTransform.Translate(mTransform.right * speed * Time.deltaTime, Space.World);
    }
}
