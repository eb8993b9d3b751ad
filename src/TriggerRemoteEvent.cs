/*
 * Forwards every trigger entry, with this component and the other collider, to the HandSwitcher
 * instance.
 */
using UnityEngine;

public class TriggerRemoteEvent : MonoBehaviour
{
    private void OnTriggerEnter(Collider other)
    {
        HandSwitcher.instance.HandSwitcher_Triggered(this,other);
    }
}
