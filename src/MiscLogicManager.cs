/*
 * Runs a level's startup sequence and its end-of-level and teleport controls. Start is a coroutine
 * that reads the saved user's mode and hand-tracking settings, waits until loading is done and an
 * object named "Player" exists, and only then hides the unused hand, enables scene physics and
 * raises onLoadingFinished. The teleport methods all act on the teleport array, and the sizing
 * methods use its first element. LevelFailed and LevelEnded both show a popup with an optional
 * time, then invoke OnEnded, and only LevelEnded reveals the replay point.
 */
using System.Collections;
using System.Collections.Generic;
using GILES;
using UnityEngine;
using UnityEngine.Events;
using Valve.VR.InteractionSystem;
using NaughtyAttributes;

public class MiscLogicManager : pb_MonoBehaviourSingleton<MiscLogicManager>
{
    /// <summary>
    /// The numeric order matters, because Start casts the saved TrainingType straight to this enum:
    /// 0 gives Training and 1 gives Exam.
    /// </summary>
    public enum CurrentMode
    {
        Training,
        Exam,
    }

    public CurrentMode mode;
    public GameObject[] right, left, teleport;
    public GameObject handPicker;

    public UnityEvent OnEnded = new UnityEvent();

    internal bool canTeleport = true;
    public event Callback onLoadingFinished;
    public bool previewLock;

    /// <summary>
    /// The awaits run in a fixed order: a short delay, then the end of loading, then the player
    /// object, so the scene setup below only touches objects that already exist.
    /// </summary>
    private IEnumerator Start()
    {
        mode = (CurrentMode)pb_MonoBehaviourSingleton<SavedUser>.instance.TrainingType;
        yield return new WaitForSeconds(0.5f);
        while (pb_MonoBehaviourSingleton<LoadingManager>.instance.isLoading)
        {
            yield return new WaitForEndOfFrame();
        }
        var player = GameObject.Find("Player");
        // Polls every 0.1 seconds with no limit until an object named "Player" appears.
        while (!player)
        {
            yield return new WaitForSeconds(0.1f);
            player = GameObject.Find("Player");
        }

        // A handTracking value of 1 hides the left-hand parts, and any value above 1 hides the
        // right-hand parts. A value of 0 or below leaves both hands visible.
        if (pb_MonoBehaviourSingleton<SavedUser>.instance.handTracking > 0)
        {
            if (pb_MonoBehaviourSingleton<SavedUser>.instance.handTracking == 1)
            {
                if (left != null)
                {
                    foreach (var left_part in left)
                    {
                        left_part.SetActive(false);
                    }
                }
            }
            else
            {
                if (right != null)
                {
                    foreach (var right_part in right)
                    {
                        right_part.SetActive(false);
                    }
                }
            }
        }

        if (pb_MonoBehaviourSingleton<SavedUser>.instance.isEditor)
        {
            handPicker.SetActive(false);
            // Invokes the right-hand selection directly, so no hand has to be picked when running
            // in the editor.
            handPicker.transform.Find("RightCubeTrigger").GetComponent<TrackerHandPicker>()?.onSelected?.Invoke();
        }
        pb_MonoBehaviourSingleton<pb_Scene>.instance.EnablePhysics();
        onLoadingFinished?.Invoke();
        pb_MonoBehaviourSingleton<GILES.Interface.pb_Hierarchy>.instance.RebuildInspector();

        // Positions are reset one frame after physics is enabled and the inspector is rebuilt.
        yield return new WaitForEndOfFrame();
        foreach (var item in pb_MonoBehaviourSingleton<pb_Scene>.instance.transform.GetComponentsInChildren<ThrowableCanDisable>())
        {
            item.ResetPosition();
        }

        System.GC.Collect();
    }

    /// <summary>
    /// Sets the flag and shows or hides every teleport object, so the two always agree.
    /// </summary>
    public void CanUseTeleport(bool value)
    {
        canTeleport = value;
        if (teleport != null)
        {
            foreach (var part in teleport)
            {
                part.SetActive(value);
            }
        }
    }

    /// <summary>
    /// Selects the first teleport object and switches the selection handle to the scale tool, so
    /// the area can be resized by hand.
    /// </summary>
    public void SetTeleportSize()
    {
        pb_Selection.SetSelection(teleport[0]);
        pb_MonoBehaviourSingleton<pb_SelectionHandle>.instance.SetTool(Tool.Scale);
    }
    public void SetTeleportSize(Vector3 size)
    {
        if (teleport[0])
        {
            teleport[0].transform.localScale = size;
        }
    }
    public Vector3 GetTeleportSize()
    {
        // Returns zero when the first teleport object has been destroyed.
        if (!teleport[0])
            return Vector3.zero;
        return teleport[0].transform.localScale;
    }

    public void LevelFailed(float time = 0)
    {
        // A time of 0 leaves out the time line. For a time of 125.5 the minutes are
        // floor(125.5/60)=2, shown as "02", and 125.5%60=5.5 is shown as "05.50", which gives
        // "02:05.50". The Replace turns a comma decimal separator into a dot.
        pb_MonoBehaviourSingleton<VRPopupManager>.instance.SetText(Macro.T("LEVEL_FAILED") + (time == 0 ? "" : "\n" + Macro.T("YOUR_TIME") + ": " + Mathf.FloorToInt(time / 60).ToString("D2") + ":" + (time % 60).ToString("00.00").Replace(',', '.')));
        pb_MonoBehaviourSingleton<VRPopupManager>.instance.ShowPopup();
        // A failure popup hides itself, unlike the one shown by LevelEnded.
        pb_MonoBehaviourSingleton<VRPopupManager>.instance.HideAfter(5);
        OnEnded?.Invoke();
    }

    [Button]
    public void LevelEnded(float time = 0)
    {
        pb_MonoBehaviourSingleton<VRPopupManager>.instance.SetText(Macro.T("LEVEL_ENDED") + (time == 0 ? "" : "\n" + Macro.T("YOUR_TIME") + ": " + Mathf.FloorToInt(time / 60).ToString("D2") + ":" + (time % 60).ToString("00.00").Replace(',', '.')));
        pb_MonoBehaviourSingleton<VRPopupManager>.instance.ShowPopup();

        TurnOnReplayButton();

        OnEnded?.Invoke();
    }

    private static void TurnOnReplayButton()
    {
        var iris = GameObject.Find("iris_position_helper");
        if (!iris)
            return;
        // Passing true also finds inactive children, which the hidden replay point needs. Every
        // child named "ReplayPOI" is activated, and the method returns quietly when the helper
        // object is missing.
        foreach (var poi in iris.transform.GetComponentsInChildren<InteractableHoverEvents>(true))
        {
            if (poi.name == "ReplayPOI")
            {
                poi.gameObject.SetActive(true);
            }
        }
    }
}
