using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the level again once the current one has been cleared.
/// </summary>
public class LevelEditorOnLoaded : MonoBehaviour
{
    /// <summary>
    /// Build index of the scene that plays the level.
    /// </summary>
    public int levelScene = 2;

    /// <summary>
    /// The load is requested before the first yield, so it goes on even if the caller is destroyed.
    /// </summary>
    public IEnumerator Replay()
    {
        yield return SceneManager.LoadSceneAsync(levelScene);
    }
}
