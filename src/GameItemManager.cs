/*
 * Spawns and recycles pooled track objects as the camera moves forward. ChangeMode loads the
 * ItemPattern for the next stretch. Each GameUpdate places pattern items until the last one lies
 * beyond the camera's far clip distance, queuing each in spawn order. TryRemoveObj returns the
 * front of that queue to its pool once the camera passes its RemovePosition. Separate pools supply
 * patches, boosts, burst coins and building items, and Revive clears items just ahead of the
 * camera.
 */
using UnityEngine;
using System.Collections;

public class GameItemManager : MonoBehaviour
{
	/// <summary>
	/// Number of coins fired by ShowCoin, released 0.06 seconds apart in SetCoin.
	/// </summary>
	const int ShootCoin = 7;
	
	public static GameItemManager instance;
	public Object[] itemPrefabs;
	public int[] ItemPoolsSize;
	public float startOffset = 20;
	public GameObject boom;

	public GameObject[] patchPrefab;
	public GameObject[] boostPrefab;

	/// <summary>
	/// All three pool arrays are indexed by position; itemPools is indexed by casting an ItemName.
	/// </summary>
	ItemPool[] itemPools;
	ItemPool[] patchPools;
	ItemPool[] boostPools;
	/// <summary>
	/// Live items in spawn order, so the front is the oldest one removed; 256 is the capacity
	/// passed in.
	/// </summary>
	MyQueue<GameItem> gameItemQueue;
	
	/// <summary>
	/// Starting below any camera z makes the first add check run at once.
	/// </summary>
	float nextCheckRemovePos = -100f, nextCheckAddPos = -100f;
	
	int itemIdxInMode = 0;
	ItemPattern currentModeItems;
	/// <summary>
	/// World z where the current pattern starts; item z values are offsets from it.
	/// </summary>
	float currentModeStartPos = 20f;
	float modeEndPos;
	float xOffsetFactor = 1f;
	
	GameItem item;
	Transform cameraTransform;
	float farPlane;
	
	private void Awake()
	{
		instance = this;
		gameItemQueue = new MyQueue<GameItem>(256);
		InitPools();
	}
	
	/// <summary>
	/// The first call must pass isFirst true, because it caches the camera transform and far plane
	/// that GameUpdate, TryRemoveObj and Revive read. Later calls only swap the pattern, and the
	/// next GameUpdate places its items.
	/// </summary>
	public void ChangeMode(ItemPattern items, float modeLength, Vector3 basePos, float xFactor, bool isFirst)
	{
		currentModeStartPos = basePos.z;
		xOffsetFactor = xFactor;
		currentModeItems = items;
		modeEndPos += modeLength;
		itemIdxInMode = 0;
		this.basePos = basePos;
		if (isFirst)
		{
			cameraTransform = CameraController.instance.mTransform;
			farPlane = Camera.main.farClipPlane;
			TryAddObj();
		}
	}
	
	public void GameUpdate()
	{
		TryAddObj();
		// The tutorial, level 1, never removes items.
		if (GlobalData.SelectedLevelIndex != 1)
			TryRemoveObj();
	}
	
	Vector3 basePos;
	GameItem startItem;
	
	public void LoadStartItem()
	{
		// Random.Range with int arguments excludes the maximum, so one of the four pools from
		// Trick01 is used; the item is not queued and hides itself after 10 seconds.
		int idx = Random.Range(0, 4);
		GameObject go = itemPools[(int)ItemName.Trick01 + idx].GetOne();
		go.transform.position = new Vector3(0f, 0f, 5f);
		startItem = go.GetComponent<GameItem>();
		Invoke("HideStartItem", 10f);
	}
	
	private void HideStartItem()
	{
		startItem.OnInvisible();
	}
	
	public ItemPool GetPool(ItemName name)
	{
		return itemPools[(int)name];
	}

	public void Clear()
	{
		// The count is read once before dequeuing, so every item queued at the start is recycled.
		int cnt = gameItemQueue.Count();
		for (int i = 0; i < cnt; i++)
		{
			item = gameItemQueue.Dequeue();
			item.OnInvisible();
		}
		nextCheckRemovePos = -100f;
		hasSetRemovePos = false;
		nextCheckAddPos = -100f;
		currentModeStartPos = startOffset;
		modeEndPos = startOffset;
	}
	
	public void Reset()
	{
	}
	
