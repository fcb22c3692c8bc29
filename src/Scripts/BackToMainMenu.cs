using UnityEngine;
using UnityEngine.SceneManagement;

public class BackToMainMenu : MonoBehaviour
{
    //switch to main menu scene
    public void SwitchToMainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
