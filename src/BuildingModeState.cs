/// <summary>
/// Stages of building mode, declared in order from EnterBuilding to GetGround.
/// </summary>
public enum BuildingModeState
{
	EnterBuilding,
	MoveToElevator,
	InElevator,
	OutElevator,
	BuildingTop,
	JumpDown,
	Fall,
	GetGround
}
