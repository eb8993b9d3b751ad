// Stand-in for Unity's serialization attributes: only its namespace is imported, nothing from it is used.
namespace UnityEngine.Serialization
{
}
