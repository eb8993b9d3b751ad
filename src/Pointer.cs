using System;
using System.Collections.Generic;
using GILES;
using UnityEngine;

/// <summary>
/// Casts a ray along its forward axis against the scene's meshes every frame and reports the end
/// point: the hit, or defaultLength ahead when nothing is hit.
/// </summary>
public class Pointer : MonoBehaviour
{
    public float defaultLength = 5f;

    public event Action<Vector3, bool> OnPointerUpdate;

    private void Update()
    {
        List<GameObject> targets = new List<GameObject>();
        foreach (MeshFilter mf in FindObjectsOfType<MeshFilter>())
        {
            if (!mf.transform.IsChildOf(transform))
            {
                targets.Add(mf.gameObject);
            }
        }

        pb_RaycastHit hit;
        GameObject target = pb_HandleUtility.ObjectRaycast(new Ray(transform.position, transform.forward), targets, out hit);
        Vector3 end = target ? target.transform.TransformPoint(hit.point) : transform.position + transform.forward * defaultLength;
        OnPointerUpdate?.Invoke(end, target != null);
    }
}
