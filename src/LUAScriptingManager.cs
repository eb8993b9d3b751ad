using UnityEngine;

public class LUAScriptingManager : MonoBehaviour 
{

}
