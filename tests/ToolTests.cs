/*
 * Drives tool-placement step nodes through a scripted scene: Scene builds the inspector,
 * stage-manager and sound objects, a tool object and a ToolAction node wired to a counting Probe,
 * then Pick, Pose and Record move the tool and click the UI the way a user would. Each test begins
 * with Host.Reset, either inside Scene or directly, so the fields tool, finishButton, handle and
 * next always refer to the most recent scene. The tests cover target recording, training copies
 * and exam mode, pose matching, grease and cleco modes, manipulator arm limits, mesh trigger
 * generation and the inspector buttons.
 */
using System.Linq;
using System.Reflection;
using GILES;
using GILES.Interface;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static PlayerTests;

public class ToolTests
{
    /// <summary>
    /// Downstream node that counts how often it is triggered; the tests read hits to check that a
    /// step fired exactly once or not at all.
    /// </summary>
    class Probe : ActionObject
    {
        public int hits;
        public override void Triggered(string id) => hits++;
    }

    /// <summary>
    /// Set by Scene and Arm and reused by the helpers and asserts, so they refer to the latest
    /// scene only.
    /// </summary>
    GameObject tool, finishButton, handle;
    /// <summary>
    /// Counts clicks on the stage manager button; the first test expects exactly one after picking
    /// the tool.
    /// </summary>
    int stageClicks;
    Probe next;

    static GameObject Child(string name, GameObject parent, params System.Type[] types)
    {
        var go = new GameObject(name, types);
        go.transform.SetParent(parent.transform);
        return go;
    }

    /// <summary>
    /// Resets the host and builds one scene. mode sets both the training type and the logic mode,
    /// and 1 is the exam case. toolIndex picks one of ten dropdown options, and the tests use 5 for
    /// grease and 7 for cleco. The tool starts at Vector3.right, which is the pose the tests expect
    /// it to return to. The node's tool-out is connected to the probe, and the final Step runs one
    /// frame so the new objects start.
    /// </summary>
    ToolAction Scene(int mode = 0, int toolIndex = 0)
    {
        Host.Reset();
        var inspector = Child("Inspector", new GameObject("Canvas"), typeof(RectTransform));
        ((RectTransform)inspector.transform).SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, 300);
        finishButton = Child("FinishToolPos_Btn", inspector, typeof(RectTransform), typeof(Button));
        finishButton.SetActive(false);
        new GameObject("Btn_StageMgr", typeof(Button)).GetComponent<Button>().onClick.AddListener(() => stageClicks++);
        new GameObject("StageManager Window", typeof(CanvasGroup));
        pb_ToolSelectorButton.instance.toolWindow = new GameObject("Tool Window");
        SavedUser.instance.TrainingType = mode;
        MiscLogicManager.instance.mode = (MiscLogicManager.CurrentMode)mode;
        var sound = new GameObject("SoundManager", typeof(AudioSource)).AddComponent<SoundManager>();
        // Sets a clip on the private success field through reflection, so the training test can
        // check that the audio source is playing.
        typeof(SoundManager).GetField("success", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(sound, AudioClip.Create("ok", 9, 1, 9, false));
        tool = new GameObject("drill", typeof(ToolGO), typeof(HashHolder), typeof(ThrowableCanDisable), typeof(Rigidbody), typeof(BoxCollider), typeof(MeshRenderer));
        tool.GetComponent<HashHolder>().Hash = "drill";
        // Gives the tool two material slots so that each copy shows two materials, either ghost or
        // tint.
        tool.GetComponent<MeshRenderer>().materials = new Material[2];
        tool.transform.position = Vector3.right;
        var node = Program.Node<ToolAction>("ToolAction", new[] { "tool-in" }, new[] { "tool-out" });
        node.drop = node.gameObject.AddComponent<Dropdown>();
        for (int i = 0; i < 10; i++)
            node.drop.options.Add(new Dropdown.OptionData("tool" + i));
        node.drop.value = toolIndex;
        node.highlightMaterial = new Material((Shader)null) { name = "ghost" };
        node.highlightToolMaterial = new Material((Shader)null) { name = "tint" };
        next = Program.Node<Probe>("Probe", new[] { "probe-in" }, new string[0]);
        Controller.Instance.connections.Add(new Connection("tool-out", "probe-in"));
        Host.Step();
        return node;
    }

