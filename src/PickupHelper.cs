/*
 * Automatically puts throwable objects into VR hands when both are inside this object's collider.
 * A coroutine refreshes the array of ThrowableCanDisable objects about every one to two seconds.
 * Each frame Update collects the enabled ones inside the collider bounds that their own hand does
 * not hold, then gives the first to the left hand and the next to the right, each only if that
 * hand is empty and its attachment point is inside the bounds. Start finds the hands and helper by
 * scene object name.
 */
using System.Collections;
using System.Collections.Generic;
using NaughtyAttributes;
using UnityEngine;

public class PickupHelper : MonoBehaviour
{
    Transform leftHand;
    Transform rightHand;
    HackedHand leftHackedHand;
    HackedHand rightHackedHand;
    public Transform planB;

    ThrowableCanDisable[]     allThrowables;

    [ReadOnly]
    [SerializeField] List<GameObject> objectsToPickUp = new List<GameObject>();

    void Start()
    {
        // GameObject.Find returns null when no object has that name, and reading .transform then
        // throws, so these objects must exist when Start runs.
        planB            = GameObject.Find("iris_position_helper").transform;
        leftHand         = GameObject.Find("LeftHandModelMask" ).transform;
        rightHand        = GameObject.Find("RightHandModelMask").transform;
        leftHackedHand   = leftHand .gameObject.GetComponent<HackedHand>();
        rightHackedHand  = rightHand.gameObject.GetComponent<HackedHand>();

        StartCoroutine(Updater());
    }

    private IEnumerator Updater()
    {
        while (true)
        {
            // One fixed second plus a random 0 to 1 second between refreshes.
            yield return new WaitForSeconds(1);
            allThrowables = FindObjectsOfType<ThrowableCanDisable>();
            yield return new WaitForSeconds(Random.value);
        }
    }

    void Update()
    {
        objectsToPickUp.Clear();
        // World-space axis-aligned box of the collider, so a rotated collider covers more than its
        // shape.
        Bounds bounds = GetComponent<Collider>().bounds;

        // Stays null for the first second after Start, until the first refresh.
        if (allThrowables == null)
            return;
        foreach (ThrowableCanDisable throwable in allThrowables)
        {
            // Throwables destroyed since the last refresh test false and are skipped.
            if (!throwable)
                continue;

            if (!throwable.enabled)
                continue;

            // Names containing "front" are skipped while either of the two named scene objects
            // exists.
            if (throwable.name.Contains("front"))
            {
            if (GameObject.Find("fake_csavarozas (2)") ||GameObject.Find("fake_csavarozas (3)"))
                continue;

        }

        // A throwable is a candidate when it has no hand or its hand holds something else.
        if (throwable.GetHand()==null || throwable.GetHand()!=null && throwable.GetHand().currentAttachedObject != throwable.gameObject)
                if (bounds.Contains(throwable.transform.position))
                        objectsToPickUp.Add(throwable.gameObject);
        }


        if (leftHackedHand.currentAttachedObject == null && bounds.Contains(leftHackedHand.objectAttachmentPoint.position) && objectsToPickUp.Count > 0)
        {
            // Takes the first candidate in array order and snaps it into the hand.
            leftHackedHand.AttachObject(objectsToPickUp[0],
                Valve.VR.InteractionSystem.GrabTypes.Grip,
                Valve.VR.InteractionSystem.Hand.AttachmentFlags.SnapOnAttach |          // can be dropped if not needed
                Valve.VR.InteractionSystem.Hand.AttachmentFlags.DetachOthers |
                Valve.VR.InteractionSystem.Hand.AttachmentFlags.DetachFromOtherHand |
                Valve.VR.InteractionSystem.Hand.AttachmentFlags.ParentToHand |
                Valve.VR.InteractionSystem.Hand.AttachmentFlags.TurnOnKinematic);
            // Removing it lets the right hand take the next one: with two candidates and both
            // hands empty and inside, left gets the first and right the second.
            objectsToPickUp.RemoveAt(0);
        }

        if (rightHackedHand.currentAttachedObject == null && bounds.Contains(rightHackedHand.objectAttachmentPoint.position) && objectsToPickUp.Count > 0)
        {
            rightHackedHand.AttachObject(objectsToPickUp[0],
                Valve.VR.InteractionSystem.GrabTypes.Grip,
                Valve.VR.InteractionSystem.Hand.AttachmentFlags.SnapOnAttach |          // can be dropped if not needed
                Valve.VR.InteractionSystem.Hand.AttachmentFlags.DetachOthers |
                Valve.VR.InteractionSystem.Hand.AttachmentFlags.DetachFromOtherHand |
                Valve.VR.InteractionSystem.Hand.AttachmentFlags.ParentToHand |
                Valve.VR.InteractionSystem.Hand.AttachmentFlags.TurnOnKinematic);
            objectsToPickUp.RemoveAt(0);
           


        }
    }
}
