using UnityEngine;
using UnityEngine.SceneManagement;

//script that performa scene transfer
public class PauseMenu : MonoBehaviour
{
    //scene loader
    public void RestartScene()
    {
        SceneManager.LoadScene("Building");
    }

    //scene loader
    public void MainMenu()
    {
        SceneManager.LoadScene("MainMenu");
    }
}
