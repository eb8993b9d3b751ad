/*
 * Rebroadcasts every trigger entry through triggerEnter; the first instance awakened stays the
 * static instance, and later ones do not replace it.
 */
using UnityEngine;
using UnityEngine.Events;

public class ClecoTrigger : MonoBehaviour 
{
    public UnityEvent<Collider> triggerEnter = new UnityEvent<Collider>();

    public static ClecoTrigger instance;

    private void Awake()
    {
        if (!instance)
            instance = this;
    }

    private void OnTriggerEnter(Collider other)
    {
        triggerEnter.Invoke(other);
    }


}
