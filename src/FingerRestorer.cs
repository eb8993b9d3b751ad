/*
 * Holds per-hand HUD objects and last-frame flags, but defines no behaviour.
 */
using UnityEngine;

public class FingerRestorer : MonoBehaviour
{
    private bool leftLastFrame;
    private bool rightLastFrame;
    public GameObject leftHud;
    public GameObject rightHud;
}
