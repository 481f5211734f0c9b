/// <summary>
/// Screen positions for the feature view; WindowBase always uses BOTTOM_MIDDLE.
/// </summary>
public enum FeatureViewPosType
{
	BOTTOM_MIDDLE,
	BOTTOM_LEFT,
	UP_MIDDLE
}
