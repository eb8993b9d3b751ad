/*
 * Shows a prefab asset dropped from the browser in this object's GameObjectPreview and name label.
 * Drops within one second of the last accepted one are ignored, and each accepted drop sets
 * desc.permission to false.
 */
using UnityEngine;
using GILES.Interface;
using UnityEngine.UI;

public class ObjectDroppedEvent : MonoBehaviour
{
    public Text NameText;
    /// <summary>
    /// Starting at -5 lets the first drop through even when Time.time is still near 0.
    /// </summary>
    float lastDropEvent = -5;
    private void OnSimpleDragAndDropEvent(DragAndDropCell.DropEventDescriptor desc)
    {
        
            if (lastDropEvent + 1 > Time.time) { return; }
        lastDropEvent = Time.time;
        GetComponent<GameObjectPreview>().asset = desc.item.gameObject.GetComponent<pb_PrefabBrowserItemButton>().asset;
        NameText.text = desc.item.gameObject.GetComponent<pb_PrefabBrowserItemButton>().asset.name;
       // Only an already enabled preview is reinitialized; otherwise enabling it below picks up
       // the new asset.
       if (GetComponent<GameObjectPreview>().enabled)
                GetComponent<GameObjectPreview>().ReInitialize();
            GetComponent<GameObjectPreview>().enabled = true;
        desc.permission = false;
    }
}
