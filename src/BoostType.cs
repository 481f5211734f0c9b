/// <summary>
/// Kinds of boost; Null is the first value, zero, so it is the default.
/// </summary>
public enum BoostType
{
	Null,
	Magnet,
	DoubleScore,
	SecondJump,
	FlyMode,
	Patch,
	Chest,
	Coin,
	StartDoubleScore,
	Start500m,
	Start1000m,
	OneLife
}
