using UnityEngine;

/// <summary>
/// Holds references only; redDot flags pending content.
/// </summary>
public class PlayWinView : WindowView 
{
	public GameObject playButton;
	public GameObject moreGamesButton;

	public UISprite redDot;
}
