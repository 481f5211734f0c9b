using UnityEngine;
using System.Collections;

public class UIManager : MonoBehaviour
{
	public static UIManager instance;

	public UILabel tipsLabel;

	public GameObject tipsGameObject;

	public Camera bgCam;

	public GameObject blackBG;
	public GameObject resultBG;

	public CameraFade cameraFade;

	// all win
	public PlayWin playWin;
	public GameWin gameWin;
	public MainWin mainWin;
	public SettingWin settingWin;
	public SaveMeWin saveMeWin;
	public PauseWin pauseWin;
	public ShopWin shopWin;
	public DailyMissionWin dailyMissionWin;
	public OpenBoxWin openBoxWin;
	public CharacterWin characterWin;
	public MissionWin missionWin;
	public SuperPowerWin superPowerWin;
	public UAVWin uavWin;
	public SkateWin skateWin;
	public BoxesWin boxesWin;
	public ResultWin resultWin;
	public DialogWin dialogWin;
	public DailyRewardWin dialyRewardWin;
	public SaleWin saleWin;
	public ExitWin exitWin;
	public InfoWin infoWin;

	internal WindowBase currentWin;

	internal UISprite tipsBoardTex;

	GameObject tutorialBuilding;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		tipsBoardTex = tipsGameObject.GetComponent<UISprite>();
	}

	public void Update()
	{
		if(Input.GetKeyDown(KeyCode.Escape) && currentWin)
		{
			currentWin.OnEscape();
		}
	}

	public void SetUIBG(bool visible)
	{
		blackBG.SetActiveRecursively(visible);
		bgCam.enabled = visible;
	}

	public void SetResultBG(bool visible)
	{
		resultBG.SetActiveRecursively(visible);
		bgCam.enabled = visible;
	}

	public void LoadBuildingTutorial()
	{
		tutorialBuilding = NGUITools.AddChild(gameObject, Resources.Load("UI/TutorialBuilding") as GameObject);
		
		Time.timeScale = 0.3f;
		Invoke("HideBuildingTutorial",0.5f);
	}

	public void LoadRunningTutorial()
	{
		GameObject tempObj = NGUITools.AddChild(gameObject, Resources.Load("UI/TutorialRunning") as GameObject);
		tempObj.SetActiveRecursively(false);
		tempObj.active = true;
	}

	void HideBuildingTutorial()
	{
		Time.timeScale = 1f;
		Destroy(tutorialBuilding);
	}

	public void ShowTips(string content, int width = 200, float time = 1f)
	{
		CancelInvoke("HideTips");
		tipsBoardTex.width = width;
		tipsLabel.text = content;
		tipsGameObject.SetActiveRecursively(true);
		Invoke("HideTips",time);
	}

	void HideTips()
	{
		tipsGameObject.SetActiveRecursively(false);
	}

	public void ShowWin(WindowBase win)
	{
		currentWin = win;
		win.Show();
	}

	public void ShowPopWin(WindowBase win)
	{
		if(currentWin.isShowFeatureView)
		{
			#if UNITY_ANDROID && !UNITY_EDITOR
			AndroidController.hideFeatureView();
			#elif UNITY_IPHONE && !UNITY_EDITOR
			IOSController.hideFeatureView();
			#endif
		}

		int tempDepth = currentWin.view.depth;
		win.Show(currentWin);
		currentWin = win;
		currentWin.view.depth = tempDepth + 10;
	}

	public void PopWinBack(WindowBase win)
	{
		WindowBase preWindow = currentWin;
		currentWin = win;
		win.ChildWinBack(preWindow);
	}

	public void ChangeToNextWin(WindowBase nextWin)
	{
		StartCoroutine(ChangeWin(nextWin));
	}

	IEnumerator ChangeWin(WindowBase nextWin)
	{
		// A pop-up hands currentWin back to its caller as it hides, so the hidden window is kept.
		WindowBase win = currentWin;
		win.Hide();
		while(win.isShowing)
		{
			yield return null;
		}
		currentWin = nextWin;
		nextWin.Show();
	}
}
