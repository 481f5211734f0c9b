/*
 * Checks every day up to and including index d and clears the rest.
 */
using UnityEngine;

public class DailyRewardView : WindowView 
{
	public GameObject closeBt;
	public GameObject collectBt;
	public GameObject[] check;

	public void ShowCheck(int d)
	{
		for(int i = 0; i < check.Length; i ++)
		{
			check[i].active = i <= d;
		}
	}
}
