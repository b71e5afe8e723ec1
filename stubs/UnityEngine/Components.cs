// Stand-in for Unity's built-in components and assets: Animator (with plain stand-in clips),
// colliders, Rigidbody2D, SpriteRenderer, Sprite, AudioSource, AudioClip, ParticleSystem,
// Texture2D, RectTransform and UnityEngine.UI.Text. They keep the values that they are given
// and draw or play nothing.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class RuntimeAnimatorController : Object { }

    /// <summary>A plain stand-in clip: actions at times from the start of its state.</summary>
    public class AnimationClip
    {
        internal readonly List<(float time, Action action)> actions = new List<(float, Action)>();
        public AnimationClip At(float time, Action action) { actions.Add((time, action)); return this; }
    }

    public struct AnimatorStateInfo
    {
        readonly string state;
        internal AnimatorStateInfo(string state) { this.state = state; }
        public bool IsName(string name) { return state == name; }
    }

    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        public float speed = 1f;
        /// <summary>The state that the animator starts in and that Rebind goes back to.</summary>
        public string defaultState = "";
        public readonly Dictionary<string, AnimationClip> clips = new Dictionary<string, AnimationClip>();
        public readonly List<string> triggers = new List<string>();
        string state;
        float stateTime;
        int next;

        public string CurrentState { get { return state ?? defaultState; } }

        /// <summary>Playing the current state again does not restart it.</summary>
        public void Play(string name)
        {
            if (CurrentState == name) return;
            state = name;
            stateTime = 0;
            next = 0;
        }

        public void Rebind()
        {
            state = defaultState;
            stateTime = 0;
            next = 0;
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer) { return new AnimatorStateInfo(CurrentState); }
        public void SetTrigger(string name) { triggers.Add(name); }

        internal void Tick()
        {
            if (!clips.TryGetValue(CurrentState, out AnimationClip clip)) return;
            stateTime += Time.deltaTime * speed;
            string playing = CurrentState;
            while (next < clip.actions.Count && clip.actions[next].time <= stateTime + 1e-5f && CurrentState == playing)
                clip.actions[next++].action();
        }
    }

    public class BoxCollider : Behaviour { }

    public class Collider2D : Behaviour
    {
        public bool isTrigger;
    }

    public class BoxCollider2D : Collider2D
    {
        static int count;
        internal readonly int id = ++count;
        public Vector2 offset;
        public Vector2 size = new Vector2(1, 1);

        /// <summary>Boxes at the position plus the offset turned by the world rotation (a flip about
        /// x turns it to the other side, as in Unity's 2D physics), size times scale.</summary>
        internal bool Overlaps(BoxCollider2D other)
        {
            Vector3 a = transform.position + transform.rotation * offset, b = other.transform.position + other.transform.rotation * other.offset;
            Vector3 sa = transform.lossyScale, sb = other.transform.lossyScale;
            return Math.Abs(a.x - b.x) * 2 < Math.Abs(size.x * sa.x) + Math.Abs(other.size.x * sb.x)
                && Math.Abs(a.y - b.y) * 2 < Math.Abs(size.y * sa.y) + Math.Abs(other.size.y * sb.y);
        }
    }

    public class Rigidbody2D : Component
    {
        public float mass = 1;
        public float gravityScale = 1;
        public bool isKinematic;
    }

    public struct Bounds
    {
        public Vector3 size;
    }

    public class Sprite : Object
    {
        public Bounds bounds = new Bounds { size = Vector3.one };
        public Rect rect = new Rect(0, 0, 100, 100);
        public Sprite(string name) { this.name = name; }
    }

    public class SpriteRenderer : Behaviour
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class AudioClip : Object
    {
        public AudioClip(string name) { this.name = name; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float volume = 1f;
        public float pitch = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>The names of the clips played, in order, for whoever reads the run.</summary>
        public readonly List<string> played = new List<string>();

        public void Play()
        {
            isPlaying = true;
            played.Add(clip == null ? "" : clip.name);
        }

        public void PlayOneShot(AudioClip shot) { played.Add(shot == null ? "" : shot.name); }
    }

    public class ParticleSystem : Component
    {
        public bool isPlaying { get; private set; }
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public void Pause() { isPlaying = false; }
    }

    public enum TextureFormat { RGB24, ARGB32 }

    public class Texture2D : Object
    {
        public int width { get; }
        public int height { get; }
        public Texture2D(int width, int height, TextureFormat format, bool mipmap) { this.width = width; this.height = height; }
        public void ReadPixels(Rect source, int destX, int destY) { }
        public void Apply() { }
    }

    public class RectTransform : Component
    {
        public Vector2 anchoredPosition;
    }
}

namespace UnityEngine.UI
{
    public class Text : Behaviour
    {
        public string text;
    }
}
