using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test lays out a clean scene as the editor would and plays the engine's part through Host.
public class ScriptTests
{
    const float dt = 0.02f;
    static readonly Gradient redToGreen = new Gradient
    {
        colorKeys = new[] { new GradientColorKey(new Color(1, 0, 0), 0), new GradientColorKey(new Color(0, 1, 0), 1) }
    };

    public ScriptTests() => Host.NewScene();

    static Controller Player()
    {
        var bar = new GameObject("Health Bar");
        var health = bar.AddComponent<Health>();
        health.slider = bar.AddComponent<Slider>();
        health.fill = bar.AddComponent<Image>();
        health.gradient = redToGreen;
        var player = new GameObject("Player") { tag = "Player" };
        player.AddComponent<Rigidbody2D>();
        player.AddComponent<Collider2D>();
        var controller = player.AddComponent<Controller>();
        controller.animator = player.AddComponent<Animator>();
        controller.healthbar = health;
        controller.attactPoint = new GameObject("Attack Point").transform;
        controller.enemyLayer = 1 << 6;
        return controller;
    }

    static Snake Snake(string name, float x, int layer = 6)
    {
        var snake = new GameObject(name) { layer = layer };
        snake.transform.position = new Vector3(x, 0);
        snake.AddComponent<Rigidbody2D>();
        snake.AddComponent<Collider2D>();
        snake.AddComponent<Animator>();
        var script = snake.AddComponent<Snake>();
        script.healthbar = snake.AddComponent<EnemyHealthBar>();
        script.healthbar.Enemyslider = snake.AddComponent<Slider>();
        return script;
    }

    static string Scene => SceneManager.GetActiveScene().name;

    [Fact]
    public void MainMenuLoadsScenesAndQuits()
    {
        var menu = new GameObject("Menu").AddComponent<MainManu>();
        bool quit = false;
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
        var player = Player();
        Host.Send("Start");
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
        var player = Player();
        Host.Send("Start");
        player.gameObject.SendMessage("OnCollisionStay2D", new Collision2D(new GameObject("Ground")));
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
        var player = Player();
        Host.Send("Start");
        Slider slider = player.healthbar.slider;
        Assert.Equal(5f, slider.maxValue);
        Assert.Equal(5f, slider.value);
        Assert.Equal(new Color(0, 1, 0), player.healthbar.fill.color);
        player.ChangeHealth(-1);
        player.ChangeHealth(-1);
        Assert.Equal(4, player.Health);
        Assert.Equal(4f, slider.value);
        Assert.Equal(redToGreen.Evaluate(0.8f), player.healthbar.fill.color);
    }

    [Fact]
    public void AttackHurtsAndPushesSnakesInRangeOnTheEnemyLayer()
    {
        var player = Player();
        var near = Snake("Snake", 0.3f);
        var far = Snake("Far Snake", 3f);
        var otherLayer = Snake("Other Snake", 0.2f, 0);
        Host.Send("Start");
        Input.keysDown.Add(KeyCode.E);
        Host.Frame(dt);
        Assert.True(player.animator.GetCurrentAnimatorStateInfo(0).IsName("Attack"));
        Assert.Equal(7, near.enemyHealth);
        Assert.Equal(7f, near.healthbar.Enemyslider.value);
        Assert.Equal(1000f * dt, near.GetComponent<Rigidbody2D>().velocity.x, 4);
        Assert.True(near.GetComponent<Animator>().GetCurrentAnimatorStateInfo(0).IsName("snakeHurt"));
        Assert.Equal(10, far.enemyHealth);
        Assert.Equal(10, otherLayer.enemyHealth);
    }

