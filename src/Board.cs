/// <summary>
/// Selects which board the player rides: Skate or Hover.
/// </summary>
public enum Board
{
	Skate,
	Hover
}
