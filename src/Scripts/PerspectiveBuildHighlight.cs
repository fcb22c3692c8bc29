/*
 * Fades the build highlight material's alpha toward a target each frame, or hides it at once.
 */
using UnityEngine;

//script that highlights transparency
public class PerspectiveBuildHighlight : MonoBehaviour
{
    public Material highlightMaterial;
    public bool highlightInaccessable = false;
    public bool highlightHidden = false;

    //update highlight
    private void Update()
    {
        Color matColor = highlightMaterial.color;
        if(highlightHidden)
        {
            matColor.a = 0f;
        }
        else
        {
            // Alpha moves 2 per second, so going from 0 to 0.3 takes 0.15 seconds.
            matColor.a = Mathf.MoveTowards(matColor.a, highlightInaccessable ? 0.1f : 0.3f, Time.deltaTime * 2);
        }
        highlightMaterial.color = matColor;
    }
}
