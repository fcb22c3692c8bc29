using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

//script that controls main menu and its UI
public class MainMenu : MonoBehaviour
{
    public GameObject fadeToBlackGO;
    public Image fadeToBlack;

    public enum MenuState { Normal, Start, Quit};
    MenuState menuState = MenuState.Normal;

    //start button and a function that start game if button is pressed
    public void startButton()
    {
        if(menuState == MenuState.Normal)
        {
            menuState = MenuState.Start;
        }
    }

    //quit game if button is pressed
    public void quitButton()
    {
        if(menuState == MenuState.Normal)
        {
            menuState = MenuState.Quit;
        }
    }

    //forward to credit scene if button is pressed
    public void creditsButton()
    {
        if(menuState == MenuState.Normal)
        {
            SceneManager.LoadScene("Credits");
        }
    }

    // Start is called before the first frame update
    //set fade to black function to true
    public void Start()
    {
        fadeToBlack = fadeToBlackGO.GetComponent<Image>();
    }

    // Update is called once per frame
    //update method that performs game starts and quit as well as fade in out animation
    public void Update()
    {
        if(menuState != MenuState.Normal)
        {
            fadeToBlackGO.SetActive(true);
            Color newColor = fadeToBlack.color;
            newColor.a = Mathf.MoveTowards(newColor.a,1,Time.deltaTime);
            fadeToBlack.color = newColor;
            if(newColor.a >= 1)
            {
                switch(menuState)
                {
                    case MenuState.Start:
                        SceneManager.LoadScene("Building");
                        break;
                    case MenuState.Quit:
                        Application.Quit();
                        break;
                }
            }
        }
        else
        {
            fadeToBlackGO.SetActive(false);
        }
    }
}
