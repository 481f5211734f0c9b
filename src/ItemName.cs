/// <summary>
/// Item names in declared order; MaxItem is last with value 32, the count of members before it.
/// </summary>
public enum ItemName
{
	Boost,
	Coin,
	CoinCurve,
	CoinLine,
	Barrier1,
	Barrier2,
	Barrier3,
	Box1,
	Bus1,
	Car1,
	Car2,
	Car3,
	Container1,
	Dog1,
	Fence1,
	Fence2,
	Men1,
	Men2,
	Men3,
	Men4,
	Missile,
	ShoolBus1,
	Target,
	TiaoLou_GangGin,
	TiaoLou_JingJieXian1,
	TiaoLou_JingJieXian2,
	TiaoLou_ShouTuiChe,
	Trick01,
	Trick02,
	Trick03,
	Trick04,
	Zhuzi,
	MaxItem
}
