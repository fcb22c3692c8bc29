/*
 * Turns a flattened object into pieces that burst apart, fall and fly to the player. Shatter gives
 * every child MeshRenderer its own copy of flattenedMaterial textured with croppedTexture, hides
 * quad, shows the pieces and works out a drift direction for each, then sets splittingAmount to
 * zero. Update drifts the pieces for about 0.75 seconds and calls Drop, which turns on gravity and
 * sets moveToPlayer. FixedUpdate then shrinks each piece and steers it at the player. At zero
 * scale it destroys the piece and croppedTexture and puts the player's interaction back into Build
 * mode.
 */
using System.Collections.Generic;
using UnityEngine;

//scripts that shatters broken object into multiple quads
public class PerspectiveShatter : MonoBehaviour
{
    //public variables
    public GameObject quad;
    /// <summary>
    /// Each method walks this list by index, and pieceDirections is sized from its count when
    /// Shatter runs.
    /// </summary>
    public List<GameObject> shatteredPieces;
    public Material flattenedMaterial;

    //externally set values
    public Texture2D croppedTexture;
    public Camera flattenCamera;
    public float distanceToCamera;
    public Vector3 originalObjectPosition;
    
    //shatter projection into pieces
    public void Shatter()
    {
        foreach(MeshRenderer meshRenderer in GetComponentsInChildren<MeshRenderer>())
        {
            // Each renderer gets a new Material so setting its texture changes only that copy, not
            // the flattenedMaterial asset.
            meshRenderer.material = new Material(flattenedMaterial);
            meshRenderer.material.SetTexture("_MainTex", croppedTexture);
        }
        quad.SetActive(false);

        //calculate vector to move shattered pieces towards
        pieceDirections = new Vector3[shatteredPieces.Count];
        for(int i = 0; i < shatteredPieces.Count; i++)
        {
            GameObject shatteredPiece = shatteredPieces[i];
            shatteredPiece.SetActive(true);

            Vector3 meanVertex = Vector3.zero;
            MeshFilter meshFilter = shatteredPiece.GetComponentInChildren<MeshFilter>();
            if(meshFilter != null)
            {
                for(int v = 0; v < meshFilter.sharedMesh.vertices.Length; v++)
                {
                    meanVertex += meshFilter.sharedMesh.vertices[v].normalized;
                }
            }
            // The stored direction is the negated mean of the normalized vertex directions, minus
            // forward. Update moves along its negation, so a piece averaging (1,0,0) with forward
            // (0,0,1) stores (-1,0,-1) and drifts toward (1,0,1).
            pieceDirections[i] = -(meanVertex / meshFilter.sharedMesh.vertices.Length) + -transform.forward;
        }

        // Zero starts the timed drift in Update; -1 means idle.
        splittingAmount = 0f;
    }

    //explode quads and move towards the player
    //update method that triggers dropping animation
    private float splittingAmount = -1;
    private float splittingSpeed = 0.25f;
    private Vector3[] pieceDirections;
    private void Update()
    {
        if (splittingAmount >= 0)
        {
            // Counts the seconds since Shatter.
            splittingAmount = splittingAmount + Time.deltaTime;
            for (int i = 0; i < shatteredPieces.Count; i++)
            {
                Vector3 pieceSplit = -pieceDirections[i];
                shatteredPieces[i].transform.localPosition += pieceSplit * Time.deltaTime * splittingSpeed;
                // Pieces also rise in world space at splittingSpeed, 0.25 units per second.
                shatteredPieces[i].transform.position = shatteredPieces[i].transform.position + new Vector3(0, Time.deltaTime * splittingSpeed, 0);
            }
        }

        // After about 0.75 seconds the timer is set back to -1, so Drop runs only once per
        // Shatter.
        if (splittingAmount > 0.75f)
        {
            // trigger falling animation
            splittingAmount = -1;
            Drop();
        }
    }

    //drop shattered pieces on the floor
    private bool moveToPlayer;
    private void Drop()
    {
        for(int i = 0; i < shatteredPieces.Count; i++)
        {
            shatteredPieces[i].GetComponent<Rigidbody>().useGravity = true;
            moveToPlayer = true;
        }
    }

    //get player
    GameObject player;
    PerspectiveFlattenInteraction perspectiveFlattenInteraction;
    public void Start()
    {
        // FixedUpdate and the final mode change depend on these references, so Start must have
        // found the tagged player first.
        player = GameObject.FindGameObjectWithTag("Player");
        perspectiveFlattenInteraction = player.GetComponentInChildren<PerspectiveFlattenInteraction>();
    }

    //update physics
    public void FixedUpdate()
    {
        if (moveToPlayer)
        {
            for (int i = 0; i < shatteredPieces.Count; i++)
            {
                //track position direction and scale down
                Rigidbody shatteredPiece = shatteredPieces[i].GetComponent<Rigidbody>();
                // Scale shrinks by 6 per second, so a piece at scale 1 reaches zero after about
                // 1/6 second.
                shatteredPiece.transform.localScale = Vector3.MoveTowards(shatteredPiece.transform.localScale, Vector3.zero, Time.fixedDeltaTime * 6);
                // Velocity is overwritten on every physics step, aimed at a point 0.5 above the
                // player at a speed of 6.
                shatteredPiece.velocity = (new Vector3(player.transform.position.x, player.transform.position.y+0.5f, player.transform.position.z) - shatteredPiece.position).normalized * 6;

                if (shatteredPiece.transform.localScale == Vector3.zero)
                {
                    Destroy(shatteredPieces[i]);
                    Destroy(croppedTexture);
                    shatteredPieces[i] = null;
                    croppedTexture = null;
                    // Once a piece reaches zero scale, the player's interaction switches to Build.
                    perspectiveFlattenInteraction.interactMode = PerspectiveFlattenInteraction.InteractMode.Build;
                    moveToPlayer = false;
                }
            }
        }
    }
}
