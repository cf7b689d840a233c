// Stand-in for the "Sprite to Particles" asset's UI emitter (not the asset): only its playing state, nothing is drawn.
using UnityEngine;

namespace SpriteParticleEmitter
{
    public class DynamicEmitterUI : MonoBehaviour
    {
        bool playing;

        public void Play() => playing = true;
        public void Stop() => playing = false;
        public bool IsPlaying() => playing;
    }
}
