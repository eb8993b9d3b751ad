using System.Collections.Generic;
using GILES;
using UnityEngine;

/// <summary>
/// The LED panel. Keeps the colour each LED was set to and shows it on that LED's renderer.
/// </summary>
public class TorvonoLedManager : pb_MonoBehaviourSingleton<TorvonoLedManager>
{
    public Renderer[] leds = new Renderer[0];

    public readonly Dictionary<int, Color> ledColors = new Dictionary<int, Color>();

    /// <summary>
    /// A negative index lights nothing.
    /// </summary>
    public void SetLedGreen(int index)
    {
        if (index < 0)
        {
            return;
        }
        ledColors[index] = Color.green;
        if (index < leds.Length && leds[index])
        {
            leds[index].material.color = Color.green;
        }
    }
}
