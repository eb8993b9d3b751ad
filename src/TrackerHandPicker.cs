/*
 * Fades a loading image in while the selector object is inside this trigger and out after it
 * leaves. When alpha reaches 1, onSelected fires and the HUD canvas, hidden in Start, is shown;
 * the inspector button does both at once.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class TrackerHandPicker : MonoBehaviour
{
    public GameObject selector;
    public GameObject hudCanvas;
    public Image HandLoader;

    public UnityEvent onSelected;

    private bool selecting = false;
    
    
    private void Start()
    {
        hudCanvas.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        var c = HandLoader.color;

        if (!selecting)
        {
            // At 0.01 per frame, a full image takes 100 frames to fade out, and the alpha is
            // clamped at 0.
            c.a -= 0.01f;
            c.a = Mathf.Max(0, c.a);
            HandLoader.color = c;
            return;
        }

        // Once full, nothing more happens until the selector leaves, so onSelected fires once.
        if (c.a >= 1) return;
        // Filling takes 100 frames from empty; leaving part way starts the fade from the current
        // alpha.
        c.a += 0.01f;
        c.a = Mathf.Min(1, c.a);
        HandLoader.color = c;

        if (c.a >= 1)
        {
            onSelected?.Invoke();
            hudCanvas.SetActive(true);
        }
    }

    [Button]
    private void Select()
    {
        onSelected?.Invoke();
        hudCanvas.SetActive(true);
    }

    private void OnTriggerExit(Collider other)
    {
        if (other.gameObject == selector)
        {
            selecting = false;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject == selector)
        {
            selecting = true;
        }
    }
}
