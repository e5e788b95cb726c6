using UnityEngine;

public class DestroyByBoundary : MonoBehaviour
{
    // rogue enemies will be destroyed without points
    private void OnTriggerExit(Collider other)
    {
        // Every collider leaving this trigger is destroyed, not only enemies.
        Destroy(other.gameObject);
    }
}
