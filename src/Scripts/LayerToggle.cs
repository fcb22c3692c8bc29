using UnityEngine;

//script that layer toggles to prevent raycasting from PlayerController in the Perspective Break mode
public class LayerToggle : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
