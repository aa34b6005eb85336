/*
 * Drives the player character. Update reads input each frame, latches jump and triggers attacks.
 * FixedUpdate then applies walking, jumping, extra gravity, facing and animation, and clears the
 * jump and ground flags that the collision callbacks set again. Snake and Spikes lower health
 * through ChangeHealth, which starts a timed invincibility window and updates the Health bar.
 */
using UnityEngine;
using UnityEngine.UI;

public class Controller: MonoBehaviour
{
    public float speed = 5;
    float lookDir = 1;
    public float jumpHeight = 10;
    Vector2 playerInput;
    [HideInInspector] public Rigidbody2D rb;

    Vector3 Velocity = new Vector3(0f, 0, 0f);

    public float fallMultiplier = 2.5f;

    public float lowJumpMultiplier = 2f;
    public Animator animator;
    
    bool lookLeft = false;

    bool jump = false;
    bool onGround = false;
    #region HEALTH
    public SpriteRenderer spriteRenderer;
    int currentHealth;
    public int Health{get{return currentHealth;}}
    public int maxHealth = 5;
    public Health healthbar;

    /// <summary>
    /// Seconds of damage immunity after a hit, counted down in Update.
    /// </summary>
    public float InvincibleSetTime = 5f; 
    float InvincibleTimer;
    bool isInvincible;
    #endregion HEALTH
    #region ATTACK
    public float attactRange = 0.5f;
    bool AttackButton;
    public Transform attactPoint;
    public LayerMask enemyLayer;
    #endregion ATTACK

    #region FUNCTIONS


    void Start()
    {
        rb = GetComponent<Rigidbody2D>();
        currentHealth = maxHealth;
        healthbar.SetMaxHealth(maxHealth);
    }

    void Update()
    {
        // Axis values lie in -1..1, so horizontal speed tops out at speed.
        playerInput.x = Input.GetAxis("Horizontal");
        playerInput.y = Input.GetAxis("Vertical");
        // Latched with OR so a press between physics steps is not lost; the next physics step clears it.
        jump = jump || Input.GetButtonDown("Jump");
        
        AttackButton = Input.GetKeyDown(KeyCode.E);
        
        if(AttackButton)
        {
            Attack();
        }
        if(isInvincible)
        {
            InvincibleTimer -= Time.deltaTime;
            if(InvincibleTimer < 0)
            isInvincible = false;
        }
    }
    void FixedUpdate()
    {
        Walk(playerInput);

        // A jump needs a latched press and a ground contact recorded since the last reset near the
        // end of this method.
        if (jump && onGround == true)


        {
            Jump();
        }
        // Falling gets extra gravity: with gravity.y at -9.81 and fallMultiplier 2.5, each step
        // adds 2 × -9.81 × 1.5 × dt, about -29.4 × dt, to vertical speed.
        if (rb.velocity.y < 0)
        {
            rb.velocity += new Vector2(0f, 2f) * Physics2D.gravity.y * (fallMultiplier - 1) * Time.deltaTime;
        }   
        else if (rb.velocity.y > 0 && !Input.GetButton("Jump"))
        {
            rb.velocity += new Vector2(0f, 2f) * Physics2D.gravity.y * (lowJumpMultiplier - 1) * Time.deltaTime;
        }

        // Reset each step; OnCollisionStay2D sets it again while a contact from below remains.
        onGround = false;
        jump = false;

        if(playerInput.x > 0)
        {
            lookLeft = false;
        }
        else if(playerInput.x < 0)
        {
            lookLeft = true;
        }

        animator.SetFloat("x", Mathf.Abs(playerInput.x));

        if(lookLeft == true)
        {
            transform.localScale = new Vector2(-lookDir, 1);
        }
        else if(lookLeft == false)
        {
            transform.localScale = new Vector2(lookDir, 1);
        }
        if(Input.GetKeyDown(KeyCode.Space))
        {
            animator.SetBool("jump", true);
        }
        else
        animator.SetBool("jump", false);
    }
    void Walk(Vector2 playerInput)
    {
        // Only the x part is replaced, so gravity and jumps keep working, but any horizontal push
        // is overwritten on the next physics step.
        rb.velocity = new Vector2(playerInput.x * speed, rb.velocity.y);

        
    }

    void Jump()
    {
        // The impulse changes vertical speed by jumpHeight divided by the body's mass.
        rb.AddForce(Vector2.up * jumpHeight,ForceMode2D.Impulse);
        jump = false;
    }

    void OnCollisionEnter2D(Collision2D collision)
    {
        // Only a contact from below counts as ground, not walls or a snake's side.
        onGround = onGround || collision.GetContact(0).normal.y > 0.5f;

        if(collision.gameObject.tag == "spikes")
        {
            Velocity.y = Velocity.y + 10f;
            Debug.Log(collision);
        }
    }

    void OnCollisionStay2D(Collision2D collision)
    {
        onGround = onGround || collision.GetContact(0).normal.y > 0.5f;
        
    }

    public void ChangeHealth(int amount)
    {
        // Only damage is gated: while invincible it is ignored, otherwise it starts a fresh
        // window. Healing always applies.
        if(amount < 0)
        {
            Debug.Log(isInvincible);
        if(isInvincible)
        return;

        isInvincible = true;
        


        
        InvincibleTimer = InvincibleSetTime;


        
        }
        // Clamped to 0..maxHealth, so health 1 minus 3 gives 0 and healing past the maximum stops
        // at maxHealth.
        currentHealth = Mathf.Clamp(currentHealth + amount,0,maxHealth);
        healthbar.SetHealth(currentHealth);

        Debug.Log(currentHealth + "/" + maxHealth);
    }
    void Attack()
    {
        animator.Play("Attack");
        // Finds every collider on enemyLayer within attactRange of attactPoint.
        Collider2D[] hitEnemies = Physics2D.OverlapCircleAll(attactPoint.position, attactRange, enemyLayer);

        foreach(Collider2D enemy in hitEnemies)
        {
            Debug.Log("enemy hit:" + enemy.name);
            // Each hit collider is expected to carry Snake, Rigidbody2D and Animator components.
            enemy.GetComponent<Snake>().DamageHandler(3);
            // Knockback of 1000 along the player's facing direction.
            if(lookLeft == true)
            {
                enemy.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 1000f * -lookDir); 
            }
            else if(lookLeft == false)
            {
                enemy.GetComponent<Rigidbody2D>().AddForce(Vector2.right * 1000f * lookDir); 
            }
            enemy.GetComponent<Animator>().Play("snakeHurt");
        }
    }

    void OnDrawGizmosSelected()

    {
        if (attactPoint == null)
        return;

        Gizmos.DrawWireSphere(attactPoint.position,attactRange);
    }
#endregion FUNCTIONS
}
