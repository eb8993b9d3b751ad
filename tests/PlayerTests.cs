/*
 * Tests player-side components: hands, pickers, gaze and fade, the reticle, painters and inspector
 * helpers. Each test resets Host, builds what it needs on bare GameObjects and advances time with
 * Host.Step, Frames, Run and RunUntil before asserting. Set, Get and Press reach non-public fields
 * and parameterless methods by reflection. Triangle supplies a one-triangle mesh that sits across
 * the z axis at a chosen depth for raycasts.
 */
using System;
using System.Reflection;
using Belvovex.InkPainter;
using UnityEngine;
using UnityEngine.Events;
using Xunit;
using Object = UnityEngine.Object;

public class PlayerTests
{
    /// <summary>
    /// Binding flags that cover both public and private instance members.
    /// </summary>
    const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

    static void Set(object o, string field, object value) => o.GetType().GetField(field, Any).SetValue(o, value);

    static object Get(object o, string field) => o.GetType().GetField(field, Any).GetValue(o);

    internal static void Press(object o, string button) => o.GetType().GetMethod(button, Any).Invoke(o, null);

    /// <summary>
    /// The GameObject name defaults to the component's type name, which GameObject.Find relies on
    /// in the tutorial test.
    /// </summary>
    static T Add<T>(string name = null, Vector3 position = default) where T : Component
    {
        var go = new GameObject(name ?? typeof(T).Name);
        go.transform.position = position;
        return go.AddComponent<T>();
    }

    /// <summary>
    /// The triangle (-1,-1), (-1,3), (3,-1) has the hypotenuse x + y = 2, so it covers the square
    /// from -1 to 1. The z axis therefore passes through it: (0,0) gives 0 ≤ 2.
    /// </summary>
    static MeshFilter Triangle(float z)
    {
        MeshFilter mesh = Add<MeshFilter>(null, new Vector3(0, 0, z));
        mesh.sharedMesh = new Mesh { vertices = new[] { new Vector3(-1, -1, 0), new Vector3(-1, 3, 0), new Vector3(3, -1, 0) }, triangles = new[] { 0, 1, 2 } };
        mesh.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        return mesh;
    }

    [Fact]
    public void PickupHelperHandsEachEmptyHandInTheZoneTheFirstFreeThrowable()
    {
        Host.Reset();
        new GameObject("iris_position_helper");
        var fake = new GameObject("fake_csavarozas (3)");
        HackedHand left = Add<HackedHand>("LeftHandModelMask"), right = Add<HackedHand>("RightHandModelMask");
        // Trigger zone at the origin, where both hands start.
        Add<BoxCollider>().gameObject.AddComponent<PickupHelper>();
        // Throwables in creation order: bolt front, a disabled one, then a and b.
        var front = Add<ThrowableCanDisable>("bolt front").gameObject;
        Add<ThrowableCanDisable>().enabled = false;
        GameObject a = Add<ThrowableCanDisable>().gameObject, b = Add<ThrowableCanDisable>().gameObject;
        // Left then right get a and b. They skip the disabled throwable and, while fake_csavarozas
        // (3) exists, bolt front.
        Assert.True(Host.RunUntil(() => left.currentAttachedObject == a && right.currentAttachedObject == b, 2));
        right.DetachObject(b);
        // b and the left hand leave the zone at x = 3.
        b.transform.position = left.transform.position = Vector3.right * 3;
        // Once fake_csavarozas (3) is gone, the still-empty right hand gets bolt front within two
        // frames.
        Object.Destroy(fake);
        Host.Frames(2);
        Assert.Equal(front, right.currentAttachedObject);
        left.DetachObject(a);
        var late = Add<ThrowableCanDisable>().gameObject;
        // The left hand, now outside the zone, stays empty.
        Host.Run(2.1f);
        Assert.Null(left.currentAttachedObject);
        // Back in the zone, the left hand picks up late, the throwable created after the others.
        left.transform.position = Vector3.zero;
        Host.Step();
        Assert.Equal(late, left.currentAttachedObject);
    }

