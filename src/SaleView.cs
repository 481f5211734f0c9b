/*
 * Holds the sale popup's buy and close buttons and its countdown label.
 */
using UnityEngine;

public class SaleView : WindowView 
{
	public GameObject buyBt;
	public GameObject closeBt;
	public CountDownLabel countDown;
}
