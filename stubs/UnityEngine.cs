// A plain stand-in for the Unity engine, not the engine: only the members that src/ calls, a scene
// of live objects, and a frame that runs the scripts and sends them their 2D collision messages.
// No sound, picture or animation is rendered.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    public enum KeyCode { W, A, S, D }

    public struct Quaternion
    {
        public static Quaternion identity;
    }

    public struct Vector2
    {
        public float x;
        public float y;

        public Vector2(float x, float y)
        {
            this.x = x;
            this.y = y;
        }

        public static Vector2 operator *(Vector2 v, float f) => new Vector2(v.x * f, v.y * f);

        public static Vector2 MoveTowards(Vector2 current, Vector2 target, float maxDistanceDelta)
        {
            float dx = target.x - current.x, dy = target.y - current.y, distance = MathF.Sqrt(dx * dx + dy * dy);
            if (distance <= maxDistanceDelta)
            {
                return target;
            }
            return new Vector2(current.x + dx / distance * maxDistanceDelta, current.y + dy / distance * maxDistanceDelta);
        }
    }

    public static class Time
    {
        public static float deltaTime;
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        // The top is left out.
        public static int Range(int min, int max) => random.Next(min, max);
    }

    public static class Input
    {
        public static HashSet<KeyCode> held = new HashSet<KeyCode>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public class Sprite
    {
        public string name;
    }

    public class AudioSource
    {
        public bool isPlaying;
        public float pitch = 1f;

        public void Play() => isPlaying = true;

        public void Stop() => isPlaying = false;
    }

    public class Animator
    {
        public Dictionary<string, bool> values = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => values[name] = value;

        /// <summary>
        /// A trigger stays true in this stub, unlike Unity, where a transition that uses it resets
        /// it.
        /// </summary>
        public void SetTrigger(string name) => values[name] = true;
    }

    public class Collision2D
    {
        public GameObject gameObject;
    }

    public class Component
    {
        public GameObject gameObject;

        public Transform transform => gameObject.transform;

        internal Component CopyTo(GameObject owner)
        {
            Component copy = (Component)MemberwiseClone();
            copy.gameObject = owner;
            return copy;
        }
    }

    public class Transform : Component
    {
        public Vector2 position;

        public void Translate(Vector2 translation) => position = new Vector2(position.x + translation.x, position.y + translation.y);
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        // Copies the template with its components and their field values into the scene.
        public static GameObject Instantiate(GameObject original, Vector2 position, Quaternion rotation)
        {
            GameObject copy = original.Copy();
            copy.transform.position = position;
            Engine.scene.Add(copy);
            return copy;
        }

        /// <summary>
        /// Removes the object at once in this stub, unlike Unity, which destroys it only after the
        /// current Update loop.
        /// </summary>
        public static void Destroy(GameObject obj) => Engine.scene.Remove(obj);
    }

    public class GameObject
    {
        public string tag;
        public bool active = true;
        // The collider's width and height; none means no collider.
        public Vector2 size;
        internal List<Component> components = new List<Component>();

        public GameObject()
        {
            AddComponent<Transform>();
        }

        public Transform transform => GetComponent<Transform>();

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public bool CompareTag(string other) => tag == other;

        internal GameObject Copy()
        {
            GameObject copy = (GameObject)MemberwiseClone();
            copy.components = components.Select(c => c.CopyTo(copy)).ToList();
            return copy;
        }

        /// <summary>
        /// An undefined tag gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.scene.Where(o => o.active && o.tag == tag).ToArray();

        public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    }

    // The engine's loop: the live objects, and one frame over them.
    public static class Engine
    {
        public static List<GameObject> scene = new List<GameObject>();
        static HashSet<(GameObject, GameObject)> touching = new HashSet<(GameObject, GameObject)>();

        public static void Frame(float deltaTime)
        {
            Time.deltaTime = deltaTime;
            foreach (MonoBehaviour script in Scripts(scene.Where(o => o.active)))
            {
                if (!script.started)
                {
                    script.started = true;
                    Send(script, "Start");
                }
                Send(script, "Update");
            }

            // Collisions are found after every Update here, while Unity sends collision messages
            // from its physics step before Update; any active object with a size collides, with no
            // Rigidbody2D, which Unity needs on one of the pair.
            List<GameObject> boxes = scene.Where(o => o.active && o.size.x > 0).ToList();
            HashSet<(GameObject, GameObject)> now = new HashSet<(GameObject, GameObject)>();
            foreach (GameObject a in boxes)
            {
                foreach (GameObject b in boxes.Skip(boxes.IndexOf(a) + 1))
                {
                    Vector2 p = a.transform.position, q = b.transform.position;
                    if (Math.Abs(p.x - q.x) < (a.size.x + b.size.x) / 2 && Math.Abs(p.y - q.y) < (a.size.y + b.size.y) / 2)
                    {
                        now.Add((a, b));
                    }
                }
            }
            foreach ((GameObject a, GameObject b) in now)
            {
                // No OnCollisionExit2D is ever sent when a pair parts, unlike Unity, which sends
                // one.
                string message = touching.Contains((a, b)) ? "OnCollisionStay2D" : "OnCollisionEnter2D";
                foreach ((GameObject self, GameObject other) in new[] { (a, b), (b, a) })
                {
                    foreach (MonoBehaviour script in Scripts(new[] { self }))
                    {
                        Send(script, message, new Collision2D { gameObject = other });
                    }
                }
            }
            touching = now;
        }

        static List<MonoBehaviour> Scripts(IEnumerable<GameObject> objects) => objects.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

        // The scripts' messages are private methods, found by name as the engine finds them.
        static void Send(MonoBehaviour script, string message, params object[] arguments) =>
            script.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(script, arguments);
    }
}

namespace UnityEngine.UI
{
    public class Image : Component
    {
        public Sprite sprite;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI
    {
        public string text;
    }
}
