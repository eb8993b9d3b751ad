using System.Collections;
using GILES;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The popup in front of the trainee: a panel with one text.
/// </summary>
public class VRPopupManager : pb_MonoBehaviourSingleton<VRPopupManager>
{
    public GameObject popup;
    public Text text;

    public void SetText(string value)
    {
        text.text = value;
    }

    /// <summary>
    /// Shows the panel and cancels a pending HideAfter.
    /// </summary>
    public void ShowPopup()
    {
        StopAllCoroutines();
        popup.SetActive(true);
    }

    public void HideAfter(float seconds)
    {
        StartCoroutine(Hide(seconds));
    }

    private IEnumerator Hide(float seconds)
    {
        yield return new WaitForSeconds(seconds);
        popup.SetActive(false);
    }
}
