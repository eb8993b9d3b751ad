using UnityEngine;

public class GlobalFile : MonoBehaviour
{
}
