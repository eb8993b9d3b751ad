/*
 * Keeps one instance in a static field, destroying only the duplicate component in later Starts.
 * The success clip plays on the required AudioSource, stopping and restarting whatever was
 * playing.
 */
using UnityEngine;
using UnityEngine.Rendering;

[RequireComponent(typeof(AudioSource))]
public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    private AudioSource _as;

    [SerializeField] private AudioClip success;
    // Start is called before the first frame update
    void Start()
    {
        if (instance)
        {
            Destroy(this);
            return;
        }
        instance = this;

        _as = GetComponent<AudioSource>();
    }

    public void PlaySuccessSound()
    {
        _as.Stop();
        _as.clip = success;
        _as.Play();
    }
}
