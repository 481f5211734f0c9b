/// <summary>
/// Ways a bus moves; Static is zero, so it is the default value.
/// </summary>
public enum BusMoveType
{
	Static,
	Slow,
	Fast,
	None
}