    /// <summary>
    /// Opens tool positioning on the node and then clicks the tool window button named after the
    /// tool, which selects it for moving.
    /// </summary>
    void Pick(ToolAction node)
    {
        node.SetToolPosition();
        pb_ToolSelectorButton.instance.toolWindow.transform.Find("drill").GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// Performs a full recording: pick the tool, move it to the given pose, then press the finish
    /// button to save that pose as the target.
    /// </summary>
    void Record(ToolAction node, Vector3 position, Vector3 euler)
    {
        Pick(node);
        Pose(position, euler);
        finishButton.GetComponent<Button>().onClick.Invoke();
    }

    /// <summary>
    /// Runs two frames after moving the tool so the node's per-frame checks see the new pose.
    /// </summary>
    void Pose(Vector3 position, Vector3 euler)
    {
        tool.transform.position = position;
        tool.transform.eulerAngles = euler;
        Host.Frames(2);
    }

    /// <summary>
    /// Allows a distance of 0.001 for positions that pass through transform parenting or arm
    /// motion.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(Vector3.Distance(expected, actual) < 0.001f);

    /// <summary>
    /// Collects every mesh renderer except the tool itself. This includes the tool copies and any
    /// target parts built by Target.
    /// </summary>
    MeshRenderer[] Copies() => Object.FindObjectsOfType<MeshRenderer>().Where(r => r.gameObject != tool).ToArray();

    [Fact]
    public void RecordingSavesTheMovedToolPoseAsTargetAndPutsTheToolBack()
    {
        ToolAction node = Scene();
        Pick(node);
        Assert.Equal(tool, pb_Selection.activeGameObject);
        Assert.Equal(GILES.Tool.Position, pb_SelectionHandle.instance.tool);
        Assert.Equal(1, stageClicks);
        Assert.True(finishButton.activeSelf);
        // The inspector is 300 wide, and the finish button is expected at anchored x -305.
        Assert.Equal(new Vector2(-305, 0), ((RectTransform)finishButton.transform).anchoredPosition);
        Pose(Vector3.up, new Vector3(0, 90, 0));
        finishButton.GetComponent<Button>().onClick.Invoke();
        // The saved target is the moved pose, while the asserts after it expect the tool back at
        // its start pose and the selection cleared.
        Assert.Equal(Vector3.up, node.targetPosition);
        Assert.Equal(90, node.targetRotation.y, 3);
        Assert.Equal(Vector3.right, tool.transform.position);
        Assert.Equal(0, tool.transform.eulerAngles.y, 3);
        Assert.False(finishButton.activeSelf);
        Assert.Empty(pb_Selection.gameObjects);
    }

    [Fact]
    public void DeselectingPutsTheToolBackUnsavedAndASecondNodeDoesNotReachTheFirst()
    {
        ToolAction node = Scene();
        Record(node, Vector3.up, Vector3.zero);
        Pick(node);
        Pose(Vector3.forward, Vector3.zero);
        // Clearing the selection before pressing finish puts the tool back without changing the
        // saved target.
        pb_Selection.Clear();
        Assert.Equal(Vector3.right, tool.transform.position);
        Assert.Equal(Vector3.up, node.targetPosition);
        // A second node with no connections records its own target; the asserts check that the
        // first node's target stays Vector3.up.
        ToolAction second = Program.Node<ToolAction>("Second", new string[0], new string[0]);
        Host.Step();
        Record(second, Vector3.forward, Vector3.zero);
        Assert.Equal(Vector3.forward, second.targetPosition);
        Assert.Equal(Vector3.up, node.targetPosition);
    }

    [Fact]
    public void TrainingStepShowsCopiesAndFiresOnceWhenTheToolReachesTheTarget()
    {
        ToolAction node = Scene();
        Record(node, Vector3.up, new Vector3(0, 90, 0));
        node.Triggered("tool-in");
        Host.Frames(3);
        MeshRenderer[] copies = Copies();
        // One copy sits at the target (up) and one at the tool's start (right). The ghost material
        // fills both slots of the first copy and tint fills both slots of the second.
        Assert.Equal(Vector3.up, copies[0].transform.position);
        Assert.Equal(Vector3.right, copies[1].transform.position);
        Assert.Equal("ghost (Instance),ghost (Instance),tint (Instance),tint (Instance)", string.Join(",", copies.SelectMany(c => c.materials).Select(m => m.name)));
        foreach (var c in copies)
            Assert.Equal("Transform,ToolGO,MeshRenderer", string.Join(",", c.GetComponents<Component>().Select(x => x.GetType().Name)));
        Pose(Vector3.up, new Vector3(0, 90, 0));
        // Holding the matching pose for a second round of frames must not fire the probe again.
        Pose(Vector3.up, new Vector3(0, 90, 0));
        Assert.Equal(1, next.hits);
        Assert.True(SoundManager.instance.GetComponent<AudioSource>().isPlaying);
        Assert.Empty(Copies());
        Assert.DoesNotContain(Host.Log, l => l.StartsWith("Error"));
    }

    [Fact]
    public void TargetIsABoxAndRotationPassesOnTwoEulerAxesWithWraparoundOrFlipped()
    {
        ToolAction node = Scene();
        Record(node, Vector3.zero, Vector3.zero);
        node.Triggered("tool-in");
        // With a zero target, offsets of 0.06 on x or y and 0.1 on z are outside the box, and a 90
        // degree z rotation fails.
        Pose(new Vector3(0.06f, 0, 0), Vector3.zero);
        Pose(new Vector3(0, 0.06f, 0), Vector3.zero);
        Pose(new Vector3(0, 0, 0.1f), Vector3.zero);
        Pose(Vector3.zero, new Vector3(0, 90, 90));
        Assert.Equal(0, next.hits);
        // This pose passes: offsets 0.04, -0.04 and 0.08, and x and z at 350, which are within 10
        // of zero across the wrap. y is 90 here, so y is not among the two axes checked.
        Pose(new Vector3(0.04f, -0.04f, 0.08f), new Vector3(350, 90, 350));
        Assert.Equal(1, next.hits);
        node = Scene();
        Record(node, Vector3.zero, Vector3.zero);
        node.Triggered("tool-in");
        // A fresh scene shows that a flipped pose (y 170, z 190) also matches a zero target.
        Pose(Vector3.zero, new Vector3(0, 170, 190));
        Assert.Equal(1, next.hits);
    }

    [Fact]
    public void ExamShowsNoCopiesAndALoadedNodeFindsToolAndTargetByHash()
    {
        // Exam mode. The only renderer left is the target's part, so no copies are shown, and the
        // tool is matched by the hash set just below.
        ToolAction node = Scene(1);
        node.customToolHash = "drill";
        node.selectedHash = "bolt";
        GameObject bolt = Target("bolt");
        // GetGameObject is expected to find the target by selectedHash.
        Assert.Equal(bolt, node.GetGameObject());
        node.Triggered("tool-in");
        Pose(Vector3.zero, Vector3.zero);
        Assert.Single(Copies());
        Assert.Equal(1, next.hits);
    }

    /// <summary>
    /// Builds an object carrying a hash and a child part with a renderer, a three-vertex mesh and a
    /// box collider.
    /// </summary>
    static GameObject Target(string hash)
    {
        var target = new GameObject(hash, typeof(HashHolder));
        target.GetComponent<HashHolder>().Hash = hash;
        Child("part", target, typeof(MeshRenderer), typeof(MeshFilter), typeof(BoxCollider))
            .GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, Vector3.one, Vector3.up } };
        return target;
    }

    [Fact]
    public void GreaseModeFiresOnceTheBrushTouchedEveryTrigger()
    {
        ToolAction node = Scene(0, 5);
        node.customToolHash = "drill";
        GameObject target = Target("bolt");
        node.SetGameObject("bolt");
        BoxCollider[] Triggers() => Object.FindObjectsOfType<BoxCollider>().Where(c => c.isTrigger).ToArray();
        // No trigger colliders exist until the step starts. After it starts, three triggers and
        // three renderers (two copies plus the target part) are expected.
        Assert.Empty(Triggers());
        node.Triggered("tool-in");
        Host.Frames(3);
        Assert.Equal(3, Triggers().Length);
        Assert.Equal(3, Copies().Length);
        var brush = new GameObject("brush", typeof(BoxCollider)).GetComponent<Collider>();
        var hand = new GameObject("hand", typeof(BoxCollider)).GetComponent<Collider>();
        foreach (var t in Triggers())
        {
            // The target's own collider and the hand do not count, and the probe stays at zero
            // until the brush has entered every trigger.
            t.SendMessage("OnTriggerEnter", target.GetComponentInChildren<Collider>());
            t.SendMessage("OnTriggerEnter", hand);
            Assert.Equal(0, next.hits);
            t.SendMessage("OnTriggerEnter", brush);
        }
        // The probe fires on the next frame, and only the target's part renderer is left.
        Host.Step();
        Assert.Equal(1, next.hits);
        Assert.Single(Copies());
    }

    /// <summary>
    /// Builds an arm whose bar rests at local x -9.2 with the handle 9.5 further along. At rest the
    /// handle is at world x 0.3, which the reset test expects.
    /// </summary>
    ManipulatorArm Arm()
    {
        var arm = new GameObject("arm").AddComponent<ManipulatorArm>();
        arm.limitsV = new Vector2(-1, 1);
        arm.limitsH = new Vector2(-10, 0);
        arm.verticalMover = Child("mover", arm.gameObject);
        arm.horizontalBar = Child("bar", arm.verticalMover);
        arm.horizontalBar.transform.localPosition = new Vector3(-9.2f, 0, 0);
        arm.helper = Child("helper", arm.verticalMover);
        arm.verticalHelper = Child("verticalHelper", arm.gameObject);
        handle = Child("handle", arm.horizontalBar, typeof(BoxCollider), typeof(ManipulatorHandle), typeof(ClecoTrigger));
        handle.transform.localPosition = new Vector3(9.5f, 0, 0);
        Host.Step();
        return arm;
    }

    [Fact]
    public void ClecoModeFiresOnceWhenTheNutrunnerTouchesTheTargetOrItsChild()
    {
        ToolAction node = Scene(0, 7);
        node.customToolHash = "drill";
        ManipulatorArm arm = Arm();
        Collider part = Target("panel").GetComponentInChildren<Collider>();
        node.SetGameObject("panel");
        // A touch before the step starts is ignored. After it starts, touching with the tool does
        // nothing, while two touches by the target part give one hit.
        handle.SendMessage("OnTriggerEnter", part);
        node.Triggered("tool-in");
        Host.Frames(3);
        Assert.True(arm.toolEnabled);
        handle.SendMessage("OnTriggerEnter", tool.GetComponent<Collider>());
        Assert.Equal(0, next.hits);
        handle.SendMessage("OnTriggerEnter", part);
        handle.SendMessage("OnTriggerEnter", part);
        Host.Step();
        Assert.Equal(1, next.hits);
        Assert.Single(Copies());
    }

    [Fact]
    public void ArmFollowsWithinLimitsAndResetsToRest()
    {
        Host.Reset();
        ManipulatorArm arm = Arm();
        arm.followObject = new GameObject("hand");
        arm.followObject.transform.position = new Vector3(0, 0.3f, 0.4f);
        Host.Frames(3);
        // With toolEnabled false the arm does not follow the hand.
        Assert.Equal(Vector3.zero, arm.verticalMover.transform.position);
        arm.toolEnabled = true;
        Host.Frames(3);
        Assert.Equal(0.3f, arm.verticalMover.transform.localPosition.y, 3);
        Near(new Vector3(0, 0.3f, 0.4f), handle.transform.position);
        arm.limitsV = new Vector2(-1, 0.2f);
        Host.Step();
        // Lowering the vertical maximum to 0.2 clamps the mover from 0.3 to 0.2, and the test
        // expects followObject to be cleared.
        Assert.Equal(0.2f, arm.verticalMover.transform.localPosition.y, 3);
        Assert.Null(arm.followObject);
        foreach (string button in new[] { "SetMaximumV", "SetMinimumV", "SetMaximumH", "SetMinimumH" })
            Press(arm, button);
        // The four buttons collapse each range to a single value: 0.20 vertically and -9.10
        // horizontally.
        Assert.Equal("(0.20, 0.20)(-9.10, -9.10)", arm.limitsV + "" + arm.limitsH);
        arm.ResetCleco(true);
        // After just over a second the handle is back at rest, (0.3, 0, 0), and the tool is
        // disabled.
        Host.Run(1.1f);
        Near(new Vector3(0.3f, 0, 0), handle.transform.position);
        Assert.False(arm.toolEnabled);
    }

    [Fact]
    public void TriggerGenerationRestoresThePoseAndPumperAndSizeLogFollow()
    {
        Host.Reset();
        var plate = new GameObject("plate", typeof(MeshFilter), typeof(MeshCollider), typeof(MeshCollHelper));
        plate.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(2, 4, 8) } };
        plate.transform.position = Vector3.up;
        Press(plate.GetComponent<MeshCollHelper>(), "TriggerCollGen2");
        Host.Frames(29);
        // Trigger generation leaves scale, position and the single mesh collider as they were,
        // adds two children and logs nothing.
        Assert.Equal(Vector3.one, plate.transform.localScale);
        Assert.Equal(Vector3.up, plate.transform.position);
        Assert.Single(plate.GetComponents<MeshCollider>());
        Assert.Equal(2, plate.transform.childCount);
        Assert.Empty(Host.Log);
        Press(plate.GetComponent<MeshCollHelper>(), "MeshPumper");
        Host.Step();
        // The mesh bounds are (2, 4, 8), and the logged size is each side divided by the largest:
        // 2/8, 4/8 and 8/8.
        Assert.Equal(new[] { "plate: (0.25, 0.50, 1.00)" }, Host.Log);
        plate.GetComponent<MeshFilter>().sharedMesh = new Mesh { vertices = new[] { Vector3.zero, new Vector3(4, 0, 8) } };
        Press(plate.GetComponent<MeshCollHelper>(), "MeshPumper");
        Assert.Equal(Vector3.one * 0.0625f, plate.transform.localScale);
    }

    [Fact]
    public void InspectorButtonsTriggerAndFinishTheStepAndClampWraps()
    {
        ToolAction node = Scene();
        Record(node, Vector3.up, Vector3.zero);
        // Teszt starts the step for testing and shows the two copies, and Done finishes it, firing
        // the probe once and removing the copies.
        Press(node, "Teszt");
        Host.Frames(3);
        Assert.Equal(2, Copies().Length);
        Press(node, "Done");
        Host.Step();
        Assert.Equal(1, next.hits);
        Assert.Empty(Copies());
        // Clamp0360 wraps angles into 0 to 360: 370 becomes 10 and -30 becomes 330.
        Assert.Equal(10, ToolAction.Clamp0360(370));
        Assert.Equal(330, ToolAction.Clamp0360(-30));
    }
}
