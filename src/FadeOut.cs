/*
 * Animates the alpha of this object's material colour: FadeOutNow raises black to opaque,
 * FadeInNow lowers it, and WhiteAwayNow fades white to transparent, each over 100 waiting steps.
 * Completion shows in allBlack and stillWhite, which GazeRestarter polls. Outside the tutorial,
 * Awake starts the material as transparent black.
 */
using GILES;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using NaughtyAttributes;

public class FadeOut : MonoBehaviour
{
    public static FadeOut instance;
    public bool allBlack;
    public bool stillWhite = true;

    private void Awake()
    {
        if (!instance)
        {
            instance = this;
        }
        if (!pb_MonoBehaviourSingleton<SavedUser>.instance.isTutorial)
            GetComponent<MeshRenderer>().material.SetColor("_Color", new Color(0, 0, 0, 0));
    }

    [Button]
    public void FadeOutNow()
    {
        StartCoroutine(Fading());
    }

    public void FadeInNow()
    {
        StartCoroutine(Fading(true));
    }

    [Button]
    public void WhiteAwayNow()
    {
        StartCoroutine(WhiteAway());
    }

    IEnumerator Fading(bool IN = false)
    {
        Material mat = GetComponent<MeshRenderer>().material;
        for (float i = 0; i < 100; i++)
        {
            // Each wait lasts at least one frame, so a fade spans at least 100 frames.
            yield return new WaitForSeconds(0.005f);
            mat.SetColor("_Color", new Color(0, 0, 0, IN ? 1 - i / 100f : i / 100f));
        }
        // The loop stops at i = 99, so the last alpha set is 0.99 on fade out and 0.01 on fade in.
        allBlack = !IN;
    }

    IEnumerator WhiteAway()
    {
        Material mat = GetComponent<MeshRenderer>().material;
        for (float i = 0; i < 100; i++)
        {
            yield return new WaitForSeconds(0.005f);
            mat.SetColor("_Color", new Color(1, 1, 1, 1 - i / 100f));
        }
        stillWhite = false;
    }
}
