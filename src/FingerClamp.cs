/*
 * Each LateUpdate, passes every local Euler axis with its MinLimit and MaxLimit component through
 * Macro.MinMaxClamp and writes the results back.
 */
using UnityEngine;

public class FingerClamp : MonoBehaviour
{
    public Vector3 MinLimit;
    public Vector3 MaxLimit;

    private void LateUpdate()
    {
        var vWork = transform.localEulerAngles;
        transform.localEulerAngles = new Vector3(Macro.MinMaxClamp(vWork.x, MinLimit.x, MaxLimit.x), Macro.MinMaxClamp(vWork.y, MinLimit.y, MaxLimit.y),
            Macro.MinMaxClamp(vWork.z, MinLimit.z, MaxLimit.z));
    }
}
