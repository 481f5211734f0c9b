/// <summary>
/// Mission identifiers with explicit values starting at 1; value 5 is skipped, so 5 matches no
/// member.
/// </summary>
public enum GameMissionID
{
	CollectThings = 1,
	FlyDistance = 2,
	SuccessBuilding = 3,
	DoTrick = 4,
	CollectCoins = 6,
	ShootTarget = 7,
	GetScore = 8,
	GetSuperPower = 9,
	GetMagnet = 10,
	GetDoubleScore = 11,
	GetDoubleJump = 12,
	DoJump = 13,
	JumpOver = 14,
	UseOneSuperLive = 15,
	UseOneSpeedUp = 16,
	UseSuperSpeedUp = 17,
	UseDoubleScore = 18
}
