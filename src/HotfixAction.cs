/*
 * An action that, when triggered by an id other than its own first input, snaps the objects of
 * PositionAction nodes connected to that input onto their target local position and rotation, then
 * turns its status green. Because once starts true and is never cleared here, the first such
 * trigger also deactivates the node, so it acts at most once.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using JetBrains.Annotations;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class HotfixAction : ActionObject, ISerializable
{
    internal bool autostart;
    private bool once = true;
    private bool deactivated;

    public HotfixAction()
    {
    }
    
    public override void Deactivate()
    {
        base.Deactivate();
        deactivated = true;
    }
    
    public override void Triggered(string id)
    {
        if (deactivated)
        {
            return;
        }
        
        // A trigger carrying this node's own input id is ignored. If GetInput returns null, every
        // non-null id gets through.
        if(id != GetInput())
        {
            if (once)
            {
                deactivated = true;
            }
            base.Triggered(id);
            Fixup();
            TriggerNow();
        }
    }

    public void TriggerNow()
    {
        statusImg.color = Color.green;
    }

    [CanBeNull]
    public string GetInput()
    {
        try
        {
            // Returns the first key of inIDs. An empty dictionary makes the index throw, and the
            // catch turns that into null.
            return inIDs.Keys.ToList()[0];
        }
        catch (Exception)
        {
            return null;
        }
      
    }
    [Button]
    internal void Fixup()
    {
        try
        {
            foreach (Connection c in Controller.Instance.GetConnectionsByEndPointId(GetInput()))
            {
                // Only sources that resolve to a PositionAction are moved, and each one's input
                // object gets its own target values.
                if (Controller.Instance.GetActionByInOut(c.fromId) is PositionAction action)
                {
                    var go = action.GetInputGO();
                    if (go)
                    {
                        go.transform.localPosition = action.targetPosition;
                        go.transform.localEulerAngles = action.targetRotation;
                    }
                }
            }
        }
        catch (Exception)
        {
        }
    }

    public new void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info,context);
    }
    
    public HotfixAction(SerializationInfo info, StreamingContext context):base(info,context)
    {
        
    }
}
