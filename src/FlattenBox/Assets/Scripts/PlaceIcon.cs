using UnityEngine;

//script that places icons in the triangle place that exist in the main menu background
public class PlaceIcon : MonoBehaviour
{
    public bool one = false;
    public bool two = false;
    public bool three = false;
    public bool four = false;
    public GameObject door;

    //start
    public void Start()
    {
        one = false;
        two = false;
        three = false;
        four = false;
        door.SetActive(false);
    }
    
    //update
    public void Update()
    {
        if(one && two && three && four)
        {
            door.SetActive(true);
        }
    }

    //place icon1
    public void Place1()
    {
        Debug.Log("Place1 triggered");
        gameObject.transform.GetChild(1).gameObject.SetActive(true);
        one = true;

    }

    //place icon2
    public void Place2()
    {
        Debug.Log("Place2 triggered");
        gameObject.transform.GetChild(2).gameObject.SetActive(true);
        two = true;

    }

    //place icon3
    public void Place3()
    {
        Debug.Log("Place3 triggered");
        gameObject.transform.GetChild(3).gameObject.SetActive(true);
        three = true;

    }

    //place icon4
    public void Place4()
    {
        Debug.Log("Place4 triggered");
        gameObject.transform.GetChild(4).gameObject.SetActive(true);
        four = true;

    }
}
