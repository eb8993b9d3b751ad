using UnityEngine;

/// <summary>
/// Marks a hierarchy row as a drag-and-drop item.
/// </summary>
public class OnDraggedEventHierarchy : MonoBehaviour
{
}
