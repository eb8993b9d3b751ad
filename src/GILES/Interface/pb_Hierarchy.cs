/*
 * Builds the editor's hierarchy panel, with one row under inspectorScrollPanel for each descendant
 * of the scene graph root, nested the same way the scene objects are. Each row holds a
 * ReferenceSaver to its object, plus drag-and-drop, button and ClickAction components; a click on
 * a row reaches ToggleHierarchy, which updates pb_Selection and expands or collapses the row.
 * Expansion state is kept in _openedObjects and highlight state in savedHighlights, both keyed by
 * scene object, so they outlast rebuilds that destroy and recreate every row.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;
using System.Collections;
using System;
using TMPro;
using System.Collections.Generic;

namespace GILES.Interface
{
    public class pb_Hierarchy : pb_MonoBehaviourSingleton<pb_Hierarchy>
    {
        public GameObject inspectorScrollPanel;

        private GameObject hierarchyRoot;

        private void Start()
        {
            StartCoroutine(DelayedStart());
        }

        private System.Collections.IEnumerator DelayedStart()
        {
            // After a 0.1 second wait, the root is found by its exact name and its descendants are
            // drawn; the root itself gets no row.
            yield return new WaitForSeconds(0.1f);

            hierarchyRoot = GameObject.Find("Level Editor SceneGraph Root");

            int count = 0;
            DisplayObjectTreeHelper(hierarchyRoot, 0, ref count);
        }

        /// <summary>
        /// Scene objects whose rows are outlined. Because this is a List, adding the same object
        /// twice means it needs two RemoveSelected calls before its outline goes.
        /// </summary>
        private List<GameObject> savedHighlights = new List<GameObject>();
        /// <summary>
        /// Scene objects whose rows are expanded, keyed by object rather than by row, so expansion
        /// persists when rows are rebuilt.
        /// </summary>
        private readonly List<GameObject> _openedObjects = new List<GameObject>();


        /// <summary>
        /// With Left Control held, the object is toggled in the selection, judged by
        /// savedHighlights; otherwise it becomes the only selection. An expanded row then collapses
        /// only if its object is highlighted, so clicking an open, unselected row just selects it,
        /// while a closed row always expands.
        /// </summary>
        internal void ToggleHierarchy(GameObject panel, GameObject selectable = null)
        {
            if (Input.GetKey(KeyCode.LeftControl))
            {
                if(savedHighlights.Contains(selectable))
                    pb_Selection.RemoveFromSelection(selectable);
                else
                    pb_Selection.AddToSelection(selectable);
            }else
            {
	            pb_Selection.SetSelection(selectable);
            }

            if (_openedObjects.Contains(selectable))
            {
                if(savedHighlights.Contains(selectable) == false)
                    return;
                
                _openedObjects.Remove(selectable);
                // Collapsing hides every descendant except the row itself and any object named
                // Label Field, so the row's caption stays visible while nested rows disappear.
                foreach (var child in panel.GetComponentsInChildren<Transform>(true))
                {
	                if(child.gameObject != panel && child.name != "Label Field")
	                    child.gameObject.SetActive(false);
                }
            }
            else
            {
                // Expanding activates every descendant, including rows nested deeper, though only
                // this object is recorded as open.
                _openedObjects.Add(selectable);
                foreach (var child in panel.GetComponentsInChildren<Transform>(true))
                    child.gameObject.SetActive(true);
            }
        }

        public void HighlightSelected(GameObject selection)
        {
            savedHighlights.Add(selection);
            HighlightSelected(inspectorScrollPanel.transform, savedHighlights);
        }

        public void RemoveSelected(GameObject selection)
        {
            savedHighlights.Remove(selection);
            HighlightSelected(inspectorScrollPanel.transform, savedHighlights);
        }

        /// <summary>
        /// Each child and grandchild of p is checked, then recursion continues from each
        /// grandchild, so every level is visited once. Rows whose object is in selection get a
        /// white one-pixel Outline, added only if missing, and are made active so hidden matches
        /// show; all other rows lose their Outline.
        /// </summary>
        private void HighlightSelected(Transform p, List<GameObject> selection)
        {
            foreach (Transform child in p)
            {
                if (child.GetComponent<ReferenceSaver>())
                {
                    if (selection.Contains(child.GetComponent<ReferenceSaver>().Reference))
                    {
                        if (!child.gameObject.GetComponent<Outline>())
                        {
                            Outline o = child.gameObject.AddComponent<Outline>();
                            o.effectColor = Color.white;
                            o.effectDistance = Vector2.one;
                        }

                        child.gameObject.SetActive(true);
                    }
                    else
                    {
                        DestroyImmediate(child.gameObject.GetComponent<Outline>());
                    }
                }

                foreach (Transform c in child)
                {
                    if (c.GetComponent<ReferenceSaver>())
                    {
                        if (selection.Contains(c.GetComponent<ReferenceSaver>().Reference))
                        {
                            if (!c.GetComponent<Outline>())
                            {
                                Outline o = c.gameObject.AddComponent<Outline>();
                                o.effectColor = Color.white;
                                o.effectDistance = Vector2.one;
                            }

                            if (!c.gameObject.activeSelf)
                                c.gameObject.SetActive(true);
                        }
                        else
                        {
                            DestroyImmediate(c.gameObject.GetComponent<Outline>());
                        }
                    }

                    HighlightSelected(c, selection);
                }
            }
        }

        /// <summary>
        /// The object at indent 0 gets no row, and its children go straight under
        /// inspectorScrollPanel, starting visible. Deeper rows go inside their parent's row and
        /// start hidden unless the parent's object is in _openedObjects. Returns true when go got a
        /// row, or at indent 0 when any child did, so false means the start object has no children.
        /// </summary>
        private bool DisplayObjectTreeHelper(GameObject go, int indent, ref int currentCount, GameObject parentPanel = null, 
            bool closed = false, List<GameObject> selection = null)
        {
            bool returnvalue = false;
            currentCount++;

            if (indent != 0) 
            {
                var renameObject = go.GetComponent<RenameObject>();
		        // The label uses RenameObject.NewName when it is present and non-empty; for
		        // example, a NewName of "" falls back to go.name.
		        var labelName = renameObject ? (string.IsNullOrEmpty(renameObject.NewName)? go.name : renameObject.NewName) : go.name;
                // Create label for object
                var panelClone = pb_GUIUtility.CreateLabeledVerticalPanel(
	                labelName);
                VerticalLayoutGroup vlg = panelClone.GetComponent<VerticalLayoutGroup>();
                vlg.padding = new RectOffset(8, 4, 4, 4);
                DragAndDropCell dacell = panelClone.AddComponent<DragAndDropCell>();
                dacell.unlimitedSource = true;
                dacell.cellType = DragAndDropCell.CellType.Swap;
                dacell.empty = Color.white;
                dacell.full = Color.white;
                dacell.ignoreColor = true;
                panelClone.AddComponent<DragAndDropItem>();
                panelClone.AddComponent<OnDraggedEventHierarchy>();
                panelClone.transform.SetParent(parentPanel ? parentPanel.transform : inspectorScrollPanel.transform);
                panelClone.AddComponent<ClickAction>();
                panelClone.AddComponent<Button>();
                
                if (selection != null && selection.Contains(go))
                {
                    if (!panelClone.GetComponent<Outline>())
                    {
                        Outline o = panelClone.AddComponent<Outline>();
                        o.effectColor = Color.white;
                        o.effectDistance = Vector2.one;
                    }
                }

                panelClone.AddComponent<ReferenceSaver>().Reference = go;
                // This only sets the row's own state; a hidden row's descendants stay hidden
                // because their parent row is inactive.
                panelClone.SetActive(!closed);

                returnvalue = true;
            
                for (int i = 0; i < go.transform.childCount; i++)
                {
                    DisplayObjectTreeHelper(go.transform.GetChild(i).gameObject, indent + 1, ref currentCount, panelClone,
                        !_openedObjects.Contains(go), selection);
                }
            }
            else
            {
                for (int i = 0; i < go.transform.childCount; i++)
                {
                    if(DisplayObjectTreeHelper(go.transform.GetChild(i).gameObject, indent + 1, ref currentCount, null, false, 
                        selection))
                        returnvalue = true;
                }
            }
            return returnvalue;
        }

        /// <summary>
        /// Redraws the descendants of go, or of the root when go is null, outlining the rows in
        /// savedHighlights.
        /// </summary>
        public void RebuildInspector(GameObject go)
        {
            ClearInspector();
            
            if (go == null)
                go = hierarchyRoot;
            
            int count = 0;
            DisplayObjectTreeHelper(go, 0, ref count, null, false, savedHighlights);
        }

        private Coroutine delayedRebuild;

        /// <summary>
        /// Any pending redraw is stopped first, so rapid calls end in a single rebuild.
        /// </summary>
        public void RebuildInspector()
        {
            ClearInspector();

            if (delayedRebuild != null)
                StopCoroutine(delayedRebuild);
            
            delayedRebuild = StartCoroutine(DelayedRebuild());
        }

        private IEnumerator DelayedRebuild()
        {
	        // Clears again after the wait, removing rows drawn by other calls during it, then
	        // draws at the end of the frame, retrying once after 0.5 s if no row was created;
	        // these rows are not outlined.
	        yield return new WaitForSeconds(0.1f);
			
	        ClearInspector();
	        
	        yield return new WaitForEndOfFrame();

	        int currentCount = 0;
	        if (!DisplayObjectTreeHelper(hierarchyRoot, 0, ref currentCount))
	        {
		        yield return new WaitForSeconds(0.5f);
		        DisplayObjectTreeHelper(hierarchyRoot, 0, ref currentCount);
	        }
        }

        private void ClearInspector()
        {
	        if (inspectorScrollPanel)
	        {
		        foreach (Transform child in inspectorScrollPanel.transform)
		        {
			        pb_ObjectUtility.Destroy(child.gameObject);
		        }
	        }
        }

        public void ToggleInspector(bool show)
        {
        }
    }

}
