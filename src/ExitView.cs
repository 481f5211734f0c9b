/*
 * Holds the exit prompt's buttons and two transforms.
 */
using UnityEngine;

public class ExitView : WindowView 
{
	public Transform upObj;
	public Transform lowerObj;
	public GameObject yesBt;
	public GameObject moreGameBt;
	public GameObject noBt;
}
