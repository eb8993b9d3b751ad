using System.IO;
using System.Text;
using GILES;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Receives files dropped into the program. Images are kept under paretnObject, named by file name;
/// a "model.mod" text brings the model back with its edited vertices.
/// </summary>
public class FileDragAndDrop : MonoBehaviour
{
    public static FileDragAndDrop instance;

    public GameObject paretnObject;

    private void Awake()
    {
        instance = this;
    }

    /// <summary>
    /// extra is not used by these file kinds.
    /// </summary>
    public void OnFileData(byte[] data, string fileName, string extra)
    {
        string extension = Path.GetExtension(fileName).ToLowerInvariant();
        if (extension == ".mod")
        {
            LoadModel(Path.GetFileNameWithoutExtension(fileName), Encoding.UTF8.GetString(data));
        }
        else if (extension == ".png" || extension == ".jpg" || extension == ".jpeg")
        {
            Texture2D texture = new Texture2D(2, 2, TextureFormat.RGB24, false);
            texture.LoadImage(data);
            GameObject image = new GameObject(fileName, typeof(RectTransform));
            image.transform.SetParent(paretnObject.transform, false);
            image.AddComponent<RawImage>().texture = texture;
        }
    }

    /// <summary>
    /// The model is looked up by name under paretnObject, else in the scene. Lines are
    /// "index;x;y;z;" as ModelEditorLogicManager.Save writes them.
    /// </summary>
    private void LoadModel(string modelName, string edits)
    {
        Transform stored = paretnObject ? paretnObject.transform.Find(modelName) : null;
        GameObject source = stored ? stored.gameObject : GameObject.Find(modelName);
        if (!source)
        {
            Debug.LogWarning("FileDragAndDrop: no model named " + modelName);
            return;
        }

        GameObject model = Instantiate(source, pb_MonoBehaviourSingleton<pb_Scene>.instance.transform);
        model.name = modelName;
        model.SetActive(true);

        // The copy gets a mesh of its own, so the source model keeps its vertices.
        Mesh mesh = model.GetComponentInChildren<MeshFilter>().mesh;
        Vector3[] vertices = mesh.vertices;
        foreach (string line in edits.Split('\n'))
        {
            string[] v = line.Split(';');
            if (v.Length >= 4)
            {
                vertices[int.Parse(v[0])] = new Vector3(float.Parse(v[1]), float.Parse(v[2]), float.Parse(v[3]));
            }
        }
        mesh.vertices = vertices;
    }
}
