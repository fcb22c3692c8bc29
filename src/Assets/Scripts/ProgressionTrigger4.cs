/*
 * On player entry, calls Place4 on PlaceIcon, then deactivates itself so it stops triggering.
 */
using UnityEngine;

public class ProgressionTrigger4 : MonoBehaviour
{
    public PlaceIcon script;
    private void OnTriggerEnter(Collider other)
    {
        if (other.CompareTag("Player"))
        {
            script.Place4();
            this.gameObject.SetActive(false);
        }
    }
}
