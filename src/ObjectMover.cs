/*
 * DragIt drags its object with the mouse on a plane at fixed camera depth, keeping the click's
 * offset from the object's screen position. VertexEditor extends it to edit a mesh: after each
 * drag, it passes its local position and its recorded vertex indices to the parent MeshInfo's
 * SetVertex.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Collider))]
public class DragIt : MonoBehaviour
{
    private Vector3 m_Distance;
    private float m_PosX;
    private float m_PosY;

    protected void OnMouseDown()
    {
        // The screen z keeps the object's depth from the camera, so the drag stays on that plane.
        m_Distance = Camera.main.WorldToScreenPoint(transform.position);
        m_PosX = Input.mousePosition.x - m_Distance.x;
        m_PosY = Input.mousePosition.y - m_Distance.y;
    }

    protected void OnMouseDrag()
    {
        // Screen space
        Vector3 v3 = new Vector3(Input.mousePosition.x - m_PosX, Input.mousePosition.y - m_PosY, m_Distance.z);

        // World space
        v3 = Camera.main.ScreenToWorldPoint(v3);

        // Update position
        transform.position = v3;
    }
}

public class VertexEditor : DragIt
{
    private MeshInfo m_MeshInfo;

    private List<int> m_VertexIndex;

    private void Awake()
    {
        m_VertexIndex = new List<int>();
    }

    private void Start()
    {
        m_MeshInfo = GetComponentInParent<MeshInfo>();
    }

    /// <summary>
    /// The base drag runs first, so localPosition is already updated when it is sent to the mesh.
    /// </summary>
    private void OnMouseDrag()
    {
        base.OnMouseDrag();
        m_MeshInfo.SetVertex(m_VertexIndex, transform.localPosition);
    }

    public void AddVertexIndex(int index)
    {
        m_VertexIndex.Add(index);
    }
}
