using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Holds the graph: its nodes and the connections between their ports.
/// </summary>
public class Controller : MonoBehaviour
{
    private static Controller instance;

    public List<Connection> connections = new List<Connection>();
    public List<ActionObject> actions = new List<ActionObject>();

    /// <summary>
    /// The controller in the scene; one is made when there is none.
    /// </summary>
    public static Controller Instance
    {
        get
        {
            if (!instance)
            {
                instance = FindObjectOfType<Controller>();
            }
            if (!instance)
            {
                instance = new GameObject("Controller").AddComponent<Controller>();
            }
            return instance;
        }
    }

    public void Register(ActionObject action)
    {
        if (!actions.Contains(action))
        {
            actions.Add(action);
        }
    }

    /// <summary>
    /// The first connection that ends in the port id, or null.
    /// </summary>
    public Connection GetConnectionByEndPointId(string id)
    {
        return connections.Find(c => c.toId == id);
    }

    public List<Connection> GetConnectionsByEndPointId(string id)
    {
        return connections.FindAll(c => c.toId == id);
    }

    /// <summary>
    /// The node that owns the port id among its inputs or outputs, or null.
    /// </summary>
    public ActionObject GetActionByInOut(string id)
    {
        actions.RemoveAll(a => !a);
        return actions.Find(a => (a.inIDs != null && a.inIDs.ContainsKey(id)) || (a.outIDs != null && a.outIDs.ContainsKey(id)));
    }

    /// <summary>
    /// Removes every connection and destroys every node's object.
    /// </summary>
    public void ClearAll()
    {
        connections.Clear();
        foreach (ActionObject a in actions)
        {
            if (a)
            {
                Destroy(a.gameObject);
            }
        }
        actions.Clear();
    }
}
