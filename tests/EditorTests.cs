/*
 * Tests the level editor's interface pieces one at a time: the hierarchy list, modal window, panel
 * toggles, style applier, asset properties and tags, drag-and-drop previews, vertex editing,
 * panorama, transform copy, screenshots, user stats and event systems. Each test resets Host and
 * builds, mostly through Make, only the objects the component under test reads. It then advances
 * time with Host.Step, Host.Run or Host.Frames before asserting. Clicks and drops are delivered by
 * calling the handlers directly, as Click does.
 */
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using GILES;
using GILES.Interface;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Xunit;

public class EditorTests
{
    /// <summary>
    /// Sets the object active or inactive before parenting it and keeps its local pose
    /// (worldPositionStays false). A null parent leaves it at the root. A component already present
    /// is reused, so Make&lt;Transform&gt; returns the object's own transform.
    /// </summary>
    static T Make<T>(string name, Component parent = null, bool active = true) where T : Component
    {
        var go = new GameObject(name);
        go.SetActive(active);
        go.transform.SetParent(parent?.transform, false);
        return go.GetComponent<T>() ?? go.AddComponent<T>();
    }

    /// <summary>
    /// Sends one pointer click with the given click count to the row's ClickAction; a count of 2
    /// stands for a double click.
    /// </summary>
    static void Click(Component row, int count = 1) => row.GetComponent<ClickAction>().OnPointerClick(new PointerEventData(null) { clickCount = count });

    [Fact]
    public void HierarchyListsTheLevelAndSelectsFocusesAndRebuilds()
    {
        Host.Reset();
        // The level holds Crate, shown under its new name Box, and Bolt at z 5 with a child Nut,
        // all under the pb_Scene root. The camera, panel and hierarchy sit outside it.
        var root = Make<pb_Scene>("scene");
        var crate = Make<RenameObject>("Crate", root);
        crate.NewName = "Box";
        var bolt = Make<Transform>("Bolt", root);
        bolt.position = new Vector3(0, 0, 5);
        Make<Transform>("Nut", bolt);
        var cam = Make<pb_SceneCamera>("Cam");
        var panel = Make<Transform>("Panel");
        var hierarchy = Make<pb_Hierarchy>("Hierarchy");
        hierarchy.inspectorScrollPanel = panel.gameObject;
        // Nothing is listed before RebuildInspector is called. Rows then appear within 0.1 s, in
        // level order and under their display names.
        Host.Run(0.05f);
        Assert.Equal(0, panel.childCount);
        hierarchy.RebuildInspector();
        Assert.True(Host.RunUntil(() => panel.childCount == 2, 0.1f));
        Host.Run(0.1f);
        Assert.Equal(new[] { "Box", "Bolt" }, panel.Cast<Transform>().Select(t => t.name));
        // The Bolt row's first child stays shown. The Nut row, its second child, starts hidden.
        Transform box = panel.GetChild(0), boltRow = panel.GetChild(1), nutRow = boltRow.GetChild(1);
        Assert.False(nutRow.gameObject.activeSelf);
        // The first click selects Bolt, expands its child row and outlines the row in white. A
        // second click collapses the row again.
        Click(boltRow);
        Assert.Equal(new[] { bolt.gameObject }, pb_Selection.gameObjects);
        Assert.True(nutRow.gameObject.activeSelf);
        Assert.Equal(Color.white, boltRow.GetComponent<Outline>().effectColor);
        Click(boltRow);
        Assert.False(nutRow.gameObject.activeSelf);
        Assert.True(boltRow.GetChild(0).gameObject.activeSelf);
        // With LeftControl held, a click on Box and then a double click on Bolt leave only the
        // crate selected and outlined. They also move the camera to z 4.5, half a unit short of
        // the bolt at z 5.
        Host.PressKey(KeyCode.LeftControl);
        Host.Step();
        Click(box);
        Click(boltRow, 2);
        Assert.Equal(new[] { crate.gameObject }, pb_Selection.gameObjects);
        Assert.Null(boltRow.GetComponent<Outline>());
        Assert.NotNull(box.GetComponent<Outline>());
        Assert.Equal(new Vector3(0, 0, 4.5f), cam.transform.position);
        // Rebuilding from Bolt lists Bolt's children, so Nut becomes the first row.
        hierarchy.RebuildInspector(bolt.gameObject);
        Host.Step();
        Assert.Equal("Nut", panel.GetChild(0).name);
        // The second rebuild comes 0.05 s after the first. The panel is still empty 0.08 s after
        // the second rebuild, and 0.13 s after it both rows are back, with Bolt's Nut row shown.
        hierarchy.RebuildInspector();
        Host.Run(0.05f);
        hierarchy.RebuildInspector();
        Host.Run(0.08f);
        Assert.Equal(0, panel.childCount);
        Host.Run(0.05f);
        Assert.Equal(2, panel.childCount);
        Assert.True(panel.GetChild(1).GetChild(1).gameObject.activeSelf);
    }

