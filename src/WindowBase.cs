/*
 * Base for UI windows whose view comes from a prefab. The first Show loads the prefab under this
 * object and calls Register, later Shows only reactivate the view, and Hide deactivates it.
 * Show(caller) stores a caller that Hide hands back once to UIManager.PopWinBack. On Low quality,
 * windows flagged hideWhenPoorPhone destroy their view on Hide and load it again on the next Show.
 */
using System;
using UnityEngine;

public class WindowBase : MonoBehaviour
{
	public bool hideWhenPoorPhone;

	public string viewPrefabPath = string.Empty;

	public bool isShowFeatureView;

	internal bool isShowing;

	internal bool isHiding;

	internal WindowView view;

	protected WindowBase callerWin;

	public WindowBase()
	{
	}

	public virtual void ChildWinBack(WindowBase child)
	{
		if (this.isShowFeatureView)
		{
			AndroidController.showFeatureView(FeatureViewPosType.BOTTOM_MIDDLE);
		}
	}

	public virtual void Hide()
	{
		this.view.Hide();
		this.isShowing = false;
		if (this.hideWhenPoorPhone && QualityManager.CurrentQuality == Quality.Low)
		{
			// Destroying the view frees memory on Low quality; the next Show loads it again and
			// calls Register again.
			UnityEngine.Object.Destroy(this.view.gameObject);
			this.view = null;
			Resources.UnloadUnusedAssets();
			GC.Collect();
		}
		if (this.isShowFeatureView)
		{
			AndroidController.hideFeatureView();
		}
		// Only windows opened through Show(caller) return control to their caller, once.
		if (this.callerWin != null)
		{
			UIManager.instance.PopWinBack(this.callerWin);
			this.callerWin = null;
		}
	}

	public virtual void OnEscape()
	{
		this.Hide();
	}

	public virtual void Show()
	{
		// Register runs after every load attempt, even one that leaves view null.
		if (this.view == null)
		{
			this.LoadView();
			this.Register();
		}
		// A failed load leaves view null, which is skipped here; isShowing prevents activating a
		// view that is already showing.
		if (this.view != null && !this.isShowing)
		{
			this.view.Show();
		}
		this.isShowing = true;
		this.isHiding = false;
		if (this.isShowFeatureView)
		{
			AndroidController.showFeatureView(FeatureViewPosType.BOTTOM_MIDDLE);
		}
	}

	public virtual void Show(WindowBase caller)
	{
		this.callerWin = caller;
		this.Show();
	}

	protected virtual void Register()
	{
	}

	protected void LoadView()
	{
		GameObject prefab = Resources.Load(this.viewPrefabPath) as GameObject;
		if (prefab == null)
		{
			Debug.LogError(string.Concat("Path error! Can't find view prefab in path", this.viewPrefabPath));
			return;
		}
		GameObject viewObject = NGUITools.AddChild(base.gameObject, prefab);
		this.view = viewObject.GetComponent<WindowView>();
		if (this.view == null)
		{
			Debug.LogError(string.Concat("Miss Script! Can't find WindowView Script in ", viewObject.name));
			viewObject.SetActiveRecursively(false);
			return;
		}
		else
		{
			// A loaded view starts inactive until Show activates it.
			viewObject.SetActiveRecursively(false);
			this.isShowing = false;
			return;
		}
	}
}
