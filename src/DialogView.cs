/*
 * Holds the dialog's close, yes and no buttons and its labels.
 */
using UnityEngine;

public class DialogView : WindowView 
{
	public GameObject closeBt;
	public GameObject noBt;
	public GameObject yesBt;
	public UILabel noTxt;
	public UILabel yesTxt;
	public UILabel contentTxt;
}
