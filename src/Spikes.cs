/*
 * A hazard trigger that costs the player one health and bounces it upward.
 */
using UnityEngine;

public class Spikes: MonoBehaviour
{
    private void Start()
    {
        
    }
    private void Update()
    {

    }

    #region FUNCTION
  private void OnTriggerEnter2D(Collider2D other)
  {
    Debug.Log("collided");
    Controller controller = other.GetComponent<Controller>();
    if(controller != null)
    {
        controller.ChangeHealth(-1);
        // The push is applied even when invincibility blocks the damage.
        controller.rb.AddForce(new Vector3(0f,500f,0f));

    }
  }
  #endregion FUNCTION
}
