/*
 * When editing ends, adds and saves the entered tag, then removes the input.
 */
using UnityEngine;
using UnityEngine.UI;

public class TagInput : MonoBehaviour
{
    public void OnEndEdit(string value)
    {
        PropertiesHelper.instance.AddTag(value, true);
        Destroy(gameObject);
    }
}
