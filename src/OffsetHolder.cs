/*
 * Plain data holder of inspector-set position and rotation offsets, with a separate pair for the
 * left side.
 */
using UnityEngine;

public class OffsetHolder : MonoBehaviour
{
    public Vector3 Offset;
    public Vector3 Rotation;

    public Vector3 LeftOffset;
    public Vector3 LeftRotation;
}
