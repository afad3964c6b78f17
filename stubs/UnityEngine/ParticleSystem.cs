// Stand-in for Unity's ParticleSystem: it only knows whether it is playing.
namespace UnityEngine
{
    public class ParticleSystem : Component
    {
        internal bool playing;

        public void Play()
        {
            playing = true;
        }

        public void Stop()
        {
            playing = false;
        }
    }
}
