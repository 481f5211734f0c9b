/*
 * Runs the scripted tutorial as a chain of coroutines that watch the player's z position. Start
 * covers up swipes, MoveLeftRight side swipes, Down down swipes and TryShoot the shooting targets,
 * each stage starting the next. At set distances each stage shows hint objects, plays a swipe hint
 * for Swipe_Time seconds and reports the step to FlurryManager. PlayerDie stops the chain and
 * restarts the stage that matches where the player died, setting the respawn point on the player
 * controller.
 */
using System.Collections;
using UnityEngine;

public class Tutorial : MonoBehaviour {
	public static Tutorial instance = null ;
	public void Awake(){
		instance = this ;
	}
	//swipe up
	public GameObject up ;
	
	//swipe down
	public GameObject down ;
	//swipe left
	public GameObject left ;
	//swipe right
	public GameObject right ;
	
	public GameObject upShow ;
	public UILabel tiptxt ;
	/// <summary>
	/// Time in seconds that each swipe hint stays active before it is reset.
	/// </summary>
	private const float Swipe_Time = 0.90000004f ;
	
	public GameObject leftOrRightShow ;
	
	public GameObject squatShow ;
	
	internal bool finishTutorial = false ;
	
	/// <summary>
	/// Evaluates to 251.
	/// </summary>
	public const float Offset = 369-118 ;
	
	Transform t ;
	
	/// <summary>
	/// Stops every running tutorial coroutine first so only one stage runs, then maps the death z
	/// to a checkpoint. Up to z 85 respawns at 20 and replays Start; below 177 respawns at 81 with
	/// MoveLeftRight; below 250 at 177 with Down; otherwise at 270 with TryShoot. For example,
	/// dying at z 140 restarts the side-swipe stage from 81.
	/// </summary>
	public void PlayerDie(){
		StopAllCoroutines();
		float z = t.position.z ;
		if(z <= 85){
			GameController.instance.playerController.shouldDieChangePos = true ;
			GameController.instance.playerController.dieChangePos = new Vector3(0,0,20) ;
			StartCoroutine(Start());
		}
		else if(z < 177){
			GameController.instance.playerController.shouldDieChangePos = true ;
			GameController.instance.playerController.dieChangePos = new Vector3(0,0,81) ;
			StartCoroutine(MoveLeftRight());
		}
		else if(z < 250){
			GameController.instance.playerController.shouldDieChangePos = true ;
			GameController.instance.playerController.dieChangePos = new Vector3(0,0,177) ;
			StartCoroutine(Down());
		}
		else {
			GameController.instance.playerController.shouldDieChangePos = true ;
			GameController.instance.playerController.dieChangePos = new Vector3(0,0,270) ;
			StartCoroutine(TryShoot());
		}
	}
	