	public void Revive()
	{
		// The clear zone reaches at least 40 units past the camera, or 2.5 times the speed; a
		// speed of 20 gives 50.
		float baseLen = Mathf.Max(GameController.instance.playerController.gameSpeed * 2.5f, 40f);
		float z = cameraTransform.position.z + baseLen;
		while (true)
		{
			item = gameItemQueue.Top();
			if (item != null)
			{
				if (item.transform.position.z <= z)
				{
					item = gameItemQueue.Dequeue();
					item.OnInvisible();
					continue;
				}
			}
			break;
		}
		// Items nearer than z that sit behind a farther front item are only deactivated, not
		// dequeued.
		int cnt = gameItemQueue.Count();
		for (int i = 0; i < cnt; i++)
		{
			item = gameItemQueue.CheckObj(i);
			if (item.transform.position.z < z)
			{
				item.gameObject.SetActiveRecursively(false);
			}
		}
		SetRemoveCheckPos();
	}
	
	private void InitPools()
	{
		itemPools = new ItemPool[itemPrefabs.Length];
		for (int i = 0; i < itemPrefabs.Length; ++i)
		{
			// A null prefab leaves its pool null, which SetObj checks; ItemPoolsSize must line up
			// with itemPrefabs. Patch and boost pools each hold 4.
			if (itemPrefabs[i])
				itemPools[i] = new ItemPool(itemPrefabs[i], ItemPoolsSize[i]);
		}
		
		patchPools = new ItemPool[patchPrefab.Length];
		for (int i = 0; i < patchPrefab.Length; ++i)
		{
			patchPools[i] = new ItemPool(patchPrefab[i], 4);
		}
				
		boostPools = new ItemPool[boostPrefab.Length];
		for (int i = 0; i < boostPrefab.Length; ++i)
		{
			boostPools[i] = new ItemPool(boostPrefab[i], 4);
		}
		
		InitBoxPrefab();
	}
	
	public GameObject GetPatch(int idx)
	{
		return patchPools[idx].GetOne();
	}
	
	public GameObject GetBoost(int idx)
	{
		return boostPools[idx].GetOne();
	}
	
	public void DestoryPatch(int idx, GameObject go)
	{
		patchPools[idx].Destory(go);
	}	
	public void DestoryBoost(int idx, GameObject go)
	{
		boostPools[idx].Destory(go);
	}
	
	private void TryAddObj()
	{
		if (currentModeItems == null) 
			return;
		
		while (cameraTransform.position.z > nextCheckAddPos)
		{
			// Stops at the end of the pattern until ChangeMode resets the index.
			if (itemIdxInMode == currentModeItems.itemArray.Length)
				return;
			SetObj(currentModeItems.itemArray[itemIdxInMode++]);
		}
	}

	private void SetObj(ItemInfo itemInfo)
	{
		if (itemPools[(int)itemInfo.name] == null)
			return;
		
		GameObject go = itemPools[(int)itemInfo.name].GetOne();
		if (go == null)
		{
			return;
		}
		GameItem gi = go.GetComponent<GameItem>();
		if (gi == null)
		{
			Debug.LogError("GameItem not found : " + itemInfo.name);
			return;
		}
		
		// z is shifted by the pattern start and x scaled by the factor: item (2,0,10) with start
		// 100 and factor -1 lands at (-2, basePos.y, 110).
		Vector3 position = itemInfo.position;
		position.z += currentModeStartPos;
		position.y += basePos.y;
		position.x *= xOffsetFactor;
		if (itemInfo.name == ItemName.Bus1 || itemInfo.name == ItemName.Car1 ||
            itemInfo.name == ItemName.Car2 || itemInfo.name == ItemName.Car3 ||
            itemInfo.name == ItemName.Missile)
		{
			CarMove cm = go.GetComponent<CarMove>();
			MissileMove mm = go.GetComponent<MissileMove>();
			if (cm)
			{
				BusMoveType type = (BusMoveType)(int)itemInfo.extend;
				// BusMoveType None parks the car with its light off; any other type lets
				// SetTriggerPos take the position by reference instead of setting it here.
				if (type == BusMoveType.None)
				{
					cm.enabled = false;
					cm.SetLight(false);
					go.transform.position = position;
                }
                else
                {
					cm.type = type;
					cm.SetTriggerPos(ref position);
				}
			}
			else if (mm)
			{
				mm.type = (BusMoveType)(int)itemInfo.extend;
				mm.SetTriggerPos(ref position);
			}
			else
			{
				go.transform.position = position;
			}
            if (itemInfo.name == ItemName.Car3)
            {
                CarWithCoin cc = go.GetComponent<CarWithCoin>();
              // Car3 carries coins only when extend2 is 1.
              cc.isEnableCoin = itemInfo.extend2 == 1;
            }
		}
		else
			go.transform.position = position;
		
		if (itemInfo.name == ItemName.CoinLine)
		{
			// For a coin line, extend is its length and extend2 its yaw in degrees.
			go.GetComponent<CoinLine>().length = itemInfo.extend;
			go.transform.localEulerAngles = new Vector3(0f, itemInfo.extend2, 0f);
		}
		else if (itemInfo.name == ItemName.Boost)
		{
			go.GetComponent<BoostItem>().boostType = (BoostType)(int)itemInfo.extend;
		}
		
		gameItemQueue.Enqueue(gi);
		gi.Show();
		
		// With a far plane of 300 and an item at z 500, the next item is added once the camera
		// passes z 200.
		nextCheckAddPos = (position.z - farPlane);
	}
	
