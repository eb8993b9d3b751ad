using UnityEngine;


public class Reticle : MonoBehaviour
{

    public Pointer pointer;
    public SpriteRenderer     circleRenderer;
    public Sprite             openSprite;
    public Sprite             closedSprite;

    /// <summary>
    /// Removing before adding keeps a single subscription even though this runs every frame.
    /// </summary>
    private void Update()
    {
        // Listen for the OnPointerUpdate event
        pointer.OnPointerUpdate -= UpdateSprite;
        pointer.OnPointerUpdate += UpdateSprite;
        
    }

    /// <summary>
    /// The reticle moves whether or not something was hit; only the sprite depends on the hit.
    /// </summary>
    private void UpdateSprite(Vector3 position, bool hit)
    {
        // When the pointer raycast hits something, update the rectile's position and either show that it's clicking or not.
        transform.position = position;

        if (hit)
            circleRenderer.sprite = closedSprite;
        else
            circleRenderer.sprite = openSprite;
    }

    private void OnDestroy()
    {
        // Stops the pointer calling into a destroyed reticle; the pointer must still be assigned
        // here.
        pointer.OnPointerUpdate -= UpdateSprite;
    }
}
