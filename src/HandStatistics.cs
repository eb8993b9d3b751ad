/*
 * Adds up, while collecting is set, how far each Hand in the scene moves between frames into
 * handDistance, which only grows here. StartCollecting forgets the last positions, so no jump
 * across the pause is counted.
 */
using System.Collections.Generic;
using GILES;
using UnityEngine;
using Valve.VR.InteractionSystem;

/// <summary>
/// Sums the distance the hands travel while collecting.
/// </summary>
public class HandStatistics : pb_MonoBehaviourSingleton<HandStatistics>
{
    public bool collecting;
    public float handDistance;

    private readonly Dictionary<Hand, Vector3> lastPositions = new Dictionary<Hand, Vector3>();

    public void StartCollecting(bool value)
    {
        collecting = value;
        lastPositions.Clear();
    }

    private void Update()
    {
        if (!collecting)
        {
            return;
        }
        foreach (Hand hand in FindObjectsOfType<Hand>())
        {
            Vector3 p = hand.transform.position;
            // A hand's first frame only records its position; e.g. moving from (0,0,0) to
            // (0,0.3,0.4) then adds 0.5.
            if (lastPositions.TryGetValue(hand, out Vector3 last))
            {
                handDistance += Vector3.Distance(last, p);
            }
            lastPositions[hand] = p;
        }
    }
}
