using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Last node of the graph: ends the level with the time since StartTimer and stops every node.
/// </summary>
public class FinishAction : ActionObject, ISerializable
{
    private float startTime;

    public void StartTimer()
    {
        startTime = Time.time;
    }

    public override void Triggered(string id)
    {
        base.Triggered(id);
        float elapsed = Time.time - startTime;
        foreach (ActionObject a in Controller.Instance.actions.ToArray())
        {
            if (a)
            {
                a.Deactivate();
            }
        }
        MiscLogicManager.instance.LevelEnded(elapsed);
    }

    public FinishAction(SerializationInfo info, StreamingContext context):base(info,context)
    {

    }
}
