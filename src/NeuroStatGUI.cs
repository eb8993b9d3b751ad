/*
 * Shows a detection state in a UI text. Public handlers store the confidence, trigger time, hold
 * start and activation flag, and Update rewrites the text from them every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class NeuroStatGUI : MonoBehaviour
{
    private Camera cam;
    private GameObject go;

    private float conf;
    private bool triggered;
    private bool maintained;
    private bool active;

    private float lastTriggerTime;
    private float maintainStart;

    public Text text;

    void Start()
    {
        cam = Camera.main;
    }

    public void OnConfidenceChanged(float value)
    {
        conf = value;
    }

    public void OnTriggered()
    {
        triggered = true;
        lastTriggerTime = Time.time;
        Debug.Log($"OnTriggered @ {Time.time}");
    }

    public void OnMaintainned()
    {
        // Only the first call after a release records the start, so repeated calls keep timing
        // from it.
        if (!maintained)
        {
            maintainStart = Time.time;
        }

        maintained = true;
        Debug.Log($"OnMaintainned @ {Time.time}");
    }

    public void OnReleased()
    {
        triggered = false;
        maintained = false;
    }

    public void OnBecameActivated()
    {
        active = true;
    }

    public void OnBecameDeactivated()
    {
        active = false;
    }

    private void Update()
    {
        // Confidence shows as a percentage with two decimals; while maintained, the hold time
        // since maintainStart shows with one decimal, otherwise False.
        text.text = $"Confidence: {conf:P2}\nLast triggered at {lastTriggerTime:F1}\nMaintained: {(maintained ? (Time.time - maintainStart).ToString("F1") : "False")}\nActive: {active}";
    }
}
