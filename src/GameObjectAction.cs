using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Graph node that hands on the scene object it names by hash.
/// </summary>
public class GameObjectAction : ActionObject, ISerializable
{
    public string selectedHash;

    public GameObject GetGameObject()
    {
        return HashingManager.instance.GetGOFromHash(selectedHash);
    }

    public new void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info,context);
        info.AddValue("selectedHash", selectedHash);
    }

    public GameObjectAction(SerializationInfo info, StreamingContext context):base(info,context)
    {
        selectedHash = info.GetString("selectedHash");
    }
}
