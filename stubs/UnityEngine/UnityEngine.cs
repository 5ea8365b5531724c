// A stand-in for the Unity engine, which can't be had here: what the scripts in src/ call, and in
// Engine the engine's own part, a scene, frames, bodies and contacts.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public class SerializeField : Attribute
    {
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static Vector2 right => new Vector2(1, 0);
        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);
        public static Vector2 operator -(Vector2 v) => v * -1;
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public enum KeyCode { Escape, LeftShift }

    public enum ForceMode2D { Force, Impulse }

    public class GameObject
    {
        public string name, tag = "Untagged";
        public Transform transform;
        public List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public T AddComponent<T>() where T : Component, new()
        {
            var c = new T { gameObject = this };
            components.Add(c);
            return c;
        }
    }

    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public string name => gameObject.name;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public class Animator : Behaviour
    {
    }

    public class Animation : Behaviour
    {
    }

    public class Transform : Component
    {
        public Vector3 position, localScale = new Vector3(1, 1, 1);
        public void Translate(float x, float y, float z) => position = new Vector3(position.x + x, position.y + y, position.z + z);
    }

    public class Rigidbody2D : Component
    {
        public Vector2 velocity;
        public Vector2 position => new Vector2(transform.position.x, transform.position.y);

        public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force)
        {
            // Mass is ignored here, unlike Unity, which divides the force by the body's mass.
            float f = mode == ForceMode2D.Impulse ? 1 : Time.deltaTime;
            velocity.x += force.x * f;
            velocity.y += force.y * f;
        }
    }

    public class AudioClip
    {
        public string name;
        public float length;
    }

    public class AudioSource : Component
    {
        public AudioClip clip;
        float start;
        public float time => Time.time - start;
        public bool isPlaying => clip != null && time < clip.length;
        public void Play() => start = Time.time;
    }

    public class SpriteRenderer : Component
    {
        public bool flipX;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public static class Input
    {
        /// <summary>
        /// The axis name is ignored here, giving right minus left for any name, unlike Unity, where
        /// each axis has its own inputs.
        /// </summary>
        public static float GetAxisRaw(string axis) => (Engine.keys.Contains("right") ? 1 : 0) - (Engine.keys.Contains("left") ? 1 : 0);
        /// <summary>
        /// Keys and buttons count as down on every frame they are held here, unlike Unity, where
        /// they are true only on the frame they are pressed.
        /// </summary>
        public static bool GetKeyDown(KeyCode key) => Engine.keys.Contains(key == KeyCode.Escape ? "escape" : "shift");
        public static bool GetButtonDown(string button) => Engine.keys.Contains(button.ToLower());
    }

    public static class Time
    {
        /// <summary>
        /// Fixed here, unlike Unity, where deltaTime changes from frame to frame.
        /// </summary>
        public const float deltaTime = 0.02f;
        public static float time;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        public static void Quit() => Engine.quitting = true;
    }

    public static class Engine
    {
        public static List<GameObject> objects = new List<GameObject>();
        public static string scene, next;
        public static Action<string> builder;
        public static bool quitting;
        internal static HashSet<string> keys = new HashSet<string>();
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        public static void Load(string name)
        {
            objects.Clear();
            touching.Clear();
            (scene, next) = (name, null);
            builder(name);
            Call("Awake");
            Call("Start");
        }

        // A frame with these keys held, and a physics step if step is true; a load waits for a step's end.
        public static void Frame(IEnumerable<string> held, bool step = true)
        {
            Time.time += Time.deltaTime;
            keys = new HashSet<string>(held);
            Call("Update");
            if (!step)
            {
                return;
            }
            Call("FixedUpdate");
            foreach (var body in objects.Select(o => o.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                var p = body.transform.position;
                // Gravity is 9.81 and every body stops at y 0 here, unlike Unity, which uses the
                // gravity setting and has no floor.
                body.velocity.y -= 9.81f * Time.deltaTime;
                p.x += body.velocity.x * Time.deltaTime;
                p.y += body.velocity.y * Time.deltaTime;
                if (p.y < 0)
                {
                    p.y = 0;
                    body.velocity.y = 0;
                }
                body.transform.position = p;
            }
            foreach (var a in objects)
            {
                foreach (var b in objects.SkipWhile(o => o != a).Skip(1))
                {
                    var touch = (a.GetComponent<Rigidbody2D>() ?? b.GetComponent<Rigidbody2D>()) != null && Near(a, b, t => t.x) && Near(a, b, t => t.y);
                    if (!touch)
                    {
                        touching.Remove((a, b));
                    }
                    else if (touching.Add((a, b)))
                    {
                        Send(a, "OnCollisionEnter2D", new Collision2D { gameObject = b });
                        Send(b, "OnCollisionEnter2D", new Collision2D { gameObject = a });
                    }
                }
            }
            if (next != null)
            {
                Load(next);
            }
        }

        // Boxes: the position, and the size of the local scale.
        static bool Near(GameObject a, GameObject b, Func<Vector3, float> axis) =>
            Math.Abs(axis(a.transform.position) - axis(b.transform.position)) <= (Math.Abs(axis(a.transform.localScale)) + Math.Abs(axis(b.transform.localScale))) / 2;

        static void Call(string method)
        {
            objects.ToList().ForEach(o => Send(o, method));
        }

        static void Send(GameObject o, string method, params object[] args)
        {
            foreach (var script in o.components.OfType<MonoBehaviour>().Where(s => s.enabled))
            {
                script.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(script, args);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(string name) => Engine.next = name;
    }
}
