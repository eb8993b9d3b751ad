using GILES;
using UnityEngine;

/// <summary>
/// The LED panel. Shows the colour each LED is set to on that LED's renderer.
/// </summary>
public class TorvonoLedManager : pb_MonoBehaviourSingleton<TorvonoLedManager>
{
    public Renderer[] leds = new Renderer[0];

    /// <summary>
    /// A negative index lights nothing.
    /// </summary>
    public void SetLedGreen(int index)
    {
        if (index < 0)
        {
            return;
        }
        if (index < leds.Length && leds[index])
        {
            leds[index].material.color = Color.green;
        }
    }
}
