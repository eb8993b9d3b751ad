/*
 * Only in the tutorial, this object works as a gaze button. While GazePickupHelper's target is
 * this object, the material cutoff drops until the button is fully revealed; then it restarts the
 * tutorial, fires OnStart and hides itself and the hide list. OnLevelEnded runs a separate
 * sequence: after ten seconds it leaves a TutorialInjector for scene 2 and waits for FadeOut to
 * reach black. It then hides the UI, clears the hashing, scene and controller state, and replays
 * the level.
 */
using System.Collections;
using System.Collections.Generic;
using GILES;
using UnityEngine;
using UnityEngine.Events;

public class GazeRestarter : MonoBehaviour
{
    public GameObject[] hide;
    MeshRenderer mr;
    Material mat;

    float percent = 0.05f;

    public bool done;


    public static GazeRestarter instance;

    public UnityEvent OnStart;

    IEnumerator Start()
    {
        // Outside the tutorial the whole object is destroyed, so neither gazing nor level-end
        // handling can run.
        if (!pb_MonoBehaviourSingleton<SavedUser>.instance.isTutorial)
        {
            Destroy(gameObject);
            yield break;
        }

        // A duplicate removes only this component; the first instance keeps the static slot.
        if (instance && instance != this)
        {
            Destroy(this);
            yield break;
        }
        instance = this;


        // mat stays null until this point, and Update returns early while it is null.
        mr = GetComponent<MeshRenderer>();
        mat = mr.material;

        // Start keeps yielding once per frame for as long as LoadingManager reports loading.
        while (pb_MonoBehaviourSingleton<LoadingManager>.instance.isLoading)
        {
            yield return new WaitForEndOfFrame();
        }
    }

    public void OnLevelEnded()
    {
        StartCoroutine(LevelEnded());
    }

    IEnumerator LevelEnded()
    {
        yield return new WaitForSeconds(10);

        // The injector survives the scene change through DontDestroyOnLoad and carries loadScene =
        // 2.
        GameObject go = new GameObject("TutorialInjector");
        go.AddComponent<TutorialInjector>().loadScene=2;
        DontDestroyOnLoad(go);

        FadeOut.instance.FadeOutNow();
        // Polls every frame until Fading has finished and set allBlack.
        while (!FadeOut.instance.allBlack)
        {
            yield return new WaitForEndOfFrame();
        }

        FindObjectOfType<FollowScript>().gameObject.SetActive(false);

        Canvas[] canvases = FindObjectsOfType<Canvas>();
        SpriteRenderer[] spriteRenderers = FindObjectsOfType<SpriteRenderer>();

        foreach (Canvas item in canvases)
        {
            item.enabled = false;
        }

        foreach (SpriteRenderer item in spriteRenderers)
        {
            item.enabled = false;
        }

        yield return new WaitForSeconds(0.5f);


        pb_MonoBehaviourSingleton<HashingManager>.instance.ClearHashTable();
        pb_MonoBehaviourSingleton<pb_Scene>.instance.Clear();
        Controller.Instance.ClearAll();

     
        StartCoroutine(FindObjectOfType<LevelEditorOnLoaded>().Replay());
            

        // The restarter removes itself once the cleared scene has been handed to Replay.
        Destroy(gameObject);
    }

    private void Update()
    {
        if (!GazePickupHelper.instance || done || !mat)
            return;

        // percent moves by 0.01 per frame. From the 0.05 floor, a steady gaze needs 95 frames to
        // reach 1, and looking away drains it back to the floor.
        if (GazePickupHelper.instance.target != gameObject)
        {
            percent -= 0.01f;
            if (percent <= 0.05f)
            {
                percent = 0.05f;
            }
        }
        else
        {
            percent += 0.01f;
            if (percent >= 1)
            {
                percent = 1;
                done = true;
                TutorialManager.instance.RestartTut();
                OnStart?.Invoke();
                mr.enabled = false;
                foreach (var item in hide)
                {
                    item.SetActive(false);
                }
                mat.SetFloat("_Cutoff", 0.95f);
                return;
            }
        }
        // The cutoff is the inverse of percent: 0.95 at rest, falling as the gaze builds.
        mat.SetFloat("_Cutoff", 1-percent);
    }
}
