/*
 * Logs a message each time this component is disabled, including on destruction.
 */
using UnityEngine;

public class FindWhoDestroys : MonoBehaviour
{
    private void OnDisable()
    {
        Debug.Log("onDisable called");
    }
}
