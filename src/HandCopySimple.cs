/*
 * Copies rotations from the from bones onto the matching to bones, smoothing each by averaging its
 * last AvgClamp sampled local Euler angles. Update samples and applies every frame; AddFrame only
 * samples, adding an extra entry to the window. Indices in dontClamp bypass the average and
 * receive the raw rotation.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class HandCopySimple : MonoBehaviour
{
    public int[] dontClamp;
    private List<Queue<Vector3>> fromQueue;
    public bool clampFingers = true;
    public int AvgClamp = 8;
    public bool copyPosition;
    public GameObject[] from;
    public GameObject[] to;

    private void Awake()
    {
        // One queue per from slot, created once in Awake, so from and to must share indices and
        // lengths.
        fromQueue = new List<Queue<Vector3>>();
        for (int i = 0; i < from.Length; i++)
        {
            fromQueue.Add(new Queue<Vector3>());
        }
    }

    public void AddFrame()
    {
        for (int i = 0; i < from.Length; i++)
        {
            if (from[i])
            {
                fromQueue[i].Enqueue(Macro.ClampAngle(from[i].transform.localEulerAngles));
                // Trims the queue to the newest AvgClamp samples.
                while (fromQueue[i].Count > AvgClamp)
                    fromQueue[i].Dequeue();
            }
        }
    }

    // Update is called once per frame
    private void Update()
    {
        for (int i = 0; i < from.Length; i++)
        {
            if (from[i])
            {
                fromQueue[i].Enqueue(Macro.ClampAngle(from[i].transform.localEulerAngles));
                while (fromQueue[i].Count > AvgClamp)
                    fromQueue[i].Dequeue();
            }
        }

        for (int i = 0; i < from.Length; i++)
        {
            if (from[i])
            {
                // Component-wise mean of the window; for example, samples (10,0,0) and (20,0,0)
                // give (15,0,0).
                Vector3 avg = new Vector3();
                foreach (Vector3 v in fromQueue[i])
                {
                    avg += v;
                }

                avg /= fromQueue[i].Count;

                to[i].transform.localEulerAngles = avg;

                if (copyPosition)
                    to[i].transform.localPosition = from[i].transform.localPosition;
            }
        }

        // Runs after averaging, so the listed indices end up with the raw, unsmoothed rotation.
        foreach (var item in dontClamp)
        {
            to[item].transform.localEulerAngles = from[item].transform.localEulerAngles;
        }
    }
}
