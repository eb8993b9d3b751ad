using UnityEngine;

/// <summary>
/// Marks the seeger plier; tool highlight copies drop it.
/// </summary>
public class SeegerHelper : MonoBehaviour
{
}
