/*
 * Node that records a target pose for a tool in the editor and, once triggered, waits until the
 * player brings the tool to that pose or makes a tool-specific contact. While editing,
 * SetToolPosition lets the user pick a tool, move it with the position handle and press the finish
 * button, which saves the pose and puts the tool back. When triggered, it shows ghost highlights
 * and completes through the pose check in Update, through grease triggers generated on the target
 * mesh, or through the Cleco trigger callback. Objects are resolved from saved hash strings
 * whenever direct references are missing.
 */
using GILES;
using GILES.Interface;
using NaughtyAttributes;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.Serialization;
using UnityEngine;
using UnityEngine.UI;
using static GILES.pb_Selection;

public class ToolAction : ActionObject, ISerializable {

    /// <summary>
    /// Enum order must match the tool dropdown's option order, because drop.value is compared
    /// against these casts.
    /// </summary>
    private enum Tool {
        Screwdriver,
        Scanner,
        Wrench,
        SeegerPlier,
        Filctoll,
        GreaseBrush,
        Hammer,
        ClecoNutrunner,
        SmolWrench,
        CustomTool
    }

    /// <summary>
    /// Written by OnSelectionChanged and serialized; the live mode checks compare drop.value
    /// instead.
    /// </summary>
    internal int toolIndex;

    public Dropdown drop;

    /// <summary>
    /// Goal pose in world space, with rotation kept as Euler angles. SaveTarget sets it, and
    /// InGoodPos and InGoodRot test against it.
    /// </summary>
    internal Vector3 targetPosition;

    internal Vector3 targetRotation;

    /// <summary>
    /// activated is set by Triggered. done blocks the pose check and the Cleco callback after the
    /// first completion.
    /// </summary>
    private bool activated;
    private bool done;

    private GameObject screwdriver;
    private GameObject scanner;
    private GameObject wrench;
    private GameObject smolwrench;
    private GameObject seeger_plier;
    private GameObject filctoll;
    private GameObject brush;
    private GameObject hammer;

    /// <summary>
    /// Pose the tool had when SelectedCustomTool picked it; ResetTool moves the tool back here when
    /// editing ends.
    /// </summary>
    private Vector3 currpos;

    private Vector3 currrot;

    /// <summary>
    /// Ghost copy at the target pose, created by ShowHighLight; highlightTool is the slightly
    /// inflated copy laid over the tool itself.
    /// </summary>
    private GameObject highlightObject;

    private GameObject highlightTool;

    /// <summary>
    /// The object the tool acts on, used for grease trigger generation and for Cleco contact
    /// checks.
    /// </summary>
    private GameObject selectedGO;

    [SerializeField]
    private GameObject canvasSelector;

    public Material highlightMaterial;

    public Material highlightToolMaterial;

    /// <summary>
    /// Hash strings resolved through HashingManager whenever the matching object reference is null,
    /// as after deserialization.
    /// </summary>
    public string selectedHash = "";

    public string customToolHash = "";

    /// <summary>
    /// Null until TriggerCollGen runs, which Triggered checks before enabling them.
    /// </summary>
    private GameObject[] generatedTriggers;

    private GameObject finishBtn;

    private GameObject inspector;

    private GameObject canvas;

    private GameObject stageManagerWindow;

    /// <summary>
    /// The tool chosen in SelectedCustomTool; its transform is what Update tests against the target
    /// pose.
    /// </summary>
    private GameObject savedCustomTool;

    public override void Start() {
        base.Start();
        // Scene objects are looked up by exact name, so each field is null if no object carries
        // that name.
        scanner = GameObject.Find("scanner");
        screwdriver = GameObject.Find("screwdriver");
        wrench = GameObject.Find("torque wrench");
        smolwrench = GameObject.Find("torque wrench_smol");
        seeger_plier = GameObject.Find("seeger_plier");
        filctoll = GameObject.Find("filctoll");
        brush = GameObject.Find("brush");
        hammer = GameObject.Find("hammer");
        canvasSelector = GameObject.Find("Canvas_selector");
        stageManagerWindow = GameObject.Find("StageManager Window");

        canvas = GameObject.Find("Canvas");
        // Passing true includes inactive children, so the Inspector is found even while hidden; if
        // several match, the last one wins.
        foreach (Transform child in canvas.GetComponentsInChildren<Transform>(true)) {
            if (child.name == "Inspector") {
                inspector = child.gameObject;
            }
        }

        foreach (Transform child in inspector.GetComponentsInChildren<Transform>(true)) {
            if (child.name == "FinishToolPos_Btn") {
                finishBtn = child.gameObject;
            }
        }
    }

