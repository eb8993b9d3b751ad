// Stand-in for the GILES level-editor library: the editor's selection and its transform handle.
using System.Collections.Generic;
using GILES.Interface;
using UnityEngine;

namespace GILES
{
    public class pb_Selection : pb_MonoBehaviourSingleton<pb_Selection>
    {
        private readonly List<GameObject> _gameObjects = new List<GameObject>();

        public event Callback<IEnumerable<GameObject>> OnRemovedFromSelection;

        public static List<GameObject> gameObjects => instance._gameObjects;

        public static GameObject activeGameObject => gameObjects.Count > 0 ? gameObjects[0] : null;

        public static void AddOnRemovedFromSelectionListener(Callback<IEnumerable<GameObject>> del)
        {
            instance.OnRemovedFromSelection += del;
        }

        public static void AddToSelection(GameObject selection)
        {
            if (gameObjects.Contains(selection))
                return;
            gameObjects.Add(selection);
            var hierarchy = FindObjectOfType<pb_Hierarchy>();
            if (hierarchy)
                hierarchy.HighlightSelected(selection);
        }

        public static void RemoveFromSelection(GameObject selection)
        {
            if (gameObjects.Remove(selection))
                Removed(new[] { selection });
        }

        public static void SetSelection(GameObject selection)
        {
            Clear();
            AddToSelection(selection);
        }

        public static void Clear()
        {
            if (gameObjects.Count == 0)
                return;
            GameObject[] removed = gameObjects.ToArray();
            gameObjects.Clear();
            Removed(removed);
        }

        private static void Removed(GameObject[] removed)
        {
            var hierarchy = FindObjectOfType<pb_Hierarchy>();
            if (hierarchy)
            {
                foreach (GameObject go in removed)
                    hierarchy.RemoveSelected(go);
            }
            instance.OnRemovedFromSelection?.Invoke(removed);
        }
    }

    public class pb_SelectionHandle : pb_MonoBehaviourSingleton<pb_SelectionHandle>
    {
        public Tool tool { get; private set; }

        public void SetTool(Tool tool)
        {
            this.tool = tool;
        }
    }
}
