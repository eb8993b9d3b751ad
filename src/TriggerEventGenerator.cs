using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;

/// <summary>
/// Covers the mesh with trigger boxes (thread locking: the whole surface must be brushed).
/// OnTrigger fires once every box has been touched.
/// </summary>
public class TriggerEventGenerator : MonoBehaviour
{
    public UnityEvent OnTrigger = new UnityEvent();

    /// <summary>
    /// Boxes per axis of the mesh bounds; a box is made only where the mesh has vertices.
    /// </summary>
    public int resolution = 4;

    private readonly List<GameObject> untouched = new List<GameObject>();

    /// <summary>
    /// The boxes are children of this object, placed in its local space, and start active.
    /// </summary>
    public GameObject[] GenerateThreadLocking()
    {
        Vector3[] vertices = GetComponent<MeshFilter>().sharedMesh.vertices;
        Vector3 min = vertices[0];
        Vector3 max = vertices[0];
        foreach (Vector3 v in vertices)
        {
            min = new Vector3(Mathf.Min(min.x, v.x), Mathf.Min(min.y, v.y), Mathf.Min(min.z, v.z));
            max = new Vector3(Mathf.Max(max.x, v.x), Mathf.Max(max.y, v.y), Mathf.Max(max.z, v.z));
        }
        Vector3 cell = (max - min) / resolution;
        cell = new Vector3(Mathf.Max(cell.x, 0.001f), Mathf.Max(cell.y, 0.001f), Mathf.Max(cell.z, 0.001f));

        HashSet<int> used = new HashSet<int>();
        List<GameObject> made = new List<GameObject>();
        foreach (Vector3 v in vertices)
        {
            int x = Cell(v.x - min.x, cell.x), y = Cell(v.y - min.y, cell.y), z = Cell(v.z - min.z, cell.z);
            if (!used.Add(x + resolution * (y + resolution * z)))
            {
                continue;
            }
            GameObject box = new GameObject("ThreadLockTrigger");
            box.transform.SetParent(transform, false);
            box.transform.localPosition = min + new Vector3((x + 0.5f) * cell.x, (y + 0.5f) * cell.y, (z + 0.5f) * cell.z);
            box.transform.localScale = cell;
            box.AddComponent<BoxCollider>().isTrigger = true;
            box.AddComponent<Touch>().owner = this;
            made.Add(box);
        }
        untouched.AddRange(made);
        return made.ToArray();
    }

    private int Cell(float offset, float size)
    {
        return System.Math.Min((int)(offset / size), resolution - 1);
    }

    private void Touched(GameObject box)
    {
        box.SetActive(false);
        if (untouched.Remove(box) && untouched.Count == 0)
        {
            OnTrigger.Invoke();
        }
    }

    /// <summary>
    /// On each box: only the brush (the scene object named "brush") touching it counts.
    /// </summary>
    private class Touch : MonoBehaviour
    {
        internal TriggerEventGenerator owner;

        private void OnTriggerEnter(Collider other)
        {
            GameObject brush = GameObject.Find("brush");
            if (owner && brush && other.transform.IsChildOf(brush.transform))
            {
                owner.Touched(gameObject);
            }
        }
    }
}
