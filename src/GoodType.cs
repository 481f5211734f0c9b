/// <summary>
/// Two kinds of goods, Coin as 0 and Gem as 1.
/// </summary>
public enum GoodType
{
	Coin,
	Gem
}
