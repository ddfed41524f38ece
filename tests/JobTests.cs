/*
 * Plays the example game through Program.Play input lines and checks what each line leaves behind
 * in the scenes, the inventory, the GUI and the audio sources. Helpers look up the Viking and the
 * inventory again on every use. They turn a world point into the `at=` pointer position by
 * inverting Camera.ScreenPointToRay, and pick the turn key that faces the Viking toward a target.
 * Game() must come before the game-scene tests, because scripts made during a frame only start on
 * the next one. Log swaps the console output to capture what a step prints.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

/// <summary>
/// One test a job of JOBS.md, played through the scenes that example/ builds, then the rules the jobs
/// rest on. The tests share the engine's static state, so they stay in one class and run in turn;
/// each starts with Program.Begin, which sets that state back.
/// </summary>
public class JobTests
{
    /// <summary>
    /// Found by name on every read, so the getter follows the new Viking after a scene reload or
    /// restart.
    /// </summary>
    static Transform Viking { get { return GameObject.Find("Viking_Sword").transform; } }
    /// <summary>
    /// Looked up by tag each time for the same reason; the Inventory script is expected on the
    /// object tagged InventoryManager.
    /// </summary>
    static Inventory Inv { get { return GameObject.FindGameObjectWithTag("InventoryManager").GetComponent<Inventory>(); } }
    /// <summary>
    /// Fixed world points ahead of the Viking's start, which the mining and placing tests aim the
    /// pointer at.
    /// </summary>
    static readonly Vector3 dirtAhead = new Vector3(0.5f, 0.6f, 7.1f), stoneAhead = new Vector3(1.5f, 0.6f, 7.1f);

    // The menu's Start clicked, and the game scene's first frame.
    static void Game()
    {
        Program.Begin();
        Program.Play("click Start");
        // The empty line gives one more frame, in which the game scene's scripts get Awake and
        // Start, since PlayerLoop.Frame starts objects made during a frame only on the next one.
        Program.Play("");
    }

    // The pointer on a point of the world, as the input line's `at=x,y`.
    static string At(Vector3 world)
    {
        Transform eye = Camera.main.transform;
        // The point in the camera's own axes, where z is the distance in front of it.
        Vector3 v = Quaternion.Inverse(eye.rotation) * (world - eye.position);
        // The inverse of ScreenPointToRay: a direction whose x/z equals tan 30° lands on the top
        // or right edge at height/2 pixels from centre. For example, v = (0, 0, 5) gives the exact
        // screen centre.
        double k = Math.Tan(Math.PI / 6) / (Screen.height / 2);
        // Invariant formatting keeps the decimal point a dot whatever the culture, so the input
        // line parses the same everywhere.
        return FormattableString.Invariant($"at={Screen.width / 2 + v.x / v.z / k},{Screen.height / 2 + v.y / v.z / k}");
    }

    // The key that turns the Viking toward a point, or null once it faces it.
    static string Turn(Vector3 target)
    {
        // The heading to the target in degrees, 0 along +z and growing toward +x, matching the
        // Atan2(x, z) form the tests use for the Viking's facing.
        double yaw = Math.Atan2(target.x - Viking.position.x, target.z - Viking.position.z) * 180 / Math.PI;
        // IEEERemainder wraps the difference into -180..180. For example, 350 - 10 = 340 becomes
        // -20, so "q" is chosen instead of a 340-degree turn the other way.
        double off = Math.IEEERemainder(yaw - Viking.GetComponent<controller>().yk, 360);
        // A 3-degree dead band stops the turn loops from swinging back and forth around the
        // target.
        return Math.Abs(off) <= 3 ? null : off > 0 ? "e" : "q";
    }

    static ItemData Item(int slot)
    {
        Transform s = Inv.slots[slot].transform;
        // Null when the slot holds no child, that is, when no item object sits in it.
        return s.childCount == 0 ? null : s.GetChild(0).GetComponent<ItemData>();
    }

    /// <summary>
    /// Counts BoxCollider components with the tag, so a block counts once for each box it carries.
    /// </summary>
    static int Blocks(string tag) { return Object.FindObjectsOfType<BoxCollider>().Count(c => c.tag == tag); }
    static dragon_control[] Dragons() { return Object.FindObjectsOfType<dragon_control>(); }

    static string Log(Action act)
    {
        TextWriter was = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        // The finally block puts the console back even when the action throws, so later tests
        // write to the real output.
        try { act(); } finally { Console.SetOut(was); }
        return log.ToString();
    }

    [Fact]
    public void Start_Button_loads_the_game_scene()
    {
        Program.Begin();
        Program.Play("click Start");
        // LoadScene unloads every loaded scene before adding the new one, so only the game scene's
        // index remains.
        Assert.Equal(new[] { 1 }, SceneManager.loaded);
        Assert.NotNull(GameObject.Find("Viking_Sword"));
        Assert.Null(GameObject.Find("Start"));
    }

    [Fact]
    public void Exit_Button_logs_quit_and_ends_the_host()
    {
        TextReader was = Console.In;
        // Two input lines for Main. The check below shows that the line after Exit was never acted
        // on.
        Console.SetIn(new StringReader("click Exit\nclick Start\n"));
        string output = Log(Program.Main);
        Console.SetIn(was);
        Assert.Contains("quit" + Environment.NewLine, output);
        Assert.DoesNotContain("scenes 1", output);
    }

    [Fact]
    public void Pause_Button_unloads_the_menu_scene()
    {
        Program.Begin();
        Program.Play("click Pause");
        // Pause in the menu leaves no scene loaded at all.
        Assert.Empty(SceneManager.loaded);
        Assert.Null(GameObject.Find("Start"));
    }

    [Fact]
    public void Background_button_turns_the_image_black_then_white()
    {
        Program.Begin();
        Image image = GameObject.Find("BackgroundImage").GetComponent<Image>();
        Program.Play("click Background");
        // Black is checked by the channels summing to zero; white, after the second click, by each
        // channel reaching 1.
        Assert.Equal(0, image.color.r + image.color.g + image.color.b);
        Program.Play("click Background");
        Assert.True(image.color.r >= 1 && image.color.g >= 1 && image.color.b >= 1);
    }

    [Fact]
    public void Help_window_fades_in_drags_and_closes_on_its_button()
    {
        Program.Begin();
        Program.Play("click Help");
        Assert.Equal(new[] { "操作說明" }, GUI.windows);
        Assert.Contains("WASD", GUI.labels[0]);
        // Alpha is 0.02 after the click's frame; 49 more frames at that step bring it to about 1.
        Assert.Equal(0.02f, GUI.color.a, 3);
        Program.Play("49");
        Assert.True(GUI.color.a >= 0.99f);
        // Dragged 300 pixels right, the window's 確認 button is no longer at (640, 230).
        Program.Play("lmb at=300,420");
        // Press at x 300 and move to x 600, so the window is dragged 300 pixels to the right.
        Program.Play("lmb at=600,420");
        Program.Play("");
        // A click where the button used to be must leave the window open.
        Program.Play("lmb at=640,230");
        Program.Play("");
        Assert.Single(GUI.windows);
        // The old button position plus the 300-pixel drag, which closes the window.
        Program.Play("lmb at=940,230");
        Program.Play("");
        Assert.Empty(GUI.windows);
    }

    [Fact]
    public void Controller_walks_runs_turns_and_looks()
    {
        Game();
        controller control = Viking.GetComponent<controller>();
        Animator animator = Viking.GetComponent<Animator>();
        Program.Play("10 w");
        // From the start at z 0.5, ten walking frames reach 2.5, a move of 2.
        Assert.Equal(2.5f, Viking.position.z, 3);
        Assert.Equal(10, animator.GetFloat("speed"));
        Assert.True(control.WalkingSource.isPlaying);
        Program.Play("10 w shift");
        // Ten running frames move 10, five times the walk, in step with speed going from 10 to 50.
        Assert.Equal(12.5f, Viking.position.z, 3);
        Assert.Equal(50, animator.GetFloat("speed"));
        Assert.True(control.RunningSource.isPlaying);
        Program.Play("30 e");
        Program.Play("10 d");
        // After the turn, ten frames of d bring z back by 2, to 10.5.
        Assert.Equal(10.5f, Viking.position.z, 3);
        Program.Play("10 mx=-1");
        Vector3 ahead = Viking.rotation * new Vector3(0, 0, 1);
        // The facing is measured as Atan2(x, z) in degrees, the same form Turn uses.
        Assert.Equal(60, Math.Atan2(ahead.x, ahead.z) * 180 / Math.PI, 3);
        Program.Play("100 my=-1");
        Assert.Equal(-1, (Camera.main.transform.rotation * new Vector3(0, 0, 1)).y, 3);
        Program.Play("200 my=1");
        Assert.Equal(1, (Camera.main.transform.rotation * new Vector3(0, 0, 1)).y, 3);
    }

    [Fact]
    public void Jump_only_from_the_ground()
    {
        Game();
        // Log captures the console, so the JUMP line shows that the jump was taken.
        Assert.Contains("JUMP", Log(() => Program.Play("space")));
        Assert.True(Viking.GetComponent<jump>().JumpingSource.isPlaying);
        Program.Play("10");
        Assert.True(Viking.position.y > 3);
        // Still in the air ten frames later, a second space must not jump.
        Assert.DoesNotContain("JUMP", Log(() => Program.Play("space")));
        Program.Play("150");
        // After 150 frames the Viking rests on the ground at height 1.5, where Physics.Step sets
        // it on the box below; from there it may jump again.
        Assert.Equal(1.5f, Viking.position.y, 2);
        Assert.Contains("JUMP", Log(() => Program.Play("space")));
    }

    [Fact]
    public void Controller_pauses_resumes_restarts_and_quits_by_keys()
    {
        Game();
        Program.Play("p");
        Assert.True(controller.pause);
        // The menu scene is added beside the game scene instead of replacing it, so the game scene
        // keeps its state.
        Assert.Equal(new[] { 1, 0 }, SceneManager.loaded);
        Program.Play("10 w");
        // The position from the start is unchanged, so walking does nothing while paused.
        Assert.Equal(0.5f, Viking.position.z, 3);
        Assert.False(Object.FindObjectOfType<Start_Button>().enabled);
        Program.Play("p");
        Assert.False(controller.pause);
        Assert.Equal(new[] { 1 }, SceneManager.loaded);
        Program.Play("10 w");
        Program.Play("p");
        Program.Play("s");
        Assert.False(controller.pause);
        Assert.Equal(new[] { 1 }, SceneManager.loaded);
        // Pausing and then s brings the Viking back to its start even after it walked, and the
        // menu scene is gone again.
        Assert.Equal(0.5f, Viking.position.z, 3);
        Program.Play("");
        Program.Play("p");
        Program.Play("e");
        Assert.True(Application.quit);

        // Off the ground's edge, falling below y = -100 pauses the same way.
        Game();
        // Running off the ground's edge for 400 frames is expected to fall far enough to pause.
        Program.Play("400 w shift");
        Assert.True(controller.pause);
        Assert.Equal(new[] { 1, 0 }, SceneManager.loaded);
    }

    [Fact]
    public void Day_light_circles_faster_with_k_and_stands_while_paused()
    {
        Game();
        day_light light = Object.FindObjectOfType<day_light>();
        Transform sun = light.transform;
        Func<double> angle = () => Math.Atan2(sun.localPosition.y, sun.localPosition.z);
        double start = angle();
        Program.Play("10");
        double step = angle() - start;
        // A turn takes day_time seconds.
        Assert.Equal(2 * Math.PI * 10 * Time.deltaTime / light.day_time, step, 4);
        // The angle is taken in the sun's local y/z plane; k gives five times the base step, and k
        // with shift fifteen times.
        start = angle();
        Program.Play("10 k");
        Assert.Equal(5 * step, angle() - start, 4);
        start = angle();
        Program.Play("10 k shift");
        Assert.Equal(15 * step, angle() - start, 4);
        Program.Play("p");
        start = angle();
        Program.Play("10");
        Assert.Equal(start, angle());
        Program.Play("p");
        Assert.True(day_light.daytime);
        // Night falls when the sun has gone half way round.
        while (day_light.daytime) Program.Play("k shift");
        // At nightfall the sun is below the horizon and at the far side of its circle in z.
        Assert.True(sun.localPosition.y <= 0 && sun.localPosition.z < -1999);
    }

    [Fact]
    public void Dragons_come_at_night_chase_and_bite_until_the_game_pauses()
    {
        Game();
        // The scene's first frame has one dragon, and it is gone after the next frame.
        Assert.Single(Dragons());
        Program.Play("");
        Assert.Empty(Dragons());
        while (day_light.daytime) Program.Play("k shift");
        Program.Play("");
        // Night brings a random number of dragons within this range.
        Assert.InRange(Dragons().Length, 5, 9);

        // The Viking goes under the nearest dragon and waits there.
        bool chased = false;
        // The loop is capped at 3000 frames, so it ends even if the bites never pause the game.
        for (int i = 0; i < 3000 && !controller.pause; i++)
        {
            Transform d = Dragons().Select(x => x.transform).OrderBy(x => Vector3.Distance(x.position, Viking.position)).First();
            Vector3 was = d.position, to = d.position - Viking.position;
            // The Viking turns first, then walks only while the dragon is more than 1 away across
            // the ground, so it ends up standing beneath it.
            string key = Turn(d.position) ?? (to.x * to.x + to.z * to.z > 1 ? "w" : "");
            Program.Play(key);
            float dist = Vector3.Distance(was, Viking.position);
            // The dragon's facing and the direction from the dragon to the Viking, compared below
            // within 0.01 radians.
            Vector3 ahead = d.rotation * new Vector3(0, 0, 1), back = Viking.position - d.position;
            // While the Viking stands, the dragon's heading still points at it after the step.
            if (dist > 3 && dist < 20 && key != "w")
                chased |= Vector3.Distance(d.position, Viking.position) < dist
                    && Math.Abs(Math.IEEERemainder(Math.Atan2(ahead.x, ahead.z) - Math.Atan2(back.x, back.z), 2 * Math.PI)) < 0.01;
        }
        // At least one step has to show a dragon closing in while facing the standing Viking.
        Assert.True(chased);
        Transform blood = GameObject.Find("blood").transform;
        // With all five blood images hidden, the game is expected to have paused into the menu
        // scene.
        Assert.All(Enumerable.Range(0, 5), i => Assert.False(blood.GetChild(i).GetComponent<Image>().enabled));
        Assert.True(controller.pause);
        Assert.Equal(new[] { 1, 0 }, SceneManager.loaded);
    }

    [Fact]
    public void Dirt_spawner_scatters_each_kind_of_block()
    {
        Game();
        Transform spawner = Object.FindObjectOfType<dirt_spawner>().transform;
        Transform[] blocks = Enumerable.Range(0, spawner.childCount).Select(spawner.GetChild).ToArray();
        int dirt = blocks.Count(b => b.tag == "dirt");
        Assert.InRange(dirt, 20, 49);
        // The three kinds come in equal numbers, all within 25 of the spawner on x and z.
        Assert.Equal(dirt, blocks.Count(b => b.tag == "stone"));
        Assert.Equal(dirt, blocks.Count(b => b.tag == "gold_ore"));
        Assert.All(blocks, b => Assert.True(Math.Abs(b.localPosition.x) <= 25 && Math.Abs(b.localPosition.z) <= 25));
    }

    [Fact]
    public void Mouse_control_mines_the_block_and_a_dragon()
    {
        Game();
        int dirt = Blocks("dirt");
        Program.Play("lmb " + At(dirtAhead));
        // Clicking the dirt ahead removes one dirt block and puts one Dirt into slot 0.
        Assert.Equal(dirt - 1, Blocks("dirt"));
        Assert.Equal("Dirt", Item(0).item.Name);
        Assert.Equal(1, Item(0).amount);
        Assert.True(Viking.GetComponent<AudioSource>().isPlaying);

        while (day_light.daytime) Program.Play("k shift");
        Transform d = Dragons()[0].transform;
        for (string key = Turn(d.position); key != null; key = Turn(d.position)) Program.Play(key);
        int dragons = Dragons().Length;
        // A dragon is mined like a block, but slot 1 stays empty, so it gives no item.
        Program.Play("lmb " + At(d.position));
        Assert.Equal(dragons - 1, Dragons().Length);
        Assert.Null(Item(1));
    }

    [Fact]
    public void Mouse_control_places_the_chosen_block_on_the_grid()
    {
        Game();
        Program.Play("lmb " + At(stoneAhead));
        Program.Play("slot 0");
        int stone = Blocks("stone");
        // With stone chosen in slot 0, a right click at the same spot places a stone at (1.5, 1,
        // 7.5), a position on the grid.
        Program.Play("rmb " + At(stoneAhead));
        Assert.Equal(stone + 1, Blocks("stone"));
        Assert.Contains(Object.FindObjectsOfType<BoxCollider>(), c => c.tag == "stone"
            && Vector3.Distance(c.transform.position, new Vector3(1.5f, 1, 7.5f)) < 0.001f);
        Assert.Equal(0, Item(0).amount);
        Assert.False(Item(0).GetComponent<Image>().enabled);
        // With the stack at zero, the second right click places nothing.
        Program.Play("rmb " + At(stoneAhead));
        Assert.Equal(stone + 1, Blocks("stone"));
    }

    [Fact]
    public void Item_drag_moves_to_an_empty_slot_and_swaps_with_a_filled_one()
    {
        Game();
        Program.Play("lmb " + At(dirtAhead));
        Program.Play("drag 0 3");
        Assert.Null(Item(0));
        Assert.Equal("Dirt", Item(3).item.Name);
        // After a move to an empty slot, the source entry holds the empty item with ID -1.
        Assert.Equal(-1, Inv.items[0].ID);
        Assert.Equal("Dirt", Inv.items[3].Name);
        Program.Play("lmb " + At(stoneAhead));
        // A drag onto a filled slot swaps the two items, both in the slots and in inv.items.
        Program.Play("drag 0 3");
        Assert.Equal("Dirt", Item(0).item.Name);
        Assert.Equal("Stone", Item(3).item.Name);
        Assert.Equal("Dirt", Inv.items[0].Name);
        Assert.Equal("Stone", Inv.items[3].Name);
    }

    [Fact]
    public void Perspective_cycles_the_camera_views()
    {
        Game();
        Transform eye = Camera.main.transform;
        // The view starts at z -23, and each c steps the camera height through 1.2, 3 and 10.
        Assert.Equal(-23, eye.localPosition.z);
        Program.Play("c");
        Assert.Equal(1.2f, eye.localPosition.y);
        Program.Play("c");
        Assert.Equal(3, eye.localPosition.y);
        Program.Play("c");
        Assert.Equal(10, eye.localPosition.y);
    }

    [Fact]
    public void Audio_plays_pauses_switches_and_stops_the_music()
    {
        Game();
        AudioSource bgm = GameObject.Find("Music").GetComponent<AudioSource>();
        Assert.False(bgm.isPlaying);
        Program.Play("y");
        Assert.True(bgm.isPlaying);
        Program.Play("y");
        Assert.False(bgm.isPlaying);
        Program.Play("u");
        // u swaps between the two clips and starts the one it switches to.
        Assert.Equal("bgm2", bgm.clip.name);
        Assert.True(bgm.isPlaying);
        Program.Play("u");
        Assert.Equal("bgm1", bgm.clip.name);
        Program.Play("t");
        Assert.False(bgm.isPlaying);
    }

    [Fact]
    public void Viking_Audio_plays_the_footsteps()
    {
        Game();
        Viking_Audio steps = Viking.GetComponent<Viking_Audio>();
        // Paused, the controller plays nothing, so these come from Viking_Audio alone.
        Program.Play("p");
        Program.Play("a");
        Assert.True(steps.WalkingSource.isPlaying);
        Assert.False(steps.RunningSource.isPlaying);
        Program.Play("a shift");
        Assert.True(steps.RunningSource.isPlaying);
        Program.Play("space");
        // The jump sound is stopped by hand, so the next checks see only what those lines start.
        steps.JumpingSource.Stop();
        Program.Play("d space");
        // Space together with a move key plays no jump sound; space on its own does.
        Assert.False(steps.JumpingSource.isPlaying);
        Program.Play("space");
        Assert.True(steps.JumpingSource.isPlaying);
    }

    [Fact]
    public void Viking_Shield_scatters_shields()
    {
        Game();
        Transform spawner = Object.FindObjectOfType<Viking_Shield>().transform;
        Assert.InRange(spawner.childCount, 20, 49);
        // The shields lie within 25 of the spawner on y.
        Assert.All(Enumerable.Range(0, spawner.childCount), i => Assert.True(Math.Abs(spawner.GetChild(i).localPosition.y) <= 25));
    }

    [Fact]
    public void Flashlight_follows_the_Viking()
    {
        Game();
        Program.Play("10 w");
        // Distance zero: after the walk the flashlight sits exactly on the Viking's position.
        Assert.Equal(0, Vector3.Distance(Viking.position, Object.FindObjectOfType<flashlight>().transform.position));
    }

    [Fact]
    public void Trigger_lets_the_Viking_through_the_door()
    {
        Game();
        // Into the door, then a jump: coming down, the Viking passes the door's top and lands on the ground.
        Program.Play("25 a");
        // Physics.Step never picks a trigger collider as a floor, so coming down through the
        // door's top the Viking keeps falling.
        Program.Play("space");
        Program.Play("150");
        Assert.Equal(1.5f, Viking.position.y, 2);
    }

    [Fact]
    public void Inventory_stacks_drops_when_full_and_never_goes_below_zero()
    {
        Game();
        Inventory inv = Inv;
        // An ID the database does not hold returns the empty item with ID -1.
        Assert.Equal(-1, inv.database.GetItemByID(7).ID);
        inv.AddItem(0);
        inv.AddItem(0);
        Assert.Equal(2, Item(0).amount);
        Assert.Equal("2", Item(0).transform.GetChild(0).GetComponent<Text>().text);
        Assert.Null(Item(1));
        inv.RemoveItem(0);
        inv.RemoveItem(0);
        // The third removal finds the amount already at zero, and it stays there with the icon
        // hidden.
        inv.RemoveItem(0);
        Assert.Equal(0, Item(0).amount);
        Assert.False(Item(0).GetComponent<Image>().enabled);
        // With every slot taken, a new kind is dropped.
        for (int i = 1; i < 9; i++) inv.items[i] = new Item(10 + i, "Other", false, "other");
        // Slot 0 still holds item 0 at amount 0, so no slot is free for item 1.
        inv.AddItem(1);
        Assert.All(Enumerable.Range(1, 8), i => Assert.Null(Item(i)));
        Assert.DoesNotContain(inv.items, item => item.ID == 1);
    }

    [Fact]
    public void Mouse_control_leaves_the_ground_and_the_Viking_alone()
    {
        Game();
        // A point on the ground and then the Viking itself are clicked; neither is removed, no
        // sound plays and no item is added.
        Program.Play("lmb " + At(new Vector3(-3, 0.5f, 3)));
        Program.Play("lmb " + At(Viking.position));
        Assert.NotNull(GameObject.Find("Ground"));
        Assert.NotNull(GameObject.Find("Viking_Sword"));
        Assert.False(Viking.GetComponent<AudioSource>().isPlaying);
        Assert.Null(Item(0));
    }
}
