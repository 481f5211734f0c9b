/*
 * Shows the single explosion object, activating it and placing it one unit above the given point.
 */
using UnityEngine;

public class SceneObjectsManager : MonoBehaviour {
	public static SceneObjectsManager instance ;
	public GameObject boom ;
	void Awake () {
		instance = this;
	}
	
	public void ShowBoom(Vector3 pos){
		boom.SetActiveRecursively(true);
		pos.y ++ ;
		boom.transform.position = pos ;
	}
}
