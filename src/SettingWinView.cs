/*
 * Swaps the music and sound icons between on and off sprites, and the sound toggle also writes its
 * state into PlayerData.
 */
using UnityEngine;

public class SettingWinView : WindowView 
{
	public const string Music_On_Name = "sheZhi_YinYue";
	public const string Music_Off_Name = "sheZhi_YinYueJinZhi";
	
	public const string Sound_On_Name = "sheZhi_LaBa";
	public const string Sound_Off_Name = "sheZhi_LaBaJinZhi";
	
	public GameObject closeBt;
	
	public GameObject musicBt;
	
	public GameObject soundBt;
	
	public GameObject okBt;
	
	public UISprite musicIcon;
	public UISprite soundIcon;
	
	public void SetMusic(bool isOn)
	{
		if(isOn == true)
		{
			musicIcon.spriteName = Music_On_Name;
		}
		else
		{
			musicIcon.spriteName = Music_Off_Name;
		}
	}
	
	/// <summary>
	/// Changes the icon first and then stores the sound flag in PlayerData. If the manager or its
	/// data is missing, it logs an error and returns, so the icon changes but the flag does not;
	/// SetMusic only changes its icon.
	/// </summary>
	public void SetSound(bool isOn)
	{
		if(isOn == true)
		{
			soundIcon.spriteName = Sound_On_Name;
		}
		else
		{
			soundIcon.spriteName = Sound_Off_Name;
		}
		
		if(PlayerDataManager.instance == null)
		{
			Debug.LogError("PlayerDataManager.instance is null");
			return;
		}
		
		PlayerData data = PlayerDataManager.instance.playerData;
		if(data == null)
		{
			Debug.LogError("PlayerDataManager.instance.playerData is null");
			return;
		}
		
		data.isSoundOn = isOn;
	}
}
