/*
 * Switches the save-me popup between a free state and a paid state, and the paid state can add a
 * movie option.
 */
using UnityEngine;

public class SaveMeView : WindowView 
{
	public GameObject closeBt;
	public GameObject saveMeBt;
	public GameObject buyGemsBt;

	public SaveMeCD saveMeCD;

	public GameObject free;
	public GameObject buy;
	public GameObject watchMovie;
	
	public void ShowFree()
	{
		free.active = true;
		
		buy.SetActiveRecursively(false);
		watchMovie.SetActiveRecursively(false);
	}
	
	/// <summary>
	/// With the ad option, the save button moves to local x -90 to sit beside the movie option;
	/// without it, the button returns to x 0.
	/// </summary>
	public void ShowBuy(bool withAd)
	{
		free.active = false;
		
		if(withAd == true)
		{
			TransformExtend.SetLocalPositionX(saveMeBt.transform, -90f);
			watchMovie.SetActiveRecursively(true);
		}
		else
		{
			TransformExtend.SetLocalPositionX(saveMeBt.transform, 0);
			watchMovie.SetActiveRecursively(false);
		}
		
		buy.SetActiveRecursively(true);
	}
}
