using System.Collections.Generic;
using GILES;
using UnityEngine;

/// <summary>
/// Keeps target set to the mesh object the main camera looks at (null when none).
/// </summary>
public class GazePickupHelper : MonoBehaviour
{
    public static GazePickupHelper instance;

    public GameObject target;

    private void Awake()
    {
        instance = this;
    }

    private void Update()
    {
        Camera cam = Camera.main;
        if (!cam)
        {
            return;
        }
        List<GameObject> objects = new List<GameObject>();
        foreach (MeshFilter mf in FindObjectsOfType<MeshFilter>())
        {
            // What the camera carries (the fade overlay) is not a gaze target.
            if (!mf.transform.IsChildOf(cam.transform))
            {
                objects.Add(mf.gameObject);
            }
        }
        pb_RaycastHit hit;
        target = pb_HandleUtility.ObjectRaycast(new Ray(cam.transform.position, cam.transform.forward), objects, out hit);
    }
}