    private void ShowFinishBtn() {
        if(!inspector.activeSelf) {
            inspector.SetActive(true);
        }

        // Places the button one parent width plus a 5 unit gap to the left of its anchor. For
        // example, a 200 wide parent gives an x of -205.
        float width = finishBtn.transform.parent.GetComponent<RectTransform>().rect.width;
        float buffer = 5.0f;

        finishBtn.GetComponent<RectTransform>().anchoredPosition = new Vector2(-(width + buffer), 0);

        finishBtn.SetActive(true);
    }

    private void HideFinishBtn() {
        finishBtn.SetActive(false);
        pb_Selection.Clear();
    }

    public void SetToolPosition() {
        // Opens the tool picker; the listener runs SelectedCustomTool once and removes itself
        // there.
        pb_ToolSelectorButton.instance.SelectToolWindow();
        pb_ToolSelectorButton.instance.OnSelected.AddListener(SelectedCustomTool);
    }

    public void SelectedCustomTool(GameObject tool) {
        pb_ToolSelectorButton.instance.OnSelected.RemoveListener(SelectedCustomTool);
        pb_Selection.SetSelection(tool);
        pb_SelectionHandle.instance.SetTool(GILES.Tool.Position);

        savedCustomTool = tool;

        currpos = tool.transform.position;
        currrot = tool.transform.eulerAngles;
        // Invokes the stage manager button's click handlers; ResetTool invokes them again when
        // that window's CanvasGroup alpha is 0.
        GameObject.Find("Btn_StageMgr").GetComponent<Button>().onClick.Invoke();

        // Deselecting the tool before pressing finish resets it without saving a target.
        pb_Selection.AddOnRemovedFromSelectionListener(OnRemovedFromSelection);

        // Clearing first keeps repeated editing sessions from stacking several OnFinishBtn
        // handlers.
        finishBtn.GetComponent<Button>().onClick.RemoveAllListeners();
        finishBtn.GetComponent<Button>().onClick.AddListener(OnFinishBtn);

        ShowFinishBtn();
    }

    /// <summary>
    /// Takes the current editor selection as the target, drops the selector button's handlers, and
    /// swaps from the selector canvas back to this node's canvas.
    /// </summary>
    private void OnGreaseTargetSelected() {
        canvasSelector.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        selectedGO = pb_Selection.activeGameObject;
        GetComponentInParent<Canvas>().enabled = true;
        canvasSelector.GetComponent<Canvas>().enabled = false;
    }

    /// <summary>
    /// Same steps as OnGreaseTargetSelected, used for the Cleco target.
    /// </summary>
    private void OnClecoNutrunnerTargetSelected() {
        canvasSelector.GetComponentInChildren<Button>().onClick.RemoveAllListeners();
        selectedGO = pb_Selection.activeGameObject;
        GetComponentInParent<Canvas>().enabled = true;
        canvasSelector.GetComponent<Canvas>().enabled = false;
    }

    private void OnFinishBtn() {
        // Uses the whole current selection; each matching tool's pose becomes the target before
        // the tool is moved back.
        ResetTool(pb_Selection.gameObjects, true);
    }

    /// <summary>
    /// Saves the target transform to the class
    /// </summary>
    /// <param name="t"></param>
    private void SaveTarget(Transform t) {
        targetPosition = t.position;
        targetRotation = t.eulerAngles;
    }

    /// <summary>
    /// Resets the given gameobject to its original position.
    /// </summary>
    /// <param name="selection"></param>
    /// <param name="saveTarget">If true it saves the position of the tool and it's rotation as the goal for the tool</param>
    private void ResetTool(IEnumerable<GameObject> selection, bool saveTarget = false) {

        foreach (GameObject selGo in selection) {
            // Only objects equal to one of the compared tool fields or carrying a ToolGO are
            // handled; other selected objects are skipped.
            if (selGo == screwdriver || selGo == scanner || selGo == wrench || selGo == smolwrench || selGo == seeger_plier || selGo == filctoll || selGo == hammer || selGo.GetComponent<ToolGO>()) {
                if (stageManagerWindow.GetComponent<CanvasGroup>().alpha == 0) {
                    GameObject.Find("Btn_StageMgr").GetComponent<Button>().onClick.Invoke();
                }
                if (saveTarget) {
                    SaveTarget(selGo.transform);
                }
                // Rotation is restored before position, both from the values captured in
                // SelectedCustomTool.
                selGo.transform.eulerAngles = currrot;
                selGo.transform.position = currpos;
                pb_Selection.instance.OnRemovedFromSelection -= OnRemovedFromSelection;
            }
        }

        // The finish button is hidden and the selection cleared even when no selected object
        // matched.
        HideFinishBtn();
    }

