using UnityEngine;

/// <summary>
/// Switches between the main canvas and the other canvases (e.g. the model editor's).
/// </summary>
public class CanvasManager : MonoBehaviour
{
    public static CanvasManager instance;

    public GameObject mainCanvas;

    public GameObject[] canvases = new GameObject[0];

    private void Awake()
    {
        instance = this;
    }

    public void SwitchToMain()
    {
        foreach (GameObject canvas in canvases)
        {
            canvas.SetActive(false);
        }
        mainCanvas.SetActive(true);
    }
}
