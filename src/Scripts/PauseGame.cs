/*
 * Escape toggles the pause menu, but only while the player is not dead. Touching a Hazard trigger
 * marks the player dead, opens the menu and deactivates this object.
 */
using UnityEngine;

public class PauseGame : MonoBehaviour
{
    public bool paused;
    public bool isDead;
    public GameObject menu;

    // Start is called before the first frame update
    void Start()
    {
        // GameObject.Find only returns active objects, so the canvas must be active when the scene
        // starts.
        menu = GameObject.Find("Pause Menu Canvas");
        menu.SetActive(false);

        paused = false;
        isDead = false;
    }

    // Update is called once per frame
    void Update()
    {
        if(Input.GetKeyDown("escape") && !isDead)
        {
            TogglePause();
        }
        
    }

    void OnTriggerEnter(Collider other) 
    {
        if(other.tag == "Hazard")
        {
            isDead = true;
            paused = true;
            menu.SetActive(true);
            // Once the object is inactive, Update no longer runs, so Escape cannot close the menu.
            gameObject.SetActive(false);
        }
    }

    void TogglePause()
    {
        if(paused == false)
        {
            menu.SetActive(true);
            paused = true;
        }
        else
        {
            menu.SetActive(false);
            paused = false;
        }
    }
}
