/*
 * Holds the panorama's yaw and texture, applying them to this object's mesh material and a preview
 * RawImage. Rotation and texture name are the state written and read through ISerializable. LoadPM
 * copies both from another instance, re-applies the rotation and, when a name is set, waits until
 * loading ends and then looks the texture up by name among the children of the drag-and-drop
 * container.
 */
using System;
using System.Collections;
using GILES;
using UnityEngine;
using UnityEngine.UI;
using Logger = GILES.Logger;

public class PanoramaManager : pb_MonoBehaviourSingleton<PanoramaManager>, System.Runtime.Serialization.ISerializable
{

    [SerializeField] public float SavedRotation;

    private string textureName;
    public RawImage PreviewImage;
    void Start()
    {
        
    }

    public void SetRotation(float value)
    {
        // Sets rotation about the world Y axis only, zeroing any X and Z tilt.
        transform.eulerAngles = Vector3.up * value;
        SavedRotation = value;
    }

    public void SetTextureName(string value)
    {

        // Only records the name for saving; the shown texture is not changed.
        textureName = value;
    }

    public void SetTexture(Texture value)
    {
         // Renderer.material gives this renderer its own material instance, so other objects
         // sharing the material are unaffected.
         GetComponent<MeshRenderer>().material.mainTexture = value;
         PreviewImage.texture = value;

    }

    public void ClearImage()
    {
        GetComponent<MeshRenderer>().material.mainTexture = null;
        PreviewImage.texture = null;

    }

    internal void LoadPM(PanoramaManager pm)
    {
        SavedRotation = pm.SavedRotation;
        textureName = pm.textureName;
        SetRotation(SavedRotation);
        // With no saved name, only the rotation is restored and the current texture is left as is.
        if(string.IsNullOrEmpty(textureName))
            return;
        StartCoroutine(LoadPic());
    }

    private IEnumerator LoadPic()
    {
        // At least one frame passes before the loading flag is first checked.
        yield return new WaitForEndOfFrame();
        while (LoadingManager.instance.isLoading)
                 {
                     yield return new WaitForEndOfFrame();
                 }

        // Any failure here, such as no FileDragAndDrop or no child with that name, is swallowed
        // and the current texture stays.
        try
        {
              Texture texture = FindObjectOfType<FileDragAndDrop>().paretnObject.transform.Find(textureName)
                            .GetComponent<RawImage>().mainTexture;
            GetComponent<MeshRenderer>().material.mainTexture = texture;
            PreviewImage.texture = texture;
            
        }
        catch (Exception)
        {
        }
    }

    public void GetObjectData(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        info.AddValue("SavedRotation", SavedRotation);
        info.AddValue("textureName", textureName);
    }

    /// <summary>
    /// Deserialization constructor paired with GetObjectData, reading the same two keys.
    /// </summary>
    public PanoramaManager(System.Runtime.Serialization.SerializationInfo info, System.Runtime.Serialization.StreamingContext context)
    {
        SavedRotation = info.GetSingle("SavedRotation");
        textureName = info.GetString("textureName");
    }
}
