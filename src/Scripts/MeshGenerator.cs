using UnityEngine;

//script that generates mesh
public class MeshGenerator : MonoBehaviour
{
    MeshFilter meshFilter;
    MeshRenderer meshRenderer;
    Mesh mesh;


    // Start is called before the first frame update
    void Start() 
    {
        meshFilter = GetComponent<MeshFilter>();
        meshRenderer = GetComponent<MeshRenderer>();

        meshRenderer.sharedMaterial = new Material(Shader.Find("Standard"));

        mesh = new Mesh();

        // Unit quad in the XY plane. Vertices go in before triangles, because triangle indices are
        // checked against the vertex count.
        mesh.vertices = new Vector3[]
        {
            new Vector3(0,0,0),
            new Vector3(1,0,0),
            new Vector3(0,1,0),
            new Vector3(1,1,0)
        };

        // Clockwise winding seen from -Z, so the quad faces a camera looking along +Z.
        mesh.triangles = new int[]
        {
            0,2,1,1,2,3
        };

        meshFilter.sharedMesh = mesh;
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
