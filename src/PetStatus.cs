/// <summary>
/// Pet movement state; Normal is zero, the default value.
/// </summary>
public enum PetStatus
{
	Normal,
	MoveLeft,
	MoveRight
}
