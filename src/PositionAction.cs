using System.Collections;
using System.Runtime.Serialization;
using UnityEngine;

/// <summary>
/// Graph step where the trainee brings the input object to the target pose by hand; nothing is
/// animated. In Training mode a ghost marks the target pose and a tinted copy marks the part.
/// </summary>
public class PositionAction : VisualProgramming.ActionClasses.ActionObjects.MoveAction
{
    /// <summary>
    /// Per-axis position tolerance in metres and rotation tolerance in degrees.
    /// </summary>
    protected const float PosTolerance = 0.05f;
    protected const float RotTolerance = 15f;

    public Material highlightMaterial;

    protected bool activated;
    protected bool actionStarted;
    protected float spentTimeOnAction;
    protected float chill;
    protected bool canReturnNow;

    /// <summary>
    /// Keeps the part where the trainee left it on success instead of snapping it onto the target.
    /// </summary>
    protected bool forceno;

    protected GameObject highlightObject;
    protected GameObject highlightCurrentObject;

    public override void Triggered(string id)
    {
        // As in MoveAction, the object input does not start the step.
        if (id == GetInput()) return;
        cachedGO = GetInputGO();
        activated = true;
        actionStarted = true;
        statusImg.color = Color.red;
        if (cachedGO && IsTraining())
        {
            StartCoroutine(ShowHighLight());
            highlightCurrentObject = MakeCopy(cachedGO.transform.position, cachedGO.transform.rotation);
        }
    }

    public override void Deactivate()
    {
        base.Deactivate();
        activated = false;
        RemoveHighlight();
    }

    private new void Update()
    {
        if (!actionStarted)
        {
            return;
        }
        spentTimeOnAction += Time.deltaTime;
        if (!activated || !cachedGO)
        {
            return;
        }
        var t = cachedGO.transform;
        if (!InGoodPos(t) || !InGoodRot(t))
        {
            return;
        }
        activated = false;
        RemoveHighlight();
        if (!forceno)
        {
            foreach (var hand in FindObjectsOfType<HackedHand>())
            {
                if (hand.currentAttachedObject == cachedGO)
                {
                    hand.DetachObject(cachedGO, true);
                }
            }
            FinalPosition();
        }
        statusImg.color = Color.green;
        TriggerOutput(outPuts[0].name);
    }

    protected bool InGoodPos(Transform t)
    {
        Vector3 d = t.position - targetPosition;
        return Mathf.Abs(d.x) <= PosTolerance && Mathf.Abs(d.y) <= PosTolerance && Mathf.Abs(d.z) <= PosTolerance;
    }

    protected bool InGoodRot(Transform t)
    {
        return Quaternion.Angle(t.rotation, Quaternion.Euler(targetRotation)) <= RotTolerance;
    }

    /// <summary>
    /// Shows the ghost at the target pose, in Training mode only.
    /// </summary>
    protected IEnumerator ShowHighLight()
    {
        if (highlightObject)
        {
            Destroy(highlightObject);
        }
        if (!cachedGO || !IsTraining())
        {
            yield break;
        }
        highlightObject = MakeCopy(targetPosition, Quaternion.Euler(targetRotation));
    }

    protected void RemoveHighlight()
    {
        if (highlightObject)
        {
            Destroy(highlightObject);
        }
        if (highlightCurrentObject)
        {
            Destroy(highlightCurrentObject);
        }
    }

    private static bool IsTraining()
    {
        return MiscLogicManager.instance.mode == MiscLogicManager.CurrentMode.Training;
    }

    /// <summary>
    /// A copy of the part that only renders: every other component is removed.
    /// </summary>
    private GameObject MakeCopy(Vector3 position, Quaternion rotation)
    {
        GameObject copy = Instantiate(cachedGO, position, rotation);
        copy.name = cachedGO.name + " (highlight)";
        foreach (Component c in copy.GetComponentsInChildren<Component>(true))
        {
            if (!(c is Transform || c is Renderer || c is MeshFilter))
            {
                DestroyImmediate(c);
            }
        }
        if (highlightMaterial)
        {
            foreach (Renderer r in copy.GetComponentsInChildren<Renderer>(true))
            {
                Material[] m = r.materials;
                for (int i = 0; i < m.Length; i++)
                {
                    m[i] = highlightMaterial;
                }
                r.materials = m;
            }
        }
        return copy;
    }

    protected PositionAction(SerializationInfo info, StreamingContext context) : base(info, context)
    {
    }
}
