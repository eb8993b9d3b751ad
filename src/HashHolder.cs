using UnityEngine;

/// <summary>
/// Gives its object a lasting id, so saved nodes can find it again through HashingManager.
/// </summary>
public class HashHolder : MonoBehaviour
{
    public string Hash;

    private void Awake()
    {
        if (string.IsNullOrEmpty(Hash))
        {
            Hash = System.Guid.NewGuid().ToString("N");
        }
    }
}
