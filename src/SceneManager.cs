/*
 * Streams the level ahead of the camera as a chain of sections (modes), each laid out from basePos
 * along z by the item and building controllers. Update asks for the next section once the camera
 * passes checkModeEndPos, the current section's end minus the camera far plane. SetNextMode then
 * moves basePos.z forward by the finished section's length. Mode IDs come from a queue, filled in
 * order on early story levels or by constrained random draws otherwise. Building sections pause
 * this flow through buildingMode until FinishFallBuilding resumes it.
 */
using System;
using UnityEngine;

public class SceneManager : MonoBehaviour {
	/// <summary>
	/// IDs 1000 to 1003 fall past the range checks in SetMode and are matched one by one there.
	/// </summary>
	private const int GameStartMode = 1000;
	private const int BeginMode = 1001;
	private const int ShootMode = 1002;
	private const int FlyEndMode = 1003 ;
	
	public static SceneManager instance ;
	
	public int startMode = 1 ;
	private int[] availableModes;
	private MyQueue<int> modesQueue ;
	internal bool isOnSlope = false;
	/// <summary>
	/// Holds the mode ID (not an array index) of the last random pick. -1 means none yet, which
	/// IsOk uses to keep slopes and high buildings from being the first pick.
	/// </summary>
	private int lastModeIdx = -1;
	
	private float modeLength;
	public int currentMode ;

	private Transform cameraTransform;
	
	private float farPlane ;
	private Vector3 basePos = new Vector3();
	private float checkModeEndPos ;
	private bool buildingMode ;
	/// <summary>
	/// Starts at -120 so IsOk's 120-second gap between high buildings is already met at time 0.
	/// </summary>
	private float lastBuildingTime = -120 ;
	private float nextSpeedChangePos = 1000;
	
	private Transform player ;
	private PlayerController pc ;
	private PlayerState ps ;
	void Awake () {
		instance = this;
		Shader.SetGlobalFloat("OffsetOn",1);
	} 
	// Use this for initialization
	void Start () {
		// InitMode runs before pc is assigned. It sets the fixed start section directly and never
		// reaches IsOk, the method here that reads pc, so keep that true if InitMode changes.
		cameraTransform = CameraData.instance.mTransform ;
		farPlane = Camera.main.farClipPlane;
		modesQueue = new MyQueue<int>(8);
		availableModes = DataManager.instance.GetAvailableMode();
		InitValue();
		InitMode();
		player = GameController.instance.player ;
		pc = GameController.instance.playerController ;
		ps = pc.playerState ;
	}
	
	// Update is called once per frame
	void Update () {
		if(buildingMode)
			return ;
		// High-building sections never end through this camera check; they advance only when
		// FinishFallBuilding calls SetNextMode.
		if(cameraTransform.position.z > checkModeEndPos && currentMode != GlobalDefine.HighBuildingModeID){
			SetNextMode();
		}
		GameItemManager.instance.GameUpdate();
		// When the run started in fly mode, buildings are neither updated nor placed, only items.
		if(GlobalData.startGameMode != GameMode.FLy){
			BuildingController.instance.GameUpdate();
		}
	}
	
	/// <summary>
	/// basePos.z must move before SetMode, because SetMode lays the new section out from basePos
	/// and computes its end from it.
	/// </summary>
	public void SetNextMode(){
		basePos.z += modeLength ;
		SetMode(GetNextModeID(),false);
	}
	
	public void Reset(){
		Clear();
		InitMode();
	}
	
	/// <summary>
	/// Resets basePos to z -3, forgets the last random pick, empties the queued modes and clears
	/// both controllers.
	/// </summary>
	public void Clear(){
		InitValue();
		modesQueue.Clear();
		BuildingController.instance.Clear();
		GameItemManager.instance.Clear();
	}
	
	/// <summary>
	/// Replaces the current items with the falling-building set and sets buildingMode, which stops
	/// Update from advancing sections or updating the controllers.
	/// </summary>
	public void SetFallBuildingItem(){
		GameItemManager.instance.Clear();
		GameItemManager.instance.AddBuildingFallItem(DataManager.instance.GetBuildingFall(),BuildingModeMgr.instance.fallItemRoot);
		buildingMode = true ;
	}
	
	public void SetBuildingTopItem(){
		GameItemManager.instance.Clear();
		GameItemManager.instance.AddBuildingFallItem(DataManager.instance.GetBuildingTop(),BuildingModeMgr.instance.buildingTopItemRoot);
		buildingMode = true ;
		Shader.SetGlobalFloat("OffsetOn",0);
	}