    [Fact]
    public void HandCopySimpleAveragesTheLastFramesAndFingerClampKeepsTheLimits()
    {
        Host.Reset();
        GameObject[] from = { new GameObject(), new GameObject() }, to = { new GameObject(), new GameObject() };
        // to[0] is clamped: x no lower than -5 and y no higher than 18.
        var clamp = to[0].AddComponent<FingerClamp>();
        (clamp.MinLimit.x, clamp.MaxLimit) = (-5, new Vector3(90, 18, 0));
        var hand = new GameObject();
        hand.SetActive(false);
        var copy = hand.AddComponent<HandCopySimple>();
        (copy.from, copy.to, copy.AvgClamp, copy.dontClamp, copy.copyPosition) = (from, to, 2, new[] { 1 }, true);
        // The fields are set while the object is inactive, so they are in place when the component
        // first enables.
        hand.SetActive(true);
        Host.Step();
        from[0].transform.localEulerAngles = from[1].transform.localEulerAngles = new Vector3(0, 40, 0);
        from[1].transform.localPosition = Vector3.up;
        Host.Step();
        // to[0] yaw stops at the 18 limit, while to[1] follows 40 unchanged along with its
        // position.
        Assert.Equal(18, to[0].transform.localEulerAngles.y, 3);
        Assert.Equal(40, to[1].transform.localEulerAngles.y, 3);
        Assert.True(Vector3.up == to[1].transform.localPosition);
        from[0].transform.localEulerAngles = new Vector3(-20, -10, 0);
        Host.Step();
        // The expected value fits averaging the last two frames before clamping. x gives (0 + -20)
        // / 2 = -10, which clamps to -5 and reads as 355. y gives (40 + -10) / 2 = 15, inside the
        // limits.
        Assert.True(new Vector3(355, 15, 0) == to[0].transform.localEulerAngles);
    }

    [Fact]
    public void TrackerHandPickerFillsWhileTheSelectorStaysInside()
    {
        Host.Reset();
        var picker = Add<TrackerHandPicker>();
        (picker.selector, picker.hudCanvas, picker.onSelected) = (new GameObject(), new GameObject(), new UnityEvent());
        picker.HandLoader = picker.gameObject.AddComponent<UnityEngine.UI.Image>();
        picker.HandLoader.color = default;
        int selected = 0;
        picker.onSelected.AddListener(() => selected++);
        // The selector enters the picker's trigger and stays.
        picker.SendMessage("OnTriggerEnter", picker.selector.AddComponent<BoxCollider>());
        // No selection after 95 frames. It fires within another 0.1 s and shows the HUD.
        Host.Frames(95);
        Assert.Equal(0, selected);
        Assert.True(Host.RunUntil(() => selected > 0, 0.1f) && picker.hudCanvas.activeSelf);
        // Staying inside does not select a second time.
        Host.Frames(2);
        Assert.Equal(1, selected);
        // 30 frames after leaving, the loader alpha reads 0.7.
        picker.SendMessage("OnTriggerExit", picker.selector.GetComponent<Collider>());
        Host.Frames(30);
        Assert.Equal(0.7f, picker.HandLoader.color.a, 3);
        // Select can also be invoked directly, which raises onSelected again.
        Press(picker, "Select");
        Assert.Equal(2, selected);
    }

    [Fact]
    public void HandSwitcherRaisesTheEventOfTheTriggerEntered()
    {
        Host.Reset();
        var switcher = Add<HandSwitcher>();
        string raised = "";
        // Each On<name> event appends its name to raised.
        foreach (string name in new[] { "Default", "Skeleton", "V1", "V2", "V3" })
        {
            var e = new UnityEvent();
            e.AddListener(() => raised += name);
            Set(switcher, "On" + name, e);
        }
        // Each trigger object's name picks the event. "Other" matches none, so only V2 and then
        // Skeleton are raised, in entry order.
        foreach (string name in new[] { "V2", "Other", "Skeleton" })
            Add<TriggerRemoteEvent>(name).SendMessage("OnTriggerEnter", switcher.gameObject.AddComponent<BoxCollider>());
        Assert.Equal("V2Skeleton", raised);
    }

