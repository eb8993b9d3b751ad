/*
 * Inspector button that sets the ModelRenderer's offset to its tracker's position expressed in the
 * renderer's local space.
 */
using NaughtyAttributes;
using UnityEngine;
using ViveHandTracking;

[RequireComponent(typeof(ModelRenderer))]
public class TrackerOffsetHelperEditor : MonoBehaviour
{
    [Button]
    private void SetOffset()
    {
        var renderer = GetComponent<ModelRenderer>();
        var connectedTrackerBase = renderer.tracker;
        renderer.offset = renderer.transform.InverseTransformPoint(connectedTrackerBase.position);
    }
}
