/*
 * Keeps the first instance in a static field and destroys the game object of any later one; every
 * Awake also creates an empty PreviewCameraHolder object and caches its transform.
 */
using UnityEngine;

public class PreviewCamerasHolder : MonoBehaviour
{
    public static PreviewCamerasHolder instance;
    public GameObject holder;
    public Transform holderTransform;

    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
        else
        {
            Destroy(gameObject);
        }

        holder = new GameObject("PreviewCameraHolder");
        holderTransform = holder.transform;
    }
}