    [Fact]
    public void ModalWindowShowsTitleAndContent()
    {
        Host.Reset();
        var canvas = Make<Canvas>("Canvas");
        var modal = Make<pb_ModalWindow>("Modal", canvas);
        Make<Image>("Other", canvas);
        modal.windowTitle = Make<Text>("Title", modal);
        modal.contents = Make<Transform>("Contents", modal).gameObject;
        var old = Make<Image>("Old", modal.contents.transform);
        pb_ModalWindow.Hide();
        Assert.False(pb_ModalWindow.IsVisible());
        // The title is given as the key LEVEL_ENDED and must appear as the text Level completed!.
        pb_ModalWindow.SetTitle("LEVEL_ENDED");
        Assert.Equal("Level completed!", modal.windowTitle.text);
        pb_ModalWindow.Show();
        Assert.True(pb_ModalWindow.IsVisible() && modal.contents.activeSelf);
        // The canvas children start as Modal then Other, so index 1 means Show moved the modal
        // after its sibling.
        Assert.Equal(modal.transform, canvas.transform.GetChild(1));
        var content = Make<Image>("New");
        // By the next step, the old content must be destroyed and the new object reparented under
        // Contents.
        pb_ModalWindow.SetContent(content.gameObject);
        Host.Step();
        Assert.False(old);
        Assert.Equal(modal.contents.transform, content.transform.parent);
    }

    [Fact]
    public void PanelTogglesShowHideAndColourTheButton()
    {
        Host.Reset();
        var panel = new GameObject("Panel");
        var button = Make<Button>("Toggle");
        // Distinct normal and disabled colours let the test see which one the toggle swaps in.
        button.colors = new ColorBlock { normalColor = Color.red, disabledColor = Color.green };
        var toggle = button.gameObject.AddComponent<pb_PanelToggle>();
        var fixedButton = Make<Button>("Fixed");
        var fixedToggle = fixedButton.gameObject.AddComponent<pb_PanelToggleFixColor>();
        toggle.panel = fixedToggle.panel = panel;
        Host.Step();
        // Hiding the panel makes the disabled colour, green, the normal one; showing the panel
        // again restores red.
        toggle.DoToggle();
        Assert.False(panel.activeSelf);
        Assert.Equal(Color.green, button.colors.normalColor);
        toggle.DoToggle();
        Assert.True(panel.activeSelf);
        Assert.Equal(Color.red, button.colors.normalColor);
        // The fixed-colour variant ignores the button's own block. It uses black while the panel
        // is hidden and the fixed colour in the final assert once the panel is shown.
        fixedToggle.DoToggle();
        Assert.Equal(Color.black, fixedButton.colors.normalColor);
        fixedToggle.DoToggle();
        Assert.True(panel.activeSelf);
        Assert.Equal(new Color(0.223529401f, 0.6352941f, 0.894117713f, 1), fixedButton.colors.normalColor);
    }

