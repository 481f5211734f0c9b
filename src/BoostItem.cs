/*
 * Decides, each time a pooled item is shown, what a boost slot holds: nothing, a chest, one of
 * four pooled boost models or a mission patch. It then parents the chosen model under the item.
 * Show picks the path. On level 1 of Running mode it sets a boost directly; otherwise a Null slot
 * rolls RandomSet, whose odds change when GameController reports that a patch is needed. The
 * chosen boostType and itemIdx are kept so that OnInvisible can return the child to the matching
 * GameItemManager pool or destroy a chest, and so that OnCollected can raise the player's counter.
 */
using UnityEngine;

public class BoostItem : GameItem {

    public const float None_Item_P = 0.4f;
    public const float Box_WithPatch_P = 0.1f;
    public const float BoostItem_WithPatch_P = 0.2f;
    public const float Patch_P = 0.7f;

    public const float Box_WithoutPatch_P = 0.1f;
    public const float BoostItem_WithoutPatch_P = 0.9f;

    public BoostType boostType;

    // child reference
    GameObject child;

    public bool debug = true;

    private static bool hasSetBox = false;

    // chest/ patch Item index
    internal int itemIdx = -1;
    public override void Show()
	{
		base.Show();
		// A pooled item starts each use without the child and index of its last use.
		child = null;
		itemIdx = -1;
        if (debug) return;
		if(itemName != ItemName.Boost)
			return;

		// On level 1 of Running mode, any preset type up to FlyMode skips the roll. SetBoost still
		// draws a random boost if the type is Null.
		if(boostType <= BoostType.FlyMode
					&& GlobalData.currentGameMode == GameMode.Running
					&& GlobalData.SelectedLevelIndex == 1){
			SetBoost();
			return;
		}
        if (boostType == BoostType.Null)
        {
            RandomSet();
        }
	}

    

    private void RandomSet()
    {
        float rand = Random.Range(0, 1f);
        if(rand < None_Item_P)
        {
            // Hides the whole item for the 40% empty band. boostType stays Null, so OnInvisible
            // releases nothing.
            gameObject.SetActiveRecursively(false);
            boostType = BoostType.Null;
        }
        else if (GameController.instance.needPatch)
        {
            // When a patch is needed, rand falls into these bands: below 0.4 nothing; 0.4 to 0.46
            // a chest (0.4 + 0.1 * 0.6); 0.46 to 0.58 a boost (0.4 + 0.3 * 0.6); 0.58 and up a
            // patch. About 42% of rolls therefore give a patch.
            if (rand < None_Item_P + Box_WithPatch_P * (1 - None_Item_P))
            {
                SetBox();
            }
            else if (rand < None_Item_P + (Box_WithPatch_P + BoostItem_WithPatch_P) * (1 - None_Item_P))
            {
                SetBoost();
            }
            else
            {
                SetPatch();
            }
        }
        else
        {
            // Without a patch: below 0.4 nothing, below 0.94 boost, otherwise chest.
            if (rand < None_Item_P + BoostItem_WithoutPatch_P * (1 - None_Item_P))
            {
                SetBoost();
            }
            else
            {
                SetBox();
            }
        }
    }

    private void SetBox()
    {
        // hasSetBox is private and static, and only this method sets it. Once any instance has
        // placed a chest, every later chest roll on any instance leaves the slot Null instead.
        if (hasSetBox)
        {
            boostType = BoostType.Null;
            return;
        }
        hasSetBox = true;
        
        boostType = BoostType.Chest;

		Object boxPrefab = GameItemManager.instance.prefab_box;
        // If the chest prefab is missing, the slot reverts to Null so that OnInvisible does not
        // try to destroy a child.
        if (boxPrefab == null)
        {
            Debug.LogError("Load Box Prefab Error! : " );
            boostType = BoostType.Null;
            return;
        }

        itemIdx = GameItemManager.instance.boxidx;

		child = Instantiate (boxPrefab) as GameObject;
		Transform tsf = child.transform;		
		tsf.parent = transform;
		// Lifts the chest 0.6 units above the item's origin; boosts and patches sit at the origin.
		tsf.localPosition = new Vector3 (0, 0.6f, 0);
    }

