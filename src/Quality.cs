/// <summary>
/// Quality tiers spaced by 100 with None at zero; WindowBase and the upgrade windows test for Low.
/// </summary>
public enum Quality
{
	None = 0,
	Low = 100,
	Medium = 200,
	High = 300
}