    [Fact]
    public void TutorialFromTheMenuRestartsOnGazeAndReplaysAfterTheLevelEnds()
    {
        Host.Reset();
        var injector = Add<TutorialInjector>();
        // 88200 samples at 44100 Hz make a two-second clip.
        injector.ac = AudioClip.Create("Narration", 88200, 1, 44100, false);
        // Kept across scene loads, so the injector outlives the scene switch below.
        Object.DontDestroyOnLoad(injector);
        Add<GazeRestarter>();
        Host.Step();
        // After one step the GazeRestarter object is gone, and scene index 1 loads within a
        // second.
        Assert.False(GameObject.Find("GazeRestarter"));
        Assert.True(Host.RunUntil(() => Host.SceneIndex == 1, 1));
        var (start, _, popup) = Program.BuildScene();
        SavedUser.instance.isTutorial = true;
        var eye = Add<Camera>();
        eye.tag = "MainCamera";
        Add<GazePickupHelper>();
        var tutorial = Add<TutorialManager>();
        tutorial.narration = injector.ac;
        // The gaze target is 2 units ahead of the camera; the fade quad is 0.5 units ahead and
        // parented to the eye.
        var gaze = Triangle(2).gameObject.AddComponent<GazeRestarter>();
        (gaze.hide, gaze.OnStart) = (new GameObject[0], new UnityEvent());
        int started = 0;
        gaze.OnStart.AddListener(() => started++);
        var fade = Triangle(0.5f).gameObject.AddComponent<FadeOut>();
        fade.transform.SetParent(eye.transform);
        var follow = Add<FollowScript>().gameObject;
        Add<LevelEditorOnLoaded>();
        var canvas = Add<Canvas>();
        var sprite = Add<SpriteRenderer>();
        var placed = new GameObject();
        placed.transform.SetParent(GILES.pb_Scene.instance.transform);
        Host.Frames(50);
        // Looking away for 20 frames leaves the cutoff at 0.65.
        eye.transform.eulerAngles = new Vector3(0, 90, 0);
        Host.Frames(20);
        Assert.Equal(0.65f, gaze.GetComponent<MeshRenderer>().material.GetFloat("_Cutoff"), 3);
        eye.transform.eulerAngles = Vector3.zero;
        // Looking back for 69 frames starts the tutorial once and plays the narration.
        Host.Frames(69);
        Assert.True(started == 1 && tutorial.GetComponent<AudioSource>().isPlaying);
        // FadeInNow drops alpha to 0.01 within 1.9 s. WhiteAwayNow ends with red at 1 and
        // stillWhite cleared, while the injector's audio plays.
        fade.FadeInNow();
        Host.Run(1.9f);
        Material mat = fade.GetComponent<MeshRenderer>().material;
        Assert.Equal(0.01f, mat.color.a, 3);
        fade.WhiteAwayNow();
        Host.Run(1.9f);
        Assert.True(mat.color.r == 1 && !fade.stillWhite && injector.GetComponent<AudioSource>().isPlaying);
        // The injector is gone within 2.1 s, just past its two-second clip.
        Assert.True(Host.RunUntil(() => !injector, 2.1f));
        start.Play();
        Assert.True(Host.RunUntil(() => popup.popup.activeSelf, 5));
        // After the level ends, allBlack arrives between 9.9 and 11.9 s at alpha 0.99, with the
        // follow object, canvas and sprite hidden.
        Assert.False(Host.RunUntil(() => fade.allBlack, 9.9f));
        Assert.True(Host.RunUntil(() => fade.allBlack, 2));
        Assert.Equal(0.99f, mat.color.a, 3);
        Assert.False(follow.activeSelf || canvas.enabled || sprite.enabled);
        // A new TutorialInjector exists before scene 2 loads, and the load destroys the placed
        // object, the start node and the gaze target.
        var again = Object.FindObjectOfType<TutorialInjector>();
        Assert.True(Host.RunUntil(() => Host.SceneIndex == 2, 1));
        Assert.False(placed || start || gaze);
        // The new injector survives 5.9 s and is destroyed within the next 0.2 s.
        Host.Run(5.9f);
        Assert.True(again);
        Assert.True(Host.RunUntil(() => !again, 0.2f));
    }

