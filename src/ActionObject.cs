using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TypeReferences;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Base of every graph node. A port is a GameObject whose name is its id; inIDs and outIDs map the
/// ids to the ports, and the first input is the node's object input.
/// </summary>
[Serializable]
public class ActionObject : MonoBehaviour, ISerializable
{
    public List<GameObject> outPuts;
    public Image statusImg;
    public Dictionary<string, GameObject> inIDs;
    public Dictionary<string, GameObject> outIDs;
    public List<ClassTypeReference> acceptInputTypes;
    public string comment;
    protected string action;

    /// <summary>
    /// Set by Deactivate: the node neither receives nor sends triggers any more.
    /// </summary>
    internal bool stopped;

    public ActionObject()
    {
    }

    protected ActionObject(SerializationInfo info, StreamingContext context)
    {
        acceptInputTypes = (List<ClassTypeReference>)info.GetValue("acceptInputTypes", typeof(List<ClassTypeReference>));
        inIDs = (Dictionary<string, GameObject>)info.GetValue("inIDs", typeof(Dictionary<string, GameObject>));
        outIDs = (Dictionary<string, GameObject>)info.GetValue("outIDs", typeof(Dictionary<string, GameObject>));
        foreach (SerializationEntry entry in info)
        {
            if (entry.Name == "comment")
            {
                comment = (string)entry.Value;
            }
        }
    }

    private void OnEnable()
    {
        Controller.Instance.Register(this);
    }

    public virtual void Start()
    {
    }

    protected void Update()
    {
    }

    public virtual void Triggered(string id)
    {
    }

    public virtual void Deactivate()
    {
        stopped = true;
    }

    /// <summary>
    /// Triggers every input connected to the output port id, each on its own node.
    /// </summary>
    protected void TriggerOutput(string id)
    {
        if (stopped)
        {
            return;
        }
        foreach (Connection c in Controller.Instance.connections.FindAll(x => x.fromId == id))
        {
            ActionObject target = Controller.Instance.GetActionByInOut(c.toId);
            if (target && !target.stopped)
            {
                target.Triggered(c.toId);
            }
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        info.AddValue("name", name, typeof(string));
        info.AddValue("acceptInputTypes", acceptInputTypes, typeof(List<ClassTypeReference>));
        info.AddValue("inIDs", inIDs, typeof(Dictionary<string, GameObject>));
        info.AddValue("outIDs", outIDs, typeof(Dictionary<string, GameObject>));
        info.AddValue("localPos", transform.localPosition, typeof(Vector3));
        info.AddValue("comment", comment, typeof(string));
    }
}
