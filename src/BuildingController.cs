/*
 * Streams pooled building segments along the z axis ahead of the camera and returns them to their
 * pools once the camera has passed them. ChangeMode sets the span to fill from a base position and
 * length; on its first call it also caches the camera and far plane that GameUpdate relies on.
 * GameUpdate then adds buildings until the row reaches a far-plane distance ahead, and removes at
 * most one passed building per call. Active buildings sit in a FIFO queue in placement order, so
 * the oldest is the next to remove. Clear empties the queue and resets the positions.
 */
using UnityEngine;

public class BuildingTypeInfo
{
    public int nums;
    public int startIndex;
}

public class BuildingController : MonoBehaviour {

    public static BuildingController instance;

    public Object[] buildingPrefabs;

    public int[] buildingPoolSize;
    ItemPool[] buildingsPool;
    public string[] prefabsName;

    MyQueue<Building> activeBuildingQueue;

    public bool IsModeEnd { get; set; }

    /// <summary>
    /// Camera z at which TryAddBuilding must place more buildings; float.MinValue makes the first
    /// check pass.
    /// </summary>
    float addBuildingCheckPos = float.MinValue;
    /// <summary>
    /// Camera z past the end of the oldest active building, where the next removal happens.
    /// </summary>
    float removeBuildingCheckPos = float.MinValue;
    float nextBuildingPos = 0;

    BuildingType currentBuildingType;
    float modeEndPos = 0;

    Vector3 basePos;

    int nextBuildingIdx;

    bool flyMode;

    void Awake()
    {
        instance = this;

        // In fly start mode this component is disabled, and none of its pools or its queue are
        // created.
        if(GlobalData.startGameMode == GameMode.FLy)
        {
            enabled = false;
            return;
        }

        activeBuildingQueue = new MyQueue<Building>(15);

        // Above Low quality, prefab slots from index 6 on are loaded from Resources using
        // prefabsName[i - 6]; at Low they keep their inspector values.
        if(QualityManager.CurrentQuality != Quality.Low)
            for (int i = 6; i < buildingPrefabs.Length; ++i )
            {
                buildingPrefabs[i] = Resources.Load(prefabsName[i-6]);
            }

        buildingsPool = new ItemPool[buildingPrefabs.Length];
        // One pool per prefab slot. The loop stops at the first empty slot, leaving later pools
        // unset and returning before InitValue.
        for (int i = 0; i < buildingsPool.Length; ++i)
        {
            if (buildingPrefabs[i] == null)
                return;
            buildingsPool[i] = new ItemPool(buildingPrefabs[i], buildingPoolSize[i]);
        }
        InitValue();
    }

    GameObject go;
    Building building;

    public void ChangeMode(BuildingType type, float modeLength, Vector3 basePos,bool isFirst)
    {
        this.basePos = basePos;
        currentBuildingType = type;
        modeEndPos = basePos.z + modeLength;
        nextBuildingPos = basePos.z;                 
        
        // Only the first call caches the camera and far plane, fills the view and sets the first
        // removal point. Every call resets nextBuildingPos to basePos.z, so GameUpdate fills the
        // new span from its start.
        if (isFirst)
        {
            cameraTransform = CameraController.instance.mTransform;
            farPlane = Camera.main.farClipPlane;
            TryAddBuilding();
            SetRemoveBuildingPos();
        }
        IsModeEnd = false;
    }

    Transform cameraTransform;
    float farPlane;
    public void GameUpdate()
    {
        TryAddBuilding();
        if (GlobalData.SelectedLevelIndex != 1)
            TryRemoveBuilding();
    }

    void TryAddBuilding()
    {       
        // Adds buildings until the far end of the row is more than farPlane ahead of the camera,
        // or until the span is used up. Example: with farPlane 300 and nextBuildingPos 450, the
        // check position is 150, so a camera at 160 adds another building.
        while (cameraTransform.position.z >= addBuildingCheckPos)
        {
            nextBuildingIdx = GetNextBuildingIdx();
            if (nextBuildingIdx == -1) return;
            float pos = nextBuildingPos;
            AddBuilding(nextBuildingIdx);            
            // An empty pool adds nothing, so the next update tries again.
            if (nextBuildingPos == pos) return;
            addBuildingCheckPos = nextBuildingPos - farPlane;
        }
    }

