/*
 * Switches the shop popup between two tabs, each with its own scroll panel. It activates one root,
 * swaps the tab sprites and resets that tab's scroll position.
 */
using UnityEngine;

public class ShopWinView : WindowView
{
	private const string normalSpriteName = "huangSe";
	private const string pressedSpriteName = "huangSeAnXia";

	public GameObject shop = null;
	
	public GameObject boost = null;
	
	public GameObject closeBt;
	
	public GameObject boostBt;
	
	public GameObject shopBt;
	
	public UISprite boostBG;
	
	public UISprite shopBG;
	
	public Transform boostScrollContent;
	
	public Transform shopScrollContent;

	/// <summary>
	/// Setting the window depth also places both scroll panels one level above it, so their content
	/// draws over the window.
	/// </summary>
	public override int depth {
		get 
		{
			return base.depth;
		}
		set 
		{
			base.depth = value;
			
			this.boostScrollContent.GetComponent<UIPanel>().depth = value + 1;
			this.shopScrollContent.GetComponent<UIPanel>().depth = value + 1;
		}
	}
	
	/// <summary>
	/// Moves the content to posY and sets the clip offset to -posY, so the two stay in step, then
	/// stops any running scroll motion.
	/// </summary>
	public void SetShop(float posY = 0)
	{
		shop.SetActiveRecursively(true);
		boost.SetActiveRecursively(false);
		
		boostBG.spriteName = normalSpriteName;
		shopBG.spriteName = pressedSpriteName;
		
		TransformExtend.SetLocalPositionY(shopScrollContent, posY);
		shopScrollContent.GetComponent<UIPanel>().clipOffset = new Vector2(0, -posY);
		shopScrollContent.GetComponent<UIScrollView>().Stop();
	}
	
	public void SetBoost(float posY = 0)
	{
		shop.SetActiveRecursively(false);
		boost.SetActiveRecursively(true);
		
		// Boost items are initialised again each time this tab opens.
		ShopItem[] items = boost.GetComponentsInChildren<ShopItem>();
		for(int i = 0; i < items.Length; ++i)
		{
			items[i].Init();
		}
		
		boostBG.spriteName = pressedSpriteName;
		shopBG.spriteName = normalSpriteName;
		
		TransformExtend.SetLocalPositionY(boostScrollContent, posY);
		boostScrollContent.GetComponent<UIPanel>().clipOffset = new Vector2(0, -posY);
		boostScrollContent.GetComponent<UIScrollView>().Stop();
	}
}
