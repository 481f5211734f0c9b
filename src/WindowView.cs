/*
 * Base for window views: Show and Hide activate or deactivate the whole object, and depth reads or
 * writes the depth of the UIPanel on the same object, logging an error and reading 100 when there
 * is none.
 */
using UnityEngine;

public class WindowView : MonoBehaviour
{
	public virtual int depth
	{
		get
		{
			UIPanel panel = base.GetComponent<UIPanel>();
			if (panel)
			{
				return panel.depth;
			}
			else
			{
				Debug.LogError("Can't find panel!");
				return 100;
			}
		}
		set
		{
			UIPanel panel = base.GetComponent<UIPanel>();
			if (panel)
			{
				panel.depth = value;
			}
			else
			{
				Debug.LogError("Can't find panel!");
			}
		}
	}
	
	public WindowView()
	{
	}
	
	public virtual void Hide()
	{
		base.gameObject.SetActiveRecursively(false);
	}
	
	public void SetPanelDepth(int depth)
	{
	}
	
	public virtual void Show()
	{
		base.gameObject.SetActiveRecursively(true);
	}
}
