// The host's part: the game's two scenes as the Unity editor held them, built in code, every script placed
// and its inspector fields set. Sprites and sounds are missing art: named blank placeholders.
using System;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    /// <summary>
    /// Layer index for ground. Solid puts every floor, wall and platform on it, and the player gets
    /// its mask from it (1 &lt;&lt; 8 = 256), so the two must stay in step.
    /// </summary>
    const int FloorLayer = 8;

    /// <summary>
    /// The owl's speech, handed to TextAnimated.str1 below. The owl test expects the shown text,
    /// some seconds in, to start at the word "ajudar", so editing this string changes that test.
    /// </summary>
    const string Tutorial = "Olá, ornitorrinco! Eu vou te ajudar, amigo. Ande com as setas e pule com espaço; "
        + "lá no alto pule outra vez. Se você pegar a água, atire com X. Com a bomba, aperte Z no ar e irá derrubar os inimigos.";

    // Level 0 "Menu", level 1 "Running"; with teste, the test project's player takes the player's place.
    public static void Register(bool teste)
    {
        // Cleared first so that a second call replaces both levels instead of appending. The tests
        // register with true after false, and LoadLevel looks levels up by these indices and
        // names.
        Engine.levels.Clear();
        Engine.levels.Add(("Menu", Menu));
        // The lambda captures teste, so every later load of Running builds the variant chosen at
        // registration.
        Engine.levels.Add(("Running", () => Running(teste)));
    }

    static void Menu()
    {
        var title = Make("Title", 0, 0);
        var level = title.AddComponent<LevelController>();
        // Each button's click runs a method of the title's LevelController. The tests click
        // buttons by these object names.
        Button(title, "Start", level.StartGame);
        Button(title, "Quit", level.QuitGame);
        var character = Make("Ornitorrinco", 0, 0);
        character.AddComponent<Animator>();
        character.AddComponent<NewBehaviourScript>();
    }

    static void Running(bool teste)
    {
        Make("GameController", 0, 0).AddComponent<GameController>();

        var hud = Make("HUD", 0, 0);
        var coins = Make("Coins", 0, 0, hud);
        coins.AddComponent<Text>();
        coins.AddComponent<CoinsController>();
        var credits = Make("Credits", 0, 0, hud);
        credits.AddComponent<Text>();
        credits.AddComponent<CreditsController>();
        // The three hearts sit at x 0, 1 and 2 under Lives. The tests count the active ones as the
        // lives left.
        var lives = Make("Lives", 0, 0, hud).AddComponent<LifeController>();
        lives.Life01 = Make("Life01", 0, 0, lives.gameObject);
        lives.Life02 = Make("Life02", 1, 0, lives.gameObject);
        lives.Life03 = Make("Life03", 2, 0, lives.gameObject);
        var powerUps = Make("PowerUps", 0, 0, hud);
        powerUps.AddComponent<PowerUpController>();
        Make("image_shot", 0, 0, powerUps).AddComponent<Image>();
        Make("image_bomb", 1, 0, powerUps).AddComponent<Image>();
        // Built with its four buttons wired and then deactivated, so it starts hidden. The tests
        // expect it active once the game is over.
        var gameOver = Make("GameOver", 0, 0, hud, "GameOver");
        var events = gameOver.AddComponent<ButtonEvents>();
        Button(gameOver, "New game", events.StartGame);
        // Only Restart carries a tag. The tests expect its Button to stay enabled after a normal
        // game over, and Restart to be refused at -1 credits.
        Button(gameOver, "Restart", events.RestartGame).tag = "btnRestart";
        Button(gameOver, "Menu", events.QuitGame);
        Button(gameOver, "Exit", events.ExitGame);
        gameOver.SetActive(false);

        // At y 0.5 the circle of radius 0.5 rests with its bottom on the floor's top at y 0.
        var player = Make("Player", 0, 0.5f, null, "Player");
        player.AddComponent<Rigidbody2D>();
        var body = player.AddComponent<CircleCollider2D>();
        body.radius = 0.5f;
        body.sharedMaterial = new PhysicsMaterial2D();
        // The player's visible body. The tests read its Animator integer "Player", its Renderer's
        // blinking and its x scale for facing.
        var mesh = Make("Ornitorrinco", 0, 0, player);
        mesh.AddComponent<Renderer>();
        // Local y -0.5 is the circle's bottom. With GroundRadius 0.2 and the floor mask, this is
        // the point where the ground is checked.
        var feet = Make("CheckOnTheFloor", 0, -0.5f, player);
        var smoke = Make("JumpSmoke", 0, -0.5f, player);
        smoke.SetActive(false);
        // A child of the player at z -10, tagged MainCamera so that Camera.main finds it. After a
        // game over the tests expect it detached from the player.
        var camera = Make("Main Camera", 0, 0, player, "MainCamera");
        camera.transform.localPosition = new Vector3(0, 0, -10);
        camera.AddComponent<Camera>();
        var follow = camera.AddComponent<CameraBehaviour>();
        follow.Target = player.transform;
        follow.DampTime = 0.15f;

        // The water shot: no gravity and a 0.4 trigger box. The tests see it in the scene only
        // after X is pressed with the shot power-up held.
        var water = Make("Water", 0, 0, null, "PlayerShot");
        water.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(water, 0.4f, 0.4f, true);
        water.AddComponent<Animator>();
        water.AddComponent<Renderer>();
        water.AddComponent<ShotBehaviour>();
        Engine.objects.Remove(water); // a prefab: an asset, not in the scene

        // dynamic lets one block of assignments serve both player scripts. Each member is bound at
        // run time, so a misspelt name throws only when Running is built.
        dynamic behaviour;
        if (teste)
        {
            // In the test variant the Animator sits on the player itself, not on the mesh, and no
            // Audio object is made.
            player.AddComponent<Animator>();
            behaviour = player.AddComponent<PlayerOrnitorrincoBehaviour>();
        }
        else
        {
            mesh.AddComponent<Animator>();
            var audio = Make("Audio", 0, 0);
            audio.AddComponent<AudioSource>();
            var sounds = audio.AddComponent<AudioPlayerController>();
            sounds.Walk = Clip("Walk");
            sounds.Jump = Clip("Jump");
            sounds.Hit = Clip("Hit");
            behaviour = player.AddComponent<PlayerBehaviour>();
            behaviour.Audio = audio;
        }
        behaviour.JumpForce = 350f;
        behaviour.Speed = 5f;
        behaviour.BombForce = 1500f;
        behaviour.PlayerMesh = mesh.transform;
        behaviour.Water = water;
        behaviour.GroundRadius = 0.2f;
        behaviour.ShotRate = 0.5f;
        behaviour.ShotForce = 500f;
        behaviour.InvecibilityTime = 2f;
        // A mask, not an index: 1 << 8 = 256 selects only FloorLayer.
        behaviour.FloorLayer = 1 << FloorLayer;
        behaviour.CheckOnTheFloor = feet.transform;
        behaviour.JumpSmoke = smoke;
        behaviour.ShineTime = 0.1f;

        // The level, left to right along one floor whose top is at y = 0, with a gap over a hole at x 64..66.
        Solid("Floor", 26, -0.5f, 76, 1);
        // The first floor, at centre 26 and width 76, spans x -12..64. This one, at 75 and width
        // 18, spans 66..84. Both are 1 high and centred at y -0.5.
        Solid("Floor", 75, -0.5f, 18, 1);
        // Walls 1 wide and 6 high, at x -12..-11 and 83..84, from y 0 to 6, close both ends.
        Solid("Wall", -11.5f, 3, 1, 6);
        Solid("Wall", 83.5f, 3, 1, 6);
        // Spans x 64..66 and y -4..-2, under the gap, so anything falling through the gap reaches
        // this trigger.
        Trigger("Hole", 65, -3, 2, 2, "Hole");

        if (!teste)
        {
            // Only in the full game. At x -6, left of the start, so walking left meets it first.
            var owl = Make("Owl", -6, 1);
            owl.AddComponent<Animator>();
            Box(owl, 1, 2, true);
            var speech = owl.AddComponent<OwlBehaviour>();
            speech.Player = player;
            // The balloon and its text both sit 2 above the owl and start inactive. The owl test
            // expects the balloon shown after a wait.
            speech.BallonSpeech = Make("BallonSpeech", 0, 2, owl);
            speech.BallonSpeech.AddComponent<Image>();
            speech.BallonSpeech.SetActive(false);
            speech.Text = Make("Text", 0, 2, owl);
            speech.Text.AddComponent<Text>();
            speech.Text.AddComponent<TextAnimated>().str1 = Tutorial;
            speech.Text.SetActive(false);
        }

        // Coins at x 2, 3 and 4, each a 0.5 trigger with its own AudioSource holding the Coin
        // clip.
        foreach (var x in new[] { 2, 3, 4 })
            Sound(Trigger("Coin", x, 0.5f, 0.5f, 0.5f, "Coin"), "Coin");
        Sound(Trigger("PowerUpShot", 6, 0.5f, 0.5f, 0.5f, "PowerUpShot"), "PowerUp");
        // At x 9. The tests expect reaching it to save 9 as PX and to switch its sprite to
        // CheckpointGetUp.
        var checkpoint = Trigger("CheckPoint", 9, 0.5f, 1, 1, "CheckPoint");
        Sound(checkpoint, "Checkpoint");
        checkpoint.AddComponent<SpriteRenderer>();
        var sprites = checkpoint.AddComponent<CheckpointBehaviour>();
        sprites.SpriteSleep = new Sprite { name = "CheckpointSleep" };
        sprites.SpriteGetUp = new Sprite { name = "CheckpointGetUp" };
        Sound(Trigger("PowerUpBomb", 12, 0.5f, 0.5f, 0.5f, "PowerUpBomb"), "PowerUp");

        // The flip triggers at 16 and 26 bound the snake placed at 22.
        Trigger("WallForEnemyFlip", 16, 0.5f, 0.5f, 1, "WallForEnemyFlip");
        Trigger("WallForEnemyFlip", 26, 0.5f, 0.5f, 1, "WallForEnemyFlip");
        var snake = Make("Snake", 22, 0.5f, null, "Enemy");
        snake.AddComponent<Rigidbody2D>();
        // A solid body 1.6 by 1. The trigger added next spans local y 0.55..0.75, just over the
        // body's top at 0.5, where a player coming down touches it.
        Box(snake, 1.6f, 1);
        Box(snake, 1.4f, 0.2f, true).offset = new Vector2(0, 0.65f); // its top
        snake.AddComponent<Renderer>();
        Sound(snake, "SnakeDie");
        var snakeMesh = Make("SnakeMesh", 0, 0, snake);
        // The Animator reports 0.5 s as the length of its current state.
        snakeMesh.AddComponent<Animator>().stateLength = 0.5f;
        var snakeBehaviour = snake.AddComponent<SnakeBehaviour>();
        snakeBehaviour.Speed = 2;
        snakeBehaviour.Mesh = snakeMesh.transform;

        // Kept out of the scene like the water. The tests see BananaShot appear once the monkey
        // attacks, with an Animator reporting 0.3 s.
        var banana = Make("BananaShot", 0, 0, null, "Banana");
        banana.AddComponent<Rigidbody2D>().gravityScale = 0;
        Box(banana, 0.4f, 0.4f, true);
        banana.AddComponent<Animator>().stateLength = 0.3f;
        banana.AddComponent<Renderer>();
        banana.AddComponent<BananaShotBehaviour>();
        Engine.objects.Remove(banana); // a prefab
        // Up at y 3 with no Rigidbody2D, so physics does not move it. It has only a trigger box.
        var monkey = Make("Monkey", 36, 3, null, "Enemy");
        Box(monkey, 1, 1, true);
        monkey.AddComponent<Renderer>();
        Sound(monkey, "MonkeyDie");
        var monkeyMesh = Make("MonkeyMesh", 0, 0, monkey);
        monkeyMesh.AddComponent<Animator>();
        var monkeyBehaviour = monkey.AddComponent<MonkeyBehaviour>();
        monkeyBehaviour.PlayerMesh = mesh.transform;
        monkeyBehaviour.BananaShot = banana;
        // The banana test expects a thrown banana's speed to be exactly this 6.
        monkeyBehaviour.ShotForce = 6;
        monkeyBehaviour.TimeToAttack = 3;
        monkeyBehaviour.LengthAnimationAttack = 1;
        monkeyBehaviour.MonkeyMesh = monkeyMesh.transform;

        // Platforms are Solid, so they are floor-layered and tagged Floor like the ground. The
        // moving one is at 44 and the falling one at 50, both 3 by 0.5 at y 1.5.
        var platform = Solid("Platform", 44, 1.5f, 3, 0.5f);
        platform.AddComponent<Animator>();
        platform.AddComponent<PlataformBehaviour>();
        var falling = Solid("PlatformDown", 50, 1.5f, 3, 0.5f);
        falling.AddComponent<Animator>();
        falling.AddComponent<PlataformDownBehaviour>();

        // The BallSpawn trigger at 56 gets the ball hanging at (59.5, 6). The Spawnner at 72 gets
        // its own ball at 72.5.
        Trigger("BallSpawn", 56, 1, 1, 2).AddComponent<BallSpawn>().Ball = Ball(59.5f);
        var spawnner = Make("Spawnner", 72, 0.5f).AddComponent<SpawnnerBehaviour>();
        spawnner.PlayerMesh = mesh.transform;
        spawnner.Ball = Ball(72.5f);
    }

    /// <summary>
    /// The position is set after the parent, so x and y are relative to the parent, or world
    /// coordinates when parent is null.
    /// </summary>
    static GameObject Make(string name, float x, float y, GameObject parent = null, string tag = "Untagged")
    {
        var g = new GameObject(name) { tag = tag };
        g.transform.parent = parent?.transform;
        g.transform.localPosition = new Vector3(x, y);
        return g;
    }

    /// <summary>
    /// Returns the collider so a caller can shift it, as the snake's top box does.
    /// </summary>
    static Collider2D Box(GameObject g, float width, float height, bool trigger = false)
    {
        var box = g.AddComponent<BoxCollider2D>();
        box.size = new Vector2(width, height);
        box.isTrigger = trigger;
        return box;
    }

    // Ground the player stands on: on the FloorLayer, tagged Floor.
    static GameObject Solid(string name, float x, float y, float width, float height)
    {
        var g = Make(name, x, y, null, "Floor");
        // Make gives the tag and this sets the layer, which the player's ground mask selects.
        g.layer = FloorLayer;
        Box(g, width, height);
        return g;
    }

    static GameObject Trigger(string name, float x, float y, float width, float height, string tag = "Untagged")
    {
        var g = Make(name, x, y, null, tag);
        Box(g, width, height, true);
        return g;
    }

    // A trap's ball, hanging inactive until released.
    static GameObject Ball(float x)
    {
        // Hangs at y 6: a ball of radius 0.5 with gravity, inactive so it does not fall until
        // something activates it.
        var ball = Make("Ball", x, 6, null, "Ball");
        ball.AddComponent<Rigidbody2D>();
        ball.AddComponent<CircleCollider2D>().radius = 0.5f;
        ball.SetActive(false);
        return ball;
    }

    static GameObject Button(GameObject parent, string name, Action click)
    {
        var button = Make(name, 0, 0, parent);
        // The action goes straight onto onClick, and nothing else makes the button react.
        button.AddComponent<Button>().onClick.AddListener(click);
        return button;
    }

    /// <summary>
    /// An empty clip carrying only its name, which is what the sound log records.
    /// </summary>
    static AudioClip Clip(string name) => new AudioClip { name = name };

    /// <summary>
    /// Each sound is an AudioSource on the object with its clip set; nothing is played here.
    /// </summary>
    static void Sound(GameObject g, string clip) => g.AddComponent<AudioSource>().clip = Clip(clip);
}
