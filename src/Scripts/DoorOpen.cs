/*
 * When a Player touches the door, it swaps child 1 off and child 0 on, then returns to the main
 * menu after four seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

//script that finishes game when players walk in
public class DoorOpen : MonoBehaviour
{
    //check collision
    public void OnCollisionEnter(Collision collision) {   
        if(collision.gameObject.CompareTag("Player")) {
            StartCoroutine(FinishGame());
        }
    }

    //finish game
    IEnumerator FinishGame()
    {
        Debug.Log("TRGIIERED");
        gameObject.transform.GetChild(1).gameObject.SetActive(false);
        gameObject.transform.GetChild(0).gameObject.SetActive(true);
        // The coroutine keeps the swapped children visible for this delay before the scene loads.
        yield return new WaitForSeconds(4f);
        SceneManager.LoadScene("MainMenu");
    }


}
