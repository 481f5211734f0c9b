/*
 * Holds every game data table as an array, each filled once in Awake by that table type's static
 * LoadData, and exposes them all through the static instance. The object is kept across scene
 * loads. The scene scripts create it from the Controller/CSVData prefab only when no instance
 * exists yet, so the tables are loaded a single time.
 */
using UnityEngine;

public class CSVData : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake; other scenes test it for null to decide whether to create this
	/// controller.
	/// </summary>
	public static CSVData instance ;
	public TaskData[] taskData ;
	public ItemShopData[] itemShopData ;
	public CharacterData[] characterData ;
	public SuperPowerData[] superPowerData;
	public UAVAData[] uavaData ;
	public UAVBData[] uavbData ;
	public ChestData[] chestData;
	public DailyTaskData[] dailyTaskData;
	public MissionData[] missionData;
	public SecretBoxData[] secretBoxData;
	public SkateData[] skateData;
	public MissionDescData[] missionDescData;
	public PatchData[] patchData;
	public EndlessModeData[] endlessModeData;
	
	void Awake () {
		instance = this ;
		DontDestroyOnLoad(gameObject);
		taskData = TaskData.LoadData();
		itemShopData = ItemShopData.LoadData();
		characterData = CharacterData.LoadData();
		superPowerData = SuperPowerData.LoadData();
		uavaData = UAVAData.LoadData();
		uavbData = UAVBData.LoadData();
		chestData = ChestData.LoadData();
		dailyTaskData = DailyTaskData.LoadData();
		missionData = MissionData.LoadData();
		secretBoxData = SecretBoxData.LoadData();
		skateData = SkateData.LoadData();
		missionDescData = MissionDescData.LoadData();
		patchData = PatchData.LoadData();
		endlessModeData = EndlessModeData.LoadData();
	}
}
