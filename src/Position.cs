/// <summary>
/// Positions with Middle first, so Middle is the zero default.
/// </summary>
public enum Position
{
	Middle,
	Left,
	Right
}
