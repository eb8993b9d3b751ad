using UnityEngine;
using Valve.VR.InteractionSystem;

/// <summary>
/// A part the hands can pick up; disabling it keeps it from being picked up.
/// </summary>
public class ThrowableCanDisable : MonoBehaviour
{
    private Vector3 startPosition;
    private Quaternion startRotation;

    private void Start()
    {
        startPosition = transform.position;
        startRotation = transform.rotation;
    }

    /// <summary>
    /// The hand holding this object, or null.
    /// </summary>
    public Hand GetHand()
    {
        foreach (Hand hand in FindObjectsOfType<Hand>())
        {
            if (hand.currentAttachedObject == gameObject)
            {
                return hand;
            }
        }
        return null;
    }

    public void ResetPosition()
    {
        transform.SetPositionAndRotation(startPosition, startRotation);
    }
}
