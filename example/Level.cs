// "Level 1" as its scene holds it, every public field wired as the inspector would; placeholder art is blank.
using TMPro;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Field initializers run before the constructor body, so every object exists before the
/// constructor wires them together; each new GameObject also joins the engine's live list, where
/// Host.Send and GameObject.Find reach it.
/// </summary>
public class Level
{
    public readonly GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
    public readonly GameObject background = new GameObject("Background");
    public readonly GameObject ground = new GameObject("Ground");
    public readonly ScoreManager scoreManager = new GameObject("Score Manager").AddComponent<ScoreManager>();
    public readonly TextMeshProUGUI scoreText = new GameObject("Score Text").AddComponent<TextMeshProUGUI>();
    public readonly Health healthbar = new GameObject("Health Bar").AddComponent<Health>();
    public readonly Controller player = new GameObject("Player") { tag = "Player" }.AddComponent<Controller>();
    /// <summary>
    /// Layer 6 matches the player's enemyLayer mask 1 &lt;&lt; 6 = 64 in the overlap test.
    /// </summary>
    public readonly Snake snake = new GameObject("Snake") { layer = 6 }.AddComponent<Snake>();
    public readonly Coin coin = new GameObject("Coin").AddComponent<Coin>();
    public readonly Spikes spikes = new GameObject("Spikes").AddComponent<Spikes>();
    public readonly endGame flag = new GameObject("Flag").AddComponent<endGame>();

    public Level()
    {
        camera.AddComponent<Camera>();
        background.AddComponent<SpriteRenderer>().sprite = new Sprite { texture = new Texture2D(1024, 512) };
        // Private field, set by reflection; at 0.5 a camera move to (2, 4) puts the background at
        // (1, 2) in the tests.
        Host.SetSerialized(background.AddComponent<ParallaxBackground>(), "ParallaxEffect", new Vector2(0.5f, 0.5f));
        scoreText.gameObject.AddComponent<ScoreUI>().scoreManager = scoreManager;
        healthbar.slider = healthbar.gameObject.AddComponent<Slider>();
        healthbar.fill = healthbar.gameObject.AddComponent<Image>();
        // Red at 0, green at 1; full health is expected to show green.
        healthbar.gradient = new Gradient { colorKeys = new[] { new GradientColorKey(new Color(1, 0, 0), 0), new GradientColorKey(new Color(0, 1, 0), 1) } };
        player.animator = Body(player.gameObject);
        player.healthbar = healthbar;
        player.attactPoint = new GameObject("Attack Point").transform;
        player.attactPoint.position = new Vector3(1, 0);
        player.enemyLayer = 1 << 6;
        Body(snake.gameObject);
        // On the attack point, distance 0, so a first attack reaches it for any radius.
        snake.transform.position = new Vector3(1, 0);
        snake.healthbar = snake.gameObject.AddComponent<EnemyHealthBar>();
        snake.healthbar.Enemyslider = snake.gameObject.AddComponent<Slider>();
        coin.points = 5;
        coin.ScoreManager = scoreManager;
    }

    /// <summary>
    /// Adds the rigidbody, the Collider2D that OverlapCircleAll needs, and an Animator, kept by the
    /// player and found by GetComponent for the snake.
    /// </summary>
    static Animator Body(GameObject body)
    {
        body.AddComponent<Rigidbody2D>();
        body.AddComponent<Collider2D>();
        return body.AddComponent<Animator>();
    }
}
