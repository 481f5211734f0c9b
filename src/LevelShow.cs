using UnityEngine;
using System.Collections;
/// <summary>
/// This class is used to show levels on UI
/// </summary>
public class LevelShow : MonoBehaviour
{
    public static LevelShow instance;

    public int totalLevels = 0;

    public Transform selectParticles;

    public LevelTen[] levelTens;

    public GameObject[] numPrefab;
    public GameObject starPrefab;

    private IEnumerator Start()
    {
        // Set before the yield so LevelOne tiles can reach the star and number prefabs during
        // InitLevels.
        instance = this;
        //wait for this, for data is loaded async and must be wait
        yield return null;
        InitLevels();
    }

    void InitLevels()
    {
        // Each page holds 9 levels, so page i starts at level 1 + 9i.
        int count = 1;
        for (int i = 0; i < levelTens.Length; i++)
        {
            if (levelTens[i] == null)
            {
                // A missing page stops the setup early, and the marker is then never placed.
                return;
            }
            levelTens[i].startLevel = count;
            levelTens[i].InitLevel();
            count += 9;
        }

        SetEffect();
    }

    void SetEffect()
    {
        int level = PlayerDataManager.instance.playerData.nextLevel;
        // Maps the 1-based next level to a page and slot: level 10 gives page 1, slot 0.
        int ten = (level-1) / 9;
        int one = level - ten * 9 - 1;
        selectParticles.parent = levelTens[ten].Ten[one].transform;
        selectParticles.localPosition = new Vector3(-0.1f, 0.1634f, 0.3525f);
    }
}
