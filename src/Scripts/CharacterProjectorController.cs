using UnityEngine;

//make this script require the Projector component.
[RequireComponent( typeof(Projector) )]
public class CharacterProjectorController : MonoBehaviour
{
    private PlayerController playerController;
    private Projector projector;

    //when facing right mode, direction shift
    public float rightOffset;

    private bool lastDirection = true;

    //projector directions (to shift the projector X offset and mirror the texture)
    public float leftMultiplier = -1f;
    public float leftOffset = 0.4f;
    public float rightMultiplier = 1f;

    //when the script is loaded ...
    public void Start()
    {
        //... get the PlayerController script in the parent ...
        playerController = GetComponentInParent<PlayerController>();
        //... and get the Projector component attached to this same game object.
        projector = GetComponent<Projector>();
    }

    private void Update()
    {
        switch( playerController.currentFacingRotation )
        {
            case PlayerFacingRotation.north:
                projector.ignoreLayers = ~(1 << LayerMask.NameToLayer("NorthProjectionWall"));
                break;

            case PlayerFacingRotation.east:
                projector.ignoreLayers = ~(1 << LayerMask.NameToLayer("EastProjectionWall"));
                break;

            case PlayerFacingRotation.south:
                projector.ignoreLayers = ~(1 << LayerMask.NameToLayer("SouthProjectionWall"));
                break;

            case PlayerFacingRotation.west:
                projector.ignoreLayers = ~(1 << LayerMask.NameToLayer("WestProjectionWall"));
                break;
        }

        
        if( Input.GetAxisRaw("Horizontal") > 0 )
        {
            lastDirection = true;
        }
        else if(Input.GetAxisRaw("Horizontal") < 0)
        {
            lastDirection = false;
        }

        //throughout, material properties can't be directly altered (they return copies) so instantiated variables must be used to alter and save the changes
        var proj_material = projector.material;
        proj_material.SetFloat("_XMultiplier", lastDirection ? rightMultiplier : leftMultiplier );
        proj_material.SetFloat("_XOffset", lastDirection ? rightOffset : leftOffset);
        projector.material = proj_material;
    }
}
