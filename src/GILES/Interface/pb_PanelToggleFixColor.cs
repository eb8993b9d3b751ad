/*
 * The same panel toggle as pb_PanelToggle, but the button's normal color switches between two
 * fixed colors instead of colors read from the Selectable.
 */
using UnityEngine;

namespace GILES.Interface
{
	public class pb_PanelToggleFixColor : pb_ToolbarButton
	{
		public GameObject panel;

		private readonly Color onColor = new Color(0.223529401f, 0.6352941f, 0.894117713f, 1.0f);
		private readonly Color offColor = new Color(0f, 0f, 0f, 1.0f);

		public void DoToggle()
		{
			panel.SetActive(!panel.activeInHierarchy);
			var cb = selectable.colors;
			cb.normalColor = panel.activeInHierarchy ? onColor : offColor;
			selectable.colors = cb;
		}
	}
}
