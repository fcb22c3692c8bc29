/*
 * On player entry, calls Place2 on PlaceIcon, then deactivates itself so it stops triggering.
 */
using UnityEngine;

public class ProgressionTrigger2 : MonoBehaviour
{
    public PlaceIcon script;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            script.Place2();
            this.gameObject.SetActive(false);
        }
    }
}
