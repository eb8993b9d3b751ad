// Stand-in for Unity's assertion module: only its namespace is imported, nothing from it is used.
namespace UnityEngine.Assertions
{
}
