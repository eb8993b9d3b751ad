/*
 * Inspector-button helpers that store object1 minus object2 as a position and Euler-angle offset
 * in the serialized posOffset and rotOffset fields, either in local or in world space.
 */
using NaughtyAttributes;
using UnityEngine;

public class OffsetCalcEditor : MonoBehaviour
{
    [SerializeField] private GameObject    object1;
    [SerializeField] private GameObject    object2;
    [SerializeField] private Vector3       posOffset;
    [SerializeField] private Vector3       rotOffset;
    
    [Button]
    void CalcLocalOffset()
    {
        posOffset = object1.transform.localPosition    - object2.transform.localPosition   ;
        // Angles are subtracted per axis without wrapping, so 10 minus 350 gives -340, not 20.
        rotOffset = object1.transform.localEulerAngles - object2.transform.localEulerAngles;
    }
    
    [Button]
    void CalcOffset() 
    {
        posOffset = object1.transform.position    - object2.transform.position   ;
        rotOffset = object1.transform.eulerAngles - object2.transform.eulerAngles;
    }
}
