using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The model being edited: moves its mesh vertices and records the edit for saving.
/// </summary>
public class MeshInfo : MonoBehaviour
{
    /// <summary>
    /// position is in this object's local space, like the vertices.
    /// </summary>
    public void SetVertex(List<int> vertexIndex, Vector3 position)
    {
        Mesh mesh = GetComponent<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
        foreach (int index in vertexIndex)
        {
            vertices[index] = position;
        }
        mesh.vertices = vertices;
        if (ModelEditorLogicManager.instance)
        {
            ModelEditorLogicManager.instance.SetVertex(vertexIndex, position);
        }
    }
}
