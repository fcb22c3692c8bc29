/*
 * Gives each cardboard piece a random starting turn of 0, 90, 180 or -90 degrees about x.
 */
using UnityEngine;

public class CardboardDirection : MonoBehaviour
{
    //rotate cardboard piece to random direction
    void Start()
    {
        Random.Range(0, 2);
        // The integer Range excludes 4, so it returns 0 to 3, and 0 leaves the piece unrotated.
        switch(Random.Range(0, 4))
        {
            case 1:
                transform.Rotate(90, 0, 0);
                break;
            case 2:
                transform.Rotate(180, 0, 0);
                break;
            case 3:
                transform.Rotate(-90, 0, 0);
                break;
            default:        //by default, don't rotate
                break;
        }
    }
}