    public bool TryRemoveBuilding()
    {
        // Removes at most one building per call, once the camera passes the end of the oldest. The
        // threshold then moves to the end of the new oldest, or stays put when the queue is empty.
        if (cameraTransform.position.z >= removeBuildingCheckPos && activeBuildingQueue.Count() > 0)
        {
            building = activeBuildingQueue.Dequeue();
            RemoveBuilding(building);
            if (activeBuildingQueue.Count() > 0)
            {
                building = activeBuildingQueue.Top();
                removeBuildingCheckPos = building.transform.position.z + building.length;
            }
            return true;
        }
        return false;
    }

    void InitValue()
    {
        addBuildingCheckPos = float.MinValue;
        removeBuildingCheckPos = float.MinValue;
        nextBuildingPos = 0;
        modeEndPos = 0;
        IsModeEnd = false;
    }

    /// <summary>
    /// Returns every active building to its pool and resets the check positions, so the next add
    /// starts from scratch.
    /// </summary>
    public void Clear()
    {
        int cnt = activeBuildingQueue.Count();
        for (int i = 0; i < cnt; ++i )
        {
            building = activeBuildingQueue.Dequeue();
            RemoveBuilding(building);
        }
        InitValue();
    }

    void RemoveBuilding(Building building)
    {
        // Each building's pool slot is its index plus the numeric value of its type; a slot beyond
        // the pool array is logged before the lookup.
        int index = building.index + (int)building.type;
        if (index >= buildingsPool.Length)
            Debug.LogError("Error : " + index + " >= " + buildingsPool.Length);
        buildingsPool[building.index + (int)building.type].Destory(building.gameObject);
    }

    int GetNextBuildingIdx()
    {
        // The 0.1 tolerance treats a row ending within 0.1 of modeEndPos as complete, so float
        // error cannot request a sliver of a building.
        if (nextBuildingPos + 0.1f > modeEndPos)
        {
            IsModeEnd = true;
            return -1;
        }
        switch (currentBuildingType)
        {
            case BuildingType.CityBuilding:
                {
                    float left = modeEndPos - nextBuildingPos;
                    // With more than 45.5 units left, any of the first six prefabs is picked
                    // (Random.Range's integer upper bound is exclusive); below that, the remaining
                    // length picks a specific prefab.
                    if(left > 45.5f)
                        return Random.Range(0, 6);
                        
                    // Adding 0.1 before truncating keeps a value like 29.97 from dropping to 29:
                    // it becomes 30 and returns prefab 1. Lengths of 5, 10 and 25 are logged as
                    // errors and fall back to prefab 0.
                    switch ((int)(left + 0.1f))
                    {
                        case 5:
                        case 10:
                        case 25:
                            Debug.LogError("Building Left Lenght Error!");
                            return 0;
                        case 15:             //1 
                            return 0;
                        case 30:             //3
                            return 1;
                        case 45:             //5
                            return 4;
                        /*************************************/
                        case 20:             //2
                            return 2;
                        case 40:             //4
                            return 3;
                        default:
                            return 0;
                    }
                }
            default:
                // Types other than CityBuilding use their enum value directly as the pool index.
                return (int)currentBuildingType;
        }
    }

    void AddBuilding(int buildingIdx)
    {
        if(buildingIdx >= buildingsPool.Length)
        {
            Debug.LogError("Error: " + buildingIdx + " >= " + buildingsPool.Length);
        }
        go = buildingsPool[buildingIdx].GetOne();
        if (go != null)
        {
            // The building is placed at x 0 and the base height with its start at nextBuildingPos,
            // and the row then advances by its length. A null from the pool leaves everything
            // unchanged.
            go.transform.position = new Vector3(0, basePos.y , nextBuildingPos);
            go.SetActiveRecursively(true);
            building = go.GetComponent<Building>();
            activeBuildingQueue.Enqueue(building);
            nextBuildingPos += building.length;            
        }
    }

    /// <summary>
    /// Needs at least one active building, so it is called only after TryAddBuilding in ChangeMode.
    /// </summary>
    void SetRemoveBuildingPos()
    {
        building = activeBuildingQueue.Top();
        removeBuildingCheckPos = building.transform.position.z + building.length;
    }
}
