/*
 * Records the flattenable object whose trigger this collider is inside, so
 * TouchingFlattenableObject can say whether a given object is the one being touched.
 */
using UnityEngine;

public class PlayerCollisions : MonoBehaviour
{
    public PerspectiveFlattenObject collidingFlattenableObject;

    public void OnTriggerStay(Collider collider)
    {
        if (collider.gameObject.GetComponent<PerspectiveFlattenObject>() != null)
        {
            collidingFlattenableObject = collider.gameObject.GetComponent<PerspectiveFlattenObject>();
        }
    }

    public void OnTriggerExit(Collider collider)
    {
        // Leaving any trigger clears the record, whichever collider was exited.
        collidingFlattenableObject = null;
    }

    public bool TouchingFlattenableObject(PerspectiveFlattenObject perspectiveFlattenObject)
    {
        if (collidingFlattenableObject != null && collidingFlattenableObject == perspectiveFlattenObject)
            return true;
        else
            return false;
    }

}
