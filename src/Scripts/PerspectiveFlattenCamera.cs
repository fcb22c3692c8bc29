using UnityEngine;

//script that enable flatten camera on specific objects
public class PerspectiveFlattenCamera : MonoBehaviour
{
    //flatten camera
    [HideInInspector]
    public Camera flattenCamera;

    //flatten function which target texture rendered in camera and reference the colour back to cropped texture
    public void FlattenObject(PerspectiveFlattenObject flattenedObject)
    {
        //only if flatten objects are in layer (that has flattenable objects)
        if (flattenedObject.gameObject.layer == LayerMask.NameToLayer("FlattenableObject"))
        {

            //set target texture to render texture
            RenderTexture renderTexture = new RenderTexture(flattenCamera.pixelWidth, flattenCamera.pixelHeight, 24);
            flattenCamera.targetTexture = renderTexture;
            // ReadPixels reads from the active RenderTexture, so it must be set before the read.
            RenderTexture.active = renderTexture;

            //set cropped texture into rendertexture
            Texture2D fullTexture = new Texture2D(flattenCamera.pixelWidth, flattenCamera.pixelHeight, TextureFormat.RGBA32, false);
            flattenCamera.Render();
            fullTexture.ReadPixels(new Rect(0, 0, flattenCamera.pixelWidth, flattenCamera.pixelHeight), 0, 0, false);
            fullTexture.Apply();

            //reference cropped texture back to camera (in accordance to camera's height and x's width
            Rect croppedTextureScreenRect = new Rect(-1, -1, -1, -1);
            foreach (Vector3 vertex in flattenedObject.meshFilter.sharedMesh.vertices)
            {
                // Screen coordinates have a bottom-left origin, matching the pixel coordinates of
                // ReadPixels and GetPixels.
                Vector2 screenPos = flattenCamera.WorldToScreenPoint(flattenedObject.transform.TransformPoint(vertex));

                if(croppedTextureScreenRect.x == -1 || screenPos.x < croppedTextureScreenRect.x)
                {
                    croppedTextureScreenRect.x = screenPos.x;
                }
                if (croppedTextureScreenRect.y == -1 || screenPos.y < croppedTextureScreenRect.y)
                {
                    croppedTextureScreenRect.y = screenPos.y;
                }
                if (croppedTextureScreenRect.width == -1 || screenPos.x > croppedTextureScreenRect.width)
                {
                    croppedTextureScreenRect.width = screenPos.x;
                }
                if (croppedTextureScreenRect.height == -1 || screenPos.y > croppedTextureScreenRect.height)
                {
                    croppedTextureScreenRect.height = screenPos.y;
                }
            }
            // Turns the maxima into sizes. Example: vertices spanning x 100 to 300 give x 100 and
            // width 200.
            croppedTextureScreenRect.width = croppedTextureScreenRect.width - croppedTextureScreenRect.x;
            croppedTextureScreenRect.height = croppedTextureScreenRect.height - croppedTextureScreenRect.y;

            Texture2D croppedTexture = new Texture2D((int)croppedTextureScreenRect.width, (int)croppedTextureScreenRect.height, TextureFormat.RGBA32, false);
            croppedTexture.SetPixels(fullTexture.GetPixels((int)croppedTextureScreenRect.x, (int)croppedTextureScreenRect.y, (int)croppedTextureScreenRect.width, (int)croppedTextureScreenRect.height));
            croppedTexture.Apply();


            //destroy unnecessary textures
            RenderTexture.active = null;
            flattenCamera.targetTexture = null;
            Destroy(renderTexture);
            Destroy(fullTexture);

            //attach cropped texture back
            flattenedObject.croppedTexture = croppedTexture;
            flattenedObject.croppedRect = croppedTextureScreenRect;
        }
        else
        {
            Debug.LogError("GameObject is not in layer \"FlattenableObject\"!");
        }
    }

    //start
    private void Start()
    {
        flattenCamera = GetComponent<Camera>();
    }
}
