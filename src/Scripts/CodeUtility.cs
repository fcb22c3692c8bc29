/*
 * Switches every MonoBehaviour, MeshRenderer and Collider on a GameObject and its children on or
 * off together. This hides a broken object and stops it from working, and the same call later
 * brings it back.
 */
using UnityEngine;

public class CodeUtility
{
    //enable / disable all objects in a hierarchy
    public static void SetComponentsEnabled(bool enabled, GameObject gameObject)
    {
        // Scripts are switched first, then renderers, then colliders.
        MonoBehaviour[] monoBehaviours = gameObject.GetComponentsInChildren<MonoBehaviour>();
        foreach (MonoBehaviour script in monoBehaviours)
        {
            script.enabled = enabled;
        }

        MeshRenderer[] meshRenderers = gameObject.GetComponentsInChildren<MeshRenderer>();
        foreach (MeshRenderer meshRenderer in meshRenderers)
        {
            meshRenderer.enabled = enabled;
        }
        Collider[] colliders = gameObject.GetComponentsInChildren<Collider>();
        foreach (Collider collider in colliders)
        {
            collider.enabled = enabled;
        }
    }
}
