/*
 * A graph action that, once triggered while the logic manager is in Training mode and the node has
 * not been deactivated, fires its first output and turns its status image green; it saves only
 * what the base ActionObject saves.
 */
using System.Runtime.Serialization;
using GILES;
using JetBrains.Annotations;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class HintAction : ActionObject, ISerializable
{
    private bool once = true;
    private bool deactivated;


    public override void Deactivate()
    {
        base.Deactivate();
        // Set after the base deactivation so that every later Triggered call returns at once.
        deactivated = true;
    }
    
    /// <summary>
    /// Ignored after Deactivate and whenever the logic manager is not in Training mode, so a hint
    /// only fires in training.
    /// </summary>
    public override void Triggered(string id)
    {
        if (deactivated)
        {
            return;
        }
        if (MiscLogicManager.instance.mode != MiscLogicManager.CurrentMode.Training)
        {
            return;
        }

        once = true;
        base.Triggered(id);
      
        TriggerNow();
    }

    public void TriggerNow()
    {
        // Fires only the first entry of outPuts, so at least one output must exist.
        TriggerOutput(outPuts[0].name);
        statusImg.color = Color.green;
    }

    /// <summary>
    /// Declared with new, so this runs only through a HintAction-typed reference and adds no fields
    /// of its own.
    /// </summary>
    public new void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info,context);
    }
    public HintAction(SerializationInfo info, StreamingContext context):base(info,context)
    {

    }
}
