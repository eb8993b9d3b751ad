/*
 * Test helpers: an inspector button gives toRot the orientation of fromRot by copying its forward,
 * right and up axes. A coroutine waits five seconds, then sets a URL on the first VideoPlayer
 * under FileDragAndDrop's parent object.
 */
using System.Collections;
using System.Collections.Generic;
using GILES;
using NaughtyAttributes;
using UnityEngine;

public class TestScript : MonoBehaviour
{
    public Transform fromRot;
    public Transform toRot;

    [Button]
    private void tesztRotate()
    {
        toRot.forward = fromRot.forward;
        toRot.right = fromRot.right;
        toRot.up = fromRot.up;
    }

    private IEnumerator worker(string url)
    {
        
        yield return new WaitForSeconds(5f);
        FileDragAndDrop.instance.paretnObject.transform.GetComponentInChildren<UnityEngine.Video.VideoPlayer>().url = url;
    }
}