    [Fact]
    public void StyleApplierStylesTheTreeButNotAChildWithItsOwnApplier()
    {
        Host.Reset();
        var style = new pb_GUIStyle { color = Color.red, normalColor = Color.blue };
        // Root and Ignored are built inactive and activated only after their appliers are set up.
        var root = Make<Image>("Root", null, false);
        root.gameObject.AddComponent<pb_GUIStyleApplier>().style = style;
        var button = Make<Button>("Button", Make<Text>("Label", root));
        var own = Make<Image>("Own", root);
        own.gameObject.AddComponent<pb_GUIStyleApplier>();
        var inner = Make<Text>("Inner", own);
        var ignored = Make<Image>("Ignored", null, false);
        var applier = ignored.gameObject.AddComponent<pb_GUIStyleApplier>();
        applier.style = style;
        applier.ignoreStyle = true;
        root.gameObject.SetActive(true);
        ignored.gameObject.SetActive(true);
        // The root image and the Label text take red, and the nested Button takes blue as its
        // normal colour. Own, which has its own applier with no style, keeps the default white, as
        // do its child Inner and Ignored, whose ignoreStyle is on.
        Assert.Equal(Color.red, root.color);
        Assert.Equal(Color.red, root.GetComponentInChildren<Text>().color);
        Assert.Equal(Color.blue, button.colors.normalColor);
        Assert.Equal(Color.white, own.color);
        Assert.Equal(Color.white, inner.color);
        Assert.Equal(Color.white, ignored.color);
    }

    [Fact]
    public void PropertiesShowAnAssetAndEditItsTags()
    {
        Host.Reset();
        string dir = Host.streamingAssetsPath = Directory.CreateTempSubdirectory().FullName;
        // The global file holds a line of the file name followed by its tags, split by semicolons.
        // bolt.prefab's tags come from its own .tag file.
        File.WriteAllText(dir + "/global.tags", "crate.prefab;metal;heavy\n");
        File.WriteAllText(dir + "/bolt.prefab.tag", "bolts");
        var helper = Make<PropertiesHelper>("Properties");
        helper.propertiesWindow = Make<Image>("Window", null, false).gameObject;
        var cloud = Make<Transform>("Cloud");
        helper.tagCloud = cloud.gameObject;
        Make<Text>("Title", cloud);
        helper.addnewButton = Make<Button>("Add", cloud).gameObject;
        // Template for a tag chip: a RemoveTagButton with a LayoutElement and a Text child.
        var chip = Make<RemoveTagButton>("Chip");
        chip.gameObject.AddComponent<LayoutElement>();
        Make<RectTransform>("Text", chip).gameObject.AddComponent<Text>();
        helper.tagPrefab = chip.gameObject;
        helper.inputPrefab = Make<TagInput>("Input").gameObject;
        helper.preview = Make<pb_PrefabBrowserItemButton>("Preview");
        var previewImage = helper.preview.previewImg = Make<RawImage>("Img");
        helper.fileName = Make<Text>("Name");
        helper.fileType = Make<Text>("Type");
        // Builds a browser item whose asset is a TagCloud pointing at dir/name, with a RawImage
        // for its preview; only crate is given a texture below.
        pb_PrefabBrowserItemButton Item(string name)
        {
            var item = Make<pb_PrefabBrowserItemButton>(name);
            item.asset = Make<TagCloud>(name).gameObject;
            item.asset.GetComponent<TagCloud>().filePath = dir + "/" + name;
            item.previewComponent = item.gameObject.AddComponent<RawImage>();
            return item;
        }
        // Lists the cloud's children by name, so tag chips are expected between the Title and the
        // Add button.
        string Chips() => string.Join(" ", cloud.Cast<Transform>().Select(t => t.name));
        var crate = Item("crate.prefab");
        crate.previewComponent.texture = new RenderTexture(8, 8, 0);
        // Clicking an item that has a preview texture opens the window and shows that texture,
        // with crate.prefab as the name and prefab as the type. Clicking bolt, which has no
        // texture, hides the preview.
        crate.OnPointerClick(null);
        Assert.True(helper.propertiesWindow.activeSelf && previewImage.gameObject.activeSelf);
        Assert.Equal(crate.previewComponent.texture, previewImage.texture);
        Assert.Equal("crate.prefab prefab", helper.fileName.text + " " + helper.fileType.text);
        Assert.Equal("Title metal heavy Add", Chips());
        Item("bolt.prefab").OnPointerClick(null);
        Host.Step();
        Assert.False(previewImage.gameObject.activeSelf);
        Assert.Equal("Title bolts Add", Chips());
        // Two tags are entered: nut is kept, and a lone space adds nothing.
        foreach (string entered in new[] { "nut", " " })
        {
            helper.AddNewTag();
            cloud.GetComponentsInChildren<TagInput>().Last().OnEndEdit(entered);
        }
        Host.Step();
        Assert.Equal("Title bolts nut Add", Chips());
        // Removing the first chip drops bolts and rewrites bolt.prefab.tag to nut followed by a
        // newline.
        cloud.GetComponentInChildren<RemoveTagButton>().RemoveThis();
        Host.Step();
        Assert.Equal("Title nut Add", Chips());
        Assert.Equal("nut\n", File.ReadAllText(dir + "/bolt.prefab.tag"));
        var search = Item("crate.prefab").asset.GetComponent<TagCloud>();
        // Search matches part of a tag, so eav is found inside heavy, but Metal is not found
        // because case counts.
        Assert.True(search.SearchHelp("eav"));
        Assert.False(search.SearchHelp("Metal"));
    }