    [Fact]
    public void SnakePatrolsTurnsAndBitesThePlayer()
    {
        var player = Player();
        var snake = Snake("Snake", 0);
        Host.Send("Start");
        Host.Frame(1f);
        Assert.Equal(-2f, snake.transform.position.x);
        Assert.Equal(1f, snake.transform.localScale.x);
        Host.Frame(1.5f);
        Assert.Equal(1f, snake.direction);
        Assert.Equal(-1f, snake.transform.localScale.x);
        Assert.Equal(1f, snake.transform.position.x);
        snake.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(player.gameObject));
        Assert.Equal(4, player.Health);
        Assert.Equal(1.5f, player.rb.velocity.x);
    }

    [Fact]
    public void SnakeIsDestroyedAtZeroHealth()
    {
        var snake = Snake("Snake", 0);
        Host.Send("Start");
        for (int i = 0; i < 3; i++) snake.DamageHandler(3);
        Assert.NotNull(GameObject.Find("Snake"));
        snake.DamageHandler(3);
        Assert.Equal(0, snake.enemyHealth);
        Assert.Null(GameObject.Find("Snake"));
    }

    [Fact]
    public void SpikesHurtAndPushThePlayerUp()
    {
        var player = Player();
        var spikes = new GameObject("Spikes").AddComponent<Spikes>();
        Host.Send("Start");
        Time.deltaTime = dt;
        spikes.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Assert.Equal(4, player.Health);
        Assert.Equal(500f * dt, player.rb.velocity.y, 4);
    }

    [Fact]
    public void CoinAddsItsPointsAndIsDestroyed()
    {
        var manager = new GameObject("Score Manager").AddComponent<ScoreManager>();
        var coin = new GameObject("Coin").AddComponent<Coin>();
        coin.points = 5;
        coin.ScoreManager = manager;
        var player = Player();
        coin.gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Assert.Equal(5, manager.Score);
        Assert.Null(GameObject.Find("Coin"));
    }

    [Fact]
    public void ScoreTextShowsTheScoreEachFrame()
    {
        var manager = new GameObject("Score Manager").AddComponent<ScoreManager>();
        var text = new GameObject("Score").AddComponent<TextMeshProUGUI>();
        text.gameObject.AddComponent<ScoreUI>().scoreManager = manager;
        Host.Send("Start");
        manager.ScoreCounter(3);
        Host.Frame(dt);
        Assert.Equal("3", text.text);
    }

    [Fact]
    public void PlayerAtTheFlagLoadsEnd()
    {
        var player = Player();
        new GameObject("Flag").AddComponent<endGame>().gameObject.SendMessage("OnTriggerEnter2D", player.GetComponent<Collider2D>());
        Assert.Equal("End", Scene);
    }

    [Fact]
    public void ParallaxLayerFollowsOnlyNewCameraMotion()
    {
        var camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        var layer = new GameObject("Background");
        layer.AddComponent<SpriteRenderer>().sprite = new Sprite { texture = new Texture2D(1024, 512) };
        Host.SetSerialized(layer.AddComponent<ParallaxBackground>(), "ParallaxEffect", new Vector2(0.5f, 0.25f));
        Host.Send("Start");
        camera.transform.position = new Vector3(2, 4);
        Host.Frame(dt);
        Assert.Equal(new Vector3(1, 1), layer.transform.position);
        camera.transform.position = new Vector3(4, 4);
        Host.Frame(dt);
        Assert.Equal(new Vector3(2, 1), layer.transform.position);
    }

    [Fact]
    public void InvincibilityRunsOutAfterInvincibleSetTime()
    {
        var player = Player();
        Host.Send("Start");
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
        var player = Player();
        Host.Send("Start");
        player.ChangeHealth(-9);
        Assert.Equal(0, player.Health);
        Assert.Equal(0f, player.healthbar.slider.value);
        player.ChangeHealth(9);
        Assert.Equal(5, player.Health);
        player.ChangeHealth(-1);
        Assert.Equal(5, player.Health);
    }

    [Fact]
    public void JumpPressedInTheAirIsKeptUntilThereIsGround()
    {
        var player = Player();
        Host.Send("Start");
        Input.buttonsDown.Add("Jump");
        Host.Frame(dt);
        Host.Frame(dt);
        Assert.Equal(0f, player.rb.velocity.y);
        player.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("Ground")));
        Input.buttons.Add("Jump");
        Host.Frame(dt);
        Assert.Equal(10f, player.rb.velocity.y);
    }

    [Fact]
    public void SpikesAndFlagIgnoreOtherObjects()
    {
        var player = Player();
        var rock = new GameObject("Rock").AddComponent<Collider2D>();
        Host.Send("Start");
        new GameObject("Spikes").AddComponent<Spikes>().gameObject.SendMessage("OnTriggerEnter2D", rock);
        new GameObject("Flag").AddComponent<endGame>().gameObject.SendMessage("OnTriggerEnter2D", rock);
        Assert.Equal(5, player.Health);
        Assert.Null(Scene);
    }
}
