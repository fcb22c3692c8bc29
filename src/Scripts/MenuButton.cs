using UnityEngine;

//script that controls the button animation
public class MenuButton : MonoBehaviour
{
    private bool buttonAnimation = false;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    //normal update method
    void Update()
    {
        
    }

    //function that is performaned when mouse is clicked on button
    void OnMouseDown()
    {
        Debug.Log("Click");
    }

    //function that is performed when mouse is over button
    void OnMouseOver()
    {
    }

    //function that is performed when mouse enter button area
    void OnMouseEnter()
    {
        buttonAnimation = true;
        Debug.Log("Enter");
    }

    //function that is performed when mouse leave button area
    void OnMouseExit()
    {
        buttonAnimation = false;
        Debug.Log("Exit");
    }
}
