/*
 * Runs fly mode by laying a strip of ten pooled cloud tiles, each CloudLength long, along z under
 * the flying player. As the camera passes the rearmost tile, that tile is recycled to the front.
 * Awake keeps the component disabled unless the game starts in fly mode, so Update runs only after
 * InitWithFlyMode or StartFlyMode and until StartDown. StartFlyMode also starts the player, camera
 * and scene flight and schedules EndFlyMode after PlayerState.FlyTime. StartDown returns all
 * clouds to the pool and sets the game mode back to Running.
 */
using UnityEngine;

public class FlyModeManager : MonoBehaviour {

    public const float CloudLength = 30;

    public Object cloudPrefab;
    ItemPool cloudPool;

    public float checkPos;

    public float nextPos;
    MyQueue<GameObject> activeCloudQueue;

    public float duration = 10;
    public static FlyModeManager instance;
    public bool isInFlyMode;

    internal bool isOnSlop;

    Transform cameraTransform;

    /// <summary>
    /// Height of the flying character: 113.78 on the slope and 100.5 otherwise. Item and cloud
    /// heights sit 0.7 and 5 below it, so clouds are at 95.5 off the slope.
    /// </summary>
    public float FlyCharacterHeight
    {
        get
        {
            return isOnSlop ? (112 + 1.78f) : (99 + 1.5f);
        }
    }

    public float ItemHeight
    {
        get
        {
            return FlyCharacterHeight - 0.7f;
        }
    }

    public float CloudHeight
    {
        get
        {
            return FlyCharacterHeight - 5;
        }
    }

    void Awake()
    {
        instance = this;
        activeCloudQueue = new MyQueue<GameObject>(10);
        enabled = false;
        switch (GlobalData.startGameMode)
        {
            case GameMode.EndlessMode:
            case GameMode.Running:
                this.enabled = false;
                break;
            case GameMode.FLy:
                InitWithFlyMode();
                break;
        }
    }

    public void InitWithFlyMode()
    {
        GlobalData.currentGameMode = GameMode.FLy;
        enabled = true;
        isInFlyMode = true;

        if (cloudPool == null)
        {
            cloudPool = new ItemPool(cloudPrefab, 10);
        }

        if (activeCloudQueue == null)
        {
            activeCloudQueue = new MyQueue<GameObject>(10);
        }

        if (cameraTransform == null)
        {
            cameraTransform = Camera.main.transform;
        }

        // Starting at -2, the ten clouds cover -2 to 298, and the first recycle happens when the
        // camera reaches 28.
        nextPos = -2;       

        InitCloud();
    }

    public void StartFlyMode()
    {
        // The slope is decided by whether the player is above 12.78, and the scene is updated to
        // match before the clouds are placed at CloudHeight.
        isOnSlop = GameController.instance.player.position.y > 12.78f;
        if (SceneManager.instance.isOnSlope != isOnSlop)
            SceneManager.instance.isOnSlope = isOnSlop;

        GlobalData.currentGameMode = GameMode.FLy;
        enabled = true;
        isInFlyMode = true;       
        
        if (cloudPool == null)
        {
            cloudPool = new ItemPool(cloudPrefab, 10);
        }

        if (activeCloudQueue == null)
        {
            activeCloudQueue = new MyQueue<GameObject>(10);
        }

        if (cameraTransform == null)
        {
            cameraTransform = Camera.main.transform;
        }

        nextPos = cameraTransform.position.z;
        
        InitCloud();

        GameController.instance.playerController.StartFly();
        CameraController.instance.StartFlyUp();
        SceneManager.instance.StartFlyMode();
        // Invoke calls EndFlyMode by name, so renaming that method stops the flight from ending on
        // time.
        Invoke("EndFlyMode", PlayerState.FlyTime);
    }

    GameObject go;
    /// <summary>
    /// Draws ten clouds from a pool of ten and sets checkPos to the end of the first one. Top needs
    /// at least one cloud in the queue.
    /// </summary>
    void InitCloud()
    {
        for (int i = 0; i < 10; ++i)
        {
            AddCloud();
        }
        go = activeCloudQueue.Top();
        checkPos = go.transform.position.z + CloudLength;
    }

    void AddCloud()
    {
        go = cloudPool.GetOne();
        if (go != null)
        {
            go.transform.position = new Vector3(0, CloudHeight, nextPos);
            go.SetActiveRecursively(true);
            activeCloudQueue.Enqueue(go);
            nextPos += CloudLength;
        }
    }

    /// <summary>
    /// Only tells the player controller to end flight; the clouds are cleared in StartDown.
    /// </summary>
    public void EndFlyMode()
    {
        GameController.instance.playerController.EndFlyMode();        
    }

    /// <summary>
    /// Disables Update before returning every active cloud to the pool, so no recycle runs on an
    /// empty queue.
    /// </summary>
    public void StartDown()
    {
        isInFlyMode = false;
        enabled = false;
        GlobalData.currentGameMode = GameMode.Running;
        int cnt = activeCloudQueue.Count();
        for (int i = 0; i < cnt; ++i )
        {
            go = activeCloudQueue.Dequeue();
            cloudPool.Destory(go);
        }
        SceneManager.instance.EndFlyMode();
        CameraController.instance.StartDown();
        PlaneController.instance.StartDown();

    }

    public void Update()
    {        
        // One cloud is recycled per frame: the rearmost goes back to the pool, a new one is placed
        // at nextPos, and checkPos moves on by one CloudLength, for example from 28 to 58.
        if (cameraTransform.position.z >= checkPos)
        {
            go = activeCloudQueue.Dequeue();
            cloudPool.Destory(go);
            AddCloud();
            checkPos += CloudLength;
        }
    }
}
