/// <summary>
/// Which side a pet is on, Left or Right.
/// </summary>
public enum PetPosition
{
	Left,
	Right
}
