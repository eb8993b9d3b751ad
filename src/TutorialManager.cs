using UnityEngine;

/// <summary>
/// Plays the tutorial narration.
/// </summary>
public class TutorialManager : MonoBehaviour
{
    public static TutorialManager instance;

    public AudioClip narration;

    private AudioSource source;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// Starts the narration again from its beginning.
    /// </summary>
    public void RestartTut()
    {
        if (!source)
        {
            source = gameObject.AddComponent<AudioSource>();
        }
        source.Stop();
        source.clip = narration;
        source.Play();
    }
}
