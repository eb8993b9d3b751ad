/*
 * Only holds a new name string set in the inspector; nothing here applies it.
 */
using UnityEngine;
#pragma warning disable 618

public class RenameObject : MonoBehaviour
{
    public string NewName;
}
