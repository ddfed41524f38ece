// Stands in for Unity's engine: a plain replacement written from the scripts' calls, not the engine.
// Objects, components and transforms, and the small engine services the scripts call.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Object
    {
        public virtual string name { get; set; }

        // Copies the object with its components and children into the scene.
        public static T Instantiate<T>(T original) where T : Object
        {
            Component part = original as Component;
            GameObject source = part == null ? (GameObject)(Object)original : part.gameObject;
            GameObject copy = source.Copy();
            if (part == null) return (T)(Object)copy;
            return (T)(Object)copy.components[source.components.IndexOf(part)];
        }

        // The object leaves the scene at the end of the frame.
        public static void Destroy(Object obj)
        {
            // Only GameObjects are accepted here, so a component passed in fails the cast. Unity's
            // Destroy removes just that component.
            PlayerLoop.doomed.Add((GameObject)obj);
        }

        public static T FindObjectOfType<T>() where T : Object
        {
            T[] found = FindObjectsOfType<T>();
            return found.Length > 0 ? found[0] : null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject g in GameObject.all)
                foreach (Component c in g.components)
                    if (c is T) found.Add((T)(Object)c);
            return found.ToArray();
        }
    }

    public sealed class GameObject : Object
    {
        // The objects of the loaded scenes, in the order they were made.
        internal static List<GameObject> all = new List<GameObject>();
        internal List<Component> components = new List<Component>();
        internal int scene;
        internal bool gone;
        public string tag = "Untagged";

        // Made while a scene loads, the object belongs to it; made at any other time it is a prefab,
        // kept out of the scene.
        public GameObject(string name) : this(name, SceneManager.building) { }

        GameObject(string name, int scene)
        {
            this.name = name;
            this.scene = scene;
            Attach(new Transform());
            if (scene >= 0) all.Add(this);
        }

        public Transform transform { get { return (Transform)components[0]; } }

        public T AddComponent<T>() where T : Component, new()
        {
            T c = new T();
            c.gameObject = this;
            // A RectTransform takes the place of the Transform.
            if (c is Transform) components[0] = c;
            else components.Add(c);
            return c;
        }

        void Attach(Component c)
        {
            c.gameObject = this;
            components.Add(c);
        }

        public T GetComponent<T>()
        {
            T[] found = GetComponents<T>();
            return found.Length > 0 ? found[0] : default(T);
        }

        public T[] GetComponents<T>()
        {
            List<T> found = new List<T>();
            foreach (Component c in components)
                if (c is T) found.Add((T)(object)c);
            return found.ToArray();
        }

        public static GameObject Find(string name)
        {
            return all.Find(g => g.name == name);
        }

        public static GameObject FindGameObjectWithTag(string tag)
        {
            return all.Find(g => g.tag == tag);
        }

        internal GameObject Copy()
        {
            GameObject copy = new GameObject(name, SceneManager.building >= 0 ? SceneManager.building : SceneManager.active);
            copy.tag = tag;
            copy.components.Clear();
            foreach (Component c in components) copy.Attach(c.Copy());
            foreach (Transform child in transform.children)
                child.gameObject.Copy().transform.Adopt(copy.transform);
            return copy;
        }

        // Takes the object and its children out of the scene.
        internal void Remove()
        {
            foreach (Transform child in transform.children.ToArray()) child.gameObject.Remove();
            gone = true;
            all.Remove(this);
            if (transform.parent != null) transform.parent.children.Remove(transform);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
        public string tag { get { return gameObject.tag; } }
        public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

        public T GetComponent<T>() { return gameObject.GetComponent<T>(); }

        internal virtual Component Copy() { return (Component)MemberwiseClone(); }
    }

    public class Transform : Component
    {
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;
        Transform up;
        internal List<Transform> children = new List<Transform>();

        public Transform parent { get { return up; } set { SetParent(value); } }
        public int childCount { get { return children.Count; } }

        public Transform GetChild(int index) { return children[index]; }

        // The world position and rotation stay as they were.
        public void SetParent(Transform p)
        {
            Vector3 at = position;
            Quaternion turn = rotation;
            if (up != null) up.children.Remove(this);
            up = null;
            if (p != null) Adopt(p);
            position = at;
            rotation = turn;
        }

        internal void Adopt(Transform p)
        {
            up = p;
            p.children.Add(this);
        }

        public Vector3 position
        {
            get { return up == null ? localPosition : up.position + up.rotation * localPosition; }
            set { localPosition = up == null ? value : Quaternion.Inverse(up.rotation) * (value - up.position); }
        }

        public Quaternion rotation
        {
            get { return up == null ? localRotation : up.rotation * localRotation; }
            set { localRotation = up == null ? value : Quaternion.Inverse(up.rotation) * value; }
        }

        // Degrees: the x, y and z that Quaternion.Euler turns into localRotation.
        public Vector3 localEulerAngles
        {
            // The angles here come out between -180 and 180, with x between -90 and 90, whereas
            // Unity reports each in 0 to 360. Unity also allows setting them.
            get
            {
                Quaternion q = localRotation;
                double x = Math.Asin(Math.Clamp(2 * (q.w * q.x - q.y * q.z), -1, 1));
                double y = Math.Atan2(2 * (q.x * q.z + q.w * q.y), 1 - 2 * (q.x * q.x + q.y * q.y));
                double z = Math.Atan2(2 * (q.x * q.y + q.w * q.z), 1 - 2 * (q.x * q.x + q.z * q.z));
                return (float)(180 / Math.PI) * new Vector3((float)x, (float)y, (float)z);
            }
        }

        internal override Component Copy()
        {
            Transform t = (Transform)base.Copy();
            t.up = null;
            t.children = new List<Transform>();
            return t;
        }
    }

    public class RectTransform : Transform { }

    public class Behaviour : Component
    {
        public bool enabled = true;
        internal bool started;

        internal override Component Copy()
        {
            Behaviour b = (Behaviour)base.Copy();
            b.started = false;
            return b;
        }
    }

    public class MonoBehaviour : Behaviour { }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        /// <summary>
        /// The type is ignored here. In Unity, AddComponent of a class marked with this attribute
        /// also adds the required component when it is absent.
        /// </summary>
        public RequireComponent(Type type) { }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
    }

    public static class Time
    {
        /// <summary>
        /// Always 0.02 here, whereas Unity gives the measured time of the last frame.
        /// </summary>
        public static float deltaTime { get { return 0.02f; } }
    }

    public static class Screen
    {
        /// <summary>
        /// A fixed 1280 by 720 here, whereas Unity reports the real screen or window size.
        /// </summary>
        public static int width { get { return 1280; } }
        public static int height { get { return 720; } }
    }

    public static class Application
    {
        // Set by Quit; the host ends when it sees it.
        public static bool quit;

        public static void Quit() { quit = true; }
        public static void LoadLevelAdditive(int index) { SceneManager.Add(index); }
        public static void UnloadLevel(int index) { SceneManager.Unload(index); }
    }

    public class Sprite : Object { }

    public static class Resources
    {
        // Finds the file Resources/<path>.* beside the program.
        public static T Load<T>(string path) where T : Object, new()
        {
            // Only the existence of a matching file is checked, and a new empty object named after
            // the path is returned. Unity loads the asset's contents.
            string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path));
            if (!Directory.Exists(dir)) return null;
            foreach (string file in Directory.GetFiles(dir))
                if (Path.GetFileNameWithoutExtension(file) == Path.GetFileName(path))
                    return new T { name = path };
            return null;
        }
    }
}
