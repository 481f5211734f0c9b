/// <summary>
/// Game modes; EndlessMode is zero and so the default value.
/// </summary>
public enum GameMode
{
	EndlessMode,
	Running,
	FLy,
	Building
}
