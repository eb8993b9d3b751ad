/*
 * Handles a click on a hierarchy row by passing the row and its referenced scene object to
 * pb_Hierarchy.ToggleHierarchy; a double click also focuses the scene camera on that object.
 */
using GILES.Utility;
using UnityEngine;
using UnityEngine.EventSystems;

namespace GILES.Interface
{
	public class ClickAction : MonoBehaviour, IPointerClickHandler 
    {
	    public void OnPointerClick(PointerEventData eventData)
	    {
		    var ph = FindObjectOfType<pb_Hierarchy>();
		    var rs = gameObject.GetComponent<ReferenceSaver>();
		    ph.ToggleHierarchy(gameObject, rs.Reference);
		    if (eventData.clickCount == 2)
		    {
			    pb_SceneCamera.Focus(rs.Reference.transform.position, 0.5f);
		    }
	    }
    }
}
