// Stand-in for the "Simple Drag and Drop" UI asset: its cell and item components; drops are delivered by the host.
using UnityEngine;

public class DragAndDropCell : MonoBehaviour
{
    public enum CellType
    {
        Swap
    }

    public class DropEventDescriptor
    {
        public DragAndDropItem item;
        public bool permission;
    }

    public bool unlimitedSource;
    public CellType cellType;
    public Color empty;
    public Color full;
    public bool ignoreColor;
}

public class DragAndDropItem : MonoBehaviour
{
}
