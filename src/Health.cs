/*
 * Player health slider whose fill colour is taken from a gradient.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour
{
   public Slider slider;
   public Gradient gradient;
   public Image fill;

    public void SetMaxHealth(int health)
    {
        slider.maxValue = health;
        slider.value = health;

        fill.color = gradient.Evaluate(1f);
    }
    public void SetHealth(int health)
{
    slider.value = health;
    // normalizedValue runs 0..1 across the slider range, so 2 of 5 with minimum 0 picks the
    // gradient at 0.4.
    fill.color = gradient.Evaluate(slider.normalizedValue);
}
}