    [Fact]
    public void DroppingAnAssetOnAPreviewShowsIt()
    {
        Host.Reset();
        var holder = Make<PreviewCamerasHolder>("Holder");
        var image = Make<RawImage>("Target");
        image.gameObject.AddComponent<GameObjectPreview>().enabled = false;
        var dropped = image.gameObject.AddComponent<ObjectDroppedEvent>();
        dropped.NameText = Make<Text>("Name");
        // Sends one drag-and-drop event for a new object with the given name and returns the
        // descriptor so its permission can be checked.
        DragAndDropCell.DropEventDescriptor Drop(string name)
        {
            var item = Make<pb_PrefabBrowserItemButton>("Item");
            item.asset = new GameObject(name);
            var desc = new DragAndDropCell.DropEventDescriptor { item = item.gameObject.AddComponent<DragAndDropItem>(), permission = true };
            image.SendMessage("OnSimpleDragAndDropEvent", desc);
            return desc;
        }
        // The first drop must clear permission, show the name, and instantiate the asset into a
        // stage under the holder. The image must then show that stage camera's texture.
        Assert.False(Drop("Crate").permission);
        Assert.Equal("Crate", dropped.NameText.text);
        Transform stage = holder.holderTransform.GetChild(0);
        Assert.Equal("Crate(Clone)", stage.GetChild(0).name);
        Assert.Equal(stage.GetComponentInChildren<Camera>().targetTexture, image.texture);
        // A Bolt drop 0.5 s later comes back with permission still true. Another drop 0.6 s after
        // that leaves Bolt shown, with a single stage holding Bolt(Clone).
        Host.Run(0.5f);
        Assert.True(Drop("Bolt").permission);
        Host.Run(0.6f);
        Drop("Bolt");
        Host.Step();
        Assert.Equal("Bolt", dropped.NameText.text);
        Assert.Equal("Bolt(Clone)", holder.holderTransform.GetChild(0).GetChild(0).name);
        Assert.Equal(1, holder.holderTransform.childCount);
    }

