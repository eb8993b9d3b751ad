/*
 * Entry node of a level. Play fires its first output, starts the timer of every FinishAction in
 * the scene, and flags the conveyor, saved user and hand statistics as started.
 */
using GILES;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using TypeReferences;
using UnityEngine;

[Serializable]
public class StartAction : ActionObject {

    [SerializeField]
    private GameObject buttonImage;

    [SerializeField]
    private GameObject buttonText;

    void Awake() {
        // The action name is taken from the runtime type name.
        action = this.GetType().Name;
    }

    public override void Start() {
        base.Start();
    }

    public void Play() {
        Debug.Log("Play");
        TriggerOutput(outPuts[0].name);
        FinishAction[] finishActions = FindObjectsOfType<FinishAction>();
        foreach (FinishAction f in finishActions) {
            f.StartTimer();
        }
        ConveyorBeltManager.instance.started = true;
        SavedUser.instance.LevelStarted();
        HandStatistics.instance.StartCollecting(true);
    }

    public StartAction(SerializationInfo info, StreamingContext context) : base(info, context) {
        // Instead of filling this instance, the constructor finds the scene object by its saved
        // name and attaches a new StartAction to it. It then copies the accepted input types, both
        // ID maps and the local position onto that component.
        StartAction attached = GameObject.Find((string)info.GetValue("name", typeof(string))).AddComponent<StartAction>();
        attached.acceptInputTypes = (List<ClassTypeReference>)info.GetValue("acceptInputTypes", typeof(List<ClassTypeReference>));
        attached.inIDs = (Dictionary<string, GameObject>)info.GetValue("inIDs", typeof(Dictionary<string, GameObject>));
        attached.outIDs = (Dictionary<string, GameObject>)info.GetValue("outIDs", typeof(Dictionary<string, GameObject>));
        attached.transform.localPosition = (Vector3)info.GetValue("localPos", typeof(Vector3));
    }
}
