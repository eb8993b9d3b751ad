/*
 * A toolbar button that shows or hides a panel and recolors itself to match, using the
 * Selectable's normal color as the on color and its disabled color as the off color, both read in
 * Start.
 */
using UnityEngine;

namespace GILES.Interface
{
	public class pb_PanelToggle : pb_ToolbarButton
	{
		public GameObject panel;

		private Color onColor = new Color(1.0f, 0.68f, 0.21568628f, 1.0f);
		private Color offColor = new Color(0.26f, 0.26f, 0.26f, 1.0f);

		protected override void Start()
		{
			base.Start();
			
			onColor = selectable.colors.normalColor;
			offColor = selectable.colors.disabledColor;
		}

		public void DoToggle()
		{
			panel.SetActive(!panel.activeInHierarchy);
			var cb = selectable.colors;
			cb.normalColor = panel.activeInHierarchy ? onColor : offColor;
			selectable.colors = cb;
		}
	}
}
