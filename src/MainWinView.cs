/*
 * Holds the main menu's buttons, scaling, a countdown, a box item and red-dot sprites.
 */
using UnityEngine;

public class MainWinView : WindowView 
{
	public GameObject back;
	public GameObject character;
	public GameObject shop;
	public GameObject staging;
	public GameObject endlessMode;
	public GameObject setting;
	public GameObject missions;
	public GameObject login;
	public GameObject sale;

	public SetUIScale uiScale;

	public CountDownLabel countDown;
	public GameObject boxItem;

	public UISprite[] redSign;
}
