/*
 * Exercises the action nodes one at a time, along with the managers and UI pieces they use. Each
 * test starts from a reset Host and builds nodes through Program.Node with named input and output
 * ports. Ports are joined by adding Connection entries to Controller.Instance, and time is driven
 * with Host.Step and Host.Run. Wire feeds a node a GameObjectAction that selects the part by hash
 * and hangs a Probe on the node's output, so probe.count records each time the node fires. Load
 * round-trips a node through GetObjectData and its serialization constructor, optionally dropping
 * one key.
 */
using System;
using System.Reflection;
using System.Runtime.Serialization;
using GILES;
using GILES.Interface;
using UnityEngine;
using UnityEngine.UI;
using Valve.VR.InteractionSystem;
using VisualProgramming.ActionClasses.ActionObjects;
using Xunit;

public class NodeTests
{
    /// <summary>
    /// Empty port list for nodes with no inputs or no outputs.
    /// </summary>
    static readonly string[] None = { };

    /// <summary>
    /// xUnit builds a new instance for every test, so this reset runs before each one.
    /// </summary>
    public NodeTests()
    {
        Host.Reset();
    }

    /// <summary>
    /// Minimal sink node that counts every Triggered call, whatever the port id. This count is how
    /// the tests see a node fire its output.
    /// </summary>
    public class Probe : ActionObject
    {
        public int count;

        public override void Triggered(string id) => count++;
    }

    static T Make<T>(string name) where T : Component => new GameObject(name).AddComponent<T>();

    /// <summary>
    /// Builds a grabbable part with the HashHolder hash "part", the value the tests put in
    /// selectedHash to point nodes at it.
    /// </summary>
    static GameObject Part(Vector3 position)
    {
        var part = new GameObject("Part");
        part.AddComponent<HashHolder>().Hash = "part";
        part.AddComponent<ThrowableCanDisable>();
        part.transform.position = position;
        return part;
    }

    // Fed the part, output probed.
    static (T, Probe) Wire<T>(string id) where T : ActionObject
    {
        // Port names are prefixed with id so several wired nodes can coexist. The source has no
        // inputs and outputs on id-part.
        Program.Node<GameObjectAction>(id + "Source", None, new[] { id + "-part" }).selectedHash = "part";
        // The first input receives the object and the second is the trigger port, which the tests
        // fire as id-in.
        T node = Program.Node<T>(id, new[] { id + "-object", id + "-in" }, new[] { id + "-out" });
        Probe probe = Program.Node<Probe>(id + "Probe", new[] { id + "-probe" }, None);
        // The source's part output goes to the node's object input, and the node's output goes to
        // the probe.
        Controller.Instance.connections.Add(new Connection(id + "-part", id + "-object"));
        Controller.Instance.connections.Add(new Connection(id + "-out", id + "-probe"));
        return (node, probe);
    }

    /// <summary>
    /// Unattached InputField whose text the node callbacks parse.
    /// </summary>
    static InputField Field(string text)
    {
        InputField field = Make<InputField>("Field");
        field.text = text;
        return field;
    }

    [Fact]
    public void MoveActionMovesThePartThenFires()
    {
        GameObject part = Part(new Vector3(2, 0, 0));
        (MoveAction move, Probe probe) = Wire<MoveAction>("move");
        // The part moves in one second from (2,0,0) to (0,0,2), turning from yaw 0 to 270.
        move.timeToMove = 1;
        move.targetPosition = new Vector3(0, 0, 2);
        move.targetRotation = new Vector3(0, 270, 0);
        Host.Step();
        // Firing only the object port hands the node its part. The half second that follows shows
        // it must not start moving until the in port fires.
        move.Triggered("move-object");
        Host.Run(0.5f);
        Assert.True(part.transform.position == new Vector3(2, 0, 0));
        move.Triggered("move-in");
        // The status image turns green as soon as the move starts.
        Assert.Equal(Color.green, move.statusImg.color);
        Host.Run(0.5f);
        // Halfway through, x is about 1, midway between 2 and 0. The yaw range 310 to 320 brackets
        // 315, which is half of the shorter -90 turn from 0 to 270.
        Assert.InRange(part.transform.position.x, 0.9f, 1.1f);
        Assert.InRange(part.transform.eulerAngles.y, 310, 320);
        // The output must stay silent until the move completes.
        Assert.Equal(0, probe.count);
        Host.Run(0.6f);
        // After 1.1 s in all, the part sits exactly on target and the output has fired once.
        Assert.True(part.transform.position == new Vector3(0, 0, 2) && probe.count == 1);
    }

