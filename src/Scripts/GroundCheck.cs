using UnityEngine;

//script that stores check if they are grounded
public class GroundCheck : MonoBehaviour
{
    public bool isGrounded;
    
    //stay it is grounded
    private void OnTriggerStay(Collider other)
    {
        if(other.tag == "Obstacle") {
            isGrounded = true;
        }
    }

    //exit if not grounded
    private void OnTriggerExit(Collider other)
    {
        isGrounded = false;
    }
}
