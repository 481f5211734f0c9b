/*
 * Starts building mode through BuildingModeMgr whenever any collider enters this trigger.
 */
using UnityEngine;

public class TallBuildingModeTrigger : MonoBehaviour {
	void OnTriggerEnter(){
		BuildingModeMgr.instance.StartBuildingMode();
	}
}