    [Fact]
    public void MoveActionFieldsParseAndCopyThePose()
    {
        GameObject part = Part(new Vector3(1, 2, 3));
        part.transform.eulerAngles = new Vector3(0, 45, 0);
        // Here a ToolAction supplies the part instead of a GameObjectAction.
        Program.Node<ToolAction>("Tool", None, new[] { "tool-out" }).selectedHash = "part";
        MoveAction move = Program.Node<MoveAction>("Move", new[] { "move-object" }, None);
        Controller.Instance.connections.Add(new Connection("tool-out", "move-object"));
        move.ttmInput = Field("2,5");
        // The empty argument shows the value is read from ttmInput itself. The comma in "2,5" is
        // accepted as a decimal point, and the field is rewritten with two decimals.
        move.onTtmChanged("");
        Assert.Equal((2.5f, "2.50"), (move.timeToMove, move.ttmInput.text));
        move.posInputs = new[] { Field(""), Field(""), Field("") };
        move.rotInputs = new[] { Field(""), Field(""), Field("") };
        // Copies the part's current world position and Euler angles into the targets.
        move.FillCurrentTransform();
        Assert.True(move.targetPosition == new Vector3(1, 2, 3) && move.targetRotation == new Vector3(0, 45, 0));
        // "1.5" and "0,5" both parse, but "a" does not. So z keeps its previous 3 and that field
        // is rewritten as "3.0".
        move.posInputs = new[] { Field("1.5"), Field("0,5"), Field("a") };
        move.onPosChanged("");
        Assert.True(move.targetPosition == new Vector3(1.5f, 0.5f, 3));
        Assert.Equal("3.0", move.posInputs[2].text);
    }

    /// <summary>
    /// Creates a hand at the origin holding the part parented to it, so moving the hand moves the
    /// part.
    /// </summary>
    static HackedHand Hold(GameObject part)
    {
        HackedHand hand = Make<HackedHand>("Hand");
        hand.AttachObject(part, GrabTypes.Grip, Hand.AttachmentFlags.ParentToHand);
        return hand;
    }

    [Fact]
    public void HoldPositionNeedsAnUnbrokenHoldAndReturnsThePart()
    {
        GameObject part = Part(Vector3.zero);
        HackedHand hand = Hold(part);
        (HoldPositionAction hold, Probe probe) = Wire<HoldPositionAction>("hold");
        // The part has to be held one unit up for one second.
        hold.targetPosition = Vector3.up;
        hold.holdTime = 1;
        Host.Step();
        hold.Triggered("hold-in");
        // The hand keeps the part 0.2 up, 0.8 short of the target, for longer than the one-second
        // hold time.
        hand.transform.position = Vector3.up * 0.2f;
        Host.Run(1.1f);
        hand.transform.position = Vector3.up * 0.05f;
        Host.Step();
        // This first attempt, made away from the target, must end with the hand emptied and the
        // part back at the origin.
        Assert.Null(hand.currentAttachedObject);
        Assert.True(part.transform.position == Vector3.zero);
        // Grabs the part again for a second attempt at the target.
        hand = Hold(part);
        hand.transform.position = Vector3.up;
        Host.Run(2.5f);
        // One step 0.2 above the target breaks the hold, and the count then runs from the return
        // to the target.
        hand.transform.position = Vector3.up * 1.2f;
        Host.Step();
        hand.transform.position = Vector3.up;
        Host.Run(0.9f);
        // 0.9 s after the break is short of holdTime 1, while 1.1 s is past it.
        Assert.Equal(0, probe.count);
        Host.Run(0.2f);
        Assert.Equal((1, Color.green), (probe.count, hold.statusImg.color));
        // Success also takes the part out of the hand and puts it back at the origin.
        Assert.Null(hand.currentAttachedObject);
        Assert.True(part.transform.position == Vector3.zero);
    }