	/// <summary>
	/// Caches the front item's RemovePosition; an empty queue clears the flag so a later call
	/// recomputes it.
	/// </summary>
	private void SetRemoveCheckPos()
	{
		item = gameItemQueue.Top();
		if (item != null)
		{
			nextCheckRemovePos = item.RemovePosition;
			hasSetRemovePos = true;
		}
		else
		{
			hasSetRemovePos = false;
		}
	}
	
	bool hasSetRemovePos = false;
	/// <summary>
	/// Removes at most one item per call.
	/// </summary>
	public bool TryRemoveObj()
	{
		if (gameItemQueue.Count() == 0)
			return false;
		if (!hasSetRemovePos) SetRemoveCheckPos();
		if (cameraTransform.position.z > nextCheckRemovePos)
		{
			item = gameItemQueue.Dequeue();
			item.OnInvisible();
			SetRemoveCheckPos();
			return true;
		}
		return false;
	}
	
	public void ShowBoom(Vector3 pos)
	{
		// Reuses one shared object, raised 1 unit above the given point.
		boom.SetActiveRecursively(true);
		pos.y += 1;
		boom.transform.position = pos;
	}
	
	public void ShowCoin(Vector3 pos)
	{
		// All seven coins start at the same point and are not queued, so SetCoin returns them to
		// their pools itself.
		GameObject[] shootCoins = new GameObject[ShootCoin];
		for (int i = 0; i < ShootCoin; ++i)
		{
			shootCoins[i] = itemPools[(int)ItemName.Coin].GetOne();
			shootCoins[i].transform.position = pos;
		}
		StartCoroutine(SetCoin(shootCoins));
	}
	
	IEnumerator SetCoin(GameObject[] shootCoins)
	{
		int i = 0;
		while (i < ShootCoin)
		{
			shootCoins[i].GetComponent<Coin>().MoveToTarget(GameController.instance.playerController.coinTarget);
			// Spacing uses RealTime, while the final 3-second wait before recycling is in scaled
			// time.
			float endTime = RealTime.time + 0.06f;
			while (RealTime.time < endTime)
			{
				yield return null;
			}
			i++;
		}
		yield return new WaitForSeconds(3f);
		foreach (GameObject go in shootCoins)
		{
			go.GetComponent<GameItem>().OnInvisible();
		}
	}
	
	/// <summary>
	/// Items are parented to root at local positions and queued so removal and Clear recycle them.
	/// A pool or component failure stops the loop, leaving earlier items placed.
	/// </summary>
	public void AddBuildingFallItem(ItemPattern ip, Transform root)
	{
		for (int i = 0; i < ip.itemArray.Length; i++)
		{
			ItemInfo item = ip.itemArray[i];
			GameObject go = itemPools[(int)item.name].GetOne();
			if (go == null)
			{
				Debug.LogError("Get Item Pool Error");
				return;
			}
			GameItem gi = go.GetComponent<GameItem>();
			if (gi == null)
			{
				Debug.LogError("GameItem not found : " + item.name);
				return;
			}
			go.transform.parent = root;
			go.transform.localPosition = item.position;
			go.transform.localRotation = Quaternion.identity;
			
			if (item.name == ItemName.CoinLine)
			{
				go.GetComponent<CoinLine>().length = item.extend;
				go.transform.localEulerAngles = new Vector3(0f, item.extend2, 0f);
			}
			else if (item.name == ItemName.TiaoLou_JingJieXian1 ||
			         item.name == ItemName.TiaoLou_JingJieXian2 ||
			         item.name == ItemName.TiaoLou_GangGin)
			{
				// Warning-line and steel items are rolled around z by extend degrees.
				go.transform.localEulerAngles = new Vector3(0f, 0f, item.extend);
			}
			gameItemQueue.Enqueue(gi);
			gi.Show();
		}
	}
	
	/// <summary>
	/// Resources paths, chosen by index through BoostItem.GetBoxPrefabIdx.
	/// </summary>
	private string[] boxPrefab = {
		"Model/Box_Silver",
		"Model/Box_Gold",
		"Model/Box_Black",
	};
	
	internal int boxidx = -1;
	internal Object prefab_box;	
	public void InitBoxPrefab()
	{
		boxidx = BoostItem.GetBoxPrefabIdx();
		prefab_box = Resources.Load(boxPrefab[boxidx]);
		// On a failed load, prefab_box stays null and only an error is logged.
		if (prefab_box == null)
		{
			Debug.LogError("Load Box Prefab Error! : " + boxPrefab[boxidx]);
			return;
		}
	}
}
