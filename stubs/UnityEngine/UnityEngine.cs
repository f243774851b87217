// Stand-in for the Unity engine, not Unity itself: only the members that the game's scripts and
// examples/Play call, each doing its plain real work (objects, frames, time, keys, a small 2D physics).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        // A copy with the original's tag and a copy of each component, placed at the parent's position.
        public static GameObject Instantiate(GameObject original, Transform parent)
        {
            // Unlike Unity, the copy keeps the original's name without "(Clone)" and its
            // components are shallow member copies. Its children are not copied, and it sits
            // exactly at the parent's position where Unity keeps the original's offset from the
            // parent.
            var copy = new GameObject(original.name) { tag = original.tag };
            foreach (var component in original.components.Where(c => c is not Transform))
                copy.Attach((Component)component.MemberwiseClone());
            copy.transform.parent = parent;
            copy.transform.position = parent.position;
            return copy;
        }

        public static void Destroy(GameObject obj) => Engine.destroyed.Add(obj);
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public readonly Transform transform;
        internal readonly List<Component> components = new();
        bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);
        public void SetActive(bool value) => active = value;
        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

        internal Component Attach(Component component)
        {
            component.gameObject = this;
            if (component is Behaviour behaviour) behaviour.started = false;
            components.Add(component);
            return component;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Transform : Component
    {
        /// <summary>
        /// A world position. Unlike Unity, a child here does not move when its parent moves.
        /// </summary>
        public Vector2 position;
        public Transform parent;
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;
    }

    public class MonoBehaviour : Behaviour
    {
        public static void print(object message) => Debug.Log(message);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
    }

    // A box of the given size around the object's position.
    public class Collider2D : Component
    {
        public Vector2 size = new(1, 1);
        public bool isTrigger;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public record struct Vector2(float x, float y);

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new(1, 1, 1, 1);
        public static Color green => new(0, 1, 0, 1);
    }

    public static class Time
    {
        public static float timeScale = 1;
        /// <summary>
        /// Each frame lasts exactly 0.02 s before scaling, while Unity's deltaTime follows the real
        /// frame time.
        /// </summary>
        public static float deltaTime => Engine.frameTime * timeScale;
    }

    public enum KeyCode { Space, Escape }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) => Engine.keysDown.Contains(key);
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    // Unity's player loop, and what the host calls to drive it: the registered scenes, the key presses, one frame.
    public static class Engine
    {
        public const float frameTime = 0.02f;
        const float gravity = 9.81f, contact = 0.01f;
        public static readonly Dictionary<string, Action> scenes = new();
        public static string sceneName;
        public static readonly List<GameObject> objects = new(); // the scene; a prefab is kept out of it
        internal static readonly HashSet<GameObject> destroyed = new();
        internal static readonly HashSet<KeyCode> keysDown = new();
        static readonly HashSet<KeyCode> pressed = new();
        static HashSet<(Collider2D, Collider2D)> touching = new();

        public static void Press(KeyCode key) => pressed.Add(key);

        public static void Frame()
        {
            keysDown.Clear();
            keysDown.UnionWith(pressed);
            pressed.Clear();
            Physics();
            foreach (var behaviour in objects.ToList().SelectMany(o => o.components.OfType<MonoBehaviour>()))
            {
                if (!behaviour.enabled || !behaviour.gameObject.activeInHierarchy) continue;
                if (!behaviour.started)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
                Call(behaviour, "Update");
            }
            objects.RemoveAll(destroyed.Contains);
            destroyed.Clear();
        }

        // Bodies fall and move; a falling body stops on top of what it lands on; pairs that begin to touch get a message.
        static void Physics()
        {
            var colliders = objects.Where(o => o.activeInHierarchy).Select(o => o.GetComponent<Collider2D>()).Where(c => c != null).ToList();
            var now = new HashSet<(Collider2D, Collider2D)>();
            foreach (var a in colliders)
            {
                var body = a.GetComponent<Rigidbody2D>();
                if (body == null) continue;
                var t = a.transform;
                float bottom = t.position.y - a.size.y / 2;
                body.velocity.y -= gravity * Time.deltaTime;
                t.position = new Vector2(t.position.x + body.velocity.x * Time.deltaTime, t.position.y + body.velocity.y * Time.deltaTime);
                foreach (var b in colliders.Where(b => b != a && Touch(a, b)))
                {
                    float top = b.transform.position.y + b.size.y / 2;
                    // Only a landing from above is resolved. Unlike Unity's physics, which pushes
                    // solid colliders apart on any side, a solid body that meets one from the side
                    // or below passes through it and only gets the enter message.
                    if (!a.isTrigger && !b.isTrigger && body.velocity.y <= 0 && bottom >= top - contact)
                    {
                        t.position = new Vector2(t.position.x, top + a.size.y / 2);
                        body.velocity.y = 0;
                    }
                    now.Add((a, b));
                }
            }
            foreach (var (a, b) in now.Except(touching).ToList())
            {
                if (a.isTrigger || b.isTrigger)
                {
                    Send(a.gameObject, "OnTriggerEnter2D", b);
                    Send(b.gameObject, "OnTriggerEnter2D", a);
                }
                else
                {
                    Send(a.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = b.gameObject });
                    Send(b.gameObject, "OnCollisionEnter2D", new Collision2D { gameObject = a.gameObject });
                }
            }
            touching = now;
        }

        static bool Touch(Collider2D a, Collider2D b) =>
            Math.Abs(a.transform.position.x - b.transform.position.x) <= (a.size.x + b.size.x) / 2 + contact &&
            Math.Abs(a.transform.position.y - b.transform.position.y) <= (a.size.y + b.size.y) / 2 + contact;

        // Calls the message on each script of the object.
        static void Send(GameObject target, string message, object arg)
        {
            foreach (var script in target.components.OfType<MonoBehaviour>().ToList()) Call(script, message, arg);
        }

        // Calls the message by name, even a private one; an exception is logged, as Unity does.
        static void Call(MonoBehaviour script, string message, params object[] args)
        {
            try
            {
                script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
            }
            catch (TargetInvocationException e)
            {
                Debug.Log(e.InnerException);
            }
        }
    }
}
