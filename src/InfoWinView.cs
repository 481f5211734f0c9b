using UnityEngine;

/// <summary>
/// Holds references only; the owning window wires the buttons.
/// </summary>
public class InfoWinView : WindowView 
{
	public GameObject okBt;
	public GameObject closeBt;
}
