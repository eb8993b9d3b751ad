/*
 * Judges each object entering this trigger: when Good is set, only an object whose ReferenceSaver
 * points at the conveyor belt's SpawnGood counts as correct; when Good is cleared, only other
 * objects do. Correct objects are destroyed, and a wrong one fails the level at the current time.
 */
using GILES;
using UnityEngine;

public class CheckPlacement : MonoBehaviour 
{
    public bool Good = true;

    private void OnTriggerEnter(Collider other)
    {
        // Colliders carrying HackedHand on themselves are skipped, so the hand never triggers a
        // verdict.
        if (other && other.GetComponentInParent<ReferenceSaver>() && !other.GetComponent<HackedHand>())
        {
            ReferenceSaver rs = other.GetComponentInParent<ReferenceSaver>();
            if (rs.Reference == pb_MonoBehaviourSingleton<ConveyorBeltManager>.instance.SpawnGood && Good)
            {
                Debug.Log("CheckPlacement: OK!");
                Destroy(rs.gameObject);
            }
            else if (rs.Reference != pb_MonoBehaviourSingleton<ConveyorBeltManager>.instance.SpawnGood && !Good)
            {
                Debug.Log("CheckPlacement: OK!");
                Destroy(rs.gameObject);
            }
            else
            {
                Debug.Log("CheckPlacement: Fail!");
                pb_MonoBehaviourSingleton<MiscLogicManager>.instance.LevelFailed(Time.time);
            }
                
        }
    }
}
