/*
 * Steps the player through the building sequence as a state machine: entering the building,
 * walking to the elevator, riding it, walking the top floor, jumping down, falling and landing.
 * Each public method records the new BuildingModeState and forwards the step to the player
 * controller, camera, scene or elevator. StartBuildingMode switches the global game mode to
 * Building, and FinishFloor switches it back to Running. None of the methods checks the current
 * state before moving on.
 */
using UnityEngine;

public class BuildingModeMgr : MonoBehaviour {

    public Transform camJump;
    public Transform camFloor;
    public Transform playerJump;
    public Transform playerInPos;
    public Transform playerOutPos;
    public Transform fallItemRoot;
    public Transform buildingTopItemRoot;
    public Elevator elevator;
    public static BuildingModeMgr instance;

    [System.NonSerialized]
    public bool isEnable = false;    

    [System.NonSerialized]
    public BuildingModeState currentState;

    /// <summary>
    /// Floor height where the building sequence starts: one fixed value when the scene is on the
    /// slope and another when it is not.
    /// </summary>
    public float StartFloorHeight
    {
        get
        {
            bool isOnSlope = SceneManager.instance.isOnSlope;
            return isOnSlope ? 21.58f : 8.3f;
        }
    }

    void Awake()
    {
        instance = this;       
    }

    public void StartBuildingMode()
    {
        isEnable = true;
        currentState = BuildingModeState.EnterBuilding;
        GameController.instance.playerController.StartBuildingMode();
        CameraController.instance.StartBuildingMode();

        GlobalData.currentGameMode = GameMode.Building;
    }

    public void PlayerEnterBuilding()
    {
        currentState = BuildingModeState.MoveToElevator;
        GameController.instance.playerController.SetInElevator();
        CameraController.instance.SetElevatorCamera();
    }

    public void PlayerGetInElevator()
    {
        currentState = BuildingModeState.InElevator;
        elevator.MoveUp();
    }

    public void PlayerOutElevator()
    {
        currentState = BuildingModeState.OutElevator;
    }

    public void StartTopFloorMove()
    {
        currentState = BuildingModeState.BuildingTop;
        SceneManager.instance.SetBuildingTopItem();
        GameController.instance.playerController.StartTopFloorMove();
        CameraController.instance.StartTopFloorMove();   
    }

    public void StartJump()
    {
        currentState = BuildingModeState.JumpDown;
        SceneManager.instance.SetFallBuildingItem();
        CameraController.instance.JumpDown();
    }

    public void FinishJumpDown()
    {
        CameraController.instance.FinishJumpDown();
        currentState = BuildingModeState.Fall;
        // The building tutorial is loaded only the first time; the player data flag is then set so
        // it is skipped after that.
        if (!PlayerDataManager.instance.playerData.hasShowJumpBuilding)
        {
            UIManager.instance.LoadBuildingTutorial();
            PlayerDataManager.instance.playerData.hasShowJumpBuilding = true;
        }
    }

    public void FallEnd()
    {
        currentState = BuildingModeState.GetGround;
        CameraController.instance.StartFloor();
        SceneManager.instance.FinishFallBuilding();
    }

    public void FinishFloor()
    {
        CameraController.instance.FinishFloor();
        // Clears isEnable and returns to running mode, while currentState keeps GetGround.
        isEnable = false;
        GlobalData.currentGameMode = GameMode.Running;
    }
}
