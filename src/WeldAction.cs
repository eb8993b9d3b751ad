using System.Runtime.Serialization;

/// <summary>
/// Graph node for a welded part; hands on its object like a GameObjectAction.
/// </summary>
public class WeldAction : GameObjectAction
{
    public WeldAction(SerializationInfo info, StreamingContext context):base(info,context)
    {

    }
}
