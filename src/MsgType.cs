/// <summary>
/// Message kinds; Null is zero, so it is the default value.
/// </summary>
public enum MsgType
{
	Null,
	Left,
	Right,
	Up,
	Down,
	Click,
	Restart,
	HitOb,
	HitObRoll,
	BumpBack,
	Bump,
	UpEnd,
	FlyEnd,
	DownEnd
}
