/*
 * Coroutine run from Start that requests loadScene while menuscene is active, then waits for
 * loadScene and for LoadingManager to finish. After a further delay, when loadScene is 1, it plays
 * a clip and hooks GazeRestarter's OnLevelEnded to MiscLogicManager's OnEnded. The injector
 * destroys its own game object at the end.
 */
using System.Collections;
using System.Collections.Generic;
using GILES;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

public class TutorialInjector : MonoBehaviour
{
    public AudioClip ac;


    /// <summary>
    /// Defaults to 0, so build index 0 counts as the menu scene.
    /// </summary>
    internal int menuscene;

    internal int loadScene = 1;
    
    // Start is called before the first frame update
    IEnumerator Start()
    {
        // The load is requested once, then this waits until the active scene changes.
        AsyncOperation load = null;
        while (SceneManager.GetActiveScene().buildIndex == menuscene)
        {
            load = load ?? SceneManager.LoadSceneAsync(loadScene);
            Debug.Log("workin'");
            yield return new WaitForEndOfFrame();
        }

        // If menuscene was not active at start, no load is requested here and this waits for
        // loadScene to become active some other way.
        while (SceneManager.GetActiveScene().buildIndex != loadScene)
        {
            yield return new WaitForEndOfFrame();
        }

        // The total wait is 0.5 seconds before checking loading and 5.5 seconds after.
        yield return new WaitForSeconds(0.5f);
        while (pb_MonoBehaviourSingleton<LoadingManager>.instance.isLoading)
        {
            yield return new WaitForEndOfFrame();
        }

        yield return new WaitForSeconds(5.5f);
        if (loadScene == 1)
        {
            
            var aud = gameObject.AddComponent<AudioSource>();
            aud.clip = ac;
            aud.Play();

            // A GazeRestarter must exist here; the listener is added only when OnEnded is not
            // null.
            pb_MonoBehaviourSingleton<MiscLogicManager>.instance.OnEnded?.AddListener(FindObjectOfType<GazeRestarter>().OnLevelEnded);

            while (aud.isPlaying)
            {
                yield return new WaitForEndOfFrame();
            }

            aud = null;
        }
        Destroy(gameObject);
    }
}
