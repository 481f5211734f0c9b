/*
 * Keeps an ad button enabled and animated only while an ad is ready, and hides the object when ads
 * are not allowed. It disables itself as soon as readiness drops. While disabled, it polls
 * CheckUnityAdReady at most once a second.
 */
using UnityEngine;

public class UnityAdShowBt : MonoBehaviour {
	UIButton bt;
	UISprite sp;
	bool isEnable;
	float nextCheckTime;

	void OnEnable () {
		bt = GetComponent<UIButton>();
		
		if(!AndroidController.canShowUnityAds)
		{
			gameObject.active = false;
		}
		else
		{
			isEnable = AndroidController.isUnityAdReady;
			bt.isEnabled = isEnable;
			animation.enabled = isEnable;
		}
	}

	void SetDisable()
	{
		isEnable = false;
		bt.isEnabled = false;
		animation.enabled = false;
	}
	
	void Update () {
		if(isEnable && !AndroidController.isUnityAdReady)
		{
			SetDisable();
		}

		// nextCheckTime throttles the poll, so a failed check waits one second before retrying.
		if(!isEnable && Time.time > nextCheckTime)
		{
			if(AndroidController.CheckUnityAdReady())
			{
				isEnable = true;
				bt.isEnabled = true;
				animation.enabled = true;
			}
			nextCheckTime = Time.time + 1f;
		}
	}
	
	public void playAd()
	{
		print("Click!");
		if(isEnable)
			AndroidController.PlayUnityAd();
	}
}
