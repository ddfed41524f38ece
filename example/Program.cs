/*
 * Reads typed lines from the console and plays each one: a line either sets held keys, mouse
 * buttons, mouse motion and pointer position, or names one UI pointer action, and then runs one or
 * more frames through PlayerLoop.Frame. After each line a one-line summary of the scene state is
 * printed. Main calls Begin once to reset the shared statics, register the scenes and load scene
 * 0, then loops Play until input ends or Application.quit is set. Play rebuilds the Input statics
 * from scratch on every line, and Show finds what it reports by object names, tags and component
 * types.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The engine's host part: plays the scenes frame by frame from typed lines and prints what a
/// player would see after each line.
/// </summary>
public static class Program
{
    /// <summary>
    /// The words a line may use for keys. "shift" maps to LeftShift only, and a word that is
    /// neither here nor one of the mouse forms is skipped without notice.
    /// </summary>
    static readonly Dictionary<string, KeyCode> keys = new Dictionary<string, KeyCode> {
        { "w", KeyCode.W }, { "a", KeyCode.A }, { "s", KeyCode.S }, { "d", KeyCode.D },
        { "q", KeyCode.Q }, { "e", KeyCode.E }, { "c", KeyCode.C }, { "k", KeyCode.K },
        { "p", KeyCode.P }, { "y", KeyCode.Y }, { "t", KeyCode.T }, { "u", KeyCode.U },
        { "space", KeyCode.Space }, { "shift", KeyCode.LeftShift } };

    public static void Main()
    {
        Begin();
        Console.WriteLine(Show());
        string line;
        // ReadLine gives null at end of input, which ends the loop. Application.quit is tested
        // first, so a quit during the last line stops the loop before it waits for more input.
        while (!Application.quit && (line = Console.ReadLine()) != null)
            Console.WriteLine(Play(line));
    }

    // Starts the game as it starts the first time: the menu loaded and the shared values unset.
    public static void Begin()
    {
        // Static fields keep their values across scene loads, so they are set back here before the
        // menu loads.
        controller.pause = false;
        day_light.daytime = false;
        day_light.day_speed = 1;
        Application.quit = false;
        GUI.color = new Color(1, 1, 1, 1);
        // Register makes the prefabs and fills SceneManager.builders with Menu and Game, so it
        // comes before LoadScene(0).
        Scenes.Register();
        SceneManager.LoadScene(0);
        PlayerLoop.Frame(null);
    }

    // Plays one line: `[N] keys mx=.. my=.. at=x,y lmb rmb` for N frames, or one pointer action and
    // a frame; then tells what the player sees.
    public static string Play(string line)
    {
        // RemoveEmptyEntries lets words be split by any run of spaces. An empty line gives no
        // words and still plays one frame with nothing held.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // Keys, buttons and mouse motion not named again on this line are released. mousePosition
        // is not reset, so the pointer stays where the last at= left it.
        Input.held.Clear();
        Input.buttons = new bool[2];
        Input.mouseX = Input.mouseY = 0;
        int frames = 1;
        // A leading integer is the frame count, and the rest is read from index 1. When TryParse
        // fails it sets frames to 0, which the frame loop raises to 1. For example, "30 w shift"
        // holds W and LeftShift for 30 frames, and "w" gives frames 0 and so plays one frame.
        int first = words.Length > 0 && int.TryParse(words[0], out frames) ? 1 : 0;
        Action pointer = null;
        // A pointer action needs exactly its word count: "click Start", "slot 3" or "drag 0 4".
        // Any other use of these words falls through to the key loop, which ignores them. The
        // lambda runs inside the frame, not here.
        if (words.Length == first + 2 && (words[first] == "click" || words[first] == "slot")) pointer = () => Act(words[first], words[first + 1], null);
        else if (words.Length == first + 3 && words[first] == "drag") pointer = () => Act("drag", words[first + 1], words[first + 2]);
        else
        {
            for (int i = first; i < words.Length; i++)
            {
                string w = words[i];
                if (keys.ContainsKey(w)) Input.held.Add(keys[w]);
                else if (w == "lmb" || w == "rmb") Input.buttons[w == "lmb" ? 0 : 1] = true;
                else if (w.StartsWith("mx=")) Input.mouseX = Parse(w.Substring(3));
                else if (w.StartsWith("my=")) Input.mouseY = Parse(w.Substring(3));
                else if (w.StartsWith("at="))
                {
                    string[] xy = w.Substring(3).Split(',');
                    // A missing y part makes xy[1] throw, and float.Parse throws on a part that is
                    // not a number.
                    Input.mousePosition = new Vector3(Parse(xy[0]), Parse(xy[1]), 0);
                }
            }
        }
        // Math.Max makes a count of 0 or below still play one frame. A quit during a frame skips
        // the frames that remain.
        for (int i = 0; i < Math.Max(frames, 1) && !Application.quit; i++)
        {
            // Keys and buttons go down on the first frame of the line only.
            Input.down = i == 0 ? new HashSet<KeyCode>(Input.held) : new HashSet<KeyCode>();
            // Cloning keeps buttonsDown a separate array from buttons, so clearing it on later
            // frames leaves the held buttons intact.
            Input.buttonsDown = i == 0 ? (bool[])Input.buttons.Clone() : new bool[2];
            // The pointer action goes only to the first frame, so a click or drag happens once
            // however many frames the line asks for.
            PlayerLoop.Frame(i == 0 ? pointer : null);
        }
        return Show();
    }

    // The pointer on the UI, during the frame as Unity's EventSystem does it: click a named object,
    // click an inventory slot, drag one slot's item onto another.
    static void Act(string what, string a, string b)
    {
        PointerEventData e = new PointerEventData(EventSystem.current);
        if (what == "click")
        {
            // Find matches the exact name and returns the first such object in creation order. An
            // unknown name does nothing.
            GameObject target = GameObject.Find(a);
            if (target == null) return;
            // Click handlers on disabled behaviours are skipped. The call wired in Scenes.onClick
            // runs after the component handlers.
            foreach (IPointerClickHandler h in target.GetComponents<IPointerClickHandler>())
                if (((Behaviour)h).enabled) h.OnPointerClick(e);
            if (Scenes.onClick.ContainsKey(target)) Scenes.onClick[target]();
            return;
        }
        // Slot and drag actions need the object tagged InventoryManager, which only Scenes.Game
        // creates, so in the menu they do nothing.
        GameObject manager = GameObject.FindGameObjectWithTag("InventoryManager");
        if (manager == null) return;
        List<GameObject> slots = manager.GetComponent<Inventory>().slots;
        // The number indexes Inventory.slots in its own order. A non-number or an out-of-range
        // index throws.
        GameObject from = slots[int.Parse(a)];
        if (what == "slot")
        {
            EventSystem.current.SetSelectedGameObject(from);
            Get_slot_id id = UnityEngine.Object.FindObjectOfType<Get_slot_id>();
            id.Find_id();
            id.Find_amount();
            return;
        }
        // An empty slot has no item child, so there is nothing to drag. Show reads the same child
        // to list a slot.
        if (from.transform.childCount == 0) return;
        GameObject to = slots[int.Parse(b)];
        // The drag is replayed in Unity's event order: begin, drag, drop on the target slot, end.
        // The pointer is placed at the target slot's world x and y.
        e.pointerDrag = from.transform.GetChild(0).gameObject;
        e.position = new Vector2(to.transform.position.x, to.transform.position.y);
        e.pointerDrag.GetComponent<IBeginDragHandler>().OnBeginDrag(e);
        e.pointerDrag.GetComponent<IDragHandler>().OnDrag(e);
        to.GetComponent<IDropHandler>().OnDrop(e);
        e.pointerDrag.GetComponent<IEndDragHandler>().OnEndDrag(e);
    }

    // One line of what the player sees.
    public static string Show()
    {
        List<string> parts = new List<string>();
        parts.Add("scenes " + string.Join(",", SceneManager.loaded) + (controller.pause ? " paused" : ""));
        GameObject viking = GameObject.Find("Viking_Sword");
        // This block appears only while Viking_Sword exists, so the menu prints just its scenes,
        // background, windows and sounds.
        if (viking != null)
        {
            Transform v = viking.transform;
            // Facing is the yaw of the rotated forward axis (0,0,1), taken as Atan2(x, z) in
            // degrees: 0 means +z and 90 means +x. For example, ahead = (1,0,0) gives Atan2(1,0) =
            // 90.
            Vector3 ahead = v.rotation * new Vector3(0, 0, 1);
            parts.Add("viking " + Text(v.position) + " facing " + Number(Math.Atan2(ahead.x, ahead.z) * 180 / Math.PI));
            parts.Add("camera " + Text(Camera.main.transform.localPosition));
            parts.Add(day_light.daytime ? "day" : "night");
            Transform blood = GameObject.Find("blood").transform;
            // Hearts are the children of blood whose Image is enabled. The game scene makes five
            // of them.
            int hearts = 0;
            for (int i = 0; i < blood.childCount; i++)
                if (blood.GetChild(i).GetComponent<Image>().enabled) hearts++;
            parts.Add("hearts " + hearts);
            parts.Add("dragons " + UnityEngine.Object.FindObjectsOfType<dragon_control>().Length);
            // Blocks are box colliders on objects tagged dirt, stone or gold_ore. The Register
            // prefabs are kept out of GameObject.all, so only blocks placed in a scene count.
            int blocks = 0;
            foreach (BoxCollider c in UnityEngine.Object.FindObjectsOfType<BoxCollider>())
                if (c.tag == "dirt" || c.tag == "stone" || c.tag == "gold_ore") blocks++;
            parts.Add("blocks " + blocks);
            List<string> slots = new List<string>();
            foreach (GameObject s in GameObject.FindGameObjectWithTag("InventoryManager").GetComponent<Inventory>().slots)
            {
                // An empty slot shows "-". A filled one shows the item's Name and amount, plus
                // "hidden" when the item's Image is disabled.
                if (s.transform.childCount == 0) { slots.Add("-"); continue; }
                ItemData data = s.transform.GetChild(0).GetComponent<ItemData>();
                slots.Add(data.item.Name + " " + data.amount + (data.GetComponent<Image>().enabled ? "" : " hidden"));
            }
            parts.Add("slots " + string.Join(", ", slots));
        }
        GameObject image = GameObject.Find("BackgroundImage");
        if (image != null)
        {
            Color c = image.GetComponent<Image>().color;
            // Each colour part is capped at 1 for display, so a value pushed above 1 prints as 1.
            parts.Add("background " + Number(Math.Min(c.r, 1)) + "," + Number(Math.Min(c.g, 1)) + "," + Number(Math.Min(c.b, 1)));
        }
        // Each window drawn this frame is listed with the one shared GUI.color alpha, because
        // windows keep no alpha of their own.
        foreach (string title in GUI.windows) parts.Add("window " + title + " alpha " + Number(Math.Min(GUI.color.a, 1)));
        List<string> playing = new List<string>();
        foreach (AudioSource a in UnityEngine.Object.FindObjectsOfType<AudioSource>())
            if (a.isPlaying) playing.Add(a.name + (a.clip != null ? " " + a.clip.name : ""));
        if (playing.Count > 0) parts.Add("playing " + string.Join(", ", playing));
        return string.Join(" | ", parts);
    }

    static string Text(Vector3 v)
    {
        return Number(v.x) + "," + Number(v.y) + "," + Number(v.z);
    }

    static string Number(double d)
    {
        // The value is rounded to two places and printed with "." whatever the machine's culture.
        // Math.Round rounds halves to even, so 0.125 prints as 0.12.
        return Math.Round(d, 2).ToString(CultureInfo.InvariantCulture);
    }

    static float Parse(string s)
    {
        // Invariant culture makes "0.5" parse the same on every machine. Text that is not a number
        // throws.
        return float.Parse(s, CultureInfo.InvariantCulture);
    }
}
