/*
 * Runs a 3D scene in which the player moves along negative z at speed and buildings are recycled
 * ahead of it. Show lays the buildings backward from z -80, each placed its own length beyond the
 * last, and puts the player at z -100. Update moves the player, and each time it passes
 * nextChangePos, moves the building at end to the front and advances end around the array. Show
 * also turns off the main scene camera and, on low quality, the player shadow.
 */
using UnityEngine;

public class PlayWin3D : MonoBehaviour
{
    public static PlayWin3D instance;

    public Transform player;
    public GameObject playerShadow;

    public Building[] buildings;
    public float speed;

    public GameObject content;

    float pos = -80f;
    int end = 0;
    Vector3 playerPos = new Vector3(0, 0, 0);
    float lastBuildingLength;
    float nextChangePos;

    void Awake()
    {
        instance = this;
    }

    public void Show()
    {
        UIScene.instance.sceneMainCamera.camera.enabled = false;
        end = 0;
        pos = -80;
        playerPos = new Vector3(0, 0, -100f);
        buildings[0].transform.SetLocalPositionZ(pos);
        for (int i = 1; i < buildings.Length; i++)
        {
            pos -= buildings[i].length;          //一段距离放一个建筑
            buildings[i].transform.SetLocalPositionZ(pos);
        }
        // Example: with a first building 20 long, the first recycle comes when the player passes z
        // -120.
        nextChangePos = playerPos.z - buildings[0].length;

        content.SetActiveRecursively(true);

        if (QualityManager.CurrentQuality == Quality.Low)
        {
            playerShadow.SetActiveRecursively(false);
        }
    }

    public void Hide()
    {
        content.SetActiveRecursively(false);
    }

    void Update()
    {
        playerPos.z -= speed * Time.deltaTime;
        player.position = playerPos;

        // At most one building is recycled per frame.
        if (playerPos.z < nextChangePos)
        {
            // pos always holds the front-most building's position, so the recycled building goes
            // one of its lengths beyond it.
            pos -= buildings[end].length;
            buildings[end].transform.SetLocalPositionZ(pos);
            end = (end + 1) % buildings.Length;
            nextChangePos = playerPos.z - buildings[end].length;
        }
    }
}
