/*
 * Holds hand objects, node arrays, rotation buffers, a serialized ActionObject list, a timer and
 * an autoPilot flag, with no methods.
 */
using System.Collections.Generic;
using UnityEngine;
using Valve.VR;

public class HandHintSystem : MonoBehaviour 
{
    public GameObject leftHand;
    public GameObject rightHand;
    public GameObject[] leftNodes;
    public GameObject[] rightNodes;


    Quaternion[] leftRots;
    Quaternion[] rightRots;

    [SerializeField] List<ActionObject> activeActions = new List<ActionObject>();
    

    public static HandHintSystem instance;

    private float t;

    public bool autoPilot = false;

    
}
