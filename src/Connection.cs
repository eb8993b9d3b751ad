using System;

/// <summary>
/// A link in the graph from an output port to an input port, both named by their port ids.
/// </summary>
[Serializable]
public class Connection
{
    public string fromId;
    public string toId;

    public Connection(string fromId, string toId)
    {
        this.fromId = fromId;
        this.toId = toId;
    }
}
