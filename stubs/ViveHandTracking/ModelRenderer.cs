// Stand-in for the Vive Hand Tracking SDK's ModelRenderer (with the project's tracker/offset fields): no hand model drawn.
using UnityEngine;

namespace ViveHandTracking
{
    public class ModelRenderer : MonoBehaviour
    {
        public Transform tracker;
        public Vector3 offset;
    }
}
