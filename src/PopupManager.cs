using GILES;
using GILES.Interface;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a message in the editor's modal window.
/// </summary>
public class PopupManager : pb_MonoBehaviourSingleton<PopupManager>
{
    public void ShowPopup(string title, string text)
    {
        pb_ModalWindow.SetTitle(title);
        GameObject body = new GameObject("Popup Text");
        body.AddComponent<Text>().text = text;
        pb_ModalWindow.SetContent(body);
        pb_ModalWindow.Show();
    }
}
