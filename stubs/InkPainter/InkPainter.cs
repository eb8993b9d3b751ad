// Stand-in for the InkPainter asset (re-namespaced Belvovex.InkPainter): painting is left to a renderer; InkCanvas keeps the points painted.
using System.Collections.Generic;
using UnityEngine;

namespace Belvovex.InkPainter
{
    [System.Serializable]
    public class Brush
    {
        public Color Color { get; set; }
    }

    public class InkCanvas : MonoBehaviour
    {
        public readonly List<(Vector3 position, Brush brush)> painted = new List<(Vector3 position, Brush brush)>();

        public bool Paint(Brush brush, Vector3 worldPos)
        {
            if (brush == null)
                return false;
            painted.Add((worldPos, brush));
            return true;
        }
    }

    public static class Math
    {
        // The vertices of the triangle whose surface lies nearest to p.
        public static Vector3[] GetNearestVerticesTriangle(Vector3 p, Vector3[] vertices, int[] triangles)
        {
            int best = 0;
            float bestDist = float.MaxValue;
            for (int i = 0; i + 2 < triangles.Length; i += 3)
            {
                float d = SqrDistance(p, vertices[triangles[i]], vertices[triangles[i + 1]], vertices[triangles[i + 2]]);
                if (d < bestDist)
                {
                    bestDist = d;
                    best = i;
                }
            }
            return new[] { vertices[triangles[best]], vertices[triangles[best + 1]], vertices[triangles[best + 2]] };
        }

        static float SqrDistance(Vector3 p, Vector3 a, Vector3 b, Vector3 c)
        {
            Vector3 n = Vector3.Cross(b - a, c - a);
            if (n.sqrMagnitude > 0f)
            {
                float h = Vector3.Dot(p - a, n) / n.sqrMagnitude;
                Vector3 q = p - n * h;
                if (Vector3.Dot(Vector3.Cross(b - a, q - a), n) >= 0f && Vector3.Dot(Vector3.Cross(c - b, q - b), n) >= 0f
                    && Vector3.Dot(Vector3.Cross(a - c, q - c), n) >= 0f)
                    return (p - q).sqrMagnitude;
            }
            return Mathf.Min(SqrSegment(p, a, b), Mathf.Min(SqrSegment(p, b, c), SqrSegment(p, c, a)));
        }

        static float SqrSegment(Vector3 p, Vector3 a, Vector3 b)
        {
            Vector3 ab = b - a;
            float t = ab.sqrMagnitude > 0f ? Mathf.Clamp01(Vector3.Dot(p - a, ab) / ab.sqrMagnitude) : 0f;
            return (a + ab * t - p).sqrMagnitude;
        }
    }
}
