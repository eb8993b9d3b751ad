// Stand-in for Unity's rendering namespace: only its namespace is imported, nothing from it is used.
namespace UnityEngine.Rendering
{
}
