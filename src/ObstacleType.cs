/// <summary>
/// Obstacle categories Obstacle, Obstacle_Roll, Missile and Car, numbered 0 to 3.
/// </summary>
public enum ObstacleType
{
	Obstacle,
	Obstacle_Roll,
	Missile,
	Car
}