    [Fact]
    public void ReticleFollowsThePointerAndShowsWhetherItHits()
    {
        Host.Reset();
        var pointer = Add<Pointer>();
        var wall = Triangle(3);
        var reticle = Add<Reticle>();
        (reticle.pointer, reticle.openSprite, reticle.closedSprite) = (pointer, new Sprite(), new Sprite());
        reticle.circleRenderer = reticle.gameObject.AddComponent<SpriteRenderer>();
        // The pointer sits at the origin and its ray hits the wall at z = 3, so the reticle goes
        // there with the closed sprite.
        Host.Frames(3);
        Assert.True(new Vector3(0, 0, 3) == reticle.transform.position && reticle.circleRenderer.sprite == reticle.closedSprite);
        // Assigning (5,0,0) also resets z to 0, taking the wall off the ray. With no hit, the
        // reticle sits 5 units out with the open sprite.
        wall.transform.position = Vector3.right * 5;
        Host.Step();
        Assert.True(new Vector3(0, 0, 5) == reticle.transform.position && reticle.circleRenderer.sprite == reticle.openSprite);
        // The reticle subscribed to OnPointerUpdate just once across all those frames.
        Assert.Single(((Delegate)Get(pointer, "OnPointerUpdate")).GetInvocationList());
    }

    [Fact]
    public void NeuroStatGUIShowsConfidenceTriggerMaintainAndActive()
    {
        Host.Reset();
        var gui = Add<NeuroStatGUI>();
        gui.text = gui.gameObject.AddComponent<UnityEngine.UI.Text>();
        // 0.8734 shows as 87.34 %. The trigger time reads 1.0, and Maintained is the 0.5 s between
        // the two OnMaintainned calls.
        gui.OnConfidenceChanged(0.8734f);
        Host.Run(1);
        gui.OnTriggered();
        gui.OnMaintainned();
        Host.Run(0.5f);
        gui.OnMaintainned();
        gui.OnBecameActivated();
        Host.Step();
        Assert.Equal("Confidence: 87.34 %\nLast triggered at 1.0\nMaintained: 0.5\nActive: True", gui.text.text);
    }

