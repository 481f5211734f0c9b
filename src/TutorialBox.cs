/*
 * Runs a tutorial overlay. It reparents a highlighted object under a button panel so the object
 * sits above a background mask, and attaches a click pointer to the target button. ShowBoxWin
 * waits for that button's click. The click then restores the parents, hides the overlay, clears
 * isShowingTutorial and records that the box tutorial was shown.
 */
using UnityEngine;

public class TutorialBox : MonoBehaviour
{
	public GameObject clickTex;
	public GameObject btPanel;
	public GameObject bgPanel;

	GameObject highlighted;

	GameObject bt;

	public static bool isShowingTutorial = false;

	public static TutorialBox instance = null;

	public void Awake()
	{
		bgPanel.SetActiveRecursively(false);

		clickTex.active = false;
		btPanel.active = false;

		instance = this;
	}

	public void ShowMainWainClick(GameObject highLightObj, GameObject clickBt)
	{
		isShowingTutorial = true;
		highlighted = highLightObj;
		bt = clickBt;
		ShowClick();
		HighLightObj();
	}

	/// <summary>
	/// Swaps parents so that btPanel takes the object's place at local origin and the object moves
	/// under btPanel. The object is deactivated first, and activating btPanel recursively turns it
	/// back on. OnBoxClick and OnOpenClick undo the reparenting.
	/// </summary>
	void HighLightObj()
	{
		highlighted.SetActiveRecursively(false);
		Transform origin = highlighted.transform;
		Transform tran = btPanel.transform;
		tran.parent = origin.parent;
		tran.localPosition = Vector3.zero;
		origin.parent = tran;
		bgPanel.SetActiveRecursively(true);
		btPanel.SetActiveRecursively(true);
	}

	void ShowClick()
	{
		Transform tex = clickTex.transform;
		tex.parent = bt.transform;
		tex.localPosition = Vector3.zero;
	}

	public void OnBoxClick()
	{
		clickTex.transform.parent = transform;
		highlighted.transform.parent = btPanel.transform.parent;
		btPanel.transform.parent = transform;
	}



	public void ShowBoxWin(GameObject openBt)
	{
		highlighted = openBt;
		bt = openBt;
		UIEventListener.Get(openBt).onClick += OnOpenClick;
		ShowClick();
		HighLightObj();
	}

	public void OnOpenClick(GameObject go)
	{
		// Unsubscribes before the teardown so that a second click does not run it again.
		UIEventListener.Get(bt).onClick -= OnOpenClick;

		clickTex.transform.parent = transform;
		highlighted.transform.parent = btPanel.transform.parent;
		btPanel.transform.parent = transform;
		
		bgPanel.SetActiveRecursively(false);
		clickTex.active = false;
		btPanel.active = false;
		
		isShowingTutorial = false;

		UIManager.instance.ShowTips("Chest is unlocking, come back later to get rewards",430,3f);

		PlayerDataManager.instance.playerData.hasShowBoxTutorial = true;
	}
}
