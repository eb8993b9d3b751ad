/*
 * Empty component with no fields or behaviour.
 */
using BzKovSoft.ObjectSlicer;
using HTC.UnityPlugin.Vive;
using Macros;
using NaughtyAttributes;
using UnityEngine;
using UnityEngine.Assertions;
using ViveHandTracking;
#pragma warning disable 618

public class TrackerSetup : MonoBehaviour
{
}
