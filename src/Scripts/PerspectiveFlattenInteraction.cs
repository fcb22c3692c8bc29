using UnityEngine;

//script that controls breaking and rebuilding
public class PerspectiveFlattenInteraction : MonoBehaviour
{

    public enum InteractMode
    {
        Break,
        Breaking,
        Build,
    }

    //checks the map bound
    public Rect mapBounds;

    //player object
    private GameObject player;
    private PlayerCollisions playerCollisions;

    //Build or break object highlights
    public GameObject highlightBuildCube;
    public GameObject highlightBuildShelf;
    public GameObject highlightCutCube;
    public GameObject highlightCutShelf;
    public PerspectiveBreakHighlight perspectiveBreakHighlight;
    public PerspectiveBuildHighlight perspectiveBuildHighlight;

    //working variables
    private bool lastDirection = true;
    public InteractMode interactMode = InteractMode.Break;
    public GridObject.GridObjectType brokenObjectType = GridObject.GridObjectType.Shelf;
    private GameObject brokenGameObject;

    //sounds
    public AudioClip buildAudioClip;
    public AudioClip breakAudioClip;
    private AudioSource interactionAudioSource;

    // Start is called before the first frame update
    //check player collision and update highlight mode
    private void Start()
    {
        //print map bounds for checks
        Debug.Log("MAP BOUNDS ARE SET TO " + mapBounds);
        player = GameObject.FindGameObjectWithTag("Player");
        playerCollisions = GetComponentInChildren<PlayerCollisions>();

        //unparent build and break highlights
        perspectiveBuildHighlight.transform.parent = null;
        perspectiveBuildHighlight.transform.localScale = Vector3.one * 1.1f;
        perspectiveBreakHighlight.transform.parent = null;
        perspectiveBreakHighlight.transform.localScale = Vector3.one * 1.1f;

        interactionAudioSource = GetComponent<AudioSource>();
    }

    //update player collision and update highlight mode
    private void Update()
    {
        //update last facing direction
        if(Input.GetAxisRaw("Horizontal") > 0)
        {
            lastDirection = true;
        }
        else if (Input.GetAxisRaw("Horizontal") < 0)
        {
            lastDirection = false;
        }

        //update highlight location and break highlight
        highlightCutCube.SetActive(false);
        highlightCutShelf.SetActive(false);

        highlightBuildCube.SetActive(interactMode == InteractMode.Build && brokenObjectType == GridObject.GridObjectType.Cube);
        highlightBuildShelf.SetActive(interactMode == InteractMode.Build && brokenObjectType == GridObject.GridObjectType.Shelf);

        switch (interactMode)
        {
            case InteractMode.Break:
                //break colliding objects (if any)
                if(playerCollisions.collidingFlattenableObject != null)
                {
                    perspectiveBreakHighlight.transform.position = playerCollisions.collidingFlattenableObject.transform.position;
                    brokenObjectType = playerCollisions.collidingFlattenableObject.GetComponentInParent<GridObject>().gridObjectType;

                    highlightCutCube.SetActive(interactMode == InteractMode.Break && brokenObjectType == GridObject.GridObjectType.Cube && playerCollisions.collidingFlattenableObject != null);
                    highlightCutShelf.SetActive(interactMode == InteractMode.Break && brokenObjectType == GridObject.GridObjectType.Shelf && playerCollisions.collidingFlattenableObject != null);

                    //breaking an object into rebuilding mode 
                    if(Input.GetMouseButtonDown(0) && playerCollisions.collidingFlattenableObject.QueryBreak())
                    {
                        interactionAudioSource.PlayOneShot(breakAudioClip);
                        brokenGameObject = playerCollisions.collidingFlattenableObject.transform.parent.gameObject;
                        brokenGameObject.GetComponent<GridObject>().RemovePosition();

                        //all scripts and meshes disabled
                        CodeUtility.SetComponentsEnabled(false, brokenGameObject);

                        //single object is broken, affect other one
                        interactMode = InteractMode.Breaking;
                    }
                }

                break;

            case InteractMode.Build:
                //only relevant for 2d axis
                float playerRotation = transform.eulerAngles.y % 360;

                //possible rebuild location (front face or back face of the objects, which can face in two sides)
                Vector2 build2DOffset = Vector2.zero;
                if (lastDirection)
                {
                    switch ((int)playerRotation)
                    {
                        case 0:
                            build2DOffset = new Vector2(1, 0);
                            break;
                        case 90:
                            build2DOffset = new Vector2(0, -1);
                            break;
                        case 180:
                            build2DOffset = new Vector2(-1, 0);
                            break;
                        case 270:
                            build2DOffset = new Vector2(0, 1);
                            break;
                        default:
                            break;
                    }
                }
                else
                {
                    switch ((int)playerRotation)
                    {
                        case 0:
                            build2DOffset = new Vector2(-1, 0);
                            break;
                        case 90:
                            build2DOffset = new Vector2(0, 1);
                            break;
                        case 180:
                            build2DOffset = new Vector2(1, 0);
                            break;
                        case 270:
                            build2DOffset = new Vector2(0, -1);
                            break;
                        default:
                            break;
                    }
                }

                //translate 2d coordinate to 3d coordinate
                Vector3 buildLocation = new Vector3(Mathf.Round(transform.position.x + (build2DOffset.x * 1.25f)), Mathf.Round(transform.position.y), Mathf.Round(transform.position.z + (build2DOffset.y * 1.25f)));
                Vector3 buildLocationHighlight = buildLocation;
                buildLocationHighlight.y += 0.5f;

                //check hidden condition (outside of the map bounds)
                bool buildLocationHidden = (buildLocation.x < mapBounds.x || buildLocation.z < mapBounds.y || buildLocation.x > mapBounds.width || buildLocation.z > mapBounds.height);

                perspectiveBuildHighlight.highlightHidden = buildLocationHidden;
                if (!buildLocationHidden)
                {

                    //highlight build location
                    perspectiveBuildHighlight.transform.position = buildLocationHighlight;

                    //in case there is object or wall occupying required space
                    if (GridObject.LocationRegistry.ContainsKey(buildLocation)) 
                    {
                        perspectiveBuildHighlight.highlightInaccessable = true;
                    }
                    else
                    {
                        perspectiveBuildHighlight.highlightInaccessable = false;

                        //rebuilt the objects
                        if (Input.GetMouseButtonDown(0))
                        {
                            interactionAudioSource.PlayOneShot(buildAudioClip);
                            //reset components
                            CodeUtility.SetComponentsEnabled(true, brokenGameObject);


                            //move the broken object into new position and set it to have no visible projected shadow
                            brokenGameObject.transform.position = buildLocation;
                            brokenGameObject.transform.GetChild(0).gameObject.layer = LayerMask.NameToLayer("IgnoreProjector");
                            brokenGameObject.GetComponent<GridObject>().AddPosition(buildLocation);

                            //all pieces are built
                            interactMode = InteractMode.Break;
                        }
                    }
                }
                break;
        }
    }
}
