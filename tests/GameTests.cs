using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class GameTests
{
    static GameManager gm => GameManager.instance;

    // A clean engine and no script instances; the game starts at build index 0 and, for a later
    // scene, goes there as Win's NextLevel button takes it.
    static void Play(int index = 0)
    {
        Engine.Reset();
        foreach (var field in typeof(GameManager).Assembly.GetTypes().Select(t => t.GetField("instance")).Where(f => f != null))
            field.SetValue(null, null);
        Engine.buildScene = Scenes.Build;
        SceneManager.LoadScene(0);
        Engine.Run(1);
        if (index == 0) return;
        gm.level = index;
        Click("NextLevel");
        Engine.Run(1);
    }

    static void Click(string button, params object[] args) => Assert.True(Scenes.Click(button, args.Length > 0 ? args : null));
    static GameObject Find(string name) => GameObject.Find(name);
    static void Touch(string a, string b) => Engine.Touch(Find(a), Find(b));
    static float Clock => gm.Minutes * 60 + gm.Seconds;

    [Fact]
    public void EachSceneLoadsAndStarts()
    {
        foreach (var (index, manager) in new[] { (0, "spawner"), (1, "LevelManager"), (2, "spawner"), (3, "Manager"), (4, "CamScript") })
        {
            Play(index);
            Engine.Run(400);
            Assert.Equal(index + 1, gm.level);
            Assert.NotNull(Find(manager));
        }
    }
}
