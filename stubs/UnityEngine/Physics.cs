// Stand-in for Unity's physics components: a collider is a box (a mesh collider its mesh's box) placed by its transform; no simulation.
namespace UnityEngine
{
    public class Collider : Component
    {
        // The collider's box in its own space (a unit cube unless a subclass knows better).
        internal virtual Bounds local => new Bounds(Vector3.zero, Vector3.one);

        public bool isTrigger { get; set; }

        public Bounds bounds
        {
            get
            {
                Bounds b = local;
                var corners = new Vector3[8];
                for (int i = 0; i < 8; i++)
                {
                    corners[i] = transform.TransformPoint(b.center + Vector3.Scale(b.extents,
                        new Vector3((i & 1) * 2 - 1, (i >> 1 & 1) * 2 - 1, (i >> 2) * 2 - 1)));
                }
                return Mesh.Enclose(corners);
            }
        }

        public Vector3 ClosestPoint(Vector3 position)
        {
            return transform.TransformPoint(local.ClosestPoint(transform.InverseTransformPoint(position)));
        }
    }

    public sealed class BoxCollider : Collider
    {
    }

    public sealed class MeshCollider : Collider
    {
        internal override Bounds local
        {
            get
            {
                Mesh m = GetComponent<MeshFilter>()?.sharedMesh;
                return m != null ? m.bounds : new Bounds(Vector3.zero, Vector3.zero);
            }
        }
    }

    public sealed class Rigidbody : Component
    {
    }
}
