/*
 * Shows a snake's health on a slider; Snake sets the maximum once, then each new value.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyHealthBar : MonoBehaviour
{
    public Slider Enemyslider;
    public void SetMaxHealth(int health)
    {
        Enemyslider.maxValue = health;
        Enemyslider.value = health;
    }
    public void SetHealth(int health)
    {
        Enemyslider.value = health;
    }
}
