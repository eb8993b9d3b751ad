/*
 * Debugging helper for a mesh collider on the same object. Every 30th frame it logs the collider's
 * bounds size, and inspector buttons rescale the object by its smallest bounds extent. The
 * coroutine variant adds a temporary collider, moves and rescales the object, and waits for the
 * frame end. It then runs a TriggerEventGenerator, restores scale and position, and removes the
 * collider.
 */
using System.Collections;
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;
#pragma warning disable 618

public class MeshCollHelper : MonoBehaviour
{
    private byte slow;

    private void Update()
    {
        // The counter is a byte, so after 240 it wraps to 0 and logs again only 16 frames later.
        slow++;
        if (slow % 30 == 0)
        {
            var org = GetComponent<MeshCollider>();
            if (org)
            {
                Debug.Log(string.Format("{0}: {1}", gameObject.name, org.bounds.size));
            }
        }
    }


    [Button]
    private void MeshPumper()
    {
        var mc = GetComponent<MeshCollider>();
        if (!mc) return;
        var size = mc.bounds.size;
        // Scales so the smallest non-zero bounds axis becomes 1, then a quarter: a smallest extent
        // of 2 gives a factor of 0.5, then 0.125.
        transform.localScale *= 1 / V3smoll(size);
        transform.localScale *= 0.25f;
    }

    [Button]
    private void TriggerCollGen2()
    {
        StartCoroutine(TriggerCollGen());
    }

    private IEnumerator TriggerCollGen()
    {
        var mc = gameObject.AddComponent<MeshCollider>();
        var origScale = transform.localScale;
        var origPos = transform.position;
        transform.position = Vector3.one*999;

        var size = mc.bounds.size;
        transform.localScale *= 1 / V3smoll(size);
        transform.localScale *= 0.25f;

        yield return new WaitForEndOfFrame();
        gameObject.AddComponent<TriggerEventGenerator>().GenerateThreadLocking();
        
        transform.localScale = origScale;
        transform.position = origPos;

        Destroy(mc);
    }

    /// <summary>
    /// Returns the smallest non-zero absolute component, or 0 when all three are zero; (0, 3, -2)
    /// gives 2.
    /// </summary>
    private float V3smoll(Vector3 v)
    {
        float f = Mathf.Abs(v.x);
        if (v.y != 0 && (f == 0 || Mathf.Abs(v.y) < f))
        {
            f = Mathf.Abs(v.y);
        }
        if (v.z != 0 && (f == 0 || Mathf.Abs(v.z) < f))
        {
            f = Mathf.Abs(v.z);
        }
        return f;
    }
}
