/// <summary>
/// Names the moves (getting on board, sideways, jumps, down) and their finishes; NullTransition,
/// first, has value 0.
/// </summary>
public enum Transition
{
	NullTransition,
	GetOnBoard,
	MoveLeft,
	MoveRight,
	Jump,
	SecondJump,
	Down,
	FinishMoveLeft,
	FinishMoveRight,
	FinishJump,
	FinishDown
}