    [Fact]
    public void VertexEditorDragsVerticesAndSavesTheEditedModel()
    {
        Host.Reset();
        var cam = Make<Camera>("Camera");
        cam.tag = "MainCamera";
        var root = Make<pb_Scene>("scene");
        var canvases = Make<CanvasManager>("Canvases");
        canvases.mainCanvas = Make<Canvas>("Main", null, false).gameObject;
        canvases.canvases = new[] { Make<Canvas>("Editor").gameObject };
        var drop = Make<FileDragAndDrop>("Drop");
        drop.paretnObject = Make<Transform>("Imported", null, false).gameObject;
        var manager = Make<ModelEditorLogicManager>("Manager");
        // A MeshFilter with MeshInfo and a one-triangle mesh whose three vertices all start at
        // zero.
        MeshFilter Model(Component parent)
        {
            var model = Make<MeshFilter>("Cube", parent);
            model.gameObject.AddComponent<MeshInfo>();
            model.sharedMesh = new Mesh { vertices = new Vector3[3], triangles = new[] { 0, 1, 2 } };
            return model;
        }
        MeshFilter stored = Model(drop.paretnObject.transform);
        // Clones the stored model as Cube at z 5, makes it current and puts a handle on the given
        // vertex. It presses the mouse 5 px right of and above the handle's screen point, then
        // drags by (100, 50). The handle must follow while keeping that 5 px grab offset, and the
        // mesh vertex must equal the handle's local position, which is returned.
        Vector3 Drag(int vertex)
        {
            MeshFilter model = MeshFilter.Instantiate(stored, null);
            model.name = "Cube";
            model.transform.position = new Vector3(0, 0, 5);
            manager.currentModel = model.gameObject;
            var handle = Make<VertexEditor>("Handle", model);
            handle.AddVertexIndex(vertex);
            Host.Step();
            Host.mousePosition = cam.WorldToScreenPoint(handle.transform.position) + new Vector3(5, 5, 0);
            handle.SendMessage("OnMouseDown");
            Host.mousePosition += new Vector3(100, 50, 0);
            handle.SendMessage("OnMouseDrag");
            Assert.True(Vector3.Distance(Host.mousePosition - new Vector3(5, 5, 0), cam.WorldToScreenPoint(handle.transform.position)) < 0.01f);
            Assert.Equal(handle.transform.localPosition, model.sharedMesh.vertices[vertex]);
            return handle.transform.localPosition;
        }
        Drag(1);
        // Cancel must leave the stored model's vertex untouched, clear the current model and bring
        // the main canvas back.
        manager.Cancel();
        Host.Step();
        Assert.Equal(Vector3.zero, stored.sharedMesh.vertices[1]);
        Assert.False(manager.currentModel);
        Assert.True(canvases.mainCanvas.activeSelf);
        // Puts the editor state back (main canvas hidden, editor canvas shown) so that Save's
        // canvas switch can be checked.
        canvases.mainCanvas.SetActive(false);
        canvases.canvases[0].SetActive(true);
        Vector3 p = Drag(2);
        manager.Save();
        Host.Step();
        // Cube.mod in the working directory must hold one line for the moved vertex: its index,
        // then x, y and z with four decimals, each followed by a semicolon.
        Assert.Equal($"2;{p.x:F4};{p.y:F4};{p.z:F4};\n", File.ReadAllText("Cube.mod"));
        File.Delete("Cube.mod");
        Assert.True(canvases.mainCanvas.activeSelf && !canvases.canvases[0].activeSelf);
        var loaded = root.transform.Find("Cube").GetComponent<MeshFilter>().sharedMesh.vertices;
        // The loaded cube keeps vertex 1 at zero. Vertex 2 may differ from p only by the
        // four-decimal rounding: at most 0.00005 per axis, about 0.0000866 in distance, which is
        // under the 1e-4 limit.
        Assert.True(loaded[1] == Vector3.zero && Vector3.Distance(loaded[2], p) < 1e-4f);
        Assert.False(manager.currentModel);
    }

