// One test a job of ../shared/jobs.md, then the rules they rest on: the example's scenes, loaded as the game
// loads them, played through the host's commands on the stand-in's frames, the result read from the scene.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // the engine's state is static, as Unity's is

public class JobTests : IDisposable
{
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        Console.SetError(log);
        Scenes.Register(false);
        PlayerPrefs.DeleteAll();
        Engine.quit = false;
        Load(1);
    }

    // A script that throws is logged, as Unity does, and the frame goes on: no test may leave one.
    public void Dispose() => Assert.DoesNotContain("Exception", log.ToString());

    static void Load(int level)
    {
        Application.LoadLevel(level);
        Engine.Frame();
        Engine.Frame();
        Engine.sounds.Clear();
    }

    static void Play(params string[] commands)
    {
        foreach (var command in commands) Assert.Null(Host.Run(command));
    }

    static GameObject Find(string name) => Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(g => g.name == name);
    static string Hud(string name) => Find(name).GetComponent<Text>().text;
    static int Played(string sound) => Engine.sounds.Count(s => s == sound);
    static GameObject Player => Find("Player");
    static Vector3 Position => Player.transform.position;
    static int State => Find("Ornitorrinco").GetComponent<Animator>().GetInteger("Player");
    static bool Lit(string icon) => !Find(icon).GetComponent<Image>().color.Equals(Color.gray);
    static void Teleport(float x, float y = 0.5f) => Player.transform.position = new Vector3(x, y);
    static int Hearts => new[] { "Life01", "Life02", "Life03" }.Count(h => Find(h).activeSelf);

    [Fact]
    public void J1_TitleMenuAndGameOverButtons()
    {
        Load(0);
        Play("click Start");
        Assert.Equal("Running", Application.loadedLevelName);
        Teleport(65, 2);
        Play("wait 1", "click Menu");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt("Credits")); // cleared: the credit lost is back
        Play("click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void J2_WalkAtSpeedFacingTheWay()
    {
        Play("right 1");
        Assert.Equal(5, Position.x, 1);
        Assert.Equal(1, State);
        Assert.True(Played("Walk") > 0);
        Play("left 0.2");
        Assert.Equal(-1, Find("Ornitorrinco").transform.localScale.x);
        Play("wait 0.1");
        Assert.Equal(0, State);
    }

    [Fact]
    public void J3_JumpOnceOnTheFloorAndOnceInTheAirOnly()
    {
        Play("press Space");
        Assert.True(Find("JumpSmoke").activeSelf);
        Assert.Equal(2, State);
        Play("wait 0.3", "press Space");
        Assert.True(Find("JumpSmoke").activeSelf);
        Play("wait 0.2", "press Space");
        Assert.Equal(2, Played("Jump"));
        Assert.True(Position.y > 3);
        Play("wait 3");
        Assert.False(Find("JumpSmoke").activeSelf);
        Assert.Equal(0.5f, Position.y, 2);
    }

    [Fact]
    public void J4_CoinsAreCountedHiddenAndShown()
    {
        Play("right 0.9");
        Assert.Equal("3", Hud("Coins"));
        Assert.Equal(3, Played("Coin"));
        Assert.DoesNotContain(Resources.FindObjectsOfTypeAll<GameObject>(), g => g.name == "Coin" && g.activeSelf);
    }

    [Fact]
    public void J5_AnEnemyTakesALifeThenInvincibilityBlinks()
    {
        Teleport(19);
        Play("wait 1");
        Assert.Equal(2, Hearts);
        Assert.Equal(1, Played("Hit"));
        var shown = Enumerable.Range(0, 10).Select(_ => { Play("wait 0.02"); return Find("Ornitorrinco").GetComponent<Renderer>().active; });
        Assert.Equal(new[] { false, true }, shown.Distinct().OrderBy(b => b));
        Play("wait 0.9"); // the snake turns at its wall and walks through the player again, still invincible
        Assert.Equal(2, Hearts);
    }

    [Fact]
    public void J6_GameOverAtNoLives()
    {
        Teleport(65, 2);
        Play("wait 1");
        Assert.Equal("2", Hud("Credits"));
        Assert.Null(Find("Main Camera").transform.parent);
        Assert.False(Player.activeSelf);
        Assert.True(Find("GameOver").activeSelf);
        Assert.True(Find("Restart").GetComponent<Button>().enabled);
    }
}
