// Stand-in for Unity's audio: a clip is only its length, a source "plays" for that long in game time; no sound.
namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        private AudioClip()
        {
        }

        public float length { get; private set; }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = (float)lengthSamples / frequency };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        private float end = float.NegativeInfinity;

        public AudioClip clip { get; set; }
        public bool isPlaying => clip != null && Time.time < end;

        public void Play()
        {
            end = clip != null ? Time.time + clip.length : float.NegativeInfinity;
        }

        public void Stop()
        {
            end = float.NegativeInfinity;
        }
    }
}
