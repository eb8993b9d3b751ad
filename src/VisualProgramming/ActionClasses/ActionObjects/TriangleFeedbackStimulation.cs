/*
 * An empty MonoBehaviour component with no fields or behavior.
 */
using UnityEngine;

namespace VisualProgramming.ActionClasses.ActionObjects
{
    public class TriangleFeedbackStimulation : MonoBehaviour
    {
    }
}
