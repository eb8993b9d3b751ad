using GILES;
using UnityEngine;

/// <summary>
/// The conveyor: which spawned part is the good one, and whether the belt has started.
/// </summary>
public class ConveyorBeltManager : pb_MonoBehaviourSingleton<ConveyorBeltManager>
{
    public GameObject SpawnGood;
    public bool started;
}
