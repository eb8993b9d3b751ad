/*
 * Exposes the transform's world and local Euler angles after Macro.ClampAngle, plus a setter that
 * writes local Euler angles directly. In the editor it draws gizmo lines at the ends of three
 * angle ranges, each limited to -20 to 20 degrees.
 */
using NaughtyAttributes;
using UnityEngine;
#pragma warning disable 618

public class TransformNormalizer : MonoBehaviour
{
    [MinMaxSlider(-20, 20)]
    public Vector2 limitX;
    [MinMaxSlider(-20, 20)]
    public Vector2 limitY;
    [MinMaxSlider(-20, 20)]
    public Vector2 limitZ;

    public Vector3 normalEulerAngles
    {
        get
        {
            return Macro.ClampAngle(transform.eulerAngles);
        }
    }

    public Vector3 normalLocalEulerAngles
    {
        get
        {
            return Macro.ClampAngle(transform.localEulerAngles);
        }
    }

    /// <summary>
    /// The getter returns the ClampAngle result, while the setter writes the given value unchanged.
    /// </summary>
    public Vector3 localEulerAngles
    {
        get
        {
            return normalLocalEulerAngles;
        }
        set
        {
            transform.localEulerAngles = value;
        }
    }

    [Range(0, 1)]
    public float gizmoSize = 0.1f;

    private void OnDrawGizmos()
    {
        // Each limit is drawn by rotating the transform by it, drawing a line and rotating back;
        // orig is restored at the end so the gizmo leaves the rotation as it was.
        var orig = transform.rotation;

        Gizmos.color = Color.green;
        // limitX turns about up and draws forward in green; with limitX (-10, 15), lines appear at
        // -10 and 15 degrees.
        transform.Rotate(transform.up, limitX.x);
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * gizmoSize);
        transform.Rotate(transform.up, -limitX.x);
        transform.Rotate(transform.up, limitX.y);
        Gizmos.DrawLine(transform.position, transform.position + transform.forward * gizmoSize);
        transform.Rotate(transform.up, -limitX.y);

        Gizmos.color = Color.blue;
        // limitY turns about forward and draws right in blue; limitZ below turns about right and
        // draws up in red.
        transform.Rotate(transform.forward, limitY.x);
        Gizmos.DrawLine(transform.position, transform.position + transform.right * gizmoSize);
        transform.Rotate(transform.forward, -limitY.x);
        transform.Rotate(transform.forward, limitY.y);
        Gizmos.DrawLine(transform.position, transform.position + transform.right * gizmoSize);
        transform.Rotate(transform.forward, -limitY.y);

        Gizmos.color = Color.red;
        transform.Rotate(transform.right, limitZ.x);
        Gizmos.DrawLine(transform.position, transform.position + transform.up * gizmoSize);
        transform.Rotate(transform.right, -limitZ.x);
        transform.Rotate(transform.right, limitZ.y);
        Gizmos.DrawLine(transform.position, transform.position + transform.up * gizmoSize);
        transform.Rotate(transform.right, -limitZ.y);

        transform.rotation = orig;
    }
}
