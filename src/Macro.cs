using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shared helpers: the project's strings and angle maths.
/// </summary>
public static class Macro
{
    private static readonly Dictionary<string, string> strings = new Dictionary<string, string>
    {
        { "LEVEL_ENDED", "Level completed!" },
        { "LEVEL_FAILED", "Level failed!" },
        { "YOUR_TIME", "Your time" },
    };

    /// <summary>
    /// The text for a key; an unknown key is returned as it is.
    /// </summary>
    public static string T(string key)
    {
        return key != null && strings.TryGetValue(key, out string text) ? text : key;
    }

    /// <summary>
    /// Maps each angle into (-180, 180], e.g. 270 gives -90.
    /// </summary>
    public static Vector3 ClampAngle(Vector3 angles)
    {
        return new Vector3(ClampAngle(angles.x), ClampAngle(angles.y), ClampAngle(angles.z));
    }

    /// <summary>
    /// Clamps an angle, taken in (-180, 180], between min and max, e.g. 350 within [-5, 5] gives -5.
    /// </summary>
    public static float MinMaxClamp(float value, float min, float max)
    {
        return Mathf.Clamp(ClampAngle(value), min, max);
    }

    private static float ClampAngle(float angle)
    {
        angle %= 360f;
        if (angle > 180f)
        {
            angle -= 360f;
        }
        else if (angle <= -180f)
        {
            angle += 360f;
        }
        return angle;
    }
}

namespace Macros
{
}
