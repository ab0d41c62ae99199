// The host's part: builds the objects of each scene as the game's Unity scenes hold them (names,
// tags, components and the fields the scripts read; no art), clicks the UI's buttons and reads
// what a screen would show.
using System.Linq;
using System.Reflection;
using System.Text;
using Cinemachine;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Every object is made and named here. The tests and the host's commands find objects by these
/// names with GameObject.Find, so renaming one breaks them.
/// </summary>
public static class Scenes
{
    /// <summary>Makes the scene of a build index: 0 and 2 box level, 1 maze, 3 queen board, 4 falling tiles.</summary>
    public static void Build(int index)
    {
        // An index outside 0 to 4 makes no level objects, but the Destoryer below is still made.
        switch (index)
        {
            case 0: Interface(); Boxes(); break;
            case 1: Maze(); break;
            case 2: Boxes(); break;
            case 3: QueenBoard(); break;
            case 4: Tiles(); break;
        }
        // Made in every scene: a trigger 20 units below the origin.
        Solid("Destoryer", "Untagged", 0, -20, 0, true).AddComponent<Destoryer>();
    }

    // The GameManager and, kept by the UIManager, the panels and texts it shows.
    static void Interface()
    {
        // Made only in scene 0. The tests expect this same GameManager to remain when later scenes
        // load.
        var gm = Make("GameManager").AddComponent<GameManager>();
        var ui = Make("UI");
        ui.AddComponent<UIManager>();
        // Panels hang under UI. Engine keeps an object through a load when it or a parent is kept,
        // and destroying UI destroys its children.
        GameObject Panel(string name, bool shown = false)
        {
            var panel = Make(name);
            panel.transform.parent = ui.transform;
            // Only GUIMain starts shown. Show lists only active panels.
            panel.SetActive(shown);
            return panel;
        }
        Text Label(string name, string text)
        {
            // The two clock texts start as "10 : " and "00", together "10 : 00", level 1's 600 s.
            var label = Panel(name, true).AddComponent<Text>();
            label.text = text;
            return label;
        }
        (gm.Win, gm.Lose, gm.TimesUp, gm.Esc, gm.Done, gm.GUIMain) = (Panel("Win"), Panel("Lose"), Panel("TimesUp"), Panel("Esc"), Panel("Done"), Panel("GUIMain", true));
        (gm.WText, gm.BText, gm.MinText, gm.SecText) = (Label("WText", "0"), Label("BText", "0"), Label("MinText", "10 : "), Label("SecText", "00"));
    }

    /// <summary>
    /// Used by build indices 0 and 2.
    /// </summary>
    static void Boxes()
    {
        var s = Make("spawner").AddComponent<spawner>();
        // The white ball starts at z -2 and the black at z -4, both on the x = 0 line.
        s.whiteBall = Ball("whiteBall", "White Player", 0, 0, -2);
        s.blackBall = Ball("blackBall", "Black Player", 0, 0, -4);
        foreach (var ball in new[] { s.whiteBall, s.blackBall })
        {
            ball.AddComponent<BallScript>().isWhite = ball == s.whiteBall;
            // The push sound loops from the start, muted until a box is pushed.
            var push = ball.GetComponent<AudioSource>();
            push.Play();
            push.mute = true;
        }
        // The orbs are triggers at x -3 and 3, past the holes at z 9.
        s.orbW = Solid("orbW", "White Orb", -3, 0, 9, true);
        s.orbB = Solid("orbB", "Black Orb", 3, 0, 9, true);
        var resetW = Make("resetW", -4, 0, 0).transform;
        var resetB = Make("resetB", 4, 0, 0).transform;
        // Index 0 to 3 is white and 4 to 7 is black, in both arrays and in the names made below.
        var marks = new GameObject[8];
        var bodies = new Rigidbody[8];
        for (int i = 0; i < 8; i++)
        {
            // For example i = 5 gives "black" and "2", so bMark2 and bHole2 are made at x = 2 * 5
            // - 7 = 3. The x values run from -7 to 7 in steps of 2.
            string colour = i < 4 ? "white" : "black", n = (i % 4 + 1).ToString();
            marks[i] = Make(colour[0] + "Mark" + n, 2 * i - 7, -1, 6);
            // Marks start hidden, and GameObject.Find sees only active objects, so the tests find
            // a mark only once it is shown.
            marks[i].SetActive(false);
            Solid(colour[0] + "Hole" + n, colour + " hole " + n, 2 * i - 7, 0, 6, true);
        }
        for (int i = 0; i < 8; i++)
        {
            // Each box starts at z 2 in its hole's column, four units short of the hole at z 6.
            var box = Solid((i < 4 ? "wBox" : "bBox") + (i % 4 + 1), i < 4 ? "box" : "black box", 2 * i - 7, 0, 2);
            bodies[i] = box.AddComponent<Rigidbody>();
            // Every box gets all eight marks and both reset points, not only those of its own
            // colour.
            var b = box.AddComponent<BoxScript>();
            (b.w1, b.w2, b.w3, b.w4, b.b1, b.b2, b.b3, b.b4) = (marks[0], marks[1], marks[2], marks[3], marks[4], marks[5], marks[6], marks[7]);
            (b.newPositionW, b.newPositionB) = (resetW, resetB);
        }
        (s.WB1, s.WB2, s.WB3, s.WB4, s.BB1, s.BB2, s.BB3, s.BB4) = (bodies[0], bodies[1], bodies[2], bodies[3], bodies[4], bodies[5], bodies[6], bodies[7]);
        // BoxScript hears of the Wall in OnTriggerEnter, so the Wall is a trigger.
        Solid("Wall", "Wall", 0, 0, 12, true);
        // Both box levels get a StartButton, as the maze does below.
        Make("StartButton").AddComponent<TimeOnScript>();
    }