	public void FinishFallBuilding(){
		GameItemManager.instance.Clear();
		buildingMode = false ;
		Shader.SetGlobalFloat("OffsetOn",1);
		SetNextMode();
	}
	
	void InitValue(){
		basePos = new Vector3(0,0,-3);
		lastModeIdx = -1 ;
	}

	void InitMode(){
		SetMode(GameStartMode,true);
		GameItemManager.instance.LoadStartItem();
	}
	
	/// <summary>
	/// Lays out one section: chooses its pattern, building type and length from the ID, sets the
	/// height, then hands everything to GameItemManager and, outside fly mode, to
	/// BuildingController. isFirst is passed through to both controllers.
	/// </summary>
	void SetMode(int mode,bool isFirst){
		currentMode = mode ;
		
		// On low quality, bridge, slope and high-building IDs are swapped for running section 1,
		// so those types never appear there.
		if(QualityManager.CurrentQuality == Quality.Low){
			if(currentMode == GlobalDefine.BridgeModeID || currentMode == GlobalDefine.SlopeModeID || currentMode == GlobalDefine.HighBuildingModeID){
				currentMode = 1 ;
				mode = 1 ;
			}
		}
		
		ItemPattern pattern = null ;
		BuildingType type = BuildingType.CityBuilding ;
		float scale = 1 ;
		if(isOnSlope){
			//基础高度
			basePos.y = GlobalDefine.SlopeHeight ;
		}
		else{
			basePos.y = 0 ;
		}
		// Running IDs index runningModes from 1, so mode 3 uses element 2; the section length
		// comes from its pattern.
		if(mode < 99){
			type = BuildingType.CityBuilding ;
			pattern = DataManager.instance.runningModes[mode-1];
			modeLength = pattern.length;
		}
		else if(mode < 199){
			switch(mode){
			case GlobalDefine.BridgeModeID:
				type = BuildingType.Bridge;
				modeLength = GlobalDefine.BridgeLength ;
				pattern = DataManager.instance.GetBridge();
				break ;
			case GlobalDefine.SlopeModeID:
				modeLength = GlobalDefine.SlopeLength ;
				// The same slope ID goes up when off the slope and down when on it; isOnSlope is
				// flipped at the end of SetMode.
				type = isOnSlope?BuildingType.SlopeDown:BuildingType.SlopeUp ;
				break ;
			case GlobalDefine.HighBuildingModeID:
				modeLength = GlobalDefine.HighBuildingLength ;
				type = BuildingType.HighBuilding ;
				lastBuildingTime = Time.time ;
				break ;
			}
		}
		else if(mode < 299){
			// Fly IDs start at 200, so 205 uses flyModes[5].
			pattern = DataManager.instance.flyModes[mode -200];
			modeLength = pattern.length;
			type = BuildingType.Cloud ;
		}
		else if(mode == GameStartMode){
			type = BuildingType.CityBuilding ;
			modeLength = 35f;
		}
		else if(mode == BeginMode){
			type = BuildingType.CityBuilding ;
			pattern = DataManager.instance.beginMode;
			modeLength = pattern.length ;
		}
		else if(mode == ShootMode){
			type = BuildingType.CityBuilding ;
			pattern = DataManager.instance.shootMode;
			modeLength = pattern.length ;
		}
		else if(mode == FlyEndMode){
			type = BuildingType.CityBuilding ;
			pattern = null ;
			modeLength = 20f ;
		}
		
		// Cloud sections pass a scale of 1000/450, about 2.22, and sit at FlyModeManager's item
		// height instead of ground or slope height.
		if(type == BuildingType.Cloud){
			scale = 1000/450f;
			basePos.y = FlyModeManager.instance.ItemHeight ;
		}
		else{
			basePos.y = isOnSlope?GlobalDefine.SlopeHeight:0 ;
		}
		// For example, the start section laid from z -3 with length 35 and a far plane of 100
		// gives -68. The next section is then requested as soon as the camera reaches z -68.
		checkModeEndPos = basePos.z + modeLength - farPlane ;
		GameItemManager.instance.ChangeMode(pattern,modeLength,basePos,scale,isFirst);
		if(GlobalData.startGameMode != GameMode.FLy)
			BuildingController.instance.ChangeMode(type,modeLength,basePos,isFirst);

		// Flipped after placement, so this slope is built from the old state and the following
		// sections use the new height.
		if(mode == GlobalDefine.SlopeModeID){
			isOnSlope = !isOnSlope ;
		}
	}
	
