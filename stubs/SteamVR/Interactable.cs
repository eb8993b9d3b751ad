// Stand-in for SteamVR's Valve.VR.InteractionSystem Interactable and InteractableHoverEvents: marker components.
using UnityEngine;

namespace Valve.VR.InteractionSystem
{
    public class Interactable : MonoBehaviour
    {
    }

    public class InteractableHoverEvents : MonoBehaviour
    {
    }
}
