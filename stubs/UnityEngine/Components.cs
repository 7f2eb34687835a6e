// Stand-in for the Unity engine (UnityEngine): rendering, sound, particles, animation and camera
// components. No renderer and no audio output: they keep the state the game's scripts set and read.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }

    public class Renderer : Component
    {
        public bool enabled = true;
        public int sortingOrder;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class ParticleSystemRenderer : Renderer { }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1, pitch = 1;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop or Pause here, even for a clip that does not loop,
        /// whereas Unity clears it when the clip ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public class ParticleSystem : Component
    {
        public struct Particle { public Vector3 velocity; public float lifetime, startLifetime; }
        public float emissionRate = 10, startLifetime = 5, startSize = 1;
        public int particleCount { get { return particles.Count; } }
        public bool isPlaying { get; private set; }
        public bool isPaused { get; private set; }
        public bool isStopped { get { return !isPlaying && !isPaused; } }
        readonly List<Particle> particles = new List<Particle>();
        /// <summary>
        /// Play emits nothing in this stub; only SetParticles fills the list, where Unity spawns
        /// particles while playing.
        /// </summary>
        public void Play() { isPlaying = true; isPaused = false; }
        public void Stop() { isPlaying = false; isPaused = false; }
        public void Pause() { isPlaying = false; isPaused = true; }
        public int GetParticles(Particle[] into)
        {
            int n = System.Math.Min(into.Length, particles.Count);
            particles.CopyTo(0, into, 0, n);
            return n;
        }
        public void SetParticles(Particle[] from, int size)
        {
            particles.Clear();
            for (int i = 0; i < size; i++) particles.Add(from[i]);
        }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        readonly HashSet<string> triggers = new HashSet<string>();
        public void SetTrigger(string name) { triggers.Add(name); }
        /// <summary>Not a Unity API: whether a trigger was set (no state machine consumes it here).</summary>
        public bool IsTriggered(string name) { return triggers.Contains(name); }
    }

    public class Camera : Behaviour
    {
        public float orthographicSize = 5;
        public float aspect { get { return (float)Screen.width / Screen.height; } }
        public static Camera main
        {
            get
            {
                foreach (Camera c in Object.FindObjectsOfType<Camera>())
                    if (c.enabled && c.tag == "MainCamera") return c;
                return null;
            }
        }
        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 d = p - transform.position;
            // Orthographic and unrotated only, while Unity applies the camera's rotation and
            // perspective projection.
            return new Vector3((d.x / (orthographicSize * aspect) + 1) / 2 * Screen.width, (d.y / orthographicSize + 1) / 2 * Screen.height, d.z);
        }
    }
}
