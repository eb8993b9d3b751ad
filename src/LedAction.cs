/*
 * An action that, when triggered, asks the TorvonoLedManager singleton to light one LED green,
 * using the index chosen in a dropdown, and saves that index with the node's data.
 */
using System.Runtime.Serialization;
using GILES;
using UnityEngine;
using UnityEngine.UI;

public class LedAction:ActionObject, ISerializable 
{
    internal int ledIndex;

    public Dropdown drop;

    public void OnSelectionChanged(int value)
    {
        // Stores the raw dropdown option index.
        ledIndex = value;
    }

    public override void Triggered(string id)
    {
        base.Triggered(id);
        // The dropdown index is one higher than the LED index, so option 3 lights LED 2.
        var realIndex = ledIndex - 1;
        pb_MonoBehaviourSingleton<TorvonoLedManager>.instance.SetLedGreen(realIndex);
    }     

    public new void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        base.GetObjectData(info,context);
        info.AddValue("ledIndex", ledIndex);
    }
    
    public LedAction(SerializationInfo info, StreamingContext context):base(info,context)
    {
        ledIndex = (int) info.GetValue("ledIndex", typeof(int));
    }
}
