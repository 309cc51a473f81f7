// Stands in for Unity: game objects, their components and the messages sent between them.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name;

        public static Object Instantiate(Object original)
        {
            Component component = original as Component;
            GameObject source = component != null ? component.gameObject : (GameObject)original;
            GameObject copy = source.Copy(null);
            copy.name = source.name + "(Clone)";
            foreach (GameObject o in copy.Tree().ToArray())
                foreach (MonoBehaviour script in o.components.OfType<MonoBehaviour>().ToArray())
                    Scene.Call(script, "Awake", null);
            return component == null ? copy : copy.components[source.components.IndexOf(component)];
        }

        public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
        {
            GameObject copy = (GameObject)Instantiate(original);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            return copy;
        }

        public static void Destroy(GameObject obj, float t = 0)
        {
            Scene.dying[obj] = Time.time + t;
        }
    }

    public class GameObject : Object
    {
        public string tag = "Untagged";
        public Transform transform;
        internal List<Component> components = new List<Component>();

        public GameObject(string name)
        {
            this.name = name;
            transform = new Transform { gameObject = this };
            Scene.roots.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            if (component is MonoBehaviour script && Scene.Holds(this))
                Scene.Call(script, "Awake", null);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
        public Component GetComponent(string type) => components.FirstOrDefault(c => c.GetType().Name == type);
        public bool CompareTag(string tag) => this.tag == tag;

        public void SendMessage(string methodName, object value = null)
        {
            // A message that no script takes is dropped silently here, whereas Unity's default
            // option reports an error when nothing receives it.
            foreach (MonoBehaviour script in components.OfType<MonoBehaviour>().ToArray())
                Scene.Call(script, methodName, value);
        }

        public void SendMessageUpwards(string methodName, object value = null)
        {
            for (Transform t = transform; t != null; t = t.parent)
                t.gameObject.SendMessage(methodName, value);
        }

        public void BroadcastMessage(string methodName, object value = null)
        {
            foreach (GameObject o in Tree().ToArray())
                o.SendMessage(methodName, value);
        }

        public IEnumerable<GameObject> Tree()
        {
            yield return this;
            foreach (Transform child in transform.children)
                foreach (GameObject o in child.gameObject.Tree())
                    yield return o;
        }

        internal GameObject Copy(Transform parent)
        {
            GameObject copy = new GameObject(name) { tag = tag };
            copy.transform.position = transform.position;
            copy.transform.rotation = transform.rotation;
            if (parent != null)
                copy.transform.parent = parent;
            foreach (Component c in components)
                copy.components.Add(c.CopyTo(copy));
            foreach (Transform child in transform.children)
                child.gameObject.Copy(copy.transform);
            return copy;
        }
    }

    public class Component : Object
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>() => gameObject.GetComponent<T>();
        public Component GetComponent(string type) => gameObject.GetComponent(type);
        public void SendMessageUpwards(string methodName, object value = null) => gameObject.SendMessageUpwards(methodName, value);
        public void BroadcastMessage(string methodName, object value = null) => gameObject.BroadcastMessage(methodName, value);

        internal Component CopyTo(GameObject copy)
        {
            // MemberwiseClone leaves fields that point into the copied tree pointing at the
            // originals, whereas Unity's Instantiate redirects such references to the clones.
            Component component = (Component)MemberwiseClone();
            component.gameObject = copy;
            return component;
        }
    }

    public class Transform : Component
    {
        public Quaternion rotation = Quaternion.identity;
        internal List<Transform> children = new List<Transform>();
        Vector3 world;
        Transform up;

        public Vector3 position
        {
            get { return world; }
            set
            {
                foreach (Transform child in children)
                    child.position += value - world;
                world = value;
            }
        }

        public Transform parent
        {
            get { return up; }
            set
            {
                if (up != null)
                    up.children.Remove(this);
                else
                    Scene.roots.Remove(gameObject);
                // Setting null throws here, since the new parent is used without a check; Unity
                // accepts null and makes the object a root.
                up = value;
                up.children.Add(this);
            }
        }

        public void Translate(float x, float y, float z)
        {
            position += rotation * new Vector3(x, y, z);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool started;

        public static void print(object message) => Debug.Log(message);
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 centerOfMass;

        public Vector3 position
        {
            get { return transform.position; }
            set { transform.position = value; }
        }

        // A force over one physics step of Unity's default 0.02 s, on a mass of 1.
        public void AddForce(Vector3 force)
        {
            velocity += force * 0.02f;
        }
    }

    public class Collider : Component
    {
    }

    public class Material : Object
    {
        public Vector2 mainTextureOffset;
    }

    public class Renderer : Component
    {
        public Material material = new Material();
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public float pitch = 1;
        public AudioClip[] played = { };
        public bool isPlaying { get; private set; }

        public void Play() => isPlaying = true;
        public void Stop() => isPlaying = false;

        /// <summary>
        /// This only records the clip; volumeScale is ignored.
        /// </summary>
        public void PlayOneShot(AudioClip clip, float volumeScale)
        {
            played = played.Append(clip).ToArray();
        }
    }

    public class Canvas : Behaviour
    {
    }

    public class GUISkin : Object
    {
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
    }

    public class Slider : Behaviour
    {
        public float value;
    }

    public class Text : Behaviour
    {
        public string text;
    }
}
