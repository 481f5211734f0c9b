/*
 * Exposes inspector-assigned buttons and ChestItem entries for a controller to wire up.
 */
using UnityEngine;

public class BoxesWinView : WindowView 
{
	public GameObject back;
	public GameObject character;
	public GameObject shop;
	public GameObject staging;
	public GameObject endlessMode;
	public GameObject addGemBt;

	public ChestItem[] chestItem;
}
