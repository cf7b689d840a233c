// Stand-in for the Unity engine (not Unity): engine components that only keep state headless (Animator, which also fires its clips' animation events, AudioSource, Camera, Renderer, LineRenderer, ParticleSystem).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        [NonSerialized] readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();
        [NonSerialized] readonly List<string> m_Played = new List<string>();
        public float speed { get; set; } = 1f;
        /// <summary>The animation events of the controller's clips (as the clip assets hold them): state name, event functionName.</summary>
        [NonSerialized] public readonly List<KeyValuePair<string, string>> events = new List<KeyValuePair<string, string>>();
        /// <summary>Plays the state; its clip's animation events call their functions on this object, as SendMessage does.</summary>
        public void Play(string stateName) { m_Played.Add(stateName); foreach (var e in events) if (e.Key == stateName) gameObject.SendMessage(e.Value); }
        public void SetInteger(string name, int value) => m_Params[name] = value;
        public void SetBool(string name, bool value) => m_Params[name] = value;
        public void SetTrigger(string name) => m_Params[name] = true;
    }

    public class AudioBehaviour : Behaviour { }
    public sealed class AudioSource : AudioBehaviour
    {
        [SerializeField] float m_Volume = 1f;
        public float volume { get => m_Volume; set => m_Volume = Mathf.Clamp01(value); }
        public AudioClip clip { get; set; }
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() => isPlaying = false;
    }

    public sealed class Camera : Behaviour
    {
        public float orthographicSize { get; set; } = 5f;
    }

    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        public Material material { get => m_Material ?? (m_Material = new Material((Shader)null) { name = "Default (Instance)" }); set => m_Material = value; }
        public int sortingOrder { get; set; }
    }
    public sealed class LineRenderer : Renderer
    {
        [SerializeField] List<Vector3> m_Positions = new List<Vector3>();
        public int positionCount
        {
            get => m_Positions.Count;
            set { while (m_Positions.Count < value) m_Positions.Add(Vector3.zero); if (value >= 0 && m_Positions.Count > value) m_Positions.RemoveRange(value, m_Positions.Count - value); }
        }
        public void SetPosition(int index, Vector3 position)
        {
            if (index < 0 || index >= m_Positions.Count) { Debug.LogError("LineRenderer.SetPosition index out of bounds!"); return; }
            m_Positions[index] = position;
        }
    }
    public sealed class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public void Play() { isPlaying = true; isPaused = false; }
        public void Stop() { isPlaying = false; isPaused = false; }
    }
}
