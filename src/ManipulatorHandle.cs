/*
 * The first awakened copy becomes the shared instance; later copies remove this component.
 */
using UnityEngine;

public class ManipulatorHandle : MonoBehaviour 
{
    public static ManipulatorHandle instance;

    private void Awake()
    {
        if (!instance)
        {
            instance = this;
            return;
        }
        Destroy(this);
    }
}
