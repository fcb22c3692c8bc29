using System.Collections.Generic;
using UnityEngine;

public class GridObject : MonoBehaviour
{

    //location registry to store position
    public static Dictionary<Vector3, GridObject> LocationRegistry;


    //position to help object move
    private Vector3 previousPosition;

    //grid object type
    public GridObjectType gridObjectType;

    //object type
    public enum GridObjectType
    {
        Shelf,
        Cube,
        Objective,
    }

    //start
    private void Start()
    {
        //location registry is empty -> add new registry
        if(LocationRegistry == null)
        {
            LocationRegistry = new Dictionary<Vector3, GridObject>();
        }
        //add location to registry
        AddPosition(transform.position);
    }

    //remove position function
    public void RemovePosition()
    {
        LocationRegistry.Remove(previousPosition);
    }

    //add position to registry
    public void AddPosition(Vector3 position)
    {
        previousPosition = new Vector3(Mathf.Round(position.x), Mathf.Round(position.y), Mathf.Round(position.z));
        LocationRegistry.Add(previousPosition, this);
    }

    //update position of object
    public void UpdatePosition(Vector3 newPosition)
    {
        if(previousPosition != newPosition)
        {
            RemovePosition();
            AddPosition(newPosition);
            return;
        }
        else
        {
            return;
        }
    }

    //destroy object and remove its position
    public void OnDestroy()
    {
        RemovePosition();
    }

}
