using System;
using System.Collections;
using System.Text;
using GILES;
using Newtonsoft.Json;
using UnityEngine;
using UnityEngine.Networking;

/// <summary>
/// Talks to the course server: POST {serverUrl}/courses with the course as JSON, answered with the
/// stored course.
/// </summary>
public class NetworkManager : pb_MonoBehaviourSingleton<NetworkManager>
{
    /// <summary>
    /// The course server's base address, e.g. "http://host:port" (setting, no trailing slash).
    /// </summary>
    public string serverUrl;

    [Serializable]
    public class WSCourse
    {
    }

    public IEnumerator CreateCourse(string name, string description, Action<WSCourse> callback)
    {
        return PostCourse(name, description, false, callback);
    }

    public IEnumerator CreateQualityCourse(string name, string description, Action<WSCourse> callback)
    {
        return PostCourse(name, description, true, callback);
    }

    /// <summary>
    /// The callback gets the stored course; it is not called when the request fails.
    /// </summary>
    private IEnumerator PostCourse(string name, string description, bool isQuality, Action<WSCourse> callback)
    {
        string body = JsonConvert.SerializeObject(new { name, description, isQuality });
        using (UnityWebRequest www = UnityWebRequest.Post(serverUrl + "/courses", ""))
        {
            www.uploadHandler = new UploadHandlerRaw(Encoding.UTF8.GetBytes(body));
            www.SetRequestHeader("Content-Type", "application/json");

            yield return www.SendWebRequest();

            if (www.isNetworkError || www.isHttpError)
            {
                Debug.LogError(www.error);
                yield break;
            }
            callback?.Invoke(JsonConvert.DeserializeObject<WSCourse>(www.downloadHandler.text));
        }
    }
}
