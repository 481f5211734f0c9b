/// <summary>
/// Building kinds with explicit values; CityBuilding 0 and MaxCityBuildingIndex 5 bound a range
/// before Bridge at 6.
/// </summary>
public enum BuildingType
{
	CityBuilding = 0,
	MaxCityBuildingIndex = 5,
	Bridge = 6,
	SlopeUp = 7,
	SlopeDown = 8,
	HighBuilding = 9,
	Cloud = 10
}
