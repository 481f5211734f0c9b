using UnityEngine;

public class WindowView : MonoBehaviour
{
	public virtual int depth
	{
		get
		{
			UIPanel component = base.GetComponent<UIPanel>();
			if (component)
			{
				return component.depth;
			}
			else
			{
				Debug.LogError("Can't find panel!");
				// Falls back to depth 100 when no panel is on the object.
				return 100;
			}
		}
		set
		{
			UIPanel component = base.GetComponent<UIPanel>();
			if (component)
			{
				component.depth = value;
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
