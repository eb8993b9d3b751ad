using GILES;
using UnityEngine;

/// <summary>
/// The signed-in user's settings for this session and the start of the current level.
/// </summary>
public class SavedUser : pb_MonoBehaviourSingleton<SavedUser>
{
    public bool isTutorial;

    /// <summary>
    /// 0 is Training, 1 is Exam (cast to MiscLogicManager.CurrentMode).
    /// </summary>
    public int TrainingType;

    /// <summary>
    /// 0 keeps both hands, 1 hides the left parts, any other positive value the right parts.
    /// </summary>
    public int handTracking;

    public bool isEditor;
    public bool isQuality;
    public float levelStartTime;

    /// <summary>
    /// The session's user outlives scene loads.
    /// </summary>
    protected override void Awake()
    {
        base.Awake();
        DontDestroyOnLoad(gameObject);
    }

    public void LevelStarted()
    {
        levelStartTime = Time.time;
    }
}
