// Stands in for Unity's engine: a plain replacement written from the scripts' calls, not the engine.
// Scenes by build index, UI components and events, and the frame loop that drives the scripts.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // The host registers a builder for each build index; it makes the scene's objects.
        public static Dictionary<int, Action> builders = new Dictionary<int, Action>();
        public static List<int> loaded = new List<int>();
        internal static int building = -1;
        internal static int active = -1;

        // Replaces whatever is loaded.
        public static void LoadScene(int index)
        {
            foreach (int scene in loaded.ToArray()) Unload(scene);
            PlayerLoop.doomed.Clear();
            active = index;
            Add(index);
        }

        internal static void Add(int index)
        {
            building = index;
            builders[index]();
            building = -1;
            loaded.Add(index);
        }

        internal static void Unload(int index)
        {
            foreach (GameObject g in GameObject.all.ToArray())
                if (g.scene == index && !g.gone) g.Remove();
            loaded.Remove(index);
        }
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Sprite sprite;
        public Color color = new Color(1, 1, 1, 1);
    }

    public class Text : Behaviour
    {
        public string text = "";
    }
}

namespace UnityEngine.EventSystems
{
    public class EventSystem : MonoBehaviour
    {
        public static EventSystem current { get { return FindObjectOfType<EventSystem>(); } }

        public GameObject currentSelectedGameObject { get; private set; }

        public void SetSelectedGameObject(GameObject selected) { currentSelectedGameObject = selected; }
    }

    public class PointerEventData
    {
        public Vector2 position;
        public GameObject pointerDrag;

        public PointerEventData(EventSystem eventSystem) { }
    }

    public interface IPointerClickHandler { void OnPointerClick(PointerEventData eventData); }
    public interface IBeginDragHandler { void OnBeginDrag(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
    public interface IEndDragHandler { void OnEndDrag(PointerEventData eventData); }
    public interface IDropHandler { void OnDrop(PointerEventData eventData); }
}

namespace UnityEngine
{
    public class CanvasGroup : Component
    {
        public bool blocksRaycasts = true;
    }

    public static class PlayerLoop
    {
        internal static List<GameObject> doomed = new List<GameObject>();

        // One frame: Awake and Start for behaviours not yet started, the host's pointer events,
        // physics, Update, OnGUI, then what was destroyed leaves. Objects made during the frame start
        // on the next one.
        public static void Frame(Action pointer)
        {
            GUI.BeginFrame();
            MonoBehaviour[] scripts = Object.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour b in scripts) if (!b.started && b.enabled) Call(b, "Awake", null);
            foreach (MonoBehaviour b in scripts)
            {
                if (b.started || !b.enabled) continue;
                b.started = true;
                Call(b, "Start", null);
            }
            if (pointer != null) pointer();
            Physics.Step();
            foreach (MonoBehaviour b in scripts) if (b.started && b.enabled && !b.gameObject.gone) Call(b, "Update", null);
            foreach (MonoBehaviour b in scripts) if (b.started && b.enabled && !b.gameObject.gone) Call(b, "OnGUI", null);
            GUI.EndFrame();
            foreach (GameObject g in doomed) if (!g.gone) g.Remove();
            doomed.Clear();
        }

        // Sends a message by name to every script of the object, as Unity does.
        internal static void Send(GameObject g, string message, object arg)
        {
            foreach (MonoBehaviour b in g.GetComponents<MonoBehaviour>()) if (b.enabled) Call(b, message, arg);
        }

        static void Call(MonoBehaviour b, string name, object arg)
        {
            MethodInfo m = b.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            if (m != null) m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, arg == null ? null : new[] { arg }, null);
        }
    }
}
