/*
 * Collects vertex positions edited by hand for the current model and turns them into a ".mod" text
 * file. Save writes that file, feeds the same text to FileDragAndDrop, and then destroys the
 * model. Cancel discards the edits instead.
 */
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;
using NaughtyAttributes;

public class ModelEditorLogicManager : MonoBehaviour
{
    public static ModelEditorLogicManager instance;

    public GameObject currentModel;

    private Dictionary<int, Vector3> editedVertexes = new Dictionary<int, Vector3>();

    /// <summary>
    /// Only the duplicate component is destroyed, and its GameObject stays.
    /// </summary>
    private void Awake()
    {
        if (instance)
        {
            Destroy(this);
            return;
        }
        instance = this;
    }

    /// <summary>
    /// Every listed index gets the same position, and a later call overwrites an earlier one. An
    /// empty list changes nothing.
    /// </summary>
    public void SetVertex(List<int> vertexIndex, Vector3 position)
    {
        if (editedVertexes == null)
        {
            editedVertexes = new Dictionary<int, Vector3>();
        }
        foreach(var index in vertexIndex)
        {
            if (editedVertexes.ContainsKey(index))
            {
                editedVertexes[index] = position;
            }
            else
            {
                editedVertexes.Add(index, position);
            }
        }
    }

    public void Save()
    {
        string data = "";
        // The file is deleted first because each line is appended below. With no edits, no file
        // remains and the data passed on is empty.
        if (File.Exists(currentModel.name + ".mod"))
        {
            File.Delete(currentModel.name + ".mod");
        }
        foreach(var item in editedVertexes)
        {
            // Each entry becomes one line with four decimals, for example
            // "12;0.5000;1.0000;-2.0000;". The path is relative to the working directory.
            File.AppendAllText(currentModel.name + ".mod", string.Format("{0};{1:F4};{2:F4};{3:F4};\n", item.Key, item.Value.x, item.Value.y, item.Value.z));
            data += string.Format("{0};{1:F4};{2:F4};{3:F4};\n", item.Key, item.Value.x, item.Value.y, item.Value.z);
        }

        editedVertexes = new Dictionary<int, Vector3>();

        CanvasManager.instance.SwitchToMain();
        FileDragAndDrop.instance.OnFileData(Encoding.UTF8.GetBytes(data), currentModel.name + ".mod", "");
        Destroy(currentModel);
        GILES.pb_SceneCamera.Focus(Vector3.zero, 5f);
    }
    public void Cancel()
    {
        editedVertexes = new Dictionary<int, Vector3>();
        CanvasManager.instance.SwitchToMain();
        Destroy(currentModel);
    }
}
