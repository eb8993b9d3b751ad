/*
 * Fills a properties panel for a clicked asset button: its preview, its name, and the text after
 * the last dot as its type. It then rebuilds the tag chips from the asset's TagCloud. Chips are
 * sized to their text; tags typed into an input field are also appended to the TagCloud and saved,
 * and RemoveTag drops a tag and saves. The add-new button is kept as the last child of the tag
 * container.
 */
using GILES;
using Interface = GILES.Interface;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PropertiesHelper : pb_MonoBehaviourSingleton<PropertiesHelper>
{
    public GameObject propertiesWindow;
    public GameObject tagCloud;
    public GameObject tagPrefab;
    public GameObject addnewButton;
    public GameObject inputPrefab;
    public GameObject makeGlobalButton;
    public Interface.pb_PrefabBrowserItemButton preview;
    public Text fileName;
    public Text fileType;

    Interface.pb_PrefabBrowserItemButton cached;

    internal void OpenAsset(Interface.pb_PrefabBrowserItemButton sender)
    {
        propertiesWindow.SetActive(true);
        // The previously opened button stops forced rendering before the new one replaces it in
        // the cache.
        if (cached)
            cached.forceRender = false;
        cached = sender;
        preview.asset = sender.asset;
        preview.previewImg.texture = sender.previewComponent.texture;
        preview.previewImg.gameObject.SetActive(preview.previewImg.texture != null);
        fileName.text = sender.asset.name;
        // For "bolt.prefab", LastIndexOf gives 4 and Remove(0, 5) leaves "prefab"; with no dot it
        // gives -1, nothing is removed, and the full name shows.
        fileType.text = sender.asset.name.Remove(0, sender.asset.name.LastIndexOf(".") + 1);

        CleanTagCloud();

        TagCloud assetTags = preview.asset.GetComponent<TagCloud>();
        // Reloads the tags from disk, or from the global tags, before the chips are built.
        if (assetTags != null)
            assetTags.TryLoad();
        if (assetTags != null)
        {
            foreach (var item in assetTags.tags)
                AddTag(item);
        }
    }

    public void Close()
    {
        cached.forceRender = false;
    }

    private void CleanTagCloud()
    {
        // Destroys children 1 to childCount-2, sparing the first and last; with 5 children,
        // indices 1, 2 and 3 go. Destroy is deferred, so childCount and the indices stay stable
        // during the loop.
        for (int i = 0; i < tagCloud.transform.childCount - 2; i++)
        {
            Destroy(tagCloud.transform.GetChild(i + 1).gameObject);
        }
    }

    internal float GetTextWidth(Text t)
    {
        // Measures the preferred width using the text's own settings at its current rect size.
        TextGenerator textGen = new TextGenerator();

        TextGenerationSettings generationSettings = t.GetGenerationSettings(t.rectTransform.rect.size);
        return textGen.GetPreferredWidth(t.text, generationSettings);
    }

    internal void AddTag(string tagName, bool isNew = false)
    {
        // Blank or whitespace-only names produce no chip and are not saved.
        if (string.IsNullOrEmpty(tagName) || string.IsNullOrWhiteSpace(tagName))
        {
            return;
        }

        GameObject chip = Instantiate(tagPrefab, tagCloud.transform);
        chip.name = tagName;
        Text chipText = chip.GetComponentInChildren<Text>();
        chipText.text = tagName;
        LayoutElement le = chip.GetComponent<LayoutElement>();
        le.preferredHeight = 30;
        // The width is the text width plus 10 and 25; for example, 60 of text gives a 95-wide
        // chip.
        le.preferredWidth = GetTextWidth(chipText) + 10 + 25;

        if (isNew)
        {
            // Only new tags are persisted; tags shown by OpenAsset are not saved again.
            TagCloud tagCloud = preview.asset.GetComponent<TagCloud>();
            tagCloud.tags.Add(tagName);
            tagCloud.Save();
        }

        addnewButton.transform.SetAsLastSibling();
    }

    public void RemoveTag(string tagName)
    {
        TagCloud tagCloud = preview.asset.GetComponent<TagCloud>();
        tagCloud.tags.Remove(tagName);
        tagCloud.Save();
    }

    public void AddNewTag()
    {
        // The input is appended as a child, then the add button is moved back behind it.
        Instantiate(inputPrefab, tagCloud.transform);
        addnewButton.transform.SetAsLastSibling();
    }
}
