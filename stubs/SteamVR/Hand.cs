// Stand-in for SteamVR's Valve.VR.InteractionSystem.Hand: holds attached objects at its attachment point; no tracking, no physics (TurnOnKinematic is a no-op).
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Valve.VR.InteractionSystem
{
    public enum GrabTypes
    {
        Grip
    }

    public class Hand : MonoBehaviour
    {
        [Flags]
        public enum AttachmentFlags
        {
            SnapOnAttach = 1,
            DetachOthers = 2,
            DetachFromOtherHand = 4,
            ParentToHand = 8,
            TurnOnKinematic = 32
        }

        public struct AttachedObject
        {
            public GameObject attachedObject;
            public Transform originalParent;
            public bool isParentedToHand;
        }

        public readonly List<AttachedObject> attachedObjects = new List<AttachedObject>();
        Transform attachmentPoint;

        public Transform objectAttachmentPoint
        {
            get => attachmentPoint ? attachmentPoint : transform;
            set => attachmentPoint = value;
        }

        public virtual GameObject currentAttachedObject
        {
            get
            {
                attachedObjects.RemoveAll(a => a.attachedObject == null);
                return attachedObjects.Count > 0 ? attachedObjects[attachedObjects.Count - 1].attachedObject : null;
            }
        }

        /// <summary>
        /// Unlike SteamVR, no OnAttachedToHand message is sent and grabbedWithType is ignored;
        /// flags of 0 mean no snapping or parenting, not the hand's default flags.
        /// </summary>
        public virtual void AttachObject(GameObject objectToAttach, GrabTypes grabbedWithType, AttachmentFlags flags)
        {
            if (flags.HasFlag(AttachmentFlags.DetachOthers))
                foreach (AttachedObject held in attachedObjects.ToArray())
                    DetachObject(held.attachedObject);
            DetachObject(objectToAttach);
            // Detaches from every other Hand found, where SteamVR detaches only from the hand's
            // otherHand.
            if (flags.HasFlag(AttachmentFlags.DetachFromOtherHand))
                foreach (var hand in FindObjectsOfType<Hand>())
                    if (hand != this)
                        hand.DetachObject(objectToAttach);

            Transform t = objectToAttach.transform;
            attachedObjects.Add(new AttachedObject
            {
                attachedObject = objectToAttach,
                originalParent = t.parent,
                isParentedToHand = flags.HasFlag(AttachmentFlags.ParentToHand)
            });
            if (flags.HasFlag(AttachmentFlags.ParentToHand))
                t.SetParent(objectAttachmentPoint);
            if (flags.HasFlag(AttachmentFlags.SnapOnAttach))
            {
                t.position = objectAttachmentPoint.position;
                t.rotation = objectAttachmentPoint.rotation;
            }
        }

        /// <summary>
        /// Sends no OnDetachedFromHand message, unlike SteamVR.
        /// </summary>
        public virtual void DetachObject(GameObject objectToDetach, bool restoreOriginalParent = true)
        {
            int i = attachedObjects.FindIndex(a => a.attachedObject == objectToDetach);
            if (i < 0)
                return;
            AttachedObject held = attachedObjects[i];
            attachedObjects.RemoveAt(i);
            if (objectToDetach && held.isParentedToHand)
                objectToDetach.transform.SetParent(restoreOriginalParent ? held.originalParent : null);
        }
    }
}