    [Fact]
    public void PanoramaTurnsAboutYAndFindsItsTextureAgainAfterLoading()
    {
        Host.Reset();
        var drop = Make<FileDragAndDrop>("Drop");
        drop.paretnObject = Make<Transform>("Images").gameObject;
        // Adds a 4 by 2 PNG named sky.png under Images, for the panorama to find by name later.
        drop.OnFileData(new Texture2D(4, 2, TextureFormat.RGB24, false).EncodeToPNG(), "sky.png", "");
        var sphere = Make<MeshRenderer>("Sphere");
        sphere.sharedMaterial = new Material((Shader)null);
        var panorama = sphere.gameObject.AddComponent<PanoramaManager>();
        panorama.PreviewImage = Make<RawImage>("Preview");
        panorama.transform.eulerAngles = new Vector3(10, 0, 20);
        // SetRotation keeps only the turn about Y, so the 10 and 20 degree tilts about X and Z are
        // gone.
        panorama.SetRotation(45);
        Assert.True(panorama.transform.rotation == Quaternion.Euler(0, 45, 0));
        panorama.SetTexture(new RenderTexture(2, 2, 0));
        Assert.Equal(sphere.material.mainTexture.width, panorama.PreviewImage.texture.width);
        panorama.ClearImage();
        Assert.Null(sphere.material.mainTexture ?? panorama.PreviewImage.texture);
        // The name sky.png is saved along with the rotation of 45. The rotation is then reset to 0
        // so that the reload can be seen.
        panorama.SetTextureName("sky.png");
        var info = new SerializationInfo(typeof(PanoramaManager), new FormatterConverter());
        panorama.GetObjectData(info, default);
        panorama.SetRotation(0);
        // While loading, the rotation comes back within three frames but the texture stays unset.
        // Two frames after loading ends, the 4-pixel-wide sky.png is on both the preview and the
        // sphere.
        LoadingManager.instance.isLoading = true;
        panorama.LoadPM(new PanoramaManager(info, default));
        Host.Frames(3);
        Assert.Equal(45, panorama.transform.eulerAngles.y, 3);
        Assert.Null(panorama.PreviewImage.texture);
        LoadingManager.instance.isLoading = false;
        Host.Frames(2);
        Assert.Equal(4, panorama.PreviewImage.texture.width);
        Assert.Equal(panorama.PreviewImage.texture, sphere.material.mainTexture);
        string seen = "";
        var ar = sphere.gameObject.AddComponent<PanoramaAR>();
        ar.onAr = new UnityEvent();
        ar.onAr.AddListener(() => seen += "ar ");
        ar.onPanorama = new UnityEvent();
        ar.onPanorama.AddListener(() => seen += "panorama");
        // Turning AR on fires onAr and turning it off fires onPanorama, each once.
        ar.OnValueChanged(true);
        ar.OnValueChanged(false);
        Assert.Equal("ar panorama", seen);
    }

    [Fact]
    public void TransformCopyPastesTheSourceAsItIsAtPasteTime()
    {
        Host.Reset();
        Transform source = Make<Transform>("Source"), target = Make<Transform>("Target");
        Make<TransformCopy>("Copy");
        Host.Step();
        // Paste with nothing copied yet must not throw.
        TransformCopy.instance.Paste(target);
        TransformCopy.instance.Copy(source);
        // The source moves after Copy, and the target must get these later values.
        source.position = new Vector3(1, 2, 3);
        source.rotation = Quaternion.Euler(0, 90, 0);
        source.localScale = Vector3.one * 2;
        TransformCopy.instance.Paste(target);
        Assert.Equal(source.position, target.position);
        Assert.Equal(source.rotation, target.rotation);
        Assert.Equal(source.localScale, target.localScale);
    }