    [Fact]
    public void PaintersPaintTheNearestPaintableUnderTheMouseAndTheColliderEntered()
    {
        Host.Reset();
        Add<Camera>().tag = "MainCamera";
        Host.mousePosition = new Vector3(600, 384, 0);
        var paint = Add<PaintTest>();
        paint.ring = new GameObject();
        // canvas, which carries the InkCanvas, is at z = 3 behind plain at z = 2.
        MeshFilter canvas = Triangle(3), plain = Triangle(2);
        var ink = canvas.gameObject.AddComponent<InkCanvas>();
        paint.paintableObjects = new() { canvas.gameObject, plain.gameObject };
        Set(paint, "brush", new Brush());
        Host.Step();
        // The ring goes on the nearer hit, plain at z = 2, with its up along the surface normal
        // facing the camera.
        Assert.True(paint.ring.transform.position.z == 2 && Vector3.back == paint.ring.transform.up);
        // With plain moved off the ray, canvas is hit and painted once. Its stored point is local
        // and maps to the ring's position.
        plain.transform.position = Vector3.right * 5;
        Host.Step();
        Assert.Single(ink.painted);
        Assert.True(canvas.transform.TransformPoint(ink.painted[0].position) == paint.ring.transform.position);
        var go = new GameObject();
        // The object is inactive while the brush is set, so enabling it reads the brush and tints
        // the renderer red.
        go.SetActive(false);
        go.AddComponent<MeshRenderer>().sharedMaterial = new Material(Shader.Find("Standard"));
        Set(go.AddComponent<Belvovex.InkPainter.Sample.TriggerPainterInUpdate>(), "brush", new Brush { Color = Color.red });
        go.SetActive(true);
        Assert.Equal(Color.red, go.GetComponent<MeshRenderer>().material.color);
        Collider wall = Add<BoxCollider>(null, new Vector3(0, 0, 2)), grab = Add<BoxCollider>();
        ink = wall.gameObject.AddComponent<InkCanvas>();
        // A collider on the Grabable layer is entered while the wall is also inside.
        grab.gameObject.layer = (int)LayerType.Grabable;
        go.SendMessage("OnTriggerEnter", wall);
        go.SendMessage("OnTriggerEnter", grab);
        Host.Frames(2);
        go.SendMessage("OnTriggerExit", grab);
        Host.Step();
        go.SendMessage("OnTriggerExit", wall);
        Host.Frames(2);
        // The wall records three paints, the second at (0, 0, 1.5).
        Assert.True(ink.painted.Count == 3 && new Vector3(0, 0, 1.5f) == ink.painted[1].position);
    }

    [Fact]
    public void InspectorHelpersComputeOffsetsCopyRotationDrawLimitsAndLog()
    {
        Host.Reset();
        var parent = new GameObject().transform;
        parent.SetPositionAndRotation(Vector3.up, Quaternion.Euler(0, 90, 0));
        GameObject one = new GameObject(), two = new GameObject();
        one.transform.SetParent(parent);
        (one.transform.localPosition, one.transform.localEulerAngles) = (Vector3.right, new Vector3(0, 30, 0));
        var calc = Add<OffsetCalcEditor>();
        Set(calc, "object1", one);
        Set(calc, "object2", two);
        Press(calc, "CalcLocalOffset");
        // The local offset's yaw equals one's local 30.
        Assert.Equal(30, ((Vector3)Get(calc, "rotOffset")).y, 3);
        Press(calc, "CalcOffset");
        // Turning right by 90 degrees about y gives (0,0,-1), and adding the parent's (0,1,0) puts
        // one at (0,1,-1). two is at the origin, so the offset is (0,1,-1).
        Assert.True(new Vector3(0, 1, -1) == (Vector3)Get(calc, "posOffset"));
        var normalizer = Add<TransformNormalizer>();
        (normalizer.localEulerAngles, normalizer.limitX) = (new Vector3(0, 350, 0), new Vector2(-10, 20));
        Assert.True(new Vector3(0, -10, 0) == normalizer.normalLocalEulerAngles);
        Gizmos.lines.Clear();
        // Drawing records six lines, the second ending 0.1 along forward turned by 10 degrees.
        normalizer.SendMessage("OnDrawGizmos");
        Assert.True(Gizmos.lines.Count == 6 && Quaternion.Euler(0, 10, 0) * Vector3.forward * 0.1f == Gizmos.lines[1].to);
        // Setting localEulerAngles also applied that rotation to the transform.
        Assert.True(Quaternion.Euler(0, 350, 0) == normalizer.transform.rotation);
        var first = Add<PreviewCamerasHolder>();
        var second = Add<PreviewCamerasHolder>();
        Add<FindWhoDestroys>().gameObject.SetActive(false);
        Host.Step();
        // The second holder is destroyed, leaving first as instance with a holder named
        // PreviewCameraHolder.
        Assert.True(PreviewCamerasHolder.instance == first && !second && first.holder.name == "PreviewCameraHolder");
        // Deactivating FindWhoDestroys logs exactly one entry.
        Assert.Equal(new[] { "onDisable called" }, Host.Log);
    }
}
