// Stand-in for the Unity engine: built-in components (animator, audio, sprites, 2D bodies) and assets.
using System.Collections.Generic;

namespace UnityEngine
{
    public class TextAsset : Object
    {
        public TextAsset(string text) { this.text = text; }
        public string text { get; }
        public override string ToString() => text;
    }
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class RuntimeAnimatorController : Object { }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state, float time) { this.state = state; normalizedTime = time; }
        /// <summary>Grows by deltaTime each frame (every state lasts 1 s).</summary>
        public float normalizedTime { get; }
        public bool IsName(string name) => state != null && (name == state || name.EndsWith("." + state));
    }

    /// <summary>Parameters and a current state; no graph. Play/PlayInFixedTime enter the named state, a trigger at the next step.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        Dictionary<string, object> pars = new Dictionary<string, object>();
        HashSet<string> triggers = new HashSet<string>();
        string state = "";
        float time;

        /// <summary>Host API: the name of the current state ("" before any).</summary>
        public string currentState => state;
        /// <summary>Host API: a parameter's value (bool, int or float), or null when never set.</summary>
        public object GetParameter(string name) => pars.TryGetValue(name, out var v) ? v : null;

        public void SetBool(string name, bool value) => pars[name] = value;
        public bool GetBool(string name) => GetParameter(name) is bool b && b;
        public void SetInteger(string name, int value) => pars[name] = value;
        public int GetInteger(string name) => GetParameter(name) is int i ? i : 0;
        /// <summary>Sets the trigger; the next step uses it up to enter the state of that name, unless already in it.</summary>
        public void SetTrigger(string name) { pars[name] = true; triggers.Add(name); }
        public void ResetTrigger(string name) => pars[name] = false;

        /// <summary>Without a time: restarts only when entering another state.</summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            if (!float.IsNegativeInfinity(normalizedTime)) Enter(stateName, normalizedTime);
            else if (state != stateName) Enter(stateName, 0);
        }
        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity) =>
            Play(stateName, layer, fixedTime);

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex) => new AnimatorStateInfo(state, time);

        void Enter(string name, float t) { state = name; time = t; }
        internal void Step(float dt)
        {
            foreach (string t in triggers) if (GetBool(t) && state != t) { pars[t] = false; Enter(t, 0); }
            time += dt;
        }
        internal override void Cloned() { pars = new Dictionary<string, object>(pars); triggers = new HashSet<string>(triggers); }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1, pitch = 1;
        public bool loop;
        public bool isPlaying { get; private set; }
        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;
        public void PlayOneShot(AudioClip clip, float volumeScale = 1) { }
    }

    public class Renderer : Behaviour
    {
        public int sortingOrder;
        public string sortingLayerName = "Default";
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
    }

    /// <summary>No solver: each frame velocity *= 1 - drag*dt (not below 0), then position += velocity*dt unless kinematic.</summary>
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag, mass = 1, gravityScale = 1;
        public bool isKinematic;
        public void AddForce(Vector2 force) => velocity += force / mass * Time.fixedDeltaTime;

        internal void Step(float dt)
        {
            float k = 1 - drag * dt;
            velocity *= k < 0 ? 0 : k;
            if (!isKinematic) transform.position += (Vector3)(velocity * dt);
        }
    }

    public class Collision2D
    {
        public GameObject gameObject { get; internal set; }
    }
}
