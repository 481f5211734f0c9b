/*
 * Shows the music and sound toggles and flips them on click. Show loads the saved PlayerData into
 * the playerData field. The Music and Sound handlers invert the saved flag, pass it to
 * AudioManager when one exists and refresh the view. If PlayerDataManager or its data is missing,
 * Show logs an error and returns without refreshing playerData, which the toggles rely on.
 */
using UnityEngine;

public class SettingWin : WindowBase
{
	internal SettingWinView gameView;
	PlayerData playerData;
    public SettingWin()
    {

    }

    protected override void Register()
    {
        gameView = (SettingWinView)view;

        UIEventListener.Get(gameView.closeBt).onClick += Close;
        UIEventListener.Get(gameView.musicBt).onClick += Music;
        UIEventListener.Get(gameView.soundBt).onClick += Sound;
        UIEventListener.Get(gameView.okBt).onClick += Close;
    }

    public override void Show()
    {
        base.Show();

        gameView = (SettingWinView)view;
        if (PlayerDataManager.instance == null)
        {
            Debug.LogError("PlayerDataManager.instance is null");
            return;
        }
        playerData = PlayerDataManager.instance.playerData;
        if (playerData == null)
        {
            Debug.LogError("PlayerDataManager.instance.playerData is null");
            return;
        }
        gameView.SetMusic(playerData.isMusicOn);
        gameView.SetSound(playerData.isSoundOn);
    }

    public void Close(GameObject go)
    {
        Hide();
    }

    public void Sound(GameObject go)
    {
        playerData.isSoundOn = !playerData.isSoundOn;
        // AudioManager.Instance may be absent; the setting is still saved and shown.
        if (AudioManager.Instance)
        {
            AudioManager.Instance.isSoundOn = playerData.isSoundOn;
        }

        gameView.SetSound(playerData.isSoundOn);
    }

    public void Music(GameObject go)
    {
        playerData.isMusicOn = !playerData.isMusicOn;
        if (AudioManager.Instance)
        {
            AudioManager.Instance.SetMusic(playerData.isMusicOn);
        }

        gameView.SetMusic(playerData.isMusicOn);
    }
}
