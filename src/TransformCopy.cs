/*
 * Clipboard for transforms: Copy keeps a reference, and Paste applies that transform's current
 * world position, rotation and local scale. A paste therefore reflects changes made after copying,
 * and does nothing until something is copied.
 */
using UnityEngine;

public class TransformCopy : MonoBehaviour
{
    private Transform copied;

    public static TransformCopy instance;

    void Start()
    {
        instance = this;
    }

    public void Copy(Transform value)
    {
        copied = value;
    }

    public void Paste(Transform pasteTo)
    {
        if (!copied) return;
        pasteTo.position = copied.position;
        pasteTo.rotation = copied.rotation;
        pasteTo.localScale = copied.localScale;
    }
}
