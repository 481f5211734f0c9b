/// <summary>
/// Currencies Dollar, Coin and Gem, numbered 0, 1 and 2.
/// </summary>
public enum MoneyType
{
	Dollar,
	Coin,
	Gem
}
