/*
 * Moves a background layer by a fraction of each camera movement to give a depth effect.
 */
using UnityEngine;

public class ParallaxBackground : MonoBehaviour
{

    [SerializeField]
    private Vector2 ParallaxEffect;
    private Transform cameraTransform;
    private Vector3 lastCameraPositon;
    private float textureUnitSizeX;
    private float textureUnitSizeY;


    // Start is called before the first frame update
    void Start()
    {
        cameraTransform = Camera.main.transform;
        lastCameraPositon = cameraTransform.position;
        Sprite sprite = GetComponent<SpriteRenderer>().sprite;
        Texture2D texture = sprite.texture;
        // Sprite width in world units, e.g. 1920 pixels at 100 per unit gives 19.2.
        textureUnitSizeX = texture.width / sprite.pixelsPerUnit;
    }

    /// <summary>
    /// LateUpdate runs after every Update. With ParallaxEffect.x 0.5, a camera step of 2 moves the
    /// layer 1, so the layer drifts 1 relative to the view.
    /// </summary>
    void LateUpdate()
    {
        Vector3 deltaMovement = cameraTransform.position - lastCameraPositon;
        transform.position += new Vector3(deltaMovement.x * ParallaxEffect.x,deltaMovement.y * ParallaxEffect.y);
        lastCameraPositon = cameraTransform.position;
        
    }
}
