/*
 * Manages the player's plane and its summon animations. Awake sets the static instance, and Start
 * hides the plane unless the game starts in fly mode. Up places the controller and plays the rise,
 * and FinishUp reparents the plane to the player. StartDown moves to the player, parents the plane
 * at the animated transform's origin and plays the descent. FinishDown hides the plane.
 */
using UnityEngine;

public class PlaneController : MonoBehaviour
{
    public static PlaneController instance;

    private Transform mTransform;
    public Animation planeAnim;
    public Transform plane;

    void Awake()
    {
        instance = this;
        mTransform = transform;
    }

    void Start()
    {
        if (GlobalData.startGameMode != GameMode.FLy)
        {
            plane.gameObject.SetActiveRecursively(false);
        }
        else
        {
            Show();
        }
    }

    public void Up(Vector3 pos)
    {
        gameObject.SetActiveRecursively(true);
        mTransform.position = pos;
        planeAnim.Rewind();
        planeAnim.Play("SummonUP");
    }

    public void Show()
    {
        gameObject.SetActiveRecursively(true);
        // A fixed offset below and behind the player, pitched 270 degrees about x.
        plane.parent = GameController.instance.player;
        plane.localPosition = new Vector3(0, -1.28f, -1.12f);
        plane.localEulerAngles = new Vector3(270f,0,0);
    }
    
    public void FinishUp()
    {
        plane.parent = GameController.instance.player;
    }

    public void StartDown()
    {
        mTransform.position = GameController.instance.player.position;
        plane.parent = planeAnim.transform;
        plane.localPosition = Vector3.zero;
        plane.localRotation = Quaternion.identity;
        planeAnim.Rewind();
        planeAnim.Play("SummonDown");
    }

    public void FinishDown()
    {
        plane.gameObject.SetActiveRecursively(false);
    }
}
