/*
 * Maps a triggering TriggerRemoteEvent to one of five UnityEvents by the trigger object's name:
 * Default, Skeleton, V1, V2 or V3. Senders of another type and unmatched names do nothing, and the
 * collider argument is unused. Each Awake overwrites the static instance, so the last one to wake
 * wins.
 */
using UnityEngine;
using UnityEngine.Events;

public class HandSwitcher : MonoBehaviour 
{
    public UnityEvent OnDefault;
    public UnityEvent OnSkeleton;
    public UnityEvent OnV1;    
    public UnityEvent OnV2;
    public UnityEvent OnV3;

    public static HandSwitcher instance;

    private void Awake()
    {
        instance = this;
    }

    internal void HandSwitcher_Triggered(object sender, Collider e)
    {
        var trigger = sender as TriggerRemoteEvent;
        if (trigger != null)
        {
            // Names match exactly and case-sensitively.
            if (trigger.name == "Default")
            {
                OnDefault.Invoke();
            }
            else if (trigger.name == "Skeleton")
            {
                OnSkeleton.Invoke();
            }
            else if (trigger.name == "V1")
            {
                OnV1.Invoke();
            }
            else if (trigger.name == "V2")
            {
                OnV2.Invoke();
            }
            else if (trigger.name == "V3")
            {
                OnV3.Invoke();
            }
            return;
        }
    }
}
