/*
 * Moves a two-axis arm rig so that its handle follows followObject. The vertical mover yaws toward
 * a flattened helper point and takes the target's height, while the horizontal bar slides along
 * the line toward the helper. Start records the handle's rest position and its distance to its
 * collider centre, which offsets the follow target. After each move, EnforceTheLimits clamps both
 * parts and drops followObject when a limit is hit. ResetCleco glides the rig back to rest over
 * about a second, and the Button methods capture current poses as limits.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;

public class ManipulatorArm : MonoBehaviour
{
    public static ManipulatorArm instance;

    public Vector2 limitsV;

    public Vector2 limitsH;

    public GameObject verticalMover;
    public GameObject horizontalBar;


    public GameObject followObject;
    public GameObject helper;
    public GameObject verticalHelper;

    public bool toolEnabled;

    public bool rotate;

    Vector3 origPos;

    float offsetDistance;

    private void Start()
    {
        if (!instance)
            instance = this;
        // Runs in Start so that ManipulatorHandle's Awake has already filled its instance.
        origPos = ManipulatorHandle.instance.transform.position;
        offsetDistance = Vector3.Distance(ManipulatorHandle.instance.transform.position,
            ManipulatorHandle.instance.GetComponent<Collider>().bounds.center);
        Debug.Log(offsetDistance);
    }

    private void Update()
    {
        if (!toolEnabled)
            return;
        if (followObject)
        {
            Transform t = followObject.transform;

            // dir points from the handle's collider centre to its pivot; offsetting the follower's
            // position by it roughly places the collider centre, rather than the pivot, on the
            // follower.
            Vector3 dir = ManipulatorHandle.instance.transform.position - 
                          ManipulatorHandle.instance.GetComponent<Collider>().bounds.center;

            Vector3 moveTo = t.position + (dir.normalized * offsetDistance);


            ToolMover(moveTo);
        }

        // Runs even without a follow target, so reset glides are clamped too.
        EnforceTheLimits();
    }

    private void ToolMover(Vector3 pos)
    {
        // The helper is re-zeroed on every call, so it moves at most 0.5 from the parent origin,
        // not from its last position; zeroing local y then flattens it onto the parent's plane.
        helper.transform.localPosition = Vector3.zero;
        helper.transform.position = Vector3.MoveTowards(helper.transform.position, pos, 0.5f);
        Vector3 helperPos = helper.transform.localPosition;
        helper.transform.localPosition = new Vector3(helperPos.x, 0, helperPos.z);
        // After LookAt aims forward at the helper, 90 degrees are subtracted from local yaw.
        verticalMover.transform.LookAt(helper.transform, verticalMover.transform.up);
        verticalMover.transform.localEulerAngles += Vector3.down * 90;

        // The bar moves up to 10 units toward the helper, then 9.5 back toward the origin; with an
        // unscaled parent and the helper 10 or more away, it ends 0.5 from the origin on that
        // line.
        horizontalBar.transform.localPosition = Vector3.zero;
        horizontalBar.transform.position = Vector3.MoveTowards(horizontalBar.transform.position, helper.transform.position, 10);
        Vector3 dir = (-horizontalBar.transform.localPosition).normalized;

        horizontalBar.transform.localPosition += dir * 9.5f;

        // verticalHelper starts from the helper and moves up to 0.5 toward pos; only its local
        // height is used below.
        verticalHelper.transform.position = Vector3.MoveTowards(helper.transform.position, pos, 0.5f);

        Vector3 a = verticalHelper.transform.localPosition;
        Vector3 b = verticalMover.transform.localPosition;
        // The mover keeps its own x and z and takes only verticalHelper's local y.
        verticalMover.transform.localPosition = new Vector3(b.x,a.y,b.z);
    }

    public void ResetCleco(bool disable = false)
    {
        followObject = null;
        StartCoroutine(ResetPos());
        // disable only stops later following in Update; the reset glide runs either way.
        if (disable)
            toolEnabled = false;
    }

    IEnumerator ResetPos()
    {
        // i grows by frame time, so the glide lasts about one second, and each step lerps from the
        // helper's latest position toward origPos.
        for (float i = 0; i < 1; i+= Time.deltaTime)
        {
            // Clears any follow target set during the glide.
            followObject = null;
            ToolMover(Vector3.Lerp(helper.transform.position, origPos, i));
            yield return new WaitForEndOfFrame();
        }
        // i stops short of 1, so this final call lands exactly on origPos.
        ToolMover(origPos);
    }

    void EnforceTheLimits()
    {
        Vector3 verticalPos = verticalMover.transform.localPosition;

        // limitsV holds the minimum in x and the maximum in y; crossing either snaps the mover
        // back and releases followObject.
        if (verticalMover.transform.localPosition.y > limitsV.y)
        {
            verticalMover.transform.localPosition = new Vector3(verticalPos.x, limitsV.y, verticalPos.z);
            followObject = null;
        }
        else if (verticalMover.transform.localPosition.y < limitsV.x)
        {
            verticalMover.transform.localPosition = new Vector3(verticalPos.x, limitsV.x, verticalPos.z);
            followObject = null;
        }

        Vector3 horizontalPos = horizontalBar.transform.localPosition;
        // Same rule along the bar's local x: limitsH.x is the minimum and limitsH.y the maximum.
        if (horizontalBar.transform.localPosition.x > limitsH.y)
        {
            horizontalBar.transform.localPosition = new Vector3(limitsH.y, horizontalPos.y, horizontalPos.z);
            followObject = null;
        }
        else if (horizontalBar.transform.localPosition.x < limitsH.x)
        {
            horizontalBar.transform.localPosition = new Vector3(limitsH.x, horizontalPos.y, horizontalPos.z);
            followObject = null;
        }
    }

    #region EditModesFunctions
    [Button]
    void SetMaximumV()
    {
        // Editor buttons record the current local pose as the matching limit.
        limitsV.y = verticalMover.transform.localPosition.y;
    }
    [Button]
    void SetMinimumV()
    {
        limitsV.x = verticalMover.transform.localPosition.y;
    }

    [Button]
    void SetMaximumH()
    {
        limitsH.y = horizontalBar.transform.localPosition.x;
    }

    [Button]
    void SetMinimumH()
    {
        limitsH.x = horizontalBar.transform.localPosition.x;
    }
    #endregion
}