    private void OnRemovedFromSelection(IEnumerable<GameObject> selection) {
        ResetTool(selection);
    }

    protected bool InGoodPos(Transform t) {
        // Tolerances are in world units: 0.05 on x and y, 0.09 on z, and every axis must pass. For
        // example, 0.04 off in x and 0.08 off in z still passes.
        if (System.Math.Abs(t.position.x - targetPosition.x) > 0.05f)
            return false;
        if (System.Math.Abs(t.position.y - targetPosition.y) > 0.05f)
            return false;
        if (System.Math.Abs(t.position.z - targetPosition.z) > 0.09f)
            return false;

        return true;
    }

    protected bool InGoodRot(Transform t) {
        // Fast path: any orientation within 25 degrees of the target passes at once.
        if (Quaternion.Angle(t.rotation, Quaternion.Euler(targetRotation)) < 25f) {
            return true;
        }

        byte acc = 0;
        // Per axis, both angles are brought into 0 to 360, and the gap counts as close below 25 or
        // above 335, which covers wrap-around. For example, 350 against 10 gives 340. Any two
        // close axes pass.
        if (System.Math.Abs(Clamp0360(t.eulerAngles.x) - Clamp0360(targetRotation.x)) < 25f || System.Math.Abs(Clamp0360(t.eulerAngles.x) - Clamp0360(targetRotation.x)) > 335f) {
            ++acc;
        }

        if (System.Math.Abs(Clamp0360(t.eulerAngles.y) - Clamp0360(targetRotation.y)) < 25f || System.Math.Abs(Clamp0360(t.eulerAngles.y) - Clamp0360(targetRotation.y)) > 335f) {
            ++acc;
        }

        if (System.Math.Abs(Clamp0360(t.eulerAngles.z) - Clamp0360(targetRotation.z)) < 25f || System.Math.Abs(Clamp0360(t.eulerAngles.z) - Clamp0360(targetRotation.z)) > 335f) {
            ++acc;
        }

        if (acc >= 2) {
            return true;
        }

        //Flipped checking
        acc = 0;
        // For axes about half a turn off, the gap must lie within 25 of 180. For example, 190
        // against 10 gives 180. Again, two axes suffice.
        if (System.Math.Abs(System.Math.Abs(Clamp0360(t.eulerAngles.x) - Clamp0360(targetRotation.x)) - 180) < 25f) {
            ++acc;
        }

        if (System.Math.Abs(System.Math.Abs(Clamp0360(t.eulerAngles.y) - Clamp0360(targetRotation.y)) - 180) < 25f) {
            ++acc;
        }

        if (System.Math.Abs(System.Math.Abs(Clamp0360(t.eulerAngles.z) - Clamp0360(targetRotation.z)) - 180) < 25f) {
            ++acc;
        }

        if (acc >= 2) {
            return true;
        }

        return false;
    }

    public static float Clamp0360(float eulerAngles) {
        // Maps any angle into the range from 0 up to, but not including, 360. For example, 370
        // gives 370 - 720 = -350, then 10 after adding 360; -30 stays -30, then becomes 330; 360
        // gives 0.
        float result = eulerAngles - Mathf.CeilToInt(eulerAngles / 360f) * 360f;
        if (result < 0) {
            result += 360f;
        }
        return result;
    }

    private void Update() {
        base.Update();
        // The check runs only from Triggered until completion or Done.
        if (!activated || done) {
            return;
        }

        // The tool may be missing after loading, so it is looked up from its hash each frame until
        // found.
        if (!savedCustomTool && !string.IsNullOrEmpty(customToolHash)) {
            savedCustomTool = HashingManager.instance.GetGOFromHash(customToolHash);
        }

        // Each frame the node checks whether the tool has reached the target pose. On success it
        // fires once, and the done flag stops further checks. Without a tool there is no pose.
        if (!savedCustomTool) {
            return;
        }
        var t = savedCustomTool.transform;
        if (InGoodPos(t) && InGoodRot(t)) {
            // This pose check runs in every tool mode while active, alongside the grease and Cleco
            // paths.
            TriggerOutput(outPuts[0].name);
            activated = false;
            done = true;
            Destroy(highlightTool);
            SoundManager.instance?.PlaySuccessSound();
            Destroy(highlightObject);
            return;
        }
    }

