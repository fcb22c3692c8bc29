using UnityEngine;

//script that highlights what is breakable with transparent scissors
public class PerspectiveBreakHighlight : MonoBehaviour
{
    public Material highlightOverlayMaterial;
    public Texture2D tex_openScissors;
    public Texture2D tex_closedScissors;

    private float time;
    private bool scissorsOpen;

    //enable timer
    private void OnEnable()
    {
        time = 0f;
    }

    //change texture every 0.5 time
    private void Update()
    {
        time += Time.deltaTime;
        if(time > 0.5f)
        {
            scissorsOpen = !scissorsOpen;
            time = 0;
        }
        highlightOverlayMaterial.SetTexture("_MainTex", scissorsOpen ? tex_openScissors : tex_closedScissors);
    }
}
