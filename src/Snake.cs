/*
 * Enemy that walks back and forth, reversing on a timer. It loses health to the player's attacks
 * and hurts the player on contact. Its health shows on an EnemyHealthBar, and it is destroyed at
 * zero.
 */
using UnityEngine;

public class Snake: MonoBehaviour
{
    public float speed = 2.0f;
    public Transform player;
    Rigidbody2D rb2d;
    public float setDirectionChangeTime = 2.0f;
    float countTimer;
    public float direction = -1.0f;
    
    #region HEALTH
    public int maxHealth = 10;
    int currentHealth;
    public int enemyHealth {get{return currentHealth;}}
    public EnemyHealthBar healthbar;
    #endregion HEALTH
    Animator anim;
    void Start()
    {
        rb2d = GetComponent<Rigidbody2D>();
        countTimer = setDirectionChangeTime;
        transform.localScale = new Vector2(-direction,1);
      currentHealth = maxHealth;
      healthbar.SetMaxHealth(maxHealth);
      anim = GetComponent<Animator>();


    }

    void Update()
    {
        countTimer -= Time.deltaTime;

        // Each reversal restarts the timer, so with the default 2 s the snake walks 2 s each way.
        if(countTimer < 0.0f)
        {
          direction = -direction;
          countTimer = setDirectionChangeTime;
          transform.localScale = new Vector2(-direction,1);
        }

    }
    void FixedUpdate()
    {
        Vector2 position = rb2d.position;

        // Example: speed 2, direction -1 and a 0.02 s step move it 0.04 units left.
        position.x = position.x + Time.deltaTime * speed *direction;

        rb2d.MovePosition(position);
    }
    public void DamageHandler(int dmg)
    {
      // At maxHealth 10 and 3 per hit, health goes 7, 4, 1, 0, so the fourth hit kills.
      currentHealth = Mathf.Clamp(currentHealth - dmg, 0, maxHealth);
      healthbar.SetHealth(currentHealth);
      anim.Play("snakeHurt");
      if(currentHealth <= 0)
        Die();
    }
      void Die()
      {
        Destroy(gameObject);
      }
      
      void OnCollisionEnter2D(Collision2D other)
      {
        Controller controller = other.gameObject.GetComponent<Controller>();
        if(controller != null)
        {
        controller.ChangeHealth(-1);
        controller.rb.AddForce(Vector2.right * direction);
        }
      }
      
}