    IEnumerator ShowHighLight() {
        if (highlightObject) {
            Destroy(highlightObject);
        }

        // Highlights are shown only in Training mode. The old copy is still removed beforehand.
        if (MiscLogicManager.instance.mode != MiscLogicManager.CurrentMode.Training) {
            yield break;
        }

        if (!selectedGO) {
            selectedGO = HashingManager.instance.GetGOFromHash(selectedHash);
        }
        if (!savedCustomTool && !string.IsNullOrEmpty(customToolHash)) {
            savedCustomTool = HashingManager.instance.GetGOFromHash(customToolHash);
        }

        yield return new WaitForEndOfFrame();

        bool inflate = false;

        var cachedGO = savedCustomTool;
        if (cachedGO == null) {
            yield break;
        }

        // The copy is made from the custom tool, not the target object, and placed at the saved
        // target pose.
        highlightObject = Instantiate(cachedGO, targetPosition, Quaternion.Euler(targetRotation), null);

        highlightObject.transform.position = targetPosition;
        highlightObject.transform.eulerAngles = targetRotation;

        // Removing the interaction, physics and hash components leaves a purely visual copy.
        Destroy(highlightObject.GetComponent<TorqueWrench>());
        Destroy(highlightObject.GetComponent<SeegerHelper>());
        Destroy(highlightObject.GetComponent<ThrowableCanDisable>());
        Destroy(highlightObject.GetComponent<Valve.VR.InteractionSystem.Interactable>());
        Destroy(highlightObject.GetComponent<Rigidbody>());
        Destroy(highlightObject.GetComponent<Collider>());
        Destroy(highlightObject.GetComponent<HashHolder>());
        // Destroy takes effect at the end of the frame, so the wait lets those removals finish
        // before the pose is applied again.
        yield return new WaitForEndOfFrame();

        highlightObject.transform.SetPositionAndRotation(targetPosition, Quaternion.Euler(targetRotation));
        highlightObject.transform.position = targetPosition;
        highlightObject.transform.eulerAngles = targetRotation;
        // inflate is false here, so the target ghost keeps the tool's scale.
        if (inflate) {
            highlightObject.transform.localScale = highlightObject.transform.localScale * 1.001f;
        }

        highlightObject.SetActive(true);

        MatChange(highlightObject);
    }

    IEnumerator ShowToolHighLight() {
        if (highlightTool) {
            Destroy(highlightTool);
        }

        if (MiscLogicManager.instance.mode != MiscLogicManager.CurrentMode.Training) {
            yield break;
        }

        if (!selectedGO) {
            selectedGO = HashingManager.instance.GetGOFromHash(selectedHash);
        }
        if (!savedCustomTool && !string.IsNullOrEmpty(customToolHash)) {
            savedCustomTool = HashingManager.instance.GetGOFromHash(customToolHash);
        }

        yield return new WaitForEndOfFrame();

        // Scaling by 1.001, for example 1 to 1.001, lets the shell sit just outside the real tool
        // it overlaps at the same pose.
        bool inflate = true;

        var cachedGO = savedCustomTool;
        if (cachedGO == null) {
            Debug.LogError("ShowToolHighlight tool is null!");
            yield break;
        }

        // This copy sits at the tool's current pose rather than at the target.
        highlightTool = Instantiate(cachedGO, cachedGO.transform.position, cachedGO.transform.rotation, null);

        Destroy(highlightTool.GetComponent<TorqueWrench>());
        Destroy(highlightTool.GetComponent<SeegerHelper>());
        Destroy(highlightTool.GetComponent<ThrowableCanDisable>());
        Destroy(highlightTool.GetComponent<Valve.VR.InteractionSystem.Interactable>());
        Destroy(highlightTool.GetComponent<Rigidbody>());
        Destroy(highlightTool.GetComponent<Collider>());
        Destroy(highlightTool.GetComponent<HashHolder>());

        yield return new WaitForEndOfFrame();


        highlightTool.transform.SetPositionAndRotation(cachedGO.transform.position, cachedGO.transform.rotation);
        if (inflate) {
            highlightTool.transform.localScale = highlightTool.transform.localScale * 1.001f;
        }

        highlightTool.SetActive(true);

        MatChange(highlightTool, true);
    }

