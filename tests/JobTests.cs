// One test a job of ../shared/jobs.md, then the rules they rest on: the example's scenes, loaded as the game
// loads them, played through the host's commands on the stand-in's frames, the result read from the scene.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)] // the engine's state is static, as Unity's is

/// <summary>
/// xUnit makes a fresh instance for each test, so the constructor reloads Running before every
/// test. Static state persists between tests unless reset here.
/// </summary>
public class JobTests : IDisposable
{
    readonly StringWriter log = new StringWriter();

    public JobTests()
    {
        // Debug.Log writes to standard error, so every logged script exception lands in this
        // writer for Dispose to check.
        Console.SetError(log);
        // Registering afresh undoes the test variant that one test registers.
        Scenes.Register(false);
        // Clears saved credits and checkpoint left by an earlier test.
        PlayerPrefs.DeleteAll();
        Engine.quit = false;
        Load(1);
    }

    // A script that throws is logged, as Unity does, and the frame goes on: no test may leave one.
    public void Dispose() => Assert.DoesNotContain("Exception", log.ToString());

    static void Load(int level)
    {
        // LoadLevel only marks the level. The first Frame builds it at its end, and the second
        // runs its Start methods and first updates. The sounds of that start are then dropped so
        // counts begin at zero.
        Application.LoadLevel(level);
        Engine.Frame();
        Engine.Frame();
        Engine.sounds.Clear();
    }

    static void Play(params string[] commands)
    {
        // Each host command must return null. A message means the command was refused, as the
        // Restart test shows.
        foreach (var command in commands) Assert.Null(Host.Run(command));
    }

    /// <summary>
    /// Goes through FindObjectsOfTypeAll so inactive objects are found too. A destroyed object, or
    /// a prefab taken out of the scene, gives null.
    /// </summary>
    static GameObject Find(string name) => Resources.FindObjectsOfTypeAll<GameObject>().FirstOrDefault(g => g.name == name);
    static string Hud(string name) => Find(name).GetComponent<Text>().text;
    static int Played(string sound) => Engine.sounds.Count(s => s == sound);
    static GameObject Player => Find("Player");
    static Vector3 Position => Player.transform.position;
    /// <summary>
    /// The tests expect 0 standing, 1 walking and 2 jumping.
    /// </summary>
    static int State => Find("Ornitorrinco").GetComponent<Animator>().GetInteger("Player");
    /// <summary>
    /// An icon counts as lit unless its colour is exactly gray.
    /// </summary>
    static bool Lit(string icon) => !Find(icon).GetComponent<Image>().color.Equals(Color.gray);
    static void Teleport(float x, float y = 0.5f) => Player.transform.position = new Vector3(x, y);
    static int Hearts => new[] { "Life01", "Life02", "Life03" }.Count(h => Find(h).activeSelf);

    // Running right, Space in the last frame that the feet are over the floor's edge at the hole (64).
    static void JumpOffTheEdge()
    {
        // The 0.2 ground circle at 64.15 still reaches the edge at 64. One frame at speed 5 moves
        // 0.1, to 64.25, past its reach.
        Teleport(64.15f);
        Input.axes["Horizontal"] = 1;
        Input.keysDown.Add(KeyCode.Space);
        Engine.Frame();
        // Axes are cleared so later commands do not keep running right; Frame clears the Space
        // press itself.
        Input.axes.Clear();
    }

