/*
 * Sets sideCollide while inside an Obstacle-tagged trigger; leaving any trigger clears it again.
 */
using UnityEngine;

public class SideCheck : MonoBehaviour
{
    public bool sideCollide;
    private void OnTriggerStay(Collider other)
    {
        if (other.tag == "Obstacle")
            sideCollide = true;
    }

    private void OnTriggerExit(Collider other)
    {
        sideCollide = false;
    }
}
