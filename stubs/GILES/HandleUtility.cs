// Stand-in for the GILES level-editor library: picking scene objects with a ray against their mesh triangles.
using System.Collections.Generic;
using UnityEngine;

namespace GILES
{
    public class pb_RaycastHit
    {
        public Vector3 point;
    }

    public static class pb_HandleUtility
    {
        // Nearest object whose mesh the ray hits (null if none); the hit point is in its local space.
        public static GameObject ObjectRaycast(Ray ray, IEnumerable<GameObject> objects, out pb_RaycastHit hit)
        {
            hit = null;
            GameObject best = null;
            float bestDistance = float.MaxValue;
            foreach (GameObject go in objects)
            {
                MeshFilter mf = go ? go.GetComponent<MeshFilter>() : null;
                Mesh mesh = mf ? mf.sharedMesh : null;
                if (mesh == null)
                    continue;
                Vector3 o = go.transform.InverseTransformPoint(ray.origin);
                Vector3 d = go.transform.InverseTransformPoint(ray.origin + ray.direction) - o;
                Vector3[] v = mesh.vertices;
                int[] tris = mesh.triangles;
                for (int i = 0; i + 2 < tris.Length; i += 3)
                {
                    Vector3 a = v[tris[i]], e1 = v[tris[i + 1]] - a, e2 = v[tris[i + 2]] - a;
                    Vector3 p = Vector3.Cross(d, e2);
                    float det = Vector3.Dot(e1, p);
                    if (Mathf.Abs(det) < 1e-9f)
                        continue;
                    Vector3 s = o - a, q = Vector3.Cross(s, e1);
                    float u = Vector3.Dot(s, p) / det, w = Vector3.Dot(d, q) / det, t = Vector3.Dot(e2, q) / det;
                    if (u < 0 || w < 0 || u + w > 1 || t < 0 || t >= bestDistance)
                        continue;
                    bestDistance = t;
                    best = go;
                    hit = new pb_RaycastHit { point = o + d * t };
                }
            }
            return best;
        }
    }
}
