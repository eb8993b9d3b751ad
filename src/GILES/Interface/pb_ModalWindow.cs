/*
 * Gives static access to a singleton modal window. It counts as visible when any direct child is
 * active, Show also moves it last among its siblings so it draws on top, and SetContent replaces
 * everything under contents.
 */
using UnityEngine;
using UnityEngine.UI;
using Object = UnityEngine.Object;

namespace GILES.Interface
{
	public class pb_ModalWindow : pb_MonoBehaviourSingleton<pb_ModalWindow>
	{
		public GameObject contents;
		public Text windowTitle;

		public static void SetTitle(string title)
		{
			instance.windowTitle.text = Macro.T(title);
		}

		public static void Show()
		{
			foreach(Transform t in instance.transform)
				t.gameObject.SetActive(true);
			
			instance.transform.SetAsLastSibling();
		}

		public static bool IsVisible()
		{
			foreach (Transform t in instance.transform)
				if (t.gameObject.activeSelf)
					return true;
			return false;
		}
		
		public static void Hide()
		{
			foreach (Transform t in instance.transform)
				t.gameObject.SetActive(false);
		}
		
		public static void SetContent(GameObject prefab)
		{
			foreach(Transform child in instance.contents.transform)
				pb_ObjectUtility.Destroy(child.gameObject);

			// The passed object itself is reparented rather than copied; false keeps its local
			// layout instead of its world position.
			prefab.transform.SetParent(instance.contents.transform, false);
		}
	}
}
