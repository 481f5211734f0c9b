/*
 * Sets up the menu scene and makes sure the data controller exists. On the first entry of the run
 * it shows the play window after a delay; later entries show the main window at once.
 */
using UnityEngine;
using System.Collections;

public class UIScene : MonoBehaviour {
	/// <summary>
	/// Static, so it stays false after the first Start for the rest of the application's run,
	/// across scene reloads.
	/// </summary>
	private static bool JustEnter = true ;
	WindowBase defaultWin ;
	public GameObject sceneMainCamera ;
	public GameObject objectShowCamera ;
	
	public static UIScene instance ;
	void Awake () {
		// A second copy logs an error and returns, leaving instance unchanged and skipping the
		// data controller check.
		if(instance != null){
			Debug.LogError(string.Empty);
			return ;
		}
		instance = this ;
		
		if (CSVData.instance == null) {
			Instantiate(Resources.Load("Controller/CSVData"));
		}
	}
	
	void Start () {
		if(JustEnter){
			defaultWin = UIManager.instance.playWin ;
		}
		else{
			defaultWin = UIManager.instance.mainWin ;
		}
		Shader.SetGlobalFloat("OffsetOn",0);
		if(JustEnter){
			StartCoroutine(LoadCor());
		}
		else{
			UIManager.instance.ShowWin(defaultWin);
		}
		JustEnter = false ;
	}
	
	/// <summary>
	/// Waits 1, 2 or 3 seconds for Low, Medium or High quality before showing the window. Reading
	/// CurrentQuality here can trigger quality detection.
	/// </summary>
	IEnumerator LoadCor(){
		float t = 1;
		if(QualityManager.CurrentQuality == Quality.Low){
			t = 1 ;
		}
		else if(QualityManager.CurrentQuality == Quality.Medium){
			t = 2 ;
		}
		else if(QualityManager.CurrentQuality == Quality.High){
			t = 3 ;
		}
		yield return new WaitForSeconds(t);
		
		UIManager.instance.ShowWin(defaultWin);
	}
	
	void LoadPlay(){
	}
}
