using UnityEngine;
//One page has 9 levels, used for set position and reuse of level script
public class LevelTen : MonoBehaviour
{
    //index from left to right
    public LevelOne[] Ten;
    //the start level for the levels of this page
    internal int startLevel = 1;
    //Init the levels
    public void InitLevel()
    {
        // Each tile's level index is its page start plus its position from the left.
        for (int i = 0; i < Ten.Length; i++)
        {
            Ten[i].levelIndex = startLevel + i;
            Ten[i].InitLevel();
        }
    }
}
