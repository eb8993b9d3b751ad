/*
 * Holds an object and a material reference; its Start and inspector button have empty bodies.
 */
using NaughtyAttributes;
using UnityEngine;

public class NeuroMatManager : MonoBehaviour
{
    public GameObject teszt;
    public Material standardNeuro;
    
    private void Start()
    {
       
    }

    [Button]
    private void ToggleMatChange()
    {

    }
}