    void MatChange(GameObject go, bool tool = false) {
        // Each renderer keeps its slot count but every slot gets the one highlight material; three
        // slots become three copies. The tool flag picks the tool material.
        foreach (MeshRenderer render in go.GetComponentsInChildren<MeshRenderer>()) {
            List<Material> changedMaterials = new List<Material>();
            for (int i = 0; i < render.materials.Length; i++) {
                changedMaterials.Add(tool ? highlightToolMaterial : highlightMaterial);
            }
            render.materials = changedMaterials.ToArray();
        }
    }

    /// <summary>
    /// Screw the tools or the tool in
    /// </summary>
    void TriggerNext() {
        // Removing from both wrench events makes the handler run once, whichever wrench raised it.
        TorqueWrench.instance.screwedIn.RemoveListener(TriggerNext);
        TorqueWrenchSmol.instance.screwedIn.RemoveListener(TriggerNext);
        TriggerOutput(outPuts[0].name);
        SoundManager.instance?.PlaySuccessSound();
        Destroy(highlightTool);
    }

    public void OnSelectionChanged(int value) {
        toolIndex = value;
    }

    /// <summary>
    /// The NaughtyAttributes Button attribute exposes these methods as inspector buttons. Teszt
    /// simulates a trigger with an empty id, and Done forces completion.
    /// </summary>
    [Button]
    private void Teszt() {
        Triggered("");
    }

    [Button]
    private void Done() {
        TriggerOutput(outPuts[0].name);
        activated = false;
        done = true;
        Destroy(highlightObject);
        Destroy(highlightTool);
    }

    IEnumerator TriggerCollGen() {
        // Only the first MeshRenderer found under the target gets the temporary MeshCollider used
        // for generation.
        GameObject go = selectedGO.GetComponentInChildren<MeshRenderer>().gameObject;

        MeshCollider MC = go.AddComponent<MeshCollider>();

        Vector3 cP = go.transform.position;

        // Moves the mesh to between 999 and 1998 on each axis; for example, a Random.value of 0.5
        // gives 1498.5. cP is restored once the triggers are generated.
        go.transform.position = Vector3.one * 999f * (UnityEngine.Random.value + 1);

        TriggerEventGenerator teg = go.AddComponent<TriggerEventGenerator>();


        // Each generated trigger reports through the parameterless TriggerOutput, which completes
        // the node.
        teg.OnTrigger.AddListener(TriggerOutput);


        generatedTriggers = teg.GenerateThreadLocking();

        go.transform.position = cP;

        foreach (GameObject ge in generatedTriggers) {
            // The triggers start inactive, and Triggered turns them on in grease mode. The
            // temporary collider is then removed.
            ge.SetActive(false);
        }

        Destroy(MC);

        yield return null;
    }

    void TriggerOutput() {
        // Shared completion for grease triggers and the Cleco callback. Only grease removes the
        // target ghost here, because the Cleco callback destroys it itself.
        TriggerOutput(outPuts[0].name);
        activated = false;
        done = true;
        Destroy(highlightTool);
        if (drop.value == (int)Tool.GreaseBrush) {
            Destroy(highlightObject);
        }
    }

    public override void Triggered(string id) {
        base.Triggered(id);
        activated = true;

        // Both highlights run as coroutines and appear at the end of a later frame, and only in
        // Training mode.
        StartCoroutine(ShowHighLight());
        StartCoroutine(ShowToolHighLight());

        if (drop.value == (int)Tool.ClecoNutrunner) {
            // Cleco mode also enables the manipulator arm's tool.
            ManipulatorArm.instance.toolEnabled = true;
        }

        // The triggers exist only once TriggerCollGen has run for grease mode.
        if (drop.value == (int)Tool.GreaseBrush && generatedTriggers != null) {
            foreach (GameObject go in generatedTriggers) {
                go.SetActive(true);
            }
        }
    }

