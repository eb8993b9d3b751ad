using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The small torque wrench; screwedIn fires when it has tightened a screw. The first one is the instance.
/// </summary>
public class TorqueWrenchSmol : MonoBehaviour
{
    public static TorqueWrenchSmol instance;

    public UnityEvent screwedIn = new UnityEvent();

    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }
}