    /// <summary>
    /// Popup manager with an inactive popup and its Text, which level end and failure write into.
    /// </summary>
    static VRPopupManager Popup()
    {
        VRPopupManager popup = Make<VRPopupManager>("VRPopupManager");
        popup.popup = new GameObject("Popup");
        popup.popup.SetActive(false);
        popup.text = popup.popup.AddComponent<Text>();
        return popup;
    }

    [Fact]
    public void HintFiresInTrainingAndFinishEndsTheLevel()
    {
        VRPopupManager popup = Popup();
        // Inactive ReplayPOI under an iris_position_helper object; finishing the level is expected
        // to show it.
        GameObject replay = Make<InteractableHoverEvents>("ReplayPOI").gameObject;
        replay.transform.SetParent(new GameObject("iris_position_helper").transform);
        replay.SetActive(false);
        int ended = 0;
        MiscLogicManager logic = MiscLogicManager.instance;
        // Counts OnEnded raises, which come from both finishing and failing.
        logic.OnEnded.AddListener(() => ended++);
        FinishAction finish = Program.Node<FinishAction>("Finish", new[] { "finish-in" }, None);
        (HintAction hint, Probe probe) = Wire<HintAction>("hint");
        // In Exam mode a hint must not fire its output; in Training mode it fires once.
        logic.mode = MiscLogicManager.CurrentMode.Exam;
        hint.Triggered("hint-in");
        Assert.Equal(0, probe.count);
        logic.mode = MiscLogicManager.CurrentMode.Training;
        hint.Triggered("hint-in");
        Assert.Equal(1, probe.count);
        finish.StartTimer();
        // 125.5 s of play time is 2 × 60 + 5.5, formatted as 02:05.50.
        Host.Run(125.5f, 0.5f);
        finish.Triggered("finish-in");
        Assert.Equal("Level completed!\nYour time: 02:05.50", popup.text.text);
        Assert.True(popup.popup.activeSelf && replay.activeSelf);
        // Once the level is finished, hints stop firing.
        hint.Triggered("hint-in");
        Assert.Equal(1, probe.count);
        // Failing replaces the popup text with a line that has no time, and raises OnEnded a
        // second time.
        logic.LevelFailed();
        Assert.Equal(("Level failed!", 2), (popup.text.text, ended));
        // The popup is still up at 4.9 s and gone by 5.1 s.
        Host.Run(4.9f);
        Assert.True(popup.popup.activeSelf);
        Host.Run(0.2f);
        Assert.False(popup.popup.activeSelf);
    }

    /// <summary>
    /// The collider sits on a child, while the ReferenceSaver holding the reference is on the root.
    /// </summary>
    static Collider Piece(GameObject reference)
    {
        var root = new GameObject("Piece");
        root.AddComponent<ReferenceSaver>().Reference = reference;
        var child = new GameObject("Mesh");
        child.transform.SetParent(root.transform);
        return child.AddComponent<BoxCollider>();
    }

    [Fact]
    public void CheckPlacementRemovesOrFails()
    {
        VRPopupManager popup = Popup();
        var good = new GameObject("Good");
        // Pieces whose reference is this spawned object count as good parts.
        ConveyorBeltManager.instance.SpawnGood = good;
        CheckPlacement goodZone = Make<CheckPlacement>("GoodZone");
        CheckPlacement badZone = Make<CheckPlacement>("BadZone");
        // The bad zone is the one that removes non-good pieces.
        badZone.Good = false;
        Collider goodPiece = Piece(good), otherPiece = Piece(new GameObject("Other")), hand = Piece(null);
        // A HackedHand on a piece with no reference, and a loose collider with no ReferenceSaver,
        // must both be ignored.
        hand.gameObject.AddComponent<HackedHand>();
        // 65 s elapsed gives the 01:05.00 shown in the failure text.
        Host.Run(65, 0.5f);
        goodZone.SendMessage("OnTriggerEnter", hand);
        goodZone.SendMessage("OnTriggerEnter", Make<BoxCollider>("Loose"));
        Assert.False(popup.popup.activeSelf);
        // A wrong piece in the good zone fails the level.
        goodZone.SendMessage("OnTriggerEnter", otherPiece);
        Assert.Equal("Level failed!\nYour time: 01:05.00", popup.text.text);
        // The wrong piece is not removed: it still exists after a step.
        Host.Step();
        Assert.True(otherPiece);
        // Matching pieces are removed from both zones. Unity's bool conversion reports destroyed
        // objects as false.
        goodZone.SendMessage("OnTriggerEnter", goodPiece);
        badZone.SendMessage("OnTriggerEnter", otherPiece);
        Host.Step();
        Assert.False(goodPiece || otherPiece);
    }