    [Fact]
    public void TitleMenuAndGameOverButtons()
    {
        Load(0);
        Play("click Start");
        Assert.Equal("Running", Application.loadedLevelName);
        // Dropped at (65, 2), the player falls through the gap into the Hole trigger, ending the
        // game.
        Teleport(65, 2);
        Play("wait 1", "click Menu");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(3, PlayerPrefs.GetInt("Credits")); // cleared: the credit lost is back
        Play("click Quit");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void WalkAtSpeedFacingTheWay()
    {
        Play("right 1");
        // 1 s at speed 5 gives x 5, checked to one decimal.
        Assert.Equal(5, Position.x, 1);
        Assert.Equal(1, State);
        Assert.True(Played("Walk") > 0);
        Play("left 0.2");
        // Facing left flips the mesh's x scale, not the player's.
        Assert.Equal(-1, Find("Ornitorrinco").transform.localScale.x);
        Play("wait 0.1");
        Assert.Equal(0, State);
    }

    [Fact]
    public void JumpOnceOnTheFloorAndOnceInTheAirOnly()
    {
        Play("press Space");
        Assert.True(Find("JumpSmoke").activeSelf);
        Assert.Equal(2, State);
        // The second Space, in the air, jumps again with smoke. The third Space, at 657, gives no
        // third Jump sound.
        Play("wait 0.3", "press Space");
        Assert.True(Find("JumpSmoke").activeSelf);
        Play("wait 0.2", "press Space");
        Assert.Equal(2, Played("Jump"));
        Assert.True(Position.y > 3);
        Play("wait 3");
        Assert.False(Find("JumpSmoke").activeSelf);
        Assert.Equal(0.5f, Position.y, 2);
        JumpOffTheEdge();
        Play("wait 0.2", "press Space");
        Assert.Equal(4, Played("Jump")); // the jump from the floor leaves the one in the air
    }

    [Fact]
    public void CoinsAreCountedHiddenAndShown()
    {
        // 0.9 s at speed 5 takes the player to about 4.5, past the coins at 2, 3 and 4.
        Play("right 0.9");
        Assert.Equal("3", Hud("Coins"));
        Assert.Equal(3, Played("Coin"));
        Assert.DoesNotContain(Resources.FindObjectsOfTypeAll<GameObject>(), g => g.name == "Coin" && g.activeSelf);
    }

    [Fact]
    public void AnEnemyTakesALifeThenInvincibilityBlinks()
    {
        // The snake walks from 22 into the player placed at 19.
        Teleport(19);
        Play("wait 1");
        Assert.Equal(2, Hearts);
        Assert.Equal(1, Played("Hit"));
        // Select is lazy: the ten 0.02 s waits run only when the next line enumerates it, sampling
        // the renderer once per frame.
        var shown = Enumerable.Range(0, 10).Select(_ => { Play("wait 0.02"); return Find("Ornitorrinco").GetComponent<Renderer>().active; });
        // Both values must appear, since the mesh blinks while invincible.
        Assert.Equal(new[] { false, true }, shown.Distinct().OrderBy(b => b));
        Play("wait 0.9"); // the snake turns at its wall and walks through the player again, still invincible
        Assert.Equal(2, Hearts);
    }

    [Fact]
    public void GameOverAtNoLives()
    {
        // From 3 credits the hole costs one, leaving 2.
        Teleport(65, 2);
        Play("wait 1");
        Assert.Equal("2", Hud("Credits"));
        Assert.Null(Find("Main Camera").transform.parent);
        Assert.False(Player.activeSelf);
        Assert.True(Find("GameOver").activeSelf);
        Assert.True(Find("Restart").GetComponent<Button>().enabled);
    }

    [Fact]
    public void ShotPowerUpFiresOneWaterShotThatKillsTheSnake()
    {
        // 1.5 s right reaches 7.5, past the shot power-up at 6. Another 0.4 s reaches about 9.5
        // before firing at the snake ahead.
        Play("right 1.5");
        Assert.True(Lit("image_shot"));
        Play("right 0.4", "press X");
        Assert.True(Find("Water").rigidbody2D.velocity.x > 0);
        Play("wait 1.5");
        Assert.False(Lit("image_shot"));
        Assert.Equal(1, Played("SnakeDie"));
        Assert.Null(Find("Snake"));
        Assert.Null(Find("Water")); // off screen
    }

    [Fact]
    public void BombPushesDownAndKillsTheEnemiesOnScreenOnLanding()
    {
        // From 10.5, 0.4 s right passes the bomb power-up at 12. Space then Z in the air drives
        // the player down.
        Teleport(10.5f);
        Play("right 0.4", "press Space", "wait 0.3", "press Z");
        Assert.True(Player.rigidbody2D.velocity.y < -20);
        Assert.NotNull(Find("Snake"));
        Play("wait 0.3");
        Assert.False(Lit("image_bomb"));
        Assert.Null(Find("Snake"));
        Assert.NotNull(Find("Monkey")); // off screen
    }

    [Fact]
    public void CheckpointIsWhereRestartStarts()
    {
        Play("right 1.8");
        // 1.8 s at speed 5 ends at x 9, on the checkpoint.
        Assert.Equal(9, PlayerPrefs.GetFloat("PX"));
        Assert.Equal("CheckpointGetUp", Find("CheckPoint").GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal(1, Played("Checkpoint"));
        Teleport(65, 2);
        Play("wait 1", "click Restart");
        // Restart puts the player back at the saved checkpoint, at floor height.
        Assert.Equal(new Vector3(9, 0.5f), Position);
        Assert.Equal("2", Hud("Credits"));
    }

    [Fact]
    public void SnakeTurnsAtWallsAndEnemiesAndDiesFromAbove()
    {
        // An Enemy-tagged rock with no body stands at 19, between the snake at 22 and its flip
        // trigger at 16, and the snake must turn at it.
        var rock = new GameObject("Rock") { tag = "Enemy" };
        rock.AddComponent<BoxCollider2D>();
        rock.transform.position = new Vector3(19, 0.5f);
        var mesh = Find("SnakeMesh").transform;
        Play("wait 1");
        Assert.Equal(-1, mesh.localScale.x);
        Play("wait 2.5");
        Assert.Equal(1, mesh.localScale.x);
        // Just behind and above the snake, over its top trigger, so the player comes down on it.
        Teleport(Find("Snake").transform.position.x - 0.4f, 2.2f);
        Play("wait 0.4");
        Assert.Equal(1, mesh.GetComponent<Animator>().GetInteger("Kill"));
        Assert.Equal(1, Played("SnakeDie"));
        Play("wait 0.5");
        Assert.Null(Find("Snake"));
        Assert.Equal(3, Hearts); // a killed enemy does no harm
    }

    [Fact]
    public void MonkeyThrowsBananasAtThePlayerAndDiesWhenTouched()
    {
        Teleport(30);
        Play("wait 0.1");
        var animator = Find("MonkeyMesh").GetComponent<Animator>();
        Assert.Equal(1, animator.GetInteger("Attack"));
        Play("wait 1");
        var banana = Find("BananaShot");
        // 6 is the monkey's ShotForce from the scene.
        Assert.Equal(6, banana.rigidbody2D.velocity.magnitude, 2);
        Assert.True(banana.rigidbody2D.velocity.x < 0);
        Play("wait 1");
        Assert.Equal(2, Hearts);
        Assert.Equal(1, banana.GetComponent<Animator>().GetInteger("Banana"));
        Play("wait 0.3");
        // A destroyed object converts to false, as in Unity.
        Assert.False(banana);
        Teleport(40);
        Play("wait 0.1");
        // At 40, right of the monkey at 36, the player turns the monkey's mesh.
        Assert.Equal(-1, Find("MonkeyMesh").transform.localScale.x);
        // Touching the monkey itself, at its own position, kills it.
        Teleport(36, 3);
        Play("wait 0.1");
        Assert.Null(Find("Monkey"));
        Assert.Equal(1, Played("MonkeyDie"));
    }

    [Fact]
    public void TrapBallsAndTheHoleEndTheGame()
    {
        foreach (var start in new[] { 54f, 67f }) // a BallSpawn, then a Spawnner
        {
            Load(1);
            Teleport(start);
            Play("right 1.5");
            Assert.False(Player.activeSelf);
            Assert.True(Find("GameOver").activeSelf);
        }
    }

    [Fact]
    public void PlatformsCarryThePlayerOrFall()
    {
        // Dropped onto the moving platform at 44, the player becomes its child and rides it.
        Teleport(44, 3);
        Play("wait 0.5");
        Assert.Equal("Platform", Player.transform.parent.name);
        Assert.Equal(1, Find("Platform").GetComponent<Animator>().GetInteger("Movement"));
        Play("right 0.5");
        Assert.Null(Player.transform.parent);
        Teleport(50, 3);
        Play("wait 0.5");
        Assert.Equal(1, Find("PlatformDown").GetComponent<Animator>().GetInteger("Shake"));
        Play("wait 1.5");
        // The falling platform is gone within 2 s, and the player then lands on the floor at y
        // 0.5.
        Assert.Null(Find("PlatformDown"));
        Play("wait 0.5");
        Assert.Equal(0.5f, Position.y, 2);
    }

    [Fact]
    public void OwlStopsThePlayerAndTalks()
    {
        // 1.2 s left at speed 5 would reach -6, where the owl stands. The player is held there
        // until the talk ends.
        Play("left 1.2");
        var stopped = Position;
        Play("left 0.5");
        Assert.Equal(stopped, Position);
        Play("wait 7");
        Assert.True(Find("BallonSpeech").activeSelf);
        Play("wait 4.8");
        Assert.StartsWith("ajudar", Hud("Text")); // cleared at a marker word
        Play("wait 60");
        Assert.False(Find("Text").activeSelf);
        Play("left 0.2");
        Assert.True(Position.x < stopped.x);
    }

    [Fact]
    public void CameraKeepsThePlayerAtItsPlace()
    {
        Play("right 1");
        var view = Camera.main.WorldToViewportPoint(Position);
        Assert.Equal(0.5f, view.x, 2);
        // With orthographicSize 5 the view is 10 high, so 0.4 means the camera rests 1 above the
        // player.
        Assert.Equal(0.4f, view.y, 2);
    }

    [Fact]
    public void TitleCharacterWalksOnTheVerticalAxis()
    {
        Load(0);
        var animator = Find("Ornitorrinco").GetComponent<Animator>();
        // The title character follows the vertical axis.
        Play("down 0.1");
        Assert.Equal(1, animator.GetInteger("Walk"));
        Play("up 0.1");
        Assert.Equal(0, animator.GetInteger("Walk"));
    }

    [Fact]
    public void TestPlayerPlaysWithoutSoundsOrGameOver()
    {
        // Register(true) switches to the test player, whose counters are static fields.
        Scenes.Register(true);
        Load(1);
        Play("right 2.5");
        Assert.Equal(3, PlayerOrnitorrincoBehaviour.Coins);
        // In this variant the checkpoint object is gone once reached, yet PX is still saved as 9.
        Assert.Null(Find("CheckPoint"));
        Assert.Equal(9, PlayerPrefs.GetFloat("PX"));
        PlayerOrnitorrincoBehaviour.Life = 1;
        Teleport(19);
        // The snake hits the player at 19 with one life left. Lives reach 0 and a credit goes, but
        // there is no game over.
        Play("wait 1");
        Assert.Equal(0, PlayerOrnitorrincoBehaviour.Life);
        Assert.Equal(2, PlayerOrnitorrincoBehaviour.Credits);
        Assert.True(Player.activeSelf);
        Assert.False(Find("GameOver").activeSelf);
        Assert.Empty(Engine.sounds);
        Play("wait 8");
        Assert.Equal(2, PlayerOrnitorrincoBehaviour.Credits); // hit again at 0 lives: the credit went once
        Play("press Space", "wait 0.3", "press Z");
        Assert.True(Player.rigidbody2D.velocity.y < -20);
        Play("press X");
        Assert.NotNull(Find("Water"));
        JumpOffTheEdge();
        Play("wait 0.2");
        float falling = Player.rigidbody2D.velocity.y;
        Play("press Space");
        // A jump while falling must raise the vertical speed by more than 5.
        Assert.True(Player.rigidbody2D.velocity.y > falling + 5);
    }

    [Fact]
    public void TheHundredthCoinGivesACredit()
    {
        // The counter at 99 plus the first coin at x 2, reached within 0.3 s, wraps to 0 and adds
        // a credit to the 3.
        PlayerBehaviour.Coins = 99;
        Play("right 0.3");
        Assert.Equal("0", Hud("Coins"));
        Assert.Equal("4", Hud("Credits"));
    }

    [Fact]
    public void APowerUpIsRefusedWhileOneOfItsKindIsHeld()
    {
        // A second shot power-up at 7, right behind the first at 6.
        UnityEngine.Object.Instantiate(Find("PowerUpShot"), new Vector3(7, 0.5f), Quaternion.identity);
        Play("right 1.5");
        Assert.Equal(1, Played("PowerUp"));
        Assert.Single(Resources.FindObjectsOfTypeAll<GameObject>(), g => g.name == "PowerUpShot" && g.activeSelf);
    }

    [Fact]
    public void XAndZDoNothingWithoutTheirPowerUp()
    {
        // Without power-ups, X makes no water and Z mid-jump leaves the player rising.
        Play("press X", "press Space", "wait 0.2", "press Z");
        Assert.Null(Find("Water"));
        Assert.True(Player.rigidbody2D.velocity.y > 0);
    }

    [Fact]
    public void AtMinusOneCreditsRestartIsDisabledAndTheHudShowsZero()
    {
        // With 0 credits saved, the hole takes the count to -1, which the HUD shows as 0.
        PlayerPrefs.SetInt("Credits", 0);
        Teleport(65, 2);
        Play("wait 1");
        Assert.Equal(-1, PlayerBehaviour.Credits);
        Assert.Equal("0", Hud("Credits"));
        Assert.Equal("Restart is disabled", Host.Run("click Restart"));
        Assert.False(Player.activeSelf);
    }

    [Fact]
    public void NewGameForgetsTheCheckpointAndTheCreditsLost()
    {
        Play("right 1.8");
        Teleport(65, 2);
        Play("wait 1", "click New game");
        Assert.Equal(new Vector3(0, 0.5f), Position);
        Assert.Equal("3", Hud("Credits"));
    }

    [Fact]
    public void TheShotVanishesOnTheFloor()
    {
        // Picks up the shot power-up at 6, then fires near the right wall.
        Teleport(6);
        Play("wait 0.1");
        Teleport(80);
        Play("press X", "wait 0.5");
        Assert.Null(Find("Water")); // the wall at 83.5 is in view
    }

    [Fact]
    public void ABananaThatMissesStopsOnTheFloorAndGoesOffScreen()
    {
        // The monkey throws while the player is at 30; moving to 27.5 makes the banana miss.
        Teleport(30);
        Play("wait 1.1");
        Teleport(27.5f);
        Play("wait 1.5");
        var banana = Find("BananaShot");
        Assert.Equal(Vector2.zero, banana.rigidbody2D.velocity);
        Assert.Equal(2, banana.GetComponent<Animator>().GetInteger("Banana"));
        // 2 s left moves the player 10 away, taking the banana off screen.
        Play("left 2");
        Assert.False(banana);
    }
}
