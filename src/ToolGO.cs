using UnityEngine;

/// <summary>
/// Marks an object as a tool that a tool node may use (listed by the tool selector).
/// </summary>
public class ToolGO : MonoBehaviour
{
}
