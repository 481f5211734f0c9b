/// <summary>
/// Event kinds covering level play, purchases, unlocks, tutorials and car upgrades.
/// </summary>
public enum FlurryInfo
{
	PlayLevel,
	LevelSuccess,
	LevelFailed,
	LevelRetry,
	Level3Star,
	Buy,
	Lottery,
	TutorialPass,
	CoinGemBuy,
	GetCharacter,
	GetCar,
	CarUpdate
}
