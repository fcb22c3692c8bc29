/*
 * On player entry, calls Place3 on PlaceIcon, then deactivates itself so it stops triggering.
 */
using UnityEngine;

public class ProgressionTrigger3 : MonoBehaviour
{
    public PlaceIcon script;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            script.Place3();
            this.gameObject.SetActive(false);
        }
    }
}
