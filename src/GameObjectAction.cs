using UnityEngine;

/// <summary>
/// Graph node that hands on the scene object it names by hash.
/// </summary>
public class GameObjectAction : ActionObject
{
    public string selectedHash;

    public GameObject GetGameObject()
    {
        return HashingManager.instance.GetGOFromHash(selectedHash);
    }
}
