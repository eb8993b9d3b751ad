// Stand-in for TextMesh Pro: only its namespace is imported, nothing from it is used.
namespace TMPro
{
}
