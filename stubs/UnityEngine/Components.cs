// Stand-in for Unity's built-in components the scripts use: Renderer/Material, AudioSource/AudioClip (timed by the
// clip's length), Animation (timed by the clip's length and speed), ParticleSystem, NavMeshAgent (moves its object
// toward the destination each frame), CharacterController, Camera. No rendering, sound or physics happens here.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Material : Object
    {
        public Texture mainTexture;
        public Material() { }
        public Material(Material source) { mainTexture = source.mainTexture; name = source.name; }
    }

    public class Renderer : Component
    {
        public Material sharedMaterial;
        bool ownMaterial;

        public Material material
        {
            get
            {
                if (!ownMaterial) { sharedMaterial = sharedMaterial != null ? new Material(sharedMaterial) : new Material(); ownMaterial = true; }
                return sharedMaterial;
            }
            set { sharedMaterial = value; ownMaterial = true; }
        }
    }

    public class AudioClip : Object
    {
        public float length { get; private set; }
        public AudioClip(string name, float length = 1) { this.name = name; this.length = length; }
    }

    public enum AudioRolloffMode { Logarithmic, Linear, Custom }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop, playOnAwake = true;
        public float volume = 1, minDistance = 1, maxDistance = 500;
        public AudioRolloffMode rolloffMode;
        bool playing;
        float startTime;

        public bool isPlaying { get { return playing && clip != null && (loop || Time.unscaledTime - startTime < clip.length); } }

        public void Play()
        {
            playing = true;
            startTime = Time.unscaledTime;
        }

        public void Stop() { playing = false; }
    }

    public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4 }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        public string name;
        public AnimationClip clip;
        public float speed = 1;
        public WrapMode wrapMode;
        internal float startTime;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationState current;

        public AnimationState this[string name]
        {
            get
            {
                AnimationState s;
                // An unknown name creates a new state with a 1-second clip, whereas Unity's
                // Animation indexer returns null for a name it has no state for.
                if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
                return s;
            }
        }

        public bool isPlaying { get { return current != null && Playing(current); } }

        public bool IsPlaying(string name) { return current != null && current.name == name && Playing(current); }

        static bool Playing(AnimationState s)
        {
            if (s.wrapMode == WrapMode.Loop || s.wrapMode == WrapMode.PingPong) return true;
            float speed = System.Math.Abs(s.speed);
            return speed > 0 && (Time.time - s.startTime) * speed < s.clip.length;
        }

        public bool Play(string name)
        {
            current = this[name];
            current.startTime = Time.time;
            return true;
        }

        /// <summary>
        /// Switches at once, without the blend that Unity's CrossFade performs.
        /// </summary>
        public void CrossFade(string name) { Play(name); }

        public void Stop() { current = null; }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        Vector3 target;
        bool hasPath, stopped;

        public Vector3 destination
        {
            get { return hasPath ? target : transform.position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            stopped = false;
            return true;
        }

        public void Stop() { stopped = true; }

        void Update()
        {
            // Moves in a straight line toward the target, ignoring any navmesh or obstacles,
            // whereas Unity's agent follows a path computed on the navmesh.
            if (hasPath && !stopped) transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }
    }

    public class CharacterController : Collider { }

    public class Camera : Behaviour { }
}
