/*
 * Edits a comment box and keeps its container sized to the text: the display Text and an
 * InputField take turns being active, and the Text's parent RectTransform is resized. Width is set
 * to this object's parent width, measured once and cached; height is the text's preferred height
 * plus 40. Each edit updates the Text at once, and ending an edit returns to display mode and
 * stores the value on the enclosing ActionObject.
 */
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.UI;

public class NodeComment : MonoBehaviour
{
    public Button editButton;
    public Text displayText;
    public InputField inputField;
    /// <summary>
    /// True while the InputField is shown and the display Text and edit button are hidden.
    /// </summary>
    [ReadOnly] [SerializeField] private bool toggled;

    private void Start()
    {
        // Comment Size change
        if(!string.IsNullOrEmpty(displayText.text))
        {
            (displayText.rectTransform.parent as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, GetMaxWidth());
            // Empty comments keep their prefab size at start; sizing happens only when text is
            // present.
            RecalculateSize();
        }
    }

    /// <summary>
    /// -1 marks the width as not yet measured; once cached, later resizes of the parent are not
    /// picked up.
    /// </summary>
    float maxWidth =-1;
    private float GetMaxWidth()
    {
        if (maxWidth != -1)
            return maxWidth;
        maxWidth = (transform.parent as RectTransform).rect.width;
        return maxWidth;
    }

    public void ToggleEditor()
    {
        if (toggled)
        {
            editButton.gameObject.SetActive(true);
            displayText.gameObject.SetActive(true);
            inputField.gameObject.SetActive(false);
        }
        else
        {
            editButton.gameObject.SetActive(false);
            displayText.gameObject.SetActive(false);
            inputField.gameObject.SetActive(true);
            // Comment Size change
            (displayText.rectTransform.parent as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, GetMaxWidth());
        }
        // Flipped after the objects are switched, so it always describes the mode just entered.
        toggled = !toggled;
        
    }
    

    public void InputFieldEditEnded(string value)
    {
        // Called while editing, so this toggles back to display mode.
        ToggleEditor();

        // Comment Size change to actual text Size
        (displayText.rectTransform.parent as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, GetTextSize(displayText).y + 10 + 30);
        // The finished text is stored on the nearest ActionObject up the hierarchy.
        GetComponentInParent<ActionObject>().comment = value;
    }

    public void InputFieldEdited(string value)
    {
        displayText.text = value;
        // Comment Size change
        RecalculateSize();
    }

    [Button]
    internal void RecalculateSize()
    {
        (displayText.rectTransform.parent as RectTransform).SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, GetTextSize(displayText).y + 10 + 30);
    }

    /// <summary>
    /// Preferred size is computed with the Text's current rect as the layout extents, so the width
    /// governs wrapping; a preferred height of 20 gives a container height of 20 + 10 + 30 = 60 in
    /// RecalculateSize.
    /// </summary>
    internal Vector2 GetTextSize(Text t)
    {
        TextGenerator textGenerator = new TextGenerator();
        TextGenerationSettings generationSettings = t.GetGenerationSettings(t.rectTransform.rect.size);
        float width = textGenerator.GetPreferredWidth(t.text, generationSettings);
        float height = textGenerator.GetPreferredHeight(t.text, generationSettings);

        return new Vector2(width, height);
    }
}
