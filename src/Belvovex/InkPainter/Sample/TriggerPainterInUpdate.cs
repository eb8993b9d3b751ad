/*
 * Paints with the serialized brush while a trigger overlaps this object: entering saves the
 * collider and starts drawing, that collider's exit stops it, and Update paints its InkCanvas, if
 * it has one, at the collider point closest to this object.
 */
using UnityEngine;

namespace Belvovex.InkPainter.Sample
{
    [RequireComponent(typeof(Collider), typeof(MeshRenderer))]
    public class TriggerPainterInUpdate : MonoBehaviour
    {
        [SerializeField] Brush brush;

        bool draw;
        Collider savedCollider;
        bool cantPaint;
        public void Awake()
        {
            GetComponent<MeshRenderer>().material.color = brush.Color;
        }
        void OnTriggerEnter(Collider other)
        {
            // Colliders on the Grabable layer neither start drawing nor replace the saved
            // collider.
            if (other.gameObject.layer == (int)LayerType.Grabable) return;
            savedCollider = other;
            draw = true;
        }

        void OnTriggerExit(Collider other)
        {
            // Exits of other colliders leave drawing on.
            if (other == savedCollider) draw = false;
        }

        void Update()
        {
            if (!draw) return;
            var c = savedCollider.gameObject.GetComponent<InkCanvas>();
            if (c != null)
            {
                try
                {
                    c.Paint(brush, savedCollider.ClosestPoint(transform.position));
                }
                catch (System.Exception)
                {
                    // A failed paint only sets this flag, and the next frame tries again.
                    cantPaint = true;
                }
            }
        }
    }
}
