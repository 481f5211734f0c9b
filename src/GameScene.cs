/*
 * Makes sure the shared data and player data controllers exist before the game scene runs,
 * creating each from its Resources prefab only if its instance is missing.
 */
using UnityEngine;

public class GameScene : MonoBehaviour {
	
	void Awake(){
		if (CSVData.instance == null) {
			Instantiate(Resources.Load("Controller/CSVData"));
		}
		
		if(null == PlayerDataManager.instance){
			Instantiate(Resources.Load("Controller/PlayerData"));
		}
	}
}
