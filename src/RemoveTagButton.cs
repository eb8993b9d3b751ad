/*
 * Drops the tag named by its child Text and destroys this chip.
 */
using UnityEngine;
using UnityEngine.UI;

public class RemoveTagButton : MonoBehaviour
{
    public void RemoveThis()
    {
        PropertiesHelper.instance.RemoveTag(GetComponentInChildren<Text>().text);
        Destroy(gameObject);
    }
}
