/*
 * Adds its points to the linked ScoreManager and removes itself when the player touches its
 * trigger.
 */
using UnityEngine;

public class Coin : MonoBehaviour
{
    public int points;
    public ScoreManager ScoreManager;
    
    private void OnTriggerEnter2D(Collider2D other)

    {
        // Only the player picks it up.
        if (other.CompareTag("Player"))
        {
            ScoreManager.ScoreCounter(points);
            Destroy(gameObject);
        }
    }
}