    public IEnumerator SetGameObjectJob(string hash) {
        // An existing hash is kept, but the passed hash is still the one resolved below.
        if (selectedHash == "") {
            selectedHash = hash;
        }
        yield return new WaitForEndOfFrame();
        // Resolution waits until LoadingManager reports that loading has finished.
        while (LoadingManager.instance.isLoading) {
            yield return new WaitForEndOfFrame();
        }
        SetGameObject(hash);
    }

    public GameObject GetGameObject() {
        // Prefers the live reference, then a hash lookup, and otherwise returns null.
        if (selectedGO) {
            return selectedGO;
        }
        if (!string.IsNullOrEmpty(selectedHash)) {
            return HashingManager.instance.GetGOFromHash(selectedHash);
        }
        return null;
    }

    public void SetGameObject(string hash) {
        if (hash == "") {
            return;
        }
        selectedGO = HashingManager.instance.GetGOFromHash(hash);

        // drop.value must already hold the tool type. Grease builds triggers on the target and
        // Cleco subscribes to the Cleco trigger, while other tools rely only on the pose check in
        // Update.
        if (selectedGO && drop.value == (int)Tool.GreaseBrush) {
            StartCoroutine(TriggerCollGen());
        } else if (selectedGO && drop.value == (int)Tool.ClecoNutrunner) {
            ClecoTrigger.instance.triggerEnter.AddListener(ClecoCallback);
        }
    }

    private void ClecoCallback(Collider other) {
        // Calls are ignored until the node is triggered and after it completes, because the
        // listener stays subscribed from SetGameObject onward.
        if (!activated || done) {
            return;
        }

        if (selectedGO == null) {
            selectedGO = GetGameObject();
        }

        if (other) {
            // Accepts a hit on the target or any of its descendants, then unsubscribes so the node
            // completes once.
            if (other.gameObject == selectedGO || other.transform.IsChildOf(selectedGO.transform)) {
                TriggerOutput();
                ClecoTrigger.instance.triggerEnter.RemoveListener(ClecoCallback);
                Destroy(highlightObject);
            }
        }
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context) {
        base.GetObjectData(info, context);
        info.AddValue("toolIndex", toolIndex, typeof(int));
        info.AddValue("targetPosition", targetPosition, typeof(Vector3));
        info.AddValue("targetRotation", targetRotation, typeof(Vector3));
        // The raw references are stored too, with hash strings written alongside as another way to
        // locate the objects.
        info.AddValue("selectedGO", selectedGO, typeof(GameObject));

        //Just to be sure
        try {
            // The saved hash takes priority; otherwise the object's HashHolder supplies it. A
            // missing object or HashHolder throws, which is swallowed and leaves the key out.
            if (!string.IsNullOrEmpty(selectedHash)) {
                info.AddValue("selectedGOHash", selectedHash, typeof(string));
            } else {
                info.AddValue("selectedGOHash", selectedGO.GetComponent<HashHolder>().Hash, typeof(string));
            }
        } catch (System.Exception) {

        }

        info.AddValue("customTool", savedCustomTool, typeof(GameObject));

        //Just to be sure
        try {
            if (!string.IsNullOrEmpty(customToolHash)) {
                info.AddValue("customToolHash", customToolHash, typeof(string));
            } else {
                info.AddValue("customToolHash", savedCustomTool.GetComponent<HashHolder>().Hash, typeof(string));
            }
        } catch (System.Exception) {

        }
    }

    public ToolAction(SerializationInfo info, StreamingContext context) : base(info, context) {
        // These three keys must exist, otherwise GetValue throws and deserialization fails.
        toolIndex = (int)info.GetValue("toolIndex", typeof(int));
        targetPosition = (Vector3)info.GetValue("targetPosition", typeof(Vector3));
        targetRotation = (Vector3)info.GetValue("targetRotation", typeof(Vector3));

        try {
            // Optional keys are found by enumerating the entries, so absent ones keep their
            // defaults. An exception stops reading any remaining entries.
            foreach (SerializationEntry entry in info) {
                if (entry.Name == "selectedGO") {
                    selectedGO = (GameObject)info.GetValue("selectedGO", typeof(GameObject));
                }
                if (entry.Name == "customTool") {
                    savedCustomTool = (GameObject)info.GetValue("customTool", typeof(GameObject));
                }
                if (entry.Name == "selectedGOHash") {
                    selectedHash = info.GetString("selectedGOHash");
                }
                if (entry.Name == "customToolHash") {
                    customToolHash = info.GetString("customToolHash");
                }
            }
        } catch (System.Exception) {

        }

    }
}
