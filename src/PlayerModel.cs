/*
 * Switches the visible board by activating either the skate or the hoverboard object, with its
 * children, and deactivating the other.
 */
using UnityEngine;

public class PlayerModel : MonoBehaviour {
    public GameObject skateModel;
    public GameObject hoverboardModel;
    

    public void ShowSkate()
    {
        hoverboardModel.SetActiveRecursively(false); 
        skateModel.SetActiveRecursively(true);
    }

    public void ShowHovelboard()
    {
        hoverboardModel.SetActiveRecursively(true);
        skateModel.SetActiveRecursively(false);
    }
}
