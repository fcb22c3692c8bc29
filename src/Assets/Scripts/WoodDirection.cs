using UnityEngine;

public class WoodDirection : MonoBehaviour
{
    // Start is called before the first frame update
    void Start()
    {
        switch (Random.Range(0, 3))
        {
            case 0:
                break;
            case 1:
                transform.Rotate(0, 90, 0);
                break;
            case 2:
                transform.Rotate(0, 0, 90);
                break;
        }

    }
}
