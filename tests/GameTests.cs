using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    /// <summary>
    /// Read anew on each use, because Play replaces the GameManager that the previous test left
    /// behind.
    /// </summary>
    static GameManager gm => GameManager.instance;

    // A clean engine and no script instances; the game starts at build index 0 and, for a later
    // scene, goes there as Win's NextLevel button takes it.
    static void Play(int index = 0)
    {
        // Reset alone leaves the scripts' static instance fields pointing at objects from the last
        // test, so the next line clears them too.
        Engine.Reset();
        // Only public fields named "instance" are found, on every type in the game's assembly.
        foreach (var field in typeof(GameManager).Assembly.GetTypes().Select(t => t.GetField("instance")).Where(f => f != null))
            field.SetValue(null, null);
        Engine.buildScene = Scenes.Build;
        SceneManager.LoadScene(0);
        // One frame builds scene 0 and runs its Awake and Start, so gm is set when this returns.
        Engine.Run(1);
        if (index == 0) return;
        // gm.level runs one ahead of the build index, as EachSceneLoadsAndStarts asserts. For
        // example, Play(3) sets level to 3, clicks NextLevel, and after a frame the queen board is
        // loaded with level 4.
        gm.level = index;
        Click("NextLevel");
        Engine.Run(1);
    }

    /// <summary>
    /// Passing null rather than an empty array lets a method with no parameters be invoked. The
    /// assert fails the test if no active behaviour declares the method.
    /// </summary>
    static void Click(string button, params object[] args) => Assert.True(Scenes.Click(button, args.Length > 0 ? args : null));
    static GameObject Find(string name) => GameObject.Find(name);
    static void Touch(string a, string b) => Engine.Touch(Find(a), Find(b));
    /// <summary>
    /// In seconds, for example 2 minutes and 30 seconds gives 150.
    /// </summary>
    static float Clock => gm.Minutes * 60 + gm.Seconds;
    /// <summary>
    /// Reads as the screen shows it, for example "2 : 59".
    /// </summary>
    static string Shown => gm.MinText.text + gm.SecText.text;
    static Vector3 At(string name) => Find(name).transform.position;

    /// <summary>
    /// The axis goes back to 0 afterwards, so later frames see no input on it. An axis set earlier
    /// with Engine.SetAxis stays held.
    /// </summary>
    static void Hold(string axis, float value, int frames)
    {
        Engine.SetAxis(axis, value);
        Engine.Run(frames);
        Engine.SetAxis(axis, 0);
    }

    /// <summary>
    /// Engine clears pressed buttons at the end of each frame, so the press counts only in the
    /// first of the frames run.
    /// </summary>
    static void Press(string button, int frames = 1)
    {
        Engine.Press(button);
        Engine.Run(frames);
    }

    // Fills the eight holes, then takes both orbs, the black ball (which starts) first.
    static void WinBoxLevel()
    {
        for (int i = 1; i <= 4; i++)
        {
            Touch("wBox" + i, "wHole" + i);
            Touch("bBox" + i, "bHole" + i);
        }
        // Lets the filled holes take effect before the orbs are touched.
        Engine.Run(1);
        Touch("blackBall", "orbB");
        // Jump passes play from the black ball to the white one between the two orb contacts.
        Press("Jump");
        Touch("whiteBall", "orbW");
        Engine.Run(1);
    }

    [Fact]
    public void EachSceneLoadsAndStarts()
    {
        foreach (var (index, manager) in new[] { (0, "spawner"), (1, "LevelManager"), (2, "spawner"), (3, "Manager"), (4, "CamScript") })
        {
            Play(index);
            // 400 frames is past the 300-frame intros that the queen board and the tiles run.
            Engine.Run(400);
            Assert.Equal(index + 1, gm.level);
            Assert.NotNull(Find(manager));
        }
    }

    [Fact]
    public void ClockCountsDownWhileOnAndTimesUpAtZero()
    {
        Play(1);
        Engine.Run(60);
        // Level 2's clock is 3:00 and holds until TimeOn is clicked.
        Assert.Equal(180f, Clock);
        Click("TimeOn", true);
        Engine.Run(30);
        // Half a second later, 179.5 s shows "2 : 59": the seconds shown drop the fraction.
        Assert.Equal("2 : 59", Shown);
        Engine.Run(3000);
        // 3000 frames is 50 s, so 129.5 s shows "2 : 09", with the seconds padded to two digits.
        Assert.Equal("2 : 09", Shown);
        Engine.Run(600);
        Assert.Equal("1 : 59", Shown);
        Assert.False(gm.TimesUp.activeSelf);
        // 7300 frames is about 121.7 s, more than the 119.5 s left, so the clock stops at zero and
        // time freezes.
        Engine.Run(7300);
        Assert.True(gm.TimesUp.activeSelf);
        Assert.Equal("0 : 00", Shown);
        Assert.Equal((0f, false), (Time.timeScale, gm.gameOn));
    }

    [Fact]
    public void TimeUpIsNotShownOverWinAndEndsTheGameOnLevelFive()
    {
        Play(1);
        Click("TimeOn", true);
        gm.Win.SetActive(true);
        (gm.Minutes, gm.Seconds) = (0, 0.5f);
        Engine.Run(60);
        Assert.False(gm.TimesUp.activeSelf);
        Assert.Equal(1f, Time.timeScale);

        Play(4);
        // 301 frames gets past the tiles' 300-frame intro. One Jump then starts play, and 3700
        // frames (about 61.7 s) outlasts the level's 60 s clock.
        Engine.Run(301);
        Press("Jump", 3700);
        Assert.True(gm.Done.activeSelf && gm.gameEnd);
        Assert.False(gm.GUIMain.activeSelf || gm.TimesUp.activeSelf);
        Assert.False(Find("CamScript").GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void ScoreTextsShowEachColoursPoints()
    {
        Play(1);
        Touch("whiteBall", "whiteOrb1");
        Touch("whiteBall", "whiteOrb2");
        Touch("blackBall", "blackOrb1");
        Engine.Run(1);
        // Each orb taken scores one for its own colour.
        Assert.Equal(("2", "1"), (gm.WText.text, gm.BText.text));
    }

    [Fact]
    public void NextLevelLoadsTheNextSceneAndHoldsItsClock()
    {
        Play();
        var manager = gm;
        Click("TimeOn", true);
        WinBoxLevel();
        Assert.True(gm.Win.activeSelf);
        Click("NextLevel");
        Engine.Run(120);
        Assert.NotNull(Find("LevelManager"));
        Assert.Null(Find("spawner"));
        Assert.Equal(2, gm.level);
        // The new level's clock is 3:00 and stands still after 120 frames, since nothing has
        // clicked TimeOn.
        Assert.Equal(180, Clock, 0);
        Assert.False(gm.Win.activeSelf);
        Assert.Same(manager, GameManager.instance);
    }

    [Fact]
    public void RestartReloadsTheSceneWithItsClockAndTimeRunning()
    {
        Play(3);
        // In sight of the black queen, which looks left along z = 5 from x = 20.
        Find("whiteOrb").transform.position = new Vector3(0, 1, 5);
        Engine.Run(1);
        Assert.True(gm.Lose.activeSelf);
        // The queen board's clock is 2:30, or 150 s, and losing stops time.
        Assert.Equal((0f, 150f), (Time.timeScale, Clock));
        Click("Restart");
        Engine.Run(301);
        // The restart rebuilds the scene, so the orb is back where Scenes.QueenBoard made it.
        Assert.Equal(new Vector3(-10, 1, 0), At("whiteOrb"));
        Assert.Equal(150f, Clock);
        // 301 frames after the reload, the intro canvas is showing again.
        Assert.True(Manager.instance.c.enabled);
        Assert.False(gm.Lose.activeSelf);

        // Level 1's time up: a restart gives back its 10:00.
        Play();
        (gm.Minutes, gm.Seconds) = (0, 0);
        Engine.Run(1);
        Assert.True(gm.TimesUp.activeSelf);
        Click("Restart");
        Engine.Run(1);
        Assert.False(gm.TimesUp.activeSelf);
        // Level 1's clock comes back at 10:00, or 600 s, with time running again.
        Assert.Equal((600f, 1f), (Clock, Time.timeScale));
    }

    [Fact]
    public void EscapePausesAndResumesButNotOnLevelOne()
    {
        Play();
        Press("Escape");
        // On level 1 (index 0) Escape shows no pause panel.
        Assert.False(gm.Esc.activeSelf);

        Play(1);
        Click("TimeOn", true);
        Press("Escape");
        Assert.True(gm.Esc.activeSelf);
        var clock = Clock;
        Engine.Run(60);
        Assert.Equal((0f, clock), (Time.timeScale, Clock));
        // A second Escape closes the pause, and the clock then runs for the rest of the 60 frames.
        Press("Escape", 60);
        Assert.False(gm.Esc.activeSelf);
        Assert.True(Clock < clock);
        Press("Escape");
        // UnPause closes a pause as the second Escape does, and turns time and the game back on.
        Click("UnPause");
        Assert.False(gm.Esc.activeSelf);
        Assert.Equal((1f, true), (Time.timeScale, gm.gameOn));
        var quit = false;
        Application.quitting += () => quit = true;
        Click("Quit");
        Assert.True(quit);
    }

    [Fact]
    public void StartButtonStartsAndStopsTheClock()
    {
        Play();
        Engine.Run(60);
        Assert.Equal(600f, Clock);
        Click("TimeOn", true);
        Engine.Run(60);
        var clock = Clock;
        // While TimeOn(true) holds, 60 frames take about a second off the 600.
        Assert.True(clock < 600);
        Click("TimeOn", false);
        Engine.Run(60);
        Assert.Equal(clock, Clock);
        // Called directly on the GameManager rather than through Click, which may find another
        // behaviour's TimeOn first.
        gm.TimeOn(true);
        Engine.Run(60);
        Assert.True(Clock < clock);
    }

    [Fact]
    public void OneUIManagerIsKeptAcrossLoads()
    {
        Play();
        var ui = UIManager.instance;
        Click("Restart");
        Engine.Run(1);
        // After a restart only the kept UIManager remains, so the reload makes no second one that
        // stays.
        Assert.Same(ui, Assert.Single(Object.FindObjectsOfType<UIManager>()));
        Assert.Single(Object.FindObjectsOfType<GameManager>());
        Click("NextLevel");
        Engine.Run(1);
        Assert.Same(ui, Assert.Single(Object.FindObjectsOfType<UIManager>()));
    }

    [Fact]
    public void BoxLevelSwapsBallsFillsHolesAndWinsOnBothOrbs()
    {
        Play();
        var s = spawner.instance;
        Engine.SetAxis("Vertical", 1);
        Hold("Horizontal", 1, 30);
        Engine.SetAxis("Vertical", 0);
        // With the black ball playing, black boxes can move and white ones are held kinematic.
        Assert.True(!s.BB1.isKinematic && s.WB1.isKinematic);
        Press("Jump");
        Assert.True(s.whiteBall.activeSelf && !s.blackBall.activeSelf);
        // Jump swaps balls. The white one appears where the black one was, 4.5 units on from its
        // start at z -4 after 30 frames.
        Assert.Equal(s.blackBall.transform.position, s.whiteBall.transform.position);
        Assert.Equal(0.5, s.whiteBall.transform.position.z, 3);
        Assert.True(!s.WB1.isKinematic && s.BB4.isKinematic);
        for (int i = 1; i <= 4; i++)
        {
            Touch("wBox" + i, "wHole" + i);
            Assert.NotNull(Find("wMark" + i));
            // bHole4 is left empty so that the count stops at seven.
            if (i == 4) continue;
            Touch("bBox" + i, "bHole" + i);
            Assert.NotNull(Find("bMark" + i));
        }
        Engine.Run(1);
        Assert.Null(Find("wHole1"));
        // Seven holes filled and the orbs still hidden. The eighth, below, shows both orbs.
        Assert.Equal(7, s.counter);
        Assert.False(s.orbW.activeSelf || s.orbB.activeSelf);
        Touch("bBox4", "bHole4");
        Engine.Run(1);
        Assert.True(s.orbW.activeSelf && s.orbB.activeSelf);
        Touch("whiteBall", "orbW");
        Press("Jump");
        Touch("blackBall", "orbB");
        Engine.Run(1);
        Assert.True(gm.Win.activeSelf);
        // Both orbs taken wins, with a point for each colour and time stopped.
        Assert.Equal((1, 1, 0f), (gm.WPoints, gm.BPoints, Time.timeScale));
    }

    [Fact]
    public void BoxLevelLosesOnWrongHolesResetsAtWallsAndPushesOnlyItsColour()
    {
        Play();
        for (int i = 1; i <= 4; i++)
            foreach (var (box, hole) in new[] { ("bBox", "wHole"), ("wBox", "bHole") })
            {
                gm.Lose.SetActive(false);
                Touch(box + i, hole + i);
                // A box in the other colour's hole loses the level and falls. The hole stays and
                // the count stays 0.
                Assert.True(gm.Lose.activeSelf && Find(box + i).GetComponent<Collider>().isTrigger);
                Assert.NotNull(Find(hole + i));
            }
        Assert.Equal(0, spawner.instance.counter);
        Play();
        Touch("wBox2", "Wall");
        Touch("bBox2", "Wall");
        // A box touching the Wall goes to its own colour's reset point.
        Assert.Equal((At("resetW"), At("resetB")), (At("wBox2"), At("bBox2")));

        Play();
        var push = Find("blackBall").GetComponent<AudioSource>();
        Touch("blackBall", "bBox3");
        Engine.Run(1);
        // The push sound plays unmuted only while the ball pushes a box of its own colour.
        Assert.False(push.mute);
        Engine.Part(Find("blackBall"), Find("bBox3"));
        Touch("blackBall", "wBox3");
        Engine.Run(1);
        Assert.True(push.mute);
        foreach (var hole in new[] { "wHole1", "wHole2", "wHole3", "wHole4", "bHole1", "bHole2", "bHole3", "bHole4" })
        {
            gm.Lose.SetActive(false);
            Touch("blackBall", hole);
            // A ball in any hole, of either colour, loses and falls.
            Assert.True(gm.Lose.activeSelf && Find("blackBall").GetComponent<Collider>().isTrigger);
        }

        Play(2);
        // On the second box level the push sound is switched off.
        Assert.False(Find("blackBall").GetComponent<AudioSource>().enabled);
    }

    [Fact]
    public void MazeStagesUpWhenCountsMeetAndWinsAtThreeEach()
    {
        Play(1);
        Click("TimeOn", true);
        var lm = LevelManager.instance;
        Hold("Vertical", 1, 60);
        // One second of Vertical at 1 moves each maze ball 5 units along z.
        Assert.Equal(5, At("whiteBall").z, 3);
        Assert.Equal(5, At("blackBall").z, 3);
        Touch("whiteBall", "blackWall");
        // The other colour's wall sends a ball back to its spawn and plays its hit sound.
        Assert.Equal(At("whiteSpawn0"), At("whiteBall"));
        Assert.True(Find("whiteBall").GetComponent<AudioSource>().isPlaying);
        Touch("whiteBall", "whiteOrb1");
        Engine.Run(1);
        Assert.Null(Find("whiteOrb1"));
        // Taking one orb alone does not move the stage on; both colours must have taken the
        // stage's orb.
        Assert.Equal(0, lm.stage);
        Touch("blackBall", "blackOrb1");
        Engine.Run(1);
        Assert.Equal((1, 4), (lm.stage, lm.cameras[0].Priority));
        // On a new stage both balls go to that stage's spawn points.
        Assert.Equal((At("whiteSpawn1"), At("blackSpawn1")), (At("whiteBall"), At("blackBall")));
        for (int i = 2; i <= 4; i++)
        {
            Touch("whiteBall", "whiteOrb" + i);
            Engine.Run(1);
            Touch("blackBall", "blackOrb" + i);
            Engine.Run(1);
        }
        Assert.Equal((3, 6), (lm.stage, lm.cameras[2].Priority));
        // After the fourth pair of orbs the stage stops at 3 and the level is won, with the game
        // off.
        Assert.True(gm.Win.activeSelf);
        Assert.False(gm.gameOn);
    }

    [Fact]
    public void MazeWallsOfABallsOwnColourLeaveIt()
    {
        Play(1);
        Hold("Vertical", 1, 60);
        Touch("whiteBall", "whiteWall");
        Touch("blackBall", "blackWall");
        Assert.Equal(5, At("whiteBall").z, 3);
        Assert.Equal(5, At("blackBall").z, 3);
        Assert.False(Find("blackBall").GetComponent<AudioSource>().isPlaying);
        Touch("blackBall", "respawnWall");
        // The respawn wall sends a ball back to its first spawn.
        Assert.Equal(At("blackSpawn0"), At("blackBall"));
    }

    [Fact]
    public void QueenBoardIntroPassesTurnsAndWinsWithBothOrbsHome()
    {
        Play(2);
        // Reached as a player would, from the second box level, so the white points below include
        // that level's win.
        WinBoxLevel();
        Click("NextLevel");
        Engine.Run(1);
        var m = Manager.instance;
        Assert.True(m.GetComponent<AudioSource>().isPlaying && m.cameraList[3].activeSelf);
        Engine.Run(299);
        // The intro canvas is still off at frame 299 and turns on at frame 300.
        Assert.False(m.c.enabled);
        Engine.Run(1);
        Assert.True(m.c.enabled && m.i1.enabled);
        // Each Jump moves the intro on, first from i1 to i2, then into play.
        Press("Jump", 2);
        Assert.True(m.i2.enabled && !m.i1.enabled);
        Press("Jump", 60);
        Assert.False(gm.gameOn);
        Press("Jump");
        Assert.True(gm.gameOn && m.c2.enabled && m.cameraList[1].activeSelf);
        // Black moves first, on turn 2.
        Assert.Equal(2, m.turn);
        Engine.SetAxis("Vertical", 1);
        Hold("Horizontal", 1, 10);
        Hold("Vertical", 1, 240);
        Assert.Equal(10f, At("blackOrb").x);
        // The Horizontal held with Vertical for 10 frames leaves x at 10, and 240 frames of
        // Vertical bring the black orb to its destination's z of 20.
        Assert.Equal(20, At("blackOrb").z, 3);
        Press("Jump");
        Assert.Equal(1, m.turn);
        Assert.True(m.cameraList[0].activeSelf);
        var push = Find("whiteOrb").GetComponent<AudioSource>();
        Touch("whiteOrb", "pawn1");
        Assert.True(push.isPlaying);
        Engine.Part(Find("whiteOrb"), Find("pawn1"));
        // The push sound plays while the orb touches a pawn and stops when they part.
        Assert.False(push.isPlaying);
        Hold("Vertical", -1, 240);
        Assert.True(gm.Win.activeSelf);
        Press("Jump");
        Assert.Equal((11, 0f), (gm.WPoints, Time.timeScale));
    }

    [Fact]
    public void QueenLosesOnSeeingOnlyTheOtherColourInTheOpen()
    {
        Play(3);
        var (white, black) = (Find("whiteOrb").transform, Find("blackOrb").transform);
        // The black queen looks left along z = 5 from x = 20: its own orb, or the other behind a pawn.
        black.position = new Vector3(0, 1, 5);
        // Its own orb in sight does not lose.
        Engine.Run(2);
        Assert.False(gm.Lose.activeSelf);
        (black.position, Find("pawn2").transform.position, white.position) = (new Vector3(10, 1, 0), new Vector3(5, 1, 5), new Vector3(0, 1, 5));
        Engine.Run(2);
        Assert.False(gm.Lose.activeSelf);
        // Up and to the right of the white queen at (-20, 0, -5).
        black.position = new Vector3(-17, 4, -5);
        Engine.Run(1);
        Assert.True(gm.Lose.activeSelf);
        Assert.Equal((0f, 150f), (Time.timeScale, Clock));

        // Its own orb on the left ray does not hide the other colour on the right one.
        Play(3);
        (Find("blackOrb").transform.position, Find("whiteOrb").transform.position) = (new Vector3(10, 1, 5), new Vector3(25, 1, 5));
        Engine.Run(1);
        Assert.True(gm.Lose.activeSelf);
    }

    [Fact]
    public void FallingTilesStartOnAKeyAndDropWhiteThenBlackTiles()
    {
        Play(4);
        var cs = CamScript.instance;
        // At frame 299 the first camera is on and the prompt not yet; by frame 301 it is showing
        // and play has not started.
        Engine.Run(299);
        Assert.True(cs.cameraList[0].activeSelf && !cs.c.enabled);
        Engine.Run(2);
        Assert.True(cs.c.enabled && !gm.gameOn);
        Assert.Equal(4, cs.WTiles.Count(t => t != null));
        Press("Jump");
        Assert.True(gm.gameOn && !cs.c.enabled && cs.WhiteOrb.GetComponent<Rigidbody>().useGravity);
        Hold("Horizontal", 1, 150);
        // 150 frames, 2.5 s, of Horizontal move the white ball from x 0 to 12.5, 5 units a second.
        Assert.Equal(12.5, At("whiteBall").x, 3);
        Assert.InRange(cs.WTiles.Count(t => t != null), 2, 3);
        Engine.Run(1660);
        Assert.True(Clock <= 30);
        // By the time the clock reaches 30 s, every white tile has dropped and the list is
        // emptied, while all four black tiles remain.
        Assert.Empty(cs.WTiles);
        Assert.Equal(4, cs.BTiles.Count(t => t != null));
        Engine.Run(130);
        Assert.InRange(cs.BTiles.Count(t => t != null), 2, 3);
        var white = At("whiteBall");
        Touch("whiteBall", "checkOrb");
        Engine.Run(1);
        Assert.Null(Find("whiteBall"));
        // The check orb retires the white ball and puts the black one in its place, on the second
        // camera.
        Assert.Equal(white, At("blackBall"));
        Assert.True(cs.cameraList[1].activeSelf && !cs.cameraList[0].activeSelf);
        Touch("blackBall", "lowTrig");
        Assert.True(gm.Lose.activeSelf);
        // Losing to the low trigger shows the clock at 60 s, with time stopped.
        Assert.Equal((60f, 0f), (Clock, Time.timeScale));
    }

    [Fact]
    public void TilesGoOnlyUnderTheirColourAndTheOrbCheckLosesEarly()
    {
        Play(4);
        Engine.Run(10);
        Touch("whiteBall", "wSquare1");
        Touch("whiteBall", "bSquare1");
        Engine.Run(59);
        Assert.NotNull(Find("wSquare1"));
        Engine.Run(2);
        // A touched white square goes about a second later: still there at frame 69, gone by 71.
        // The black square ignores the white ball.
        Assert.Null(Find("wSquare1"));
        Assert.NotNull(Find("bSquare1"));
        Engine.Run(300);
        Press("Jump", 1500);
        // The check orb is reached with more than 30 s left, so it loses at once and the black
        // ball never appears.
        Assert.InRange(Clock, 30.5f, 36);
        Touch("whiteBall", "checkOrb");
        Assert.True(gm.Lose.activeSelf);
        Assert.Equal((60f, 0f), (Clock, Time.timeScale));
        Assert.Null(Find("blackBall"));
    }

    [Fact]
    public void DestoryerDestroysWhatEntersIt()
    {
        Play();
        Touch("wBox1", "Destoryer");
        // A box entering the Destoryer's trigger is destroyed at once.
        Assert.Null(Find("wBox1"));
    }
}
