using UnityEngine;

public class CogSpin : MonoBehaviour
{
    private int speed = 80;

    //update cog rotation to spin
    void Update()
    {
        gameObject.transform.Rotate(0,0, speed * Time.deltaTime);
    }
}
