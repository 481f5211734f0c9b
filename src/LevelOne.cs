/*
 * Sets up one marker on the level map. InitLevel decides from the stored stars whether the level
 * is open. If it is locked, only the background is hidden; if it is open, the number digits are
 * built, the lock is removed and star models are placed. levelIndex is 1-based and set by the page
 * before InitLevel runs. Digits and stars are instantiated from prefabs held by LevelShow.instance
 * and parented under this object.
 */
using UnityEngine;
public class LevelOne : MonoBehaviour
{
    internal int levelIndex;

    public GameObject bg;
    public GameObject suo; 
    //星星标志
    private GameObject[] starsGo = new GameObject[3]; 
    /// <summary>
    /// Local positions for up to three stars, left to right.
    /// </summary>
    private Vector3[] starsPosition = new Vector3[] {
            new Vector3(-0.376f, 0.051f, -0.362f),
            new Vector3(0.003f, 0.051f, -0.362f),
            new Vector3(0.401f, 0.051f, -0.362f)
        };
    //数子
    private GameObject[] nums;
    /// <summary>
    /// position1 centres a single digit; position21 and position22 place the tens and ones digits
    /// side by side.
    /// </summary>
    private Vector3 position1 = new Vector3(0, 0.15f, 0.57f);
    private Vector3 position21 = new Vector3(-0.165f, 0.15f, 0.57f);
    private Vector3 position22 = new Vector3(0.165f, 0.15f, 0.57f);

    public void InitLevel()
    {
        // needShow true means the level stays locked. Level 1 and debug builds are always open,
        // and later levels open once the previous level has stars.
        bool needShow = true;

        if (levelIndex > 1)
        {
            PlayerData pd = PlayerDataManager.instance.playerData;
            // Example: for level 5 this checks levelStar[3], which holds level 4's stars.
            if (pd.levelStar[levelIndex - 2] > 0)//上一关得到了星星
            {
                needShow = false;
            }
        }
        else if (levelIndex == 1)
        {
            needShow = false;
        }
        if (Debug.isDebugBuild)
        {
            needShow = false;
        }

        if (needShow)
        {
            bg.SetActiveRecursively(false);
            return;
        }

        LoadNum();
        suo.SetActiveRecursively(false);
        SetStar();
    }
    //设置星星显示
    void SetStar()
    {
        PlayerData pd = PlayerDataManager.instance.playerData;
        // Star count for this level. Zero leaves it starless, and stars made on earlier calls are
        // reused, not duplicated.
        int star = pd.levelStar[levelIndex - 1];
        if (star == 0)
        {
            return;
        }
        GameObject go = LevelShow.instance.starPrefab;
        // Indexes starsGo and starsPosition, so the star count must stay within their three slots.
        for (int i = 0; i < star; i++)
        {
            if (starsGo[i] == null)
            {
                starsGo[i] = Instantiate(go) as GameObject;
                Transform trans = starsGo[i].transform;
                trans.parent = this.transform;
                trans.localPosition = starsPosition[i];
            }
        }
    }
    void LoadNum()
    {
        // Only levels 1 to 99 get digits.
        if (levelIndex > 99)
        {
            return;
        }
        if (levelIndex < 10)
        {
            nums = new GameObject[1];
            nums[0] = Instantiate(LevelShow.instance.numPrefab[levelIndex]) as GameObject;
            Transform trans = nums[0].transform;
            trans.parent = this.transform;
            trans.localPosition = position1;
        }
        else
        {
            nums = new GameObject[2];
            // Example: level 27 puts numPrefab[2] on the left and numPrefab[7] on the right.
            nums[0] = Instantiate(LevelShow.instance.numPrefab[levelIndex / 10]) as GameObject;
            Transform trans = nums[0].transform;
            trans.parent = this.transform;
            trans.localPosition = position21;

            nums[1] = Instantiate(LevelShow.instance.numPrefab[levelIndex % 10]) as GameObject;
            trans = nums[1].transform;
            trans.parent = this.transform;
            trans.localPosition = position22;
        }
    }
}