    /// <summary>
    /// 获取一个随机宝箱索引 0,1,2
    /// </summary>
    /// <returns></returns>
    public static int GetBoxPrefabIdx()
    {
        int idx = -1;

        // Returns 0 when rand is below 0.8, 1 when it is below 0.95, and 2 otherwise, giving odds
        // of 80%, 15% and 5%. For example, 0.9 yields 1. This method draws its own number,
        // separate from RandomSet.
        float rand = Random.Range(0, 1f);

        if (rand < 0.8f)
        {
            idx = 0;
        }
        else if (rand < 0.95f)
        {
            idx = 1;
        }
        else
        {
            idx = 2;
        }
        return idx;
    }

    private void SetBoost()
    {
        if (boostType == BoostType.Null)
        {
            // Random.Range with int bounds excludes the maximum, so this yields 1 to 4. GetBoost
            // then receives boostType minus one, 0 to 3, which is the same mapping OnInvisible
            // uses to return the model.
            boostType = (BoostType)( Random.Range(0,4) + 1 );
        }

        child = GameItemManager.instance.GetBoost ((int)boostType-1);
        Transform tsf = child.transform;		
		tsf.parent = transform;
		tsf.localPosition = Vector3.zero;
    }

    private void SetPatch()
    {
        boostType = BoostType.Patch;

        int dailyMission = GameController.instance.patchNeedForDailyMission;
        int surfMission = GameController.instance.patchNeedForMission;

        // When both the daily and the regular mission need a patch, each gets half the draws. When
        // only one needs it, that one is used. When neither does, itemIdx becomes surfMission's
        // -1.
        if (dailyMission != -1 && surfMission != -1)
        {
            int r = Random.Range(0, 2);
            if (r == 0)
            {
                itemIdx = dailyMission;
            }
            else
            {
                itemIdx = surfMission;
            }
        }
        else if (dailyMission != -1)
        {
            itemIdx = dailyMission;
        }
        else
        {
            itemIdx = surfMission;
        }

        // Only indices 0 to 4 get a patch model. Any other index is logged, and the slot keeps
        // boostType Patch with no child.
        if (itemIdx < 0 || itemIdx> 4)
        {
            Debug.LogError(itemIdx);
            return;
        }

        child = GameItemManager.instance.GetPatch(itemIdx);
        Transform tsf = child.transform;
        tsf.parent = transform;
        tsf.localPosition = Vector3.zero;
    }

	public override void OnInvisible ()
	{
        // Each kind goes back the way it came. Patches and boosts return to GameItemManager's
        // pools by the index used to fetch them; chests, which were instantiated, are destroyed.
        // Null releases nothing.
        if (boostType == BoostType.Patch)
        {
            GameItemManager.instance.DestoryPatch(itemIdx, child);
        }
        else if (boostType == BoostType.Chest)
        {
            Destroy(child);
        }
        else if (boostType >= BoostType.Magnet && boostType <= BoostType.FlyMode)
        {
            GameItemManager.instance.DestoryBoost((int)boostType - 1, child);
        }

		base.OnInvisible ();
	}

	public void OnCollected()
	{
		gameObject.SetActiveRecursively (false);
        // Types with no case here, such as Chest and FlyMode, hide the item without changing any
        // player counter.
        switch (boostType)
        {
            case BoostType.Patch :
                GameController.instance.playerController.playerState.patchCnt ++;
                break;
            case BoostType.Magnet :
                GameController.instance.playerController.playerState.magnetCnt ++;
                break;
            case BoostType.DoubleScore :
                GameController.instance.playerController.playerState.doubleScoreCnt ++;
                break;
            case BoostType.SecondJump :
                GameController.instance.playerController.playerState.doubleJumpCnt ++;
                break;
            default:break;
        }
	}
}
