/*
 * On player entry, calls Place1 on PlaceIcon, then deactivates itself so it stops triggering.
 */
using UnityEngine;

public class ProgressionTrigger : MonoBehaviour
{
    public PlaceIcon script;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            script.Place1();
            this.gameObject.SetActive(false);
        }
    }
}
