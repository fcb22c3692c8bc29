using UnityEngine;
using UnityEngine.UIElements;

//ensure the object this is attached to this has a Button component
[RequireComponent(typeof(Button))]
public class ClickToOpenHyperlink : MonoBehaviour
{
    //string url
    public string URL;

    //Open URL function
    public void OpenURLLink()
    {
        Application.OpenURL(URL);
    }
}
