/*
 * When the player is touching this object, QueryBreak moves it to the flattenable layer, hands it
 * to the flatten camera and then breaks it. Break only goes ahead if croppedTexture and
 * croppedRect have been set since Start cleared them. It then hides the object and spawns the
 * shattered prefab, placed and sized to cover the cropped screen rectangle at the distance of the
 * object's nearest vertex from the camera.
 */
using UnityEngine;

[RequireComponent(typeof(Collider))]
[RequireComponent(typeof(MeshFilter))]
[RequireComponent(typeof(MeshRenderer))]
public class PerspectiveFlattenObject : MonoBehaviour
{

    //object cropped texture
    public Texture2D croppedTexture;
    public Rect croppedRect;
    public GameObject shatteredProjectionPrefab; //shattered object prefab -> transition before breaking full
    public MeshFilter meshFilter; //mesh
    private MeshRenderer meshRenderer; //mesh renderer

    //flatten camera
    private PerspectiveFlattenCamera perspectiveFlattenCamera;

    //start
    private void Start()
    {
        croppedTexture = null;
        croppedRect = Rect.zero;
        meshFilter = GetComponent<MeshFilter>();
        meshRenderer = GetComponent<MeshRenderer>();
        // Uses the first object tagged FlattenCamera; indexing the empty array throws if no such
        // object exists.
        perspectiveFlattenCamera = GameObject.FindGameObjectsWithTag("FlattenCamera")[0].GetComponent<PerspectiveFlattenCamera>();
    }

    //break object
    public bool QueryBreak()
    {
        GameObject player = GameObject.FindGameObjectWithTag("Player");

        // Breaking is refused when there is no Player-tagged object or it is not touching this
        // object.
        if(player != null && player.GetComponentInChildren<PlayerCollisions>().TouchingFlattenableObject(this))
        {
            gameObject.layer = LayerMask.NameToLayer("FlattenableObject");

            perspectiveFlattenCamera.FlattenObject(this);
            Break();
            return true;
        } 
        else
        {
            return false;
        }
    }

    //check if flattenable
    public bool IsObjectFlattenable()
    {
        // All three must hold: the layer set in QueryBreak, a texture, and a rect other than
        // Rect.zero.
        return gameObject.layer == LayerMask.NameToLayer("FlattenableObject") && croppedTexture != null && croppedRect != Rect.zero;
    }

    //break function
    private void Break()
    {
        if (IsObjectFlattenable())
        {
            gameObject.GetComponent<Collider>().enabled = false;
            meshRenderer.enabled = false;

            //set cropped size
            float croppedRatio = (float)croppedTexture.width / croppedTexture.height;

            //determine true distance from camera and check distance if is valid
            float trueDistance = -1;
            foreach (Vector3 vertex in meshFilter.mesh.vertices)
            {
                float distance = Vector3.Distance(transform.TransformPoint(vertex), perspectiveFlattenCamera.transform.position);
                // Distances are never negative, so the -1 sentinel is always replaced by the first
                // vertex; vertices at 3 and 5 units leave 3.
                if (trueDistance == -1 || distance < trueDistance)
                {
                    trueDistance = distance;
                }
            }

            //position and scale of texture
            Vector3 lowerWorldPosition = perspectiveFlattenCamera.flattenCamera.ScreenToWorldPoint(new Vector3(croppedRect.x, croppedRect.y, trueDistance));
            // Both rect corners are projected to the same depth, so the world box matches the
            // screen rect at that distance.
            Vector3 upperWorldPosition = perspectiveFlattenCamera.flattenCamera.ScreenToWorldPoint(new Vector3(croppedRect.x + croppedRect.width, croppedRect.y + croppedRect.height, trueDistance));
            Vector3 worldCenter = (lowerWorldPosition + upperWorldPosition) / 2;
            float trueHeight = lowerWorldPosition.y - upperWorldPosition.y;

            //instantiate shattered prefab and set information up
            GameObject shatteredProjection = Instantiate(shatteredProjectionPrefab);
            // Height comes from the world box and width from the texture's aspect ratio; a 200x100
            // texture (ratio 2) with trueHeight -1.5 gives scale (3.03, 1.515, 1.515).
            shatteredProjection.transform.localScale = new Vector3(1.01f * croppedRatio, 1.01f, 1.01f) * Mathf.Abs(trueHeight);
            shatteredProjection.transform.position = worldCenter;

            shatteredProjection.transform.rotation = Quaternion.LookRotation(-perspectiveFlattenCamera.transform.up, -perspectiveFlattenCamera.transform.forward);
            PerspectiveShatter perspectiveShatter = shatteredProjection.GetComponent<PerspectiveShatter>();
            perspectiveShatter.croppedTexture = croppedTexture;
            perspectiveShatter.flattenCamera = perspectiveFlattenCamera.flattenCamera;
            perspectiveShatter.distanceToCamera = trueDistance;
            perspectiveShatter.originalObjectPosition = transform.position;
            // Shatter is called last, after every field it is handed has been assigned.
            perspectiveShatter.Shatter();
        }
        else
        {
            Debug.LogError("An attempt was made to flatten an illegible FlattenableObject!");
        }
    }
}
