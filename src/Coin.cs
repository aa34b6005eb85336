using UnityEngine;

public class Coin : MonoBehaviour
{
    public int points;
    public ScoreManager ScoreManager;
    
    private void OnTriggerEnter2D(Collider2D other)

    {
        // Any trigger collider counts as a pickup, not only the player.
        ScoreManager.ScoreCounter(points);
        Destroy(gameObject);
    }
}
