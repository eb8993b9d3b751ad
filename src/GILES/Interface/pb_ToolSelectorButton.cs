using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace GILES.Interface
{
	/// <summary>
	/// Tool picker. SelectToolWindow opens toolWindow with one button per ToolGO in the scene;
	/// picking one closes it and raises OnSelected with that tool.
	/// </summary>
	public class pb_ToolSelectorButton : pb_MonoBehaviourSingleton<pb_ToolSelectorButton>
	{
		public GameObject toolWindow;

		public UnityEvent<GameObject> OnSelected = new UnityEvent<GameObject>();

		private readonly List<GameObject> buttons = new List<GameObject>();

		public void SelectToolWindow()
		{
			foreach (GameObject button in buttons)
				Destroy(button);
			buttons.Clear();

			foreach (ToolGO tool in FindObjectsOfType<ToolGO>())
			{
				GameObject picked = tool.gameObject;
				GameObject button = new GameObject(picked.name, typeof(RectTransform));
				button.transform.SetParent(toolWindow.transform, false);
				button.AddComponent<Text>().text = picked.name;
				button.AddComponent<Button>().onClick.AddListener(() => Pick(picked));
				buttons.Add(button);
			}
			toolWindow.SetActive(true);
		}

		private void Pick(GameObject tool)
		{
			toolWindow.SetActive(false);
			OnSelected.Invoke(tool);
		}
	}
}
