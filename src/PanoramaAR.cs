/*
 * Routes a toggle value: true invokes onAr, false invokes onPanorama.
 */
using UnityEngine;
using UnityEngine.Events;

public class PanoramaAR : MonoBehaviour
{
    public UnityEvent onAr;
    public UnityEvent onPanorama;
    public void OnValueChanged(bool value)
    {
        if (value)
            onAr.Invoke();
        else
            onPanorama.Invoke();
    }
}
