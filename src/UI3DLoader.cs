/*
 * Loads 3D preview models for the UI from Resources on demand and parents them under this camera
 * object. Load instantiates a prefab the first time and only reactivates it afterwards; it returns
 * a transform only on first load, so callers position only new instances. Hide deactivates a
 * model. The player, skate, UAV and super power loaders and hiders also switch this object's
 * Camera and UICamera on or off. The static instance is set in Awake.
 */
using UnityEngine;

public class UI3DLoader : MonoBehaviour
{
    public static UI3DLoader instance;
    //三个角色的环境
    public string[] playerPrefabPath;
    GameObject[] players;
    public string[] skatePrefabPath;
    GameObject[] skates;
    public string uavPrefabPath;
    GameObject uav;
    public string superPowerPath;
    GameObject superPower;
    public string characterUpgrade;
    GameObject upgrade;
    public string uiUpdatePath;
    GameObject uiUpdate;

    Camera objCam;
    UICamera uiCam;

    void Awake()
    {
        // A second loader logs an error and returns before setting up its arrays, leaving the
        // first instance in place.
        if (instance != null)
        {
            Debug.LogError("UI3DLoader !");
            return;
        }
        instance = this;
        // One slot per configured path; the indices passed to the player and skate methods must
        // fall within these.
        players = new GameObject[playerPrefabPath.Length];
        skates = new GameObject[skatePrefabPath.Length];
        objCam = camera;
        uiCam = GetComponent<UICamera>();
    }

    Transform Load(ref GameObject go, string path)
    {
        // Already created, so it is only reactivated, and null tells the caller not to reposition
        // it.
        if (go != null)
        {
            go.SetActiveRecursively(true);
            return null;
        }
        go = Instantiate(Resources.Load(path)) as GameObject;
        go.transform.parent = this.transform;
        return go.transform;
    }

    void Hide(GameObject go)
    {
        if (go != null)
        {
            go.SetActiveRecursively(false);
            // On low quality the model is also destroyed after being hidden.
            if (QualityManager.CurrentQuality == Quality.Low)
            {
                Destroy(go);
                go = null;
            }
            return;
        }
    }

    void SetCamera(bool visible)
    {
        objCam.enabled = visible;
        uiCam.enabled = visible;
    }

    #region player
    /// <summary>
    /// loader player
    /// </summary>
    public void LoadPlayer(int index)
    {
        SetCamera(true);
        Transform trans = Load(ref players[index], playerPrefabPath[index]);
        if (trans)
        {
            trans.localPosition = new Vector3(0f, -0.64f, 0.94f);
        }
        #region upgrade
        // The upgrade effect is created only above low quality and only once, then kept hidden
        // until ShowUpgrade turns it on.
        if (QualityManager.CurrentQuality != Quality.Low && upgrade == null)
        {
            trans = Load(ref upgrade, characterUpgrade);
            // trans is non-null here because upgrade was null, so Load instantiated it.
            trans.localPosition = new Vector3(0f, -0.64f, 0.94f);
            if (upgrade)
            {
                upgrade.SetActiveRecursively(false);
            }
        }
        #endregion
    }

    public void ShowUpgrade(bool visible)
    {
        // Does nothing until LoadPlayer has created the effect, which happens only above low
        // quality.
        if (upgrade)
        {
            upgrade.SetActiveRecursively(visible);
        }
    }

    public void HidePlayer(int index)
    {
        SetCamera(false);
        Hide(players[index]);
    }

    #endregion

    #region skate
    public void LoadSkate(int index)
    {
        SetCamera(true);
        Transform trans = Load(ref skates[index], skatePrefabPath[index]);
        if (trans)
        {
            trans.localPosition = new Vector3(-0.23f, 0.39f, 1.39f);
            // Odd and even skate indices get different orientations: 1 and 3 share one, 0 and 2
            // the other.
            if (index%2 ==1)
            {
                trans.localEulerAngles = new Vector3(316.167f,93.378f,50.322f);
            }
            else
            {
                trans.localEulerAngles = new Vector3(14.962f, 171.141f, 341.591f);
            }
        }
    }

    public void HideSkate(int index)
    {
        SetCamera(false);
        Hide(skates[index]);
    }
    #endregion
    #region UIUpdate
    public void LoadUIUpdate()
    {
        // Unlike the other loaders, this one leaves both cameras as they are.
        Transform trans = Load(ref uiUpdate, uiUpdatePath);
        if (trans)
        {
            trans.localPosition = new Vector3(-15.44f, 0.15f, 0f);
        }
    }

    public void HideUIUpdate()
    {
        Hide(uiUpdate);
    }
    #endregion

    #region uav
    public void LoadUAV()
    {
        SetCamera(true);
        Transform trans = Load(ref uav, uavPrefabPath);
        if (trans)
        {
            trans.localPosition = new Vector3(0f, 0f, 0f);
        }
    }

    public void HideUAV()
    {
        SetCamera(false);
        Hide(uav);
    }
    #endregion

    #region superPower
    public void LoadSuperPower()
    {
        SetCamera(true);
        Transform trans = Load(ref superPower, superPowerPath);
        if (trans)
        {
            trans.localPosition = new Vector3(0f, 0f, 0f);
        }
    }

    public void HideSuperPower()
    {
        SetCamera(false);
        Hide(superPower);
    }
    #endregion
}
