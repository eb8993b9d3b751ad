/*
 * On release of F9, each PositionAction in the scene is asked to re-read its input object, then an
 * alert popup reports the resave.
 */
using UnityEngine;

public class PositionerResaver : MonoBehaviour
{
    private void Update()
    {
        if (Input.GetKeyUp(KeyCode.F9))
        {
            foreach (var poa in FindObjectsOfType<PositionAction>())
            {
                poa.GetInputGO();
            }
            GILES.pb_MonoBehaviourSingleton<PopupManager>.instance.ShowPopup("Alert", "Resaved all positioner original position to current state!");
        }
    }
}
