// Stand-in for the Vive Input Utility plugin: only its namespace is imported, nothing from it is used.
namespace HTC.UnityPlugin.Vive
{
}