    /// <summary>
    /// Records, each time its object is disabled, whether the shared canvas was enabled at that
    /// moment.
    /// </summary>
    class Probe : MonoBehaviour
    {
        public Canvas canvas;
        public string seen = "";
        void OnDisable() => seen += canvas.enabled ? "canvas shown " : "canvas hidden ";
    }

    [Fact]
    public void ScreenshotHidesTheListedObjectsWhileRendering()
    {
        Host.Reset();
        var cam = Make<Camera>("Camera");
        cam.tag = "MainCamera";
        var canvas = Make<Canvas>("Canvas");
        Probe onCanvas = canvas.gameObject.AddComponent<Probe>(), other = Make<Probe>("Other");
        other.canvas = onCanvas.canvas = canvas;
        var shot = cam.gameObject.AddComponent<ScreenshotGenerator>();
        shot.HideInScreenshots = new[] { canvas.gameObject, other.gameObject };
        // Removes a file left by an earlier run, so the read below sees this shot; File.Delete
        // ignores a missing file.
        File.Delete("Screenshot0.png");
        shot.ScreenshotNow();
        // Exactly one OnDisable ran during the shot, and it saw the canvas already disabled.
        // Afterwards the canvas, the other object and the camera's target texture are all back as
        // before.
        Assert.Equal("canvas hidden ", onCanvas.seen + other.seen);
        Assert.True(canvas.enabled && other.gameObject.activeSelf && cam.targetTexture == null);
        var png = new Texture2D(1, 1, TextureFormat.RGB24, false);
        png.LoadImage(File.ReadAllBytes("Screenshot0.png"));
        Assert.Equal((1024, 768), (png.width, png.height));
    }

    [Fact]
    public void ClickingAUserNameOpensThatUsersStats()
    {
        Host.Reset();
        // Each score is the name's length joined to the name, so Bob's score is 3Bob.
        foreach (string name in new[] { "Ann", "Bob" })
            UserManager.instance.users.Add(new UserManager.User { name = name, stats = { ["score"] = name.Length + name } });
        var stats = UserStatManager.instance;
        stats.window = Make<Image>("Window", null, false).gameObject;
        stats.statText = Make<Text>("Stats");
        var open = Make<Text>("Name").gameObject.AddComponent<OpenUserStatWindow>();
        open.GetComponent<Text>().text = "Cy";
        // An unknown name such as Cy leaves the window closed. Bob opens it, showing his name, a
        // newline, then score: 3Bob.
        open.Clicked();
        Assert.False(stats.window.activeSelf);
        open.GetComponent<Text>().text = "Bob";
        open.Clicked();
        Assert.True(stats.window.activeSelf);
        Assert.Equal("Bob\nscore: 3Bob", stats.statText.text);
    }

    class Module : BaseInputModule
    {
        public EventSystem seen;
        /// <summary>
        /// Remembers which EventSystem was current when this module ran.
        /// </summary>
        public override void Process() => seen = EventSystem.current;
    }

    [Fact]
    public void EachEventSystemIsCurrentInItsOwnUpdateAndClicksReachInteractables()
    {
        Host.Reset();
        var first = Make<Module>("First").gameObject.AddComponent<MyEventSystem>();
        var second = Make<Module>("Second").gameObject.AddComponent<MyEventSystem>();
        // After one step, each system was current while its own module ran, and the first system
        // is current afterwards.
        Host.Step();
        Assert.Same(first, first.GetComponent<Module>().seen);
        Assert.Same(second, second.GetComponent<Module>().seen);
        Assert.Same(first, EventSystem.current);
        var button = first.gameObject.AddComponent<PointerInteractable>();
        // OnClick is a private field, so reflection is used to reach it and count clicks.
        int clicks = 0;
        ((UnityEvent)typeof(PointerInteractable).GetField("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(button)).AddListener(() => clicks++);
        button.OnPointerClick(new PointerEventData(first));
        Assert.Equal(1, clicks);
    }
}
