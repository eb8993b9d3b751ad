// The start: plays the engine's part for one short training run (Start -> Move -> Finish).
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using VisualProgramming.ActionClasses.ActionObjects;

public static class Program
{
    // A node as its prefab holds it: a status image and one port object per id.
    public static T Node<T>(string name, string[] ins, string[] outs) where T : ActionObject
    {
        var go = new GameObject(name);
        // ActionObject.OnEnable registers each enabled node with Controller.Instance, which is how
        // TriggerOutput reaches it.
        T node = go.AddComponent<T>();
        node.statusImg = go.AddComponent<Image>();
        // GetActionByInOut finds a node only through the port ids in these maps.
        node.inIDs = new Dictionary<string, GameObject>();
        node.outIDs = new Dictionary<string, GameObject>();
        node.outPuts = new List<GameObject>();
        foreach (string id in ins)
        {
            // A port's name is its id.
            node.inIDs[id] = new GameObject(id);
        }
        foreach (string id in outs)
        {
            node.outIDs[id] = new GameObject(id);
            // outPuts holds the same ports in order, so outPuts[0].name is the first out id.
            node.outPuts.Add(node.outIDs[id]);
        }
        return node;
    }

    /// <summary>What the training scene holds: the managers, the part and a Start -> Move -> Finish graph.</summary>
    public static (StartAction start, GameObject part, VRPopupManager popup) BuildScene()
    {
        new GameObject("SavedUser").AddComponent<SavedUser>();
        new GameObject("LoadingManager").AddComponent<LoadingManager>();
        new GameObject("MiscLogicManager").AddComponent<MiscLogicManager>();
        VRPopupManager popup = new GameObject("VRPopupManager").AddComponent<VRPopupManager>();
        popup.popup = new GameObject("Popup");
        // Main waits for this object to become active, so it starts hidden.
        popup.popup.SetActive(false);
        popup.text = popup.popup.AddComponent<Text>();

        var part = new GameObject("Part");
        // Must equal source.selectedHash; HashingManager.GetGOFromHash finds the part by it.
        part.AddComponent<HashHolder>().Hash = "part";

        GameObjectAction source = Node<GameObjectAction>("GameObjectAction", new string[0], new[] { "part-out" });
        source.selectedHash = "part";
        StartAction start = Node<StartAction>("StartAction", new string[0], new[] { "start-out" });
        // move-object comes first because a node's first input is its object input.
        MoveAction move = Node<MoveAction>("MoveAction", new[] { "move-object", "move-in" }, new[] { "move-out" });
        move.timeToMove = 1;
        move.targetPosition = new Vector3(0, 1, 2);
        move.targetRotation = new Vector3(0, 90, 0);
        FinishAction finish = Node<FinishAction>("FinishAction", new[] { "finish-in" }, new string[0]);

        // Links join port ids: TriggerOutput follows each connection from an out id to the node
        // owning its toId, so ids must be unique across nodes. The part feeds the move's object
        // input; Start then Move then Finish.
        Controller.Instance.connections.Add(new Connection("part-out", "move-object"));
        Controller.Instance.connections.Add(new Connection("start-out", "move-in"));
        Controller.Instance.connections.Add(new Connection("move-out", "finish-in"));
        return (start, part, popup);
    }

    public static void Main()
    {
        (StartAction start, GameObject part, VRPopupManager popup) = BuildScene();
        Host.Step();
        Console.WriteLine("Start pressed");
        start.Play();
        // Stops once the popup is active; 10 is the bound given to RunUntil.
        Host.RunUntil(() => popup.popup.activeSelf, 10);
        Console.WriteLine($"Part at {part.transform.localPosition}, turned {part.transform.localEulerAngles}");
        Console.WriteLine(popup.text.text);
    }
}