	/// <summary>
	/// Returns a queued ID if there is one; otherwise it refills the queue and returns its front.
	/// </summary>
	int GetNextModeID(){
		if(modesQueue.Count() > 0){
			return modesQueue.Dequeue();
		}
		// Story levels up to index 5 queue every available mode in listed order, so the sections
		// repeat that sequence.
		if(GlobalData.startGameMode != GameMode.EndlessMode && GlobalData.SelectedLevelIndex <= 5){
			for(int i = 0 ; i < availableModes.Length ; i ++){
				AddToQueue(availableModes[i]);
			}
		}
		else{
			int idx = 0 ;
			// With one available section, idx stays 0 and it repeats, which avoids an endless loop
			// in IsOk; when IsOk refuses every section the last draw is taken.
			if(availableModes.Length > 1){
				int tries = 0;
				do{
					idx = UnityEngine.Random.Range(0,availableModes.Length);
				}while(!IsOk(idx) && ++tries < 1000);
				lastModeIdx = availableModes[idx];
			}
			AddToQueue(availableModes[idx]);
		}
		
		return modesQueue.Dequeue();
	}

	/// <summary>
	/// Rejects a repeat of the last pick. A high building also needs a previous pick, a 120-second
	/// gap since the last one and a player who is not sprinting; with only two available modes the
	/// gap and sprint checks are skipped. A slope needs a previous pick and no sprint.
	/// </summary>
	bool IsOk(int idx){
		if(availableModes[idx] == lastModeIdx){
			return false ;
		}
		if(availableModes[idx] == GlobalDefine.HighBuildingModeID){
			if(lastModeIdx == -1){
				return false ;
			}
			if(availableModes.Length == 2){
				return true ;
			}
			if(Time.time < lastBuildingTime + 120){
				return false ;
			}
			if(pc.fsm.CurrentStateID == StateID.Sprint){
				return false ;
			}
			return true ;
		}else if(availableModes[idx] == GlobalDefine.SlopeModeID){
			if(lastModeIdx == -1){
				return false ;
			}
			if(pc.fsm.CurrentStateID == StateID.Sprint){
				return false ;
			}
			return true ;
		}
		return true ;
	}
	
	void AddToQueue(int modeID){
		modesQueue.Enqueue(modeID);
	}
	
	public void InitWithFly(){
		ItemPattern pattern = DataManager.instance.GetFlyMode();
		float scale = 1000/450f;
		basePos.z = cameraTransform.position.z;
		basePos.y = FlyModeManager.instance.ItemHeight ;
		GameItemManager.instance.ChangeMode(pattern,pattern.length,basePos,scale,true);
		// Fly mode uses a fixed length of 1000 for the end check and the next section's base, not
		// the length of the pattern.
		modeLength = 1000 ;
		checkModeEndPos = basePos.z + modeLength - farPlane ;
	}
	
	/// <summary>
	/// Starts from a cleared scene with currentMode 1, so Update's high-building check does not
	/// hold it. Like InitWithFly, it uses a fixed 1000 for the end check.
	/// </summary>
	public void StartFlyMode(){
		Clear();
		ItemPattern pattern = DataManager.instance.GetFlyBonusMode();
		currentMode = 1;
		float scale = 1000/450f;
		basePos.z = cameraTransform.position.z;
		basePos.y = FlyModeManager.instance.ItemHeight ;
		GameItemManager.instance.ChangeMode(pattern,pattern.length,basePos,scale,true);
		checkModeEndPos = basePos.z + 1000 - farPlane ;
	}
	
	/// <summary>
	/// Drops the fly items and lays the 20-unit, pattern-free fly end section at ground level from
	/// the camera position.
	/// </summary>
	public void EndFlyMode(){
		GameItemManager.instance.Clear();
		basePos.y = 0 ;
		basePos.z = cameraTransform.position.z ;
		SetMode(FlyEndMode,true);
	}
	
	/// <summary>
	/// Each manager's removal is repeated until it reports nothing removed, items before buildings.
	/// </summary>
	public void TryRemoveThings(){
		bool hasRemoved = false ;
		do{
			hasRemoved = GameItemManager.instance.TryRemoveObj();
		}while(hasRemoved);
		do{
			hasRemoved = BuildingController.instance.TryRemoveBuilding();
		}while(hasRemoved);
	}
}
