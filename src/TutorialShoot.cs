/*
 * Start runs the Shoot coroutine only on level index 5 outside endless mode; Shoot yields one
 * frame and ends. OnShoot sets this class's own static hasShoot, separate from Tutorial's, and
 * makes the pet shoot.
 */
using UnityEngine;
using System.Collections;

public class TutorialShoot : MonoBehaviour {

	public GameObject click ;
	public GameObject shootTxt ;
	public GameObject clickBt ;
	public static bool hasShoot = false ;
	// Use this for initialization
	void Start () {
		if(GlobalData.SelectedLevelIndex == 5 && GlobalData.startGameMode != GameMode.EndlessMode){
			StartCoroutine(Shoot());
		}
	}
	
	public void OnShoot(){
		hasShoot = true ;
		GameController.instance.playerController.pet.Shoot();
	}

	IEnumerator Shoot(){
		yield return null;
	}
	
}
