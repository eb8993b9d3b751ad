/*
 * Drives a networked on/off switch over HTTP and mirrors its state into the On and Off
 * UnityEvents. Start launches a coroutine that posts to the device's /zeroconf/info path every
 * PollingInterval seconds while Polling is true, parses the JSON reply, and raises On or Off from
 * the reported switch value. SwitchOn and SwitchOff each post a switch command in their own
 * coroutine and raise the matching event right away, without waiting for the reply.
 */
using System;
using System.Collections;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.Networking;

public class NetworkSwitch : MonoBehaviour
{
    /// <summary>
    /// Used as the URL prefix for every request; "/zeroconf/switch" or "/zeroconf/info" is appended
    /// directly, so this must hold everything before that path.
    /// </summary>
    public string ipAddress;

    public UnityEvent On;
    public UnityEvent Off;

    /// <summary>
    /// Checked only at the top of each poll pass; clearing it ends the poll coroutine after its
    /// current wait, and nothing here starts it again.
    /// </summary>
    [SerializeField] public bool Polling = true;
    /// <summary>
    /// Seconds waited after each poll finishes, so the real period is this plus the request time.
    /// </summary>
    [SerializeField] public float PollingInterval = .5f;

    [Serializable]
    struct SonoffData
    {
        [JsonProperty("switch")]   public string @switch;
                                   public string startup;
                                   public string pulse;
                                   public int    pulseWidth;
                                   public string ssid;
                                   public string otaUnlock;
                                   public string fwVersion;
                                   public string deviceid;
                                   public string bssid;
                                   public int    signalStrength;
    }
    [Serializable]
    struct SonoffInfo
    {
        public int seq;
        public int error;
        public SonoffData data;
    }
    

    private void Start()
    {
        // Any reported value other than exactly "on", including an empty or missing one, raises
        // Off.
        AddNewDevice(state =>
        {
            if (state == "on")
                On.Invoke();
        else
                Off.Invoke();
    });
}

    private void AddNewDevice(Action<string> state)
    {
        StartCoroutine(PollSonoff(state));
    }

    /// <summary>
    /// On fires as soon as the request starts, even if it later fails; the next successful poll
    /// then raises the event for the device's reported state.
    /// </summary>
    public void SwitchOn()
    {
        StartCoroutine(SonoffOn());
        On.Invoke();
    }

    public void SwitchOff()
    {
        StartCoroutine(SonoffOff());
        Off.Invoke();
    }

    IEnumerator SonoffOff()
    {
        using (UnityWebRequest www = UnityWebRequest.Post($"{ipAddress}/zeroconf/switch", ""))
        {
            // The raw UTF-8 JSON body replaces the empty body given to Post, and is labelled
            // text/plain.
            www.uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes("{\"data\":{\"switch\": \"off\"}}"));
            www.SetRequestHeader("Content-Type", "text/plain");

            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.LogError(www.error);
            }
        }
    }

    IEnumerator SonoffOn()
    {
        using (UnityWebRequest www = UnityWebRequest.Post($"{ipAddress}/zeroconf/switch", ""))
        {
            www.uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes("{\"data\":{\"switch\": \"on\"}}"));
            www.SetRequestHeader("Content-Type", "text/plain");

            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.LogError(www.error);
            }
        }
    }

    IEnumerator PollSonoff(Action<string> state)
    {
        while (Polling)
        {
            using (UnityWebRequest www = UnityWebRequest.Post($"{ipAddress}/zeroconf/info", ""))
            {
                www.uploadHandler = new UploadHandlerRaw(System.Text.Encoding.UTF8.GetBytes("{\"data\":{}}"));
                www.SetRequestHeader("Content-Type", "text/plain");

                yield return www.SendWebRequest();

                // A failed poll is only logged and the callback is skipped, so the last raised
                // event stands until a poll succeeds.
                if (www.isNetworkError || www.isHttpError)
                {
                    Debug.LogError(www.error);
                }
                else
                {
                    SonoffInfo sonoffInfo = JsonUtility.FromJson<SonoffInfo>(www.downloadHandler.text);
                    state(sonoffInfo.data.@switch);
                }

            }

            // The wait runs after both successful and failed polls.
            yield return new WaitForSeconds(PollingInterval);
        }
    }
}
