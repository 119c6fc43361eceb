// Stand-in for Unity's engine (not Unity's code): the objects and components that the game's
// scripts and the host call, written from their callers. Each member does its plain work.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
    public class Object {
        public string name;

        /// <summary>
        /// Clones the whole object behind original with its components: references to its own parts
        /// point at the clone, references to other objects are kept. The clone's scripts get Awake
        /// at once and Start before their first Update.
        /// </summary>
        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
            var source = original as GameObject ?? ((Component)original).gameObject;
            var clone = (GameObject)source.MemberwiseClone();
            clone.name += "(Clone)";
            var own = new Dictionary<object, object> { [source] = clone };
            clone.components = source.components.Select(part => (Component)(own[part] = part.MemberwiseClone())).ToList();
            foreach (var part in clone.components) {
                for (var type = part.GetType(); type != typeof(Object); type = type.BaseType) {
                    foreach (var field in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if (field.GetValue(part) is object value && own.TryGetValue(value, out var mine)) {
                            field.SetValue(part, mine);
                        }
                    }
                }
                if (part is MonoBehaviour script) {
                    script.started = false;
                }
            }
            clone.transform.position = position;
            clone.transform.rotation = rotation;
            Engine.live.Add(clone);
            Engine.Send(clone, "Awake");
            return (Object)own[original];
        }

        /// <summary>
        /// Removes the object from the scene at the end of the frame.
        /// </summary>
        public static void Destroy(Object obj) {
            Engine.doomed.Add((GameObject)obj);
        }
    }

    public class GameObject : Object {
        public string tag = "Untagged";
        internal List<Component> components = new List<Component>();

        /// <summary>
        /// A new object joins the scene; Engine.Prefab takes a template out of it.
        /// </summary>
        public GameObject(string name) {
            this.name = name;
            AddComponent<Transform>();
            Engine.live.Add(this);
        }

        public Transform transform => GetComponent<Transform>();
        public Camera camera => GetComponent<Camera>();

        public T AddComponent<T>() where T : Component, new() {
            var part = new T { gameObject = this };
            components.Add(part);
            return part;
        }

        public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();

        public static GameObject Find(string name) => Engine.live.Find(o => o.name == name);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.live.Where(o => o.tag == tag).ToArray();
    }

    public class Component : Object {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;
        public Renderer renderer => GetComponent<Renderer>();
        public AudioSource audio => GetComponent<AudioSource>();
        public Camera camera => GetComponent<Camera>();
        public string tag { get => gameObject.tag; set => gameObject.tag = value; }
        public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    }

    public class Transform : Component {
        public Vector3 position;
        public Vector3 localScale = new Vector3(1, 1, 1);
        public Quaternion rotation = Quaternion.identity;

        public void Rotate(Vector3 eulerAngles) {
            rotation = rotation * Quaternion.Euler(eulerAngles);
        }
    }

    public class MonoBehaviour : Component {
        internal bool started;
    }

    public class Renderer : Component {
        public bool enabled = true;
        public Material material = new Material();
    }

    public class Material {
        public Vector2 mainTextureOffset;
    }

    public class Camera : Component {
        public float orthographicSize = 5;
    }

    /// <summary>
    /// A box in world units, centred on its object, whose overlaps the engine reports.
    /// </summary>
    public class Collider2D : Component {
        public Vector2 size = new Vector2(1, 1);
    }

    public class Animator : Component {
        private readonly Dictionary<string, float> floats = new Dictionary<string, float>();
        private readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public float GetFloat(string name) => floats.GetValueOrDefault(name);
        public void SetFloat(string name, float value) => floats[name] = value;
        public bool GetBool(string name) => bools.GetValueOrDefault(name);
        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class Texture : Object {
    }

    public class AudioClip : Object {
        public float length;
    }

    /// <summary>
    /// Stands in for the speaker: each sound is printed as "sound " and its clip's name.
    /// </summary>
    public class AudioSource : Component {
        public AudioClip clip;
        public float volume = 1;
        private float playingUntil;

        public bool isPlaying => Time.time < playingUntil;

        public void Play() {
            playingUntil = Time.time + clip.length;
            PlayOneShot(clip);
        }

        public void PlayOneShot(AudioClip sound) {
            Console.WriteLine("sound " + sound.name);
        }
    }
}
