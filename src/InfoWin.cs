/*
 * Shows an information window that only closes: the OK and close buttons both call No, which hides
 * it.
 */
using UnityEngine;

public class InfoWin : WindowBase
{
	internal InfoWinView gameView;
	
	public InfoWin()
	{
	}
	
	public override void Show()
	{
		base.Show();
		
	}
	
	protected override void Register ()
	{
		gameView = (InfoWinView)view;
		
		UIEventListener.Get(gameView.okBt).onClick += new UIEventListener.VoidDelegate(No);
		UIEventListener.Get(gameView.closeBt).onClick += new UIEventListener.VoidDelegate(No);
	}
	
	public void No(GameObject go)
	{
		Hide();
	}
}
