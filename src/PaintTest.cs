/*
 * Each frame casts a ray from the mouse against a list of paintable objects. On a hit it places a
 * ring at the hit point and draws the triangle a helper finds near it. It turns the ring's up
 * along that triangle's plane normal and paints with the brush if the object has an InkCanvas.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Assertions;
using UnityEngine.Serialization;
using Vectrosity;
using Belvovex.InkPainter;
#pragma warning disable 618

public class PaintTest : MonoBehaviour
{
    public GameObject ring;
    public List<GameObject> paintableObjects;
    [SerializeField] Brush brush = null;
    public Vector3 planeNormals;

    void Update()
    {
        GILES.pb_RaycastHit hit;
        var selected = GILES.pb_HandleUtility.ObjectRaycast(Camera.main.ScreenPointToRay(Input.mousePosition),
            paintableObjects, out hit);
        if (selected)
        {
            // The hit point is treated as local to the selected object and converted to world
            // space for the ring.
            ring.transform.position = selected.transform.TransformPoint(hit.point);
            // Three vertices are expected back; they are drawn as a magenta triangle after
            // conversion to world space.
            Vector3[] vertices = Math.GetNearestVerticesTriangle(hit.point,
                selected.GetComponent<MeshFilter>().sharedMesh.vertices,
                selected.GetComponent<MeshFilter>().sharedMesh.triangles);
            Debug.DrawLine(selected.transform.TransformPoint(vertices[0]),
                selected.transform.TransformPoint(vertices[1]), Color.magenta);
            Debug.DrawLine(selected.transform.TransformPoint(vertices[1]),
                selected.transform.TransformPoint(vertices[2]), Color.magenta);
            Debug.DrawLine(selected.transform.TransformPoint(vertices[0]),
                selected.transform.TransformPoint(vertices[2]), Color.magenta);

            Plane plane = new Plane(vertices[0], vertices[1], vertices[2]);
            planeNormals = plane.normal;
            ring.transform.up = planeNormals;

            InkCanvas inkCanvas = selected.GetComponent<InkCanvas>();
            if (inkCanvas != null)
            {

                // Paint receives the same local hit point; the log appears only when Paint returns
                // true.
                if (inkCanvas.Paint(brush, hit.point))
                {

                    Debug.Log("painting :)");

                }
               
            }
        }
    }

}
