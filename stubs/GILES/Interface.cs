// Stand-in for the GILES level-editor library's UI (GILES.Interface): styles, panels, prefab browser and its items (a click opens the item's properties), toolbar buttons.
using System;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace GILES.Interface
{
    [Serializable]
    public class pb_GUIStyle
    {
        public Color color = Color.white;
        public Color normalColor = Color.white;
        public Color disabledColor = Color.white;

        public void Apply(Graphic element)
        {
            element.color = color;
        }

        public void Apply(Selectable element)
        {
            ColorBlock block = element.colors;
            block.normalColor = normalColor;
            block.disabledColor = disabledColor;
            element.colors = block;
        }
    }

    public static class pb_GUIUtility
    {
        public static GameObject CreateLabeledVerticalPanel(string label)
        {
            var panel = new GameObject(label);
            panel.AddComponent<VerticalLayoutGroup>();
            var field = new GameObject("Label Field");
            field.AddComponent<Text>().text = label;
            field.transform.SetParent(panel.transform, false);
            return panel;
        }
    }

    public class pb_PrefabBrowser : MonoBehaviour
    {
        public GameObject Sounds;
    }

    public class pb_PrefabBrowserItemButton : MonoBehaviour, IPointerClickHandler
    {
        public GameObject asset;
        public bool forceRender;
        public RawImage previewComponent;
        public RawImage previewImg;

        // A click opens the item's properties.
        public void OnPointerClick(PointerEventData eventData)
        {
            PropertiesHelper.instance.OpenAsset(this);
        }
    }

    public class pb_ToolbarButton : MonoBehaviour
    {
        protected Selectable selectable { get; private set; }

        protected virtual void Start()
        {
            selectable = GetComponent<Selectable>();
        }
    }
}
