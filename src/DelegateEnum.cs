/// <summary>
/// Declares a parameterless button-click callback and the dialog kinds that DialogWin.dialogType
/// selects.
/// </summary>
public delegate void Delegate_ButtonClick();

public enum DialogType
{
	BuyDoubleCoin,
	ShowRate,
	NoCoin,
	NoGem,
	NoPatch,
	NoItem,
	NoStar,
	ShowAdResult
}
