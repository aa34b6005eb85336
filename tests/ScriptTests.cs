/*
 * Checks the scripts one case at a time through the stub engine: each test lays out a fresh "Level
 * 1", fakes input or contacts, runs frames through Host and asserts on fields, components and the
 * scene. Host.NewScene must come first in the constructor, as the live objects, Input,
 * Time.deltaTime and scene name are static and would carry over between tests; that shared state
 * is also why parallel runs are turned off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test lays out a clean "Level 1" as the start does and plays the engine's part through Host.
public class ScriptTests
{
    const float dt = 0.02f;
    readonly Level level;
    readonly Controller player;

    /// <summary>
    /// xUnit makes a new instance per test, so this reset runs before each one; Start goes out only
    /// after Level has wired every field.
    /// </summary>
    public ScriptTests()
    {
        Host.NewScene();
        level = new Level();
        player = level.player;
        Host.Send("Start");
    }

    static string Scene => SceneManager.GetActiveScene().name;
    Collider2D PlayerCollider => player.GetComponent<Collider2D>();
    void TouchGround() => player.gameObject.SendMessage("OnCollisionStay2D", new Collision2D(level.ground, Vector2.up));

    [Fact]
    public void MainMenuLoadsScenesAndQuits()
    {
        var menu = new GameObject("Menu").AddComponent<MainManu>();
        bool quit = false;
        // quitting is a static event NewScene never clears, so this handler stays subscribed.
        Application.quitting += () => quit = true;
        menu.PlayGame();
        Assert.Equal("Instructions", Scene);
        menu.StartGame();
        Assert.Equal("Level 1", Scene);
        menu.Quit();
        Assert.True(quit);
    }

    [Fact]
    public void WalkingSetsVelocityFacingAndAnimator()
    {
        // Axis -0.5 is expected to give velocity -2.5, a mirrored scale of -1, and a positive 0.5
        // in the animator's "x".
        Input.axes["Horizontal"] = -0.5f;
        Host.Frame(dt);
        Assert.Equal(-2.5f, player.rb.velocity.x);
        Assert.Equal(-1f, player.transform.localScale.x);
        Assert.Equal(0.5f, player.animator.GetFloat("x"));
        Input.axes["Horizontal"] = 1;
        Host.Frame(dt);
        Assert.Equal(1f, player.transform.localScale.x);
    }

    [Fact]
    public void JumpFromGroundThenLowJumpPullAndFallGravity()
    {
        // The stub adds no gravity, so the scripts alone are expected to give 10 − 2 × 9.81 × 0.02
        // = 9.6076 after release and −1 − 2 × 9.81 × 1.5 × 0.02 = −1.5886 while falling.
        TouchGround();
        Input.buttonsDown.Add("Jump");
        Input.buttons.Add("Jump");
        Input.keysDown.Add(KeyCode.Space);
        Host.Frame(dt);
        Assert.Equal(10f, player.rb.velocity.y);
        Assert.True(player.animator.GetBool("jump"));
        Input.buttons.Clear();
        Host.Frame(dt);
        Assert.Equal(10f - 2 * 9.81f * dt, player.rb.velocity.y, 4);
        Assert.False(player.animator.GetBool("jump"));
        player.rb.velocity = new Vector2(0, -1);
        Host.Frame(dt);
        Assert.Equal(-1f - 2 * 9.81f * 1.5f * dt, player.rb.velocity.y, 4);
    }

    [Fact]
    public void DamageLowersHealthOnceAndTheBarFollows()
    {
        Assert.Equal(5f, level.healthbar.slider.value);
        Assert.Equal(new Color(0, 1, 0), level.healthbar.fill.color);
        // Two hits in a row cost one point only; 4 of 5 is 0.8 on the gradient.
        player.ChangeHealth(-1);
        player.ChangeHealth(-1);
        Assert.Equal(4, player.Health);
        Assert.Equal(4f, level.healthbar.slider.value);
        Assert.Equal(level.healthbar.gradient.Evaluate(0.8f), level.healthbar.fill.color);
    }

    [Fact]
    public void AttackHurtsAndPushesSnakesInRangeOnTheEnemyLayer()
    {
        // The snake is on the attack point; the expected x velocity 1000 × 0.02 = 20 ties the push
        // to this frame's dt.
        Input.keysDown.Add(KeyCode.E);
        Host.Frame(dt);
        Assert.True(player.animator.GetCurrentAnimatorStateInfo(0).IsName("Attack"));
        Assert.Equal(7, level.snake.enemyHealth);
        Assert.Equal(7f, level.snake.healthbar.Enemyslider.value);
        Assert.Equal(1000f * dt, level.snake.GetComponent<Rigidbody2D>().velocity.x, 4);
        Assert.True(level.snake.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("snakeHurt"));
        // Layer 0 fails the mask (64 & 1 = 0), then (3, 0) is 2 units off; the last assert expects
        // neither press to hurt.
        level.snake.gameObject.layer = 0;
        Input.keysDown.Add(KeyCode.E);
        Host.Frame(dt);
        level.snake.gameObject.layer = 6;
        player.attactPoint.position = new Vector3(3, 0);
        Input.keysDown.Add(KeyCode.E);
        Host.Frame(dt);
        Assert.Equal(7, level.snake.enemyHealth);
    }

    [Fact]
    public void SnakePatrolsTurnsAndBitesThePlayer()
    {
        // One 1-second frame is expected to take the snake from x = 1 to -1; the 1.5-second frame
        // turns it and leaves it at x = 2.
        Host.Frame(1f);
        Assert.Equal(-1f, level.snake.transform.position.x);
        Assert.Equal(1f, level.snake.transform.localScale.x);
        Host.Frame(1.5f);
        Assert.Equal(-1f, level.snake.transform.localScale.x);
        Assert.Equal(2f, level.snake.transform.position.x);
        level.snake.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(player.gameObject));
        Assert.Equal(4, player.Health);
        Assert.Equal(1.5f, player.rb.velocity.x);
    }

    [Fact]
    public void SnakeIsDestroyedAtZeroHealth()
    {
        for (int i = 0; i < 3; i++) level.snake.DamageHandler(3);
        Assert.NotNull(GameObject.Find("Snake"));
        level.snake.DamageHandler(3);
        Assert.Equal(0, level.snake.enemyHealth);
        Assert.Null(GameObject.Find("Snake"));
    }

    [Fact]
    public void SpikesHurtAndPushThePlayerUp()
    {
        // The expected push 500 × 0.02 = 10 ties it to deltaTime, which NewScene left at 0.
        Time.deltaTime = dt;
        level.spikes.gameObject.SendMessage("OnTriggerEnter2D", PlayerCollider);
        Assert.Equal(4, player.Health);
        Assert.Equal(500f * dt, player.rb.velocity.y, 4);
    }

    [Fact]
    public void CoinAddsItsPointsAndIsDestroyed()
    {
        level.coin.gameObject.SendMessage("OnTriggerEnter2D", PlayerCollider);
        Assert.Equal(5, level.scoreManager.Score);
        Assert.Null(GameObject.Find("Coin"));
    }

    [Fact]
    public void ScoreTextShowsTheScoreEachFrame()
    {
        level.scoreManager.ScoreCounter(3);
        Host.Frame(dt);
        Assert.Equal("3", level.scoreText.text);
    }

    [Fact]
    public void PlayerAtTheFlagLoadsEnd()
    {
        level.flag.gameObject.SendMessage("OnTriggerEnter2D", PlayerCollider);
        Assert.Equal("End", Scene);
    }

    [Fact]
    public void ParallaxLayerFollowsOnlyNewCameraMotion()
    {
        // From (0, 0) to (2, 4) the background moves half, to (1, 2); the next move adds only the
        // new 2 units in x, halved, giving (2, 2).
        level.camera.transform.position = new Vector3(2, 4);
        Host.Frame(dt);
        Assert.Equal(new Vector3(1, 2), level.background.transform.position);
        level.camera.transform.position = new Vector3(4, 4);
        Host.Frame(dt);
        Assert.Equal(new Vector3(2, 2), level.background.transform.position);
    }

    [Fact]
    public void InvincibilityRunsOutAfterInvincibleSetTime()
    {
        // A second hit 3 seconds later is expected to be ignored, one 5.5 seconds later to count.
        player.ChangeHealth(-1);
        Host.Frame(3f);
        player.ChangeHealth(-1);
        Assert.Equal(4, player.Health);
        Host.Frame(2.5f);
        player.ChangeHealth(-1);
        Assert.Equal(3, player.Health);
    }

    [Fact]
    public void HealthIsClampedAndHealingAppliesWhileInvincible()
    {
        // Health is clamped to 0 and 5, and healing counts during invincibility while the next -1
        // does not.
        player.ChangeHealth(-9);
        Assert.Equal(0, player.Health);
        player.ChangeHealth(9);
        Assert.Equal(5, player.Health);
        player.ChangeHealth(-1);
        Assert.Equal(5, player.Health);
    }

    [Fact]
    public void JumpNeedsGroundBelowAndAFreshPress()
    {
        // A contact with normal (1, 0) is not ground, and the press is cleared after one frame;
        // then a held button on ground without a fresh press must not jump.
        player.gameObject.SendMessage("OnCollisionStay2D", new Collision2D(level.snake.gameObject, Vector2.right));
        Input.buttonsDown.Add("Jump");
        Host.Frame(dt);
        Host.Frame(dt);
        Assert.Equal(0f, player.rb.velocity.y);
        TouchGround();
        Input.buttons.Add("Jump");
        Host.Frame(dt);
        Assert.Equal(0f, player.rb.velocity.y);
    }

    [Fact]
    public void SpikesAndFlagIgnoreOtherObjects()
    {
        var snakeCollider = level.snake.GetComponent<Collider2D>();
        level.spikes.gameObject.SendMessage("OnTriggerEnter2D", snakeCollider);
        level.flag.gameObject.SendMessage("OnTriggerEnter2D", snakeCollider);
        Assert.Equal(5, player.Health);
        Assert.Null(Scene);
    }
}
