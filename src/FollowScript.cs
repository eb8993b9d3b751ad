using UnityEngine;

/// <summary>
/// Marks the UI that follows the player; hidden when the tutorial restarts.
/// </summary>
public class FollowScript : MonoBehaviour
{
}
