// Stand-in for Unity's AudioSource: no sound; it plays from Play until a clip that doesn't loop
// has run its length, and not while paused.
namespace UnityEngine
{
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1;
        public float spatialBlend;

        bool playing;
        bool paused;
        float started;
        float pausedAt;

        public bool isPlaying => playing && !paused && clip != null && (loop || Runtime.time - started < clip.length);

        public void Play()
        {
            playing = true;
            paused = false;
            started = Runtime.time;
        }

        public void Pause()
        {
            if (!paused)
            {
                paused = true;
                pausedAt = Runtime.time;
            }
        }

        public void UnPause()
        {
            if (paused)
            {
                paused = false;
                started += Runtime.time - pausedAt;
            }
        }
    }
}
