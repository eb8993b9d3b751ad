using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a copy of asset on this object's RawImage, filmed by its own camera in a spot of its own
/// under the PreviewCamerasHolder. The copy lives while the component is enabled.
/// </summary>
public class GameObjectPreview : MonoBehaviour
{
    public GameObject asset;

    public float distance = 2f;

    private static int spots;

    private GameObject stage;

    private void OnEnable()
    {
        if (asset)
        {
            Build();
        }
    }

    private void OnDisable()
    {
        Clear();
    }

    public void ReInitialize()
    {
        Clear();
        Build();
    }

    private void Build()
    {
        stage = new GameObject("Preview " + asset.name);
        if (PreviewCamerasHolder.instance)
        {
            stage.transform.SetParent(PreviewCamerasHolder.instance.holderTransform);
        }
        stage.transform.position = new Vector3(100f * ++spots, -1000f, 0f);

        GameObject copy = Instantiate(asset, stage.transform);
        copy.transform.localPosition = Vector3.zero;
        copy.SetActive(true);

        Camera cam = new GameObject("Preview Camera").AddComponent<Camera>();
        cam.transform.SetParent(stage.transform);
        cam.transform.localPosition = new Vector3(0f, 0f, -distance);
        cam.transform.LookAt(stage.transform, Vector3.up);
        RenderTexture texture = new RenderTexture(256, 256, 16);
        cam.targetTexture = texture;
        GetComponent<RawImage>().texture = texture;
    }

    private void Clear()
    {
        if (stage)
        {
            Destroy(stage);
        }
    }
}
