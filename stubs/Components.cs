// Stand-in for Unity (UnityEngine): the built-in components, time, input, log and application
// calls the scripts use. The console stands in for the speaker.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public float drag;
        private Vector2? target;

        public Vector2 position
        {
            get => transform.position;
            set => transform.position = new Vector3(value.x, value.y, transform.position.z);
        }

        /// <summary>The body gets there in the next physics step.</summary>
        public void MovePosition(Vector2 position)
        {
            target = position;
        }

        internal void Step(float step)
        {
            position = target ?? position + velocity * step;
            target = null;
            velocity = velocity * (1f / (1f + drag * step));
        }
    }

    /// <summary>A box of size around its object (moved by offset); a trigger only reports contacts.</summary>
    public class Collider2D : Behaviour
    {
        public bool isTrigger;
        public Vector2 size = new Vector2(1, 1);
        public Vector2 offset;

        internal bool Overlaps(Collider2D other)
        {
            Vector2 gap = (Vector2)transform.position + offset - ((Vector2)other.transform.position + other.offset);
            return Math.Abs(gap.x) < (size.x + other.size.x) / 2 && Math.Abs(gap.y) < (size.y + other.size.y) / 2;
        }
    }

    public class BoxCollider2D : Collider2D
    {
    }

    /// <summary>
    /// Unity's CapsuleCollider2D has a rounded capsule shape. In this stub it is the same
    /// axis-aligned box as Collider2D, tested as a rectangle of its size.
    /// </summary>
    public class CapsuleCollider2D : Collider2D
    {
    }

    public class Collision2D
    {
        public Collision2D(Collider2D collider)
        {
            this.collider = collider;
        }

        public Collider2D collider { get; }
        public GameObject gameObject => collider.gameObject;
        public Transform transform => collider.transform;
    }

    public class Animator : Component
    {
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();

        public void SetBool(string name, bool value) => bools[name] = value;
        public bool GetBool(string name) => bools.TryGetValue(name, out bool value) && value;
        public void SetFloat(string name, float value) => floats[name] = value;
        public float GetFloat(string name) => floats.TryGetValue(name, out float value) ? value : 0;
    }

    public class AudioSource : Component
    {
        public void Play()
        {
            Console.WriteLine($"♪ {name}");
        }
    }

    public class SpriteRenderer : Component
    {
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Camera : Component
    {
        public float fieldOfView = 60;
    }

    public static class Time
    {
        public static float timeScale = 1;
        public static float deltaTime => Engine.FrameLength * timeScale;
        public static float fixedDeltaTime => Engine.FrameLength;
    }

    /// <summary>
    /// Unity's KeyCode covers the whole keyboard, but this stub has only these four keys, so Host's
    /// "key" command rejects any other name.
    /// </summary>
    public enum KeyCode
    {
        I,
        K,
        L,
        O
    }

    public static class Input
    {
        private static readonly HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        private static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();

        /// <summary>True during the one frame after the host pressed the key.</summary>
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);

        public static void Press(KeyCode key) => pressed.Add(key);

        internal static void BeginFrame()
        {
            down.Clear();
            down.UnionWith(pressed);
            pressed.Clear();
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    /// <summary>
    /// In Unity, Application.quitting is an event raised when the application quits. Here it is a
    /// settable flag that Quit sets and Host reads as Done.
    /// </summary>
    public static class Application
    {
        /// <summary>Set once the game asked to quit; the host then stops.</summary>
        public static bool quitting { get; set; }

        public static void Quit()
        {
            quitting = true;
        }
    }
}
