/*
 * Builds the menu and game scenes from code. Register makes prefab objects while no scene is
 * building, which keeps them out of the scene lists, and stores Menu and Game as the builders for
 * indices 0 and 1. Each builder creates objects, adds components and fills the fields that scripts
 * expect, setting private ones by reflection. Menu clicks that no component handles are wired into
 * onClick, which Program.Act calls after a click. Names and tags chosen here are what Program.Show
 * and Act look objects up by, so renaming one changes what they find.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's two scenes in code, as Unity would load them from its scene files.
/// </summary>
public static class Scenes
{
    // The calls that the scenes wire to their buttons' clicks.
    public static Dictionary<GameObject, Action> onClick = new Dictionary<GameObject, Action>();

    /// <summary>
    /// Prefabs made by Register, which Game hands to spawners and scripts. Each call to Register
    /// replaces them.
    /// </summary>
    static GameObject dirt, stone, gold_ore, dragon, shield, slot, item;

    // Makes the prefabs (outside a scene load, so they stay out of the scene) and registers the
    // scenes under their build indices.
    public static void Register()
    {
        dirt = Block("dirt");
        stone = Block("stone");
        gold_ore = Block("gold_ore");
        dragon = new GameObject("dragon");
        dragon.AddComponent<Animator>();
        dragon.AddComponent<BoxCollider>();
        dragon.AddComponent<dragon_control>();
        shield = new GameObject("shield");
        // Slot and Item are the UI prefabs Inventory is given to copy. The item starts with amount
        // 1 and a Text child.
        slot = Ui("Slot", null);
        slot.AddComponent<Image>();
        slot.AddComponent<SlotScript>();
        item = Ui("Item", null);
        item.AddComponent<Image>();
        item.AddComponent<CanvasGroup>();
        item.AddComponent<ItemData>().amount = 1;
        Ui("Text", item.transform).AddComponent<Text>();
        // The builders are only stored here, not called.
        SceneManager.builders[0] = Menu;
        SceneManager.builders[1] = Game;
    }

    // Scene 0: the menu.
    static void Menu()
    {
        new GameObject("EventSystem").AddComponent<EventSystem>();
        Transform canvas = Ui("Canvas", null).transform;
        // BackgroundImage is the name Show reads the background colour from.
        GameObject image = Ui("BackgroundImage", canvas);
        image.AddComponent<Image>();
        background back = image.AddComponent<background>();
        Ui("Start", canvas).AddComponent<Start_Button>();
        Ui("Pause", canvas).AddComponent<Pause_Button>();
        Ui("Exit", canvas).AddComponent<Exit_Button>();
        help window = new GameObject("help").AddComponent<help>();
        // Background and Help carry no click component of their own. Their clicks reach
        // back.Change_color and window.window only through onClick.
        onClick[Ui("Background", canvas)] = back.Change_color;
        onClick[Ui("Help", canvas)] = window.window;
    }

    // Scene 1: the game.
    static void Game()
    {
        // Viking_Sword is the name Show checks to decide whether to print the game part. It starts
        // at (0.5, 1.5, 0.5).
        GameObject viking = new GameObject("Viking_Sword");
        viking.transform.localPosition = new Vector3(0.5f, 1.5f, 0.5f);
        viking.AddComponent<AudioSource>();
        viking.AddComponent<Animator>();
        viking.AddComponent<Rigidbody>();
        viking.AddComponent<CapsuleCollider>();
        viking.AddComponent<BoxCollider>().size = new Vector3(1, 2, 1);
        controller control = viking.AddComponent<controller>();
        jump jumping = viking.AddComponent<jump>();
        Viking_Audio steps = viking.AddComponent<Viking_Audio>();
        mouse_control mouse = viking.AddComponent<mouse_control>();
        // Each sound source sits on its own child object and is shared by two scripts. controller
        // and Viking_Audio both hold Walking and Running, and jump and Viking_Audio both hold
        // Jumping, so each pair acts on the same source.
        control.WalkingSource = steps.WalkingSource = Child("Walking", viking.transform).AddComponent<AudioSource>();
        control.RunningSource = steps.RunningSource = Child("Running", viking.transform).AddComponent<AudioSource>();
        jumping.JumpingSource = steps.JumpingSource = Child("Jumping", viking.transform).AddComponent<AudioSource>();

        // The camera is a child placed at the viking's origin, so it moves and turns with it. Show
        // prints its localPosition relative to the viking.
        GameObject eye = Child("Main Camera", viking.transform);
        eye.tag = "MainCamera";
        eye.AddComponent<Camera>();
        eye.AddComponent<perspective>();

        new GameObject("Sun").AddComponent<day_light>().day_time = 100;

        GameObject ground = new GameObject("Ground");
        ground.tag = "ground";
        ground.AddComponent<BoxCollider>().size = new Vector3(100, 1, 100);

        dirt_spawner blocks = new GameObject("Block spawner").AddComponent<dirt_spawner>();
        // The spawner's fields point at the Register prefabs rather than scene objects, so what it
        // spawns are copies of objects outside the scene.
        blocks.transform.localPosition = new Vector3(60, 0, 0);
        blocks.dirt = dirt.transform;
        blocks.stone = stone.transform;
        blocks.gold_ore = gold_ore.transform;
        // Three blocks start in a row at y 1 and z 7.5: gold_ore at x -0.5, dirt at 0.5 and stone
        // at 1.5.
        Block("dirt").transform.localPosition = new Vector3(0.5f, 1, 7.5f);
        Block("stone").transform.localPosition = new Vector3(1.5f, 1, 7.5f);
        Block("gold_ore").transform.localPosition = new Vector3(-0.5f, 1, 7.5f);

        new GameObject("Dragon spawner").AddComponent<enemy_spawner>().dragon = dragon.transform;

        Transform canvas = Ui("Canvas", null).transform;
        Transform blood = Ui("blood", canvas).transform;
        // Five hearts, which Show counts as the enabled Images under blood.
        for (int i = 0; i < 5; i++) Ui("heart", blood).AddComponent<Image>();
        // The Slot Panel is nested inside Inventory Panel and given to Inventory as invertory,
        // together with the Slot and Item prefabs to copy.
        GameObject slots = Ui("Slot Panel", Ui("Inventory Panel", canvas).transform);
        GameObject manager = new GameObject("Inventory");
        manager.tag = "InventoryManager";
        manager.AddComponent<ItemDatabase>();
        Inventory inventory = manager.AddComponent<Inventory>();
        inventory.slot = slot;
        inventory.invItem = item;
        inventory.invertory = slots;
        // mouse_control gets its own Get_slot_id object. It is the only one in the scene, so it is
        // the one Act finds.
        mouse.get_id = new GameObject("Get_slot_id");
        mouse.get_id.AddComponent<Get_slot_id>();
        mouse.dirt = dirt;
        mouse.stone = stone;
        mouse.gold_ore = gold_ore;

        new GameObject("Flashlight").AddComponent<flashlight>();
        new GameObject("Shield spawner").AddComponent<Viking_Shield>().shield = shield.transform;

        // The house is a 6 by 4 by 6 trigger volume centred at (-8, 2.5, 0.5). Its door is placed
        // at local x 3.5, against a half-width of 3, so it sits 0.5 beyond the face toward +x.
        GameObject house = new GameObject("House");
        house.transform.localPosition = new Vector3(-8, 2.5f, 0.5f);
        BoxCollider room = house.AddComponent<BoxCollider>();
        room.size = new Vector3(6, 4, 6);
        room.isTrigger = true;
        house.AddComponent<house>();
        GameObject door = Child("Door", house.transform);
        door.transform.localPosition = new Vector3(3.5f, -1, 0);
        door.AddComponent<BoxCollider>().size = new Vector3(1, 2, 0.2f);
        door.AddComponent<trigger>().player = viking;

        GameObject music = new GameObject("Music");
        music.AddComponent<AudioSource>();
        audio bgm = music.AddComponent<audio>();
        // clip1 and clip2 are private fields of audio, so reflection sets them, with clips named
        // bgm1 and bgm2.
        Serialize(bgm, "clip1", new AudioClip { name = "bgm1" });
        Serialize(bgm, "clip2", new AudioClip { name = "bgm2" });

        new GameObject("EventSystem").AddComponent<EventSystem>();
    }

    // A unit cube with a box collider, tagged with its kind.
    static GameObject Block(string tag)
    {
        // The block's name and tag are the same, so both Show's tag count and name lookups see its
        // kind.
        GameObject block = new GameObject(tag);
        block.tag = tag;
        block.AddComponent<BoxCollider>();
        return block;
    }

    static GameObject Ui(string name, Transform parent)
    {
        GameObject g = new GameObject(name);
        // Adding a RectTransform replaces the plain Transform, so the SetParent that follows acts
        // on the RectTransform.
        g.AddComponent<RectTransform>();
        if (parent != null) g.transform.SetParent(parent);
        return g;
    }

    static GameObject Child(string name, Transform parent)
    {
        GameObject g = new GameObject(name);
        // SetParent keeps the world position, so the local position is zeroed afterwards to put
        // the child exactly at its parent's origin.
        g.transform.SetParent(parent);
        g.transform.localPosition = new Vector3();
        return g;
    }

    // Sets a private serialized field, as the Inspector would.
    static void Serialize(object script, string field, object value)
    {
        // Only non-public instance fields are searched. A wrong name makes GetField return null,
        // and SetValue then throws.
        script.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(script, value);
    }
}