    static void Maze()
    {
        // Used by build index 1.
        var lm = Make("LevelManager").AddComponent<LevelManager>();
        for (int i = 1; i <= 3; i++)
        {
            var cam = Make("cam" + i).AddComponent<CinemachineVirtualCamera>();
            cam.Priority = 1;
            lm.cameras.Add(cam);
        }
        foreach (var colour in new[] { "white", "black" })
        {
            // White plays on x -2 and black on x 2.
            float x = colour == "white" ? -2 : 2;
            var ball = Ball(colour + "Ball", "Untagged", x, 0, 0);
            var p = ball.AddComponent<PlayerControllerLevel2>();
            p.isWhite = colour == "white";
            p.adhitwallAudio = ball.GetComponent<AudioSource>();
            // Spawns for stages 0 to 3 are at z 0, 20, 40 and 60.
            for (int stage = 0; stage < 4; stage++) p.spawners.Add(Make(colour + "Spawn" + stage, x, 0, 20 * stage).transform);
            // Orbs 1 to 4 lie halfway between spawns, at z 10, 30, 50 and 70, as triggers.
            for (int i = 1; i <= 4; i++) Solid(colour + "Orb" + i, (p.isWhite ? "White" : "Black") + " Orb", x, 0, 20 * i - 10, true);
            // Each colour's wall sits at twice its ball's x, white at -4 and black at 4, and is
            // solid.
            Solid(colour + "Wall", colour + " wall", 2 * x, 0, 5);
        }
        // A solid wall tagged Respawn, just behind both starts at z -3.
        Solid("respawnWall", "Respawn", 0, 0, -3);
        Make("StartButton").AddComponent<TimeOnScript>();
    }

    // The queens look up, right and left of a point one above them: the orbs move on that plane.
    static void QueenBoard()
    {
        var m = Make("Manager").AddComponent<Manager>();
        m.gameObject.AddComponent<AudioSource>();
        // Four bare camera objects. The tests expect cam3 active during the intro and cam1 or cam0
        // with the turn.
        m.cameraList = Enumerable.Range(0, 4).Select(i => Make("cam" + i)).ToArray();
        (m.c, m.c2) = (Make("screen").AddComponent<Canvas>(), Make("hud").AddComponent<Canvas>());
        (m.i1, m.i2) = (Make("intro1").AddComponent<Image>(), Make("intro2").AddComponent<Image>());
        // Only i1 starts enabled.
        m.i2.enabled = false;
        // Both destinations are 20 units ahead of their orbs, at the same x.
        var whiteDest = Make("whiteDest", -10, 1, 20);
        var blackDest = Make("blackDest", 10, 1, 20);
        m.Orb1 = Ball("whiteOrb", "White Orb", -10, 1, 0);
        m.Orb2 = Ball("blackOrb", "Black Orb", 10, 1, 0);
        foreach (var orb in new[] { m.Orb1, m.Orb2 })
        {
            var o = orb.AddComponent<OrbController>();
            o.OrbSpeed = 5;
            (o.WhiteDest, o.BlackDest, o.WhiteSphere, o.BlackSphere) = (whiteDest, blackDest, m.Orb1, m.Orb2);
            o.pushAudio = orb.GetComponent<AudioSource>();
        }
        Solid("whiteQueen", "whiteQueen", -20, 0, -5).AddComponent<QueenScript>();
        Solid("blackQueen", "blackQueen", 20, 0, 5).AddComponent<QueenScript>();
        // Each pawn stands in its orb's column at z 10, between the orb at z 0 and its destination
        // at z 20.
        Solid("pawn1", "pawn", -10, 1, 10);
        Solid("pawn2", "pawn", 10, 1, 10);
    }

