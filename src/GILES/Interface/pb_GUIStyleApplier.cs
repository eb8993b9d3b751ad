/*
 * Applies a pb_GUIStyle to every Graphic and Selectable on this object and its descendants, once
 * in Awake unless ignoreStyle is set, or again through ApplyStyle.
 */
using UnityEngine;
using UnityEngine.UI;

namespace GILES.Interface
{
	public class pb_GUIStyleApplier : MonoBehaviour
	{
		public bool ignoreStyle;
		public pb_GUIStyle style;
		
		private void Awake()
		{
			if(!ignoreStyle)
				ApplyStyle();
		}
		
		public void ApplyStyle()
		{
			if(style == null || ignoreStyle)
				return;

			ApplyRecursive(gameObject);
		}
		
		private void ApplyRecursive(GameObject go)
		{
			foreach(Graphic g in go.GetComponents<Graphic>())
				style.Apply(g);
				
			foreach(Selectable s in go.GetComponents<Selectable>())
				style.Apply(s);

			foreach(Transform child in go.transform)
			{
				// Subtrees that carry their own pb_GUIStyleApplier are skipped and left to that
				// applier's style.
				if(child.gameObject.GetComponent<pb_GUIStyleApplier>() == null)
				{
					ApplyRecursive(child.gameObject);
				}
			}
		}
	}
}
