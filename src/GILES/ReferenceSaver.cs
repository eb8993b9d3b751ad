using UnityEngine;

namespace GILES
{
	/// <summary>
	/// Links a hierarchy row, or a part's root, to the scene object it stands for.
	/// </summary>
	public class ReferenceSaver : MonoBehaviour
	{
		public GameObject Reference;
	}
}