    /// <summary>
    /// Used by build index 4.
    /// </summary>
    static void Tiles()
    {
        var cs = Make("CamScript").AddComponent<CamScript>();
        cs.audioS = cs.gameObject.AddComponent<AudioSource>();
        // Plays from the build. The tests expect it to stop when the game ends.
        cs.audioS.Play();
        cs.cameraList = Enumerable.Range(0, 3).Select(i => Make("cam" + i)).ToArray();
        cs.c = Make("prompt").AddComponent<Canvas>();
        // Both balls start at (0, 1, 0), and the black one is hidden until play passes to it.
        var white = cs.WhiteOrb = Ball("whiteBall", "White Player", 0, 1, 0);
        var black = Ball("blackBall", "Black Player", 0, 1, 0);
        foreach (var ball in new[] { white, black })
        {
            var hit = ball.AddComponent<BallHit>();
            (hit.white, hit.black) = (white, black);
            ball.AddComponent<BallScript>().isWhite = ball == white;
        }
        black.SetActive(false);
        // White squares are at x 2, 4, 6 and 8 on z 0, and black ones are at the same x values on
        // z 4.
        cs.WTiles = Enumerable.Range(1, 4).Select(i => Solid("wSquare" + i, "white square", 2 * i, 0, 0)).ToList();
        cs.BTiles = Enumerable.Range(1, 4).Select(i => Solid("bSquare" + i, "black square", 2 * i, 0, 4)).ToList();
        // Triggers: the check orb 20 ahead, and the low trigger 10 below.
        Solid("checkOrb", "checkOrb", 0, 1, 20, true);
        Solid("lowTrig", "lowTrig", 0, -10, 0, true);
    }

    static GameObject Make(string name, float x = 0, float y = 0, float z = 0)
    {
        // The GameObject constructor registers the object with Engine, active, in the order made.
        // Click and Show follow that order.
        var o = new GameObject(name);
        o.transform.position = new Vector3(x, y, z);
        return o;
    }

    static GameObject Solid(string name, string tag, float x, float y, float z, bool trigger = false)
    {
        var o = Make(name, x, y, z);
        o.tag = tag;
        // Engine.Touch sends trigger messages when either side's first collider is a trigger, and
        // collision messages otherwise.
        o.AddComponent<BoxCollider>().isTrigger = trigger;
        return o;
    }

    /// <summary>
    /// A ball collides and is not a trigger. Its AudioSource is what the scripts are given as their
    /// sounds.
    /// </summary>
    static GameObject Ball(string name, string tag, float x, float y, float z)
    {
        var o = Make(name, x, y, z);
        o.tag = tag;
        o.AddComponent<Rigidbody>();
        o.AddComponent<SphereCollider>();
        o.AddComponent<AudioSource>();
        return o;
    }

    /// <summary>A UI button: calls the public method of that name on the newest behaviour that has one.</summary>
    public static bool Click(string method, object[] args)
    {
        // Behaviours on inactive objects are never tried. The reverse order tries those made last
        // first.
        foreach (var b in Object.FindObjectsOfType<MonoBehaviour>().Reverse())
        {
            // DeclaredOnly matches only methods the script's own class declares, not inherited
            // ones such as StartCoroutine.
            var m = b.GetType().GetMethod(method, BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly);
            if (m == null) continue;
            // A method that takes a parameter needs args. Program passes a bool only when the
            // command has a third word. What the method throws reaches the caller as it is.
            m.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
            return true;
        }
        // Program then reports the command as not understood, and the tests' Click fails.
        return false;
    }

    /// <summary>Level, clock and score texts, the panels shown, and each active object with its position and what it shows or plays.</summary>
    public static string Show()
    {
        var gm = GameManager.instance;
        var s = new StringBuilder($"level {gm.level}, clock {gm.MinText.text}{gm.SecText.text}, white {gm.WText.text}, black {gm.BText.text}\n");
        // Panels are listed in this fixed order, and only the active ones.
        s.AppendLine("panels: " + string.Join(" ", new[] { gm.Win, gm.Lose, gm.TimesUp, gm.Esc, gm.Done, gm.GUIMain }.Where(p => p.activeSelf).Select(p => p.name)));
        // Only active objects, in the order made. Vector3 prints with at most two decimals, for
        // example "(-7, 0, 2)".
        foreach (var t in Object.FindObjectsOfType<Transform>())
        {
            var o = t.gameObject;
            s.Append($"  {o.name} {t.position}");
            // The box levels' push sounds start muted, so they show here only once a box is
            // pushed.
            if (o.GetComponent<AudioSource>() is { enabled: true, isPlaying: true, mute: false }) s.Append(" sound");
            if (o.GetComponent<Canvas>() is { enabled: true } || o.GetComponent<Image>() is { enabled: true }) s.Append(" shown");
            if (o.GetComponent<CinemachineVirtualCamera>() is { } cam) s.Append(" priority " + cam.Priority);
            // A body whose collider has become a trigger falls through the floor.
            if (o.GetComponent<Rigidbody>() != null && o.GetComponent<Collider>().isTrigger) s.Append(" falls");
            s.AppendLine();
        }
        return s.ToString();
    }
}