	/// <summary>
	/// Unity runs this as a coroutine on start, and PlayerDie also restarts it. The first frame is
	/// skipped before the player transform is read into t, which the distance loops and PlayerDie
	/// use.
	/// </summary>
	public IEnumerator Start(){
		FlurryManager.Tutorial(2);
		yield return null ;
		t = GameController.instance.player ;
		upShow.SetActiveRecursively(false);
		// ResetToBeginning and PlayForward are sent to any component on the hint object that
		// handles them; DontRequireReceiver avoids an error when none does.
		up.SendMessage("ResetToBeginning",SendMessageOptions.DontRequireReceiver);
		up.active = false ;
		// Each wait loop yields one frame at a time until the player passes the next distance.
		while(t.position.z < 30){
			yield return null ;
		}
		
		upShow.SetActiveRecursively(true);
		while(t.position.z < 45){
			yield return null ;
		}
		upShow.SetActiveRecursively(false);
		
		while(t.position.z < 54){
			yield return null ;
		}
		FlurryManager.Tutorial(3);
		up.active = true ;
		up.SendMessage("PlayForward",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(Swipe_Time);
		up.SendMessage("ResetToBeginning",SendMessageOptions.DontRequireReceiver);
		up.active = false ;
		while(t.position.z < 68){
			yield return null ;
		}
		FlurryManager.Tutorial(4);
		up.active = true ;
		up.SendMessage("PlayForward",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(Swipe_Time);
		up.SendMessage("ResetToBeginning",SendMessageOptions.DontRequireReceiver);
		up.active = false ;
		
		StartCoroutine(MoveLeftRight());
	}
	
	/// <summary>
	/// Hides every side-swipe hint first so a restart after death begins from a clean state. It
	/// then plays left at 98, right at 122 and 136, and left at 157, shows Well Done and hands over
	/// to Down.
	/// </summary>
	IEnumerator MoveLeftRight(){
		yield return null ;
		leftOrRightShow.SetActiveRecursively(false);
		
		left.SendMessage("ResetToBeginning",SendMessageOptions.DontRequireReceiver);
		right.SendMessage("ResetToBeginning",SendMessageOptions.DontRequireReceiver);
		left.active = false ;
		right.active = false ;
		
		tiptxt.gameObject.active = false ;
		
		while(t.position.z <= 85){
			yield return null ;
		}
		leftOrRightShow.SetActiveRecursively(true);
		while(t.position.z < 95){
			yield return null ;
			
		}
		leftOrRightShow.SetActiveRecursively(false);

		while(t.position.z < 98){
			yield return null ;
		}
		FlurryManager.Tutorial(5);
		
		left.active = true ;
		left.SendMessage("PlayForward",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(Swipe_Time);
		left.SendMessage("ResetToBeginning",SendMessageOptions.DontRequireReceiver);
		left.active = false ;
		
		while(t.position.z < 122){
			yield return null ;
		}
		FlurryManager.Tutorial(6);
		
		right.active = true ;
		right.SendMessage("PlayForward",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(Swipe_Time);
		right.SendMessage("ResetToBeginning",SendMessageOptions.DontRequireReceiver);
		right.active = false ;
		
		while(t.position.z < 136){
			yield return null ;
		}
		FlurryManager.Tutorial(7);
		
		right.active = true ;
		right.SendMessage("PlayForward",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(Swipe_Time);
		right.SendMessage("ResetToBeginning",SendMessageOptions.DontRequireReceiver);
		right.active = false ;
		
		while(t.position.z < 157){
			yield return null ;
		}
		FlurryManager.Tutorial(8);
		left.active = true ;
		left.SendMessage("PlayForward",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(Swipe_Time);
		left.SendMessage("ResetToBeginning",SendMessageOptions.DontRequireReceiver);
		left.active = false ;
		
		yield return new WaitForSeconds(.3f);
		tiptxt.text = "Well Done!";
		tiptxt.gameObject.active = true ;
		yield return new WaitForSeconds(1f);
		tiptxt.gameObject.active = false ;
		StartCoroutine(Down());
	}
	
	/// <summary>
	/// Same pattern for down swipes at 187 and 203, then shows Well Done and starts TryShoot.
	/// </summary>
	IEnumerator Down(){
		yield return null ;
		down.SendMessage("ResetToBeginning",SendMessageOptions.DontRequireReceiver);
		down.active = false ;
		squatShow.SetActiveRecursively(false);
		tiptxt.gameObject.active = false ;
		while(t.position.z < 175){
			yield return null ;
		}
		
		squatShow.SetActiveRecursively(true);
		while(t.position.z< 185){
			yield return null ;
		}
		
		squatShow.SetActiveRecursively(false);
		while(t.position.z < 187){
			yield return null ;
		}
		FlurryManager.Tutorial(9);
		down.active = true ;
		down.SendMessage("PlayForward",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(Swipe_Time);
		down.SendMessage("ResetToBeginning",SendMessageOptions.DontRequireReceiver);
		down.active = false ;
		
		
		while(t.position.z < 203){
			yield return null ;
		}
		FlurryManager.Tutorial(10);
		down.active = true ;
		down.SendMessage("PlayForward",SendMessageOptions.DontRequireReceiver);
		yield return new WaitForSeconds(Swipe_Time);
		down.SendMessage("ResetToBeginning",SendMessageOptions.DontRequireReceiver);
		down.active = false ;
		
		yield return new WaitForSeconds(.3f);
		FlurryManager.Tutorial(11);
		tiptxt.text = "Well Done!";
		tiptxt.gameObject.active = true ;
		yield return new WaitForSeconds(1f);
		tiptxt.gameObject.active = false ;
		// TryShoot runs up to its first yield here, hiding its prompts, before the scene removal
		// below.
		StartCoroutine(TryShoot());
		//Clear
		SceneManager.instance.TryRemoveThings();
	}
	
	public GameObject click ;
	public GameObject shootTxt ;
	public GameObject clickBt ;
	/// <summary>
	/// Set by OnShoot and read by TryShoot. It is static, so every Tutorial instance shares it and
	/// it is kept across scene loads.
	/// </summary>
	public static bool hasShoot = false ;
	public void OnShoot(){
		GameController.instance.playerController.pet.Shoot();
		hasShoot = true ;
	}
	
	/// <summary>
	/// Static flags that mark targets already shot, so after a death or reload TryShoot skips the
	/// prompts for cleared targets.
	/// </summary>
	private static bool hasShootTarget1 = false ;
	private static bool hasShootTarget2 = false ;
	private static bool hasShootTarget3 = false ;
	/// <summary>
	/// For the first two targets it nearly freezes the game with a timeScale of 1/10000 until
	/// OnShoot sets hasShoot. The waits yield frames rather than using WaitForSeconds, which
	/// follows scaled time. The third target only shows the click hint between z 359 and 374, and
	/// counts as cleared if a shot happened by then.
	/// </summary>
	IEnumerator TryShoot(){
		click.active = false ;
		clickBt.active = false ;
		shootTxt.active = false ;
		yield return null ;
		// Reads the player into a local that hides the field t.
		Transform t = GameController.instance.player ;
		if(!hasShootTarget1){
			while(t.position.z < 287){
				yield return null ;
			}
			shootTxt.active = true ;
			if(!hasShoot){
				click.active = true ;
				clickBt.active = true ;
				// Skipped when a shot already happened before the target was reached, so the game
				// is not frozen.
				Time.timeScale = 1f/10000;
			}
			while(!hasShoot){
				yield return null ;
			}
			hasShootTarget1 = true ;
			Time.timeScale = 1;
			yield return null;
			hasShoot = false ;
			click.active = false ;
			clickBt.active = false ;
			shootTxt.active = false ;
		}
		//287
		if(!hasShootTarget2){
			while(t.position.z < 322){
				yield return null ;
			}
			shootTxt.active = true ;
			if(!hasShoot){
				click.active = true ;
				clickBt.active = true ;
				Time.timeScale = 1f/10000;
			}
			while(!hasShoot){
				yield return null ;
			}
			hasShootTarget2 = true ;
			Time.timeScale = 1;
			yield return null;
			hasShoot = false ;
			click.active = false ;
			shootTxt.active = false ;
			clickBt.active = false ;
		}
		
		//322
		if(!hasShootTarget3){
			while(t.position.z < 359){
				yield return null ;
			}
			click.active = true ;
			while(t.position.z < 374){
				yield return null ;
			}
			if(hasShoot){
				hasShootTarget3 = true ;
			}
			click.active = false ;
		}
		//374
	}
}
