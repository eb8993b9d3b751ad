using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// The torque wrench; screwedIn fires when it has tightened a screw. The first one is the instance.
/// </summary>
public class TorqueWrench : MonoBehaviour
{
    public static TorqueWrench instance;

    public UnityEvent screwedIn = new UnityEvent();

    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
    }
}