    // Saved as a formatter would, less one key.
    static T Load<T>(ISerializable node, string without = "")
    {
        // The node fills this once; its entries are then copied without the dropped key to mimic a
        // save that lacks it.
        var saved = new SerializationInfo(typeof(T), new FormatterConverter());
        node.GetObjectData(saved, default);
        var info = new SerializationInfo(typeof(T), new FormatterConverter());
        foreach (SerializationEntry entry in saved)
        {
            if (entry.Name != without)
                info.AddValue(entry.Name, entry.Value, entry.ObjectType);
        }
        // Calls T's (SerializationInfo, StreamingContext) constructor, public or not, the way a
        // formatter does.
        return (T)Activator.CreateInstance(typeof(T), BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, new object[] { info, default(StreamingContext) }, null);
    }

    [Fact]
    public void SavedNodesLoadBack()
    {
        MoveAction move = Program.Node<MoveAction>("Move", None, new[] { "out" });
        move.targetPosition = Vector3.one;
        move.timeToMove = 4;
        move.comment = "lift";
        MoveAction loadedMove = Load<MoveAction>(move);
        Assert.Equal((Vector3.one, 4f, "lift"), (loadedMove.targetPosition, loadedMove.timeToMove, loadedMove.comment));
        // A save lacking timeToMove loads with a time of 1.
        Assert.Equal(1, Load<MoveAction>(move, "timeToMove").timeToMove);
        HoldPositionAction hold = Program.Node<HoldPositionAction>("Hold", None, None);
        hold.targetRotation = Vector3.one;
        hold.holdInput = Field("1,5");
        // The hold time parsed from "1,5" survives the round trip.
        hold.onHoldTimeChanged("");
        Assert.Equal(1.5f, Load<HoldPositionAction>(hold).holdTime);
        // After a "0" entry, the saved hold time loads back as 2.
        hold.holdInput.text = "0";
        hold.onHoldTimeChanged("");
        HoldPositionAction loadedHold = Load<HoldPositionAction>(hold);
        Assert.Equal((2f, Vector3.one), (loadedHold.holdTime, loadedHold.targetRotation));
        ToolAction tool = Program.Node<ToolAction>("Tool", None, None);
        tool.toolIndex = 3;
        tool.selectedHash = "part";
        ToolAction loadedTool = Load<ToolAction>(tool);
        Assert.Equal((3, "part"), (loadedTool.toolIndex, loadedTool.selectedHash));
        LedAction led = Program.Node<LedAction>("Led", None, None);
        led.ledIndex = 3;
        Assert.Equal(3, Load<LedAction>(led).ledIndex);
        SoundAction sound = Program.Node<SoundAction>("Sound", None, None);
        sound.selectedSound = "beep.wav";
        sound.triggerNextOnSoundEnd = true;
        // A save without triggerNextOnSoundEnd loads that flag as false.
        SoundAction oldSound = Load<SoundAction>(sound, "triggerNextOnSoundEnd");
        Assert.Equal(("beep.wav", false), (oldSound.selectedSound, oldSound.triggerNextOnSoundEnd));
        StartAction start = Program.Node<StartAction>("Start", None, new[] { "out" });
        start.transform.localPosition = Vector3.one;
        // Deactivating the original leaves the new object named "Start" as the only active one
        // with that name. The load is expected to put its StartAction there, with the same output
        // ports and, as checked further down, the same local position.
        start.gameObject.SetActive(false);
        var loaded = new GameObject("Start");
        Load<StartAction>(start);
        Assert.Equal(start.outIDs.Keys, loaded.GetComponent<StartAction>().outIDs.Keys);
        FinishAction finish = Program.Node<FinishAction>("Finish", None, None);
        finish.comment = "end";
        Assert.Equal("end", Load<FinishAction>(finish).comment);
        GameObjectAction source = Program.Node<GameObjectAction>("Source", None, None);
        source.selectedHash = "wing";
        WeldAction weld = Program.Node<WeldAction>("Weld", None, None);
        weld.selectedHash = "seam";
        Assert.Equal(("wing", "seam"), (Load<GameObjectAction>(source).selectedHash, Load<WeldAction>(weld).selectedHash));
        Assert.True(loaded.transform.localPosition == Vector3.one);
        PanoramaManager panorama = Make<PanoramaManager>("Panorama");
        // Rotation and texture name go in through setters. textureName is private, so it is read
        // back by reflection.
        panorama.SetRotation(30);
        panorama.SetTextureName("hall.jpg");
        PanoramaManager loadedPanorama = Load<PanoramaManager>(panorama);
        Assert.Equal(30, loadedPanorama.SavedRotation);
        Assert.Equal("hall.jpg", typeof(PanoramaManager).GetField("textureName", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(loadedPanorama));
    }

    static RectTransform Rect(string name, Transform parent)
    {
        var rect = (RectTransform)new GameObject(name, typeof(RectTransform)).transform;
        rect.SetParent(parent);
        return rect;
    }

    [Fact]
    public void NodeCommentEditsAndFitsTheBox()
    {
        HintAction node = Program.Node<HintAction>("Node", None, None);
        // The comment box is nested two levels under the node; ending the edit is expected to
        // reach the node's comment from there.
        RectTransform box = Rect("Comment", Rect("Panel", node.transform));
        NodeComment comment = box.gameObject.AddComponent<NodeComment>();
        comment.displayText = Rect("Text", box).gameObject.AddComponent<Text>();
        comment.inputField = Field("");
        comment.inputField.gameObject.SetActive(false);
        comment.editButton = Make<Button>("Edit");
        // Toggling shows the editor and hides the display text.
        comment.ToggleEditor();
        Assert.True(comment.inputField.gameObject.activeSelf && !comment.displayText.gameObject.activeSelf);
        // Editing in two-line text resizes the box to height 68.
        comment.InputFieldEdited("check\nthe bolts");
        Assert.Equal(68, box.rect.height);
        // Ending the edit swaps the two back and stores the text as the node's comment.
        comment.InputFieldEditEnded("check\nthe bolts");
        Assert.True(comment.displayText.gameObject.activeSelf && !comment.inputField.gameObject.activeSelf);
        Assert.Equal("check\nthe bolts", node.comment);
    }

    [Fact]
    public void PositionActionFiresInPoseAndF9AndHotfixUseItsPart()
    {
        // Modal window that the F9 path fills with its Alert.
        pb_ModalWindow window = Make<pb_ModalWindow>("Modal");
        window.windowTitle = Make<Text>("Title");
        window.contents = new GameObject("Contents");
        window.contents.transform.SetParent(window.transform);
        window.contents.SetActive(false);
        GameObject part = Part(Vector3.zero);
        (PositionAction position, Probe probe) = Wire<PositionAction>("pos");
        position.targetPosition = new Vector3(0, 1, 1);
        position.targetRotation = new Vector3(0, 90, 0);
        Make<PositionerResaver>("Resaver");
        Host.Step();
        part.transform.position = new Vector3(1, 2, 3);
        // Press, step, release, step. F9 must record the part's current (1, 2, 3) as
        // originalPosition and open an Alert.
        Host.PressKey(KeyCode.F9);
        Host.Step();
        Host.ReleaseKey(KeyCode.F9);
        Host.Step();
        Assert.True(position.originalPosition == new Vector3(1, 2, 3));
        Assert.Equal(("Alert", true), (window.windowTitle.text, window.contents.activeSelf));
        part.transform.position = Vector3.zero;
        HackedHand hand = Hold(part);
        position.Triggered("pos-in");
        // The hand is within 0.04 of the target on each axis, but at yaw 0 against the target 90,
        // so the output does not fire.
        hand.transform.position = new Vector3(0.04f, 1.04f, 0.96f);
        Host.Step();
        Assert.Equal(0, probe.count);
        // Yaw 80, 10 degrees off, completes the pose: the output fires, the part snaps to the
        // target and leaves the hand.
        hand.transform.eulerAngles = new Vector3(0, 80, 0);
        Host.Step();
        Assert.Equal((1, Color.green), (probe.count, position.statusImg.color));
        Assert.Null(hand.currentAttachedObject);
        Assert.True(part.transform.position == new Vector3(0, 1, 1));
        part.transform.SetPositionAndRotation(Vector3.zero, Quaternion.identity);
        HotfixAction hotfix = Program.Node<HotfixAction>("Hotfix", new[] { "fix-object", "fix-in" }, None);
        // Hotfix gets its part through the position node's output.
        Controller.Instance.connections.Add(new Connection("pos-out", "fix-object"));
        // The object port alone moves nothing. fix-in then puts the part on the position node's
        // target pose.
        hotfix.Triggered("fix-object");
        Assert.True(part.transform.position == Vector3.zero);
        hotfix.Triggered("fix-in");
        Assert.True(part.transform.position == new Vector3(0, 1, 1));
        Assert.Equal(90, part.transform.eulerAngles.y, 3);
        part.transform.position = Vector3.zero;
        // A second fix-in leaves the part where it is.
        hotfix.Triggered("fix-in");
        Assert.True(part.transform.position == Vector3.zero);
    }

    [Fact]
    public void MiscLogicManagerStartsOnceLoaded()
    {
        SavedUser user = Make<SavedUser>("SavedUser");
        // TrainingType 1 is expected to give Exam mode.
        user.TrainingType = 1;
        user.handTracking = 1;
        user.isEditor = true;
        LoadingManager loading = Make<LoadingManager>("LoadingManager");
        // While loading, the manager must not start.
        loading.isLoading = true;
        pb_Scene scene = Make<pb_Scene>("Scene");
        pb_Hierarchy hierarchy = Make<pb_Hierarchy>("Hierarchy");
        hierarchy.inspectorScrollPanel = new GameObject("Rows");
        GameObject part = Part(Vector3.one);
        part.transform.SetParent(scene.transform);
        MiscLogicManager logic = Make<MiscLogicManager>("MiscLogicManager");
        logic.handPicker = new GameObject("HandPicker");
        var picker = Make<TrackerHandPicker>("RightCubeTrigger");
        picker.transform.SetParent(logic.handPicker.transform);
        picker.hudCanvas = new GameObject("Hud");
        picker.HandLoader = picker.gameObject.AddComponent<Image>();
        picker.onSelected = new UnityEngine.Events.UnityEvent();
        int selected = 0, finished = 0;
        picker.onSelected.AddListener(() => selected++);
        logic.onLoadingFinished += () => finished++;
        logic.left = new[] { new GameObject("Left") };
        logic.right = new[] { new GameObject("Right") };
        logic.teleport = new[] { new GameObject("Teleport") };
        Host.Run(1);
        // The part moves and a Late child appears during loading; the checks below show how both
        // are handled.
        part.transform.position = Vector3.zero;
        new GameObject("Late").transform.SetParent(scene.transform);
        loading.isLoading = false;
        Host.Run(1);
        // Loading is done but there is no Player object yet, so no finish event.
        Assert.Equal((MiscLogicManager.CurrentMode.Exam, 0), (logic.mode, finished));
        // An object named Player lets startup complete.
        new GameObject("Player");
        Host.Run(1);
        // Startup raises onLoadingFinished once and selects the hand picker once. It hides the
        // left set and the picker and shows the right set.
        Assert.Equal((1, 1), (finished, selected));
        Assert.False(logic.left[0].activeSelf || logic.handPicker.activeSelf);
        Assert.True(logic.right[0].activeSelf);
        // Both scene children get a hierarchy row, and the part ends up back at Vector3.one.
        Assert.Equal(2, hierarchy.inspectorScrollPanel.transform.childCount);
        Assert.True(part.transform.position == Vector3.one);
        // Disabling teleport clears canTeleport and hides the teleport object.
        logic.CanUseTeleport(false);
        Assert.False(logic.canTeleport || logic.teleport[0].activeSelf);
        logic.SetTeleportSize(new Vector3(2, 1, 2));
        Assert.True(logic.GetTeleportSize() == new Vector3(2, 1, 2));
        // Called without a size, it selects the teleport object with the scale tool.
        logic.SetTeleportSize();
        Assert.Equal((logic.teleport[0], Tool.Scale), (pb_Selection.activeGameObject, pb_SelectionHandle.instance.tool));
        // Once the teleport object is destroyed, GetTeleportSize returns zero.
        UnityEngine.Object.DestroyImmediate(logic.teleport[0]);
        Assert.True(logic.GetTeleportSize() == Vector3.zero);
    }
}
