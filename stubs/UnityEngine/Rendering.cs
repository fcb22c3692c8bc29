// Stand-in for the Unity engine (not Unity's code): cameras, textures, materials, meshes, lights, sound and UI.
// The renderer is not rebuilt: rendering draws nothing; textures keep their pixels and components keep what the scripts set.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    //perspective camera of pixelWidth x pixelHeight pixels
    public class Camera : Behaviour
    {
        /// <summary>
        /// Always returns a new shader with the given name, whereas Unity's Shader.Find returns
        /// null for a shader it cannot find.
        /// </summary>
        public float fieldOfView = 60;
        public int pixelWidth = 640;
        public int pixelHeight = 360;
        public RenderTexture targetTexture;

        float Focal => pixelHeight / 2f / (float)Math.Tan(fieldOfView * Math.PI / 360);

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            Vector3 l = Quaternion.Inverse(transform.rotation) * (p - transform.position);
            return new Vector3(pixelWidth / 2f + l.x * Focal / l.z, pixelHeight / 2f + l.y * Focal / l.z, l.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 s)
        {
            var l = new Vector3((s.x - pixelWidth / 2f) * s.z / Focal, (s.y - pixelHeight / 2f) * s.z / Focal, s.z);
            return transform.position + transform.rotation * l;
        }

        /// <summary>
        /// Draws nothing, whereas Unity renders the camera's view into targetTexture or onto the
        /// screen.
        /// </summary>
        public void Render()
        {
        }
    }

    public enum TextureFormat
    {
        RGBA32,
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
        Color[] pixels;

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            pixels = new Color[width * height];
        }

        //the block's rows, bottom first
        public Color[] GetPixels(int x, int y, int blockWidth, int blockHeight)
        {
            var block = new Color[blockWidth * blockHeight];
            for (int row = 0; row < blockHeight; row++)
            {
                Array.Copy(pixels, (y + row) * width + x, block, row * blockWidth, blockWidth);
            }
            return block;
        }

        public void SetPixels(Color[] colors) => colors.CopyTo(pixels, 0);

        /// <summary>
        /// Leaves the pixels unchanged, whereas Unity copies them from the active render target.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY, bool recalculateMipMaps)
        {
        }

        public void Apply()
        {
        }
    }

    public class RenderTexture : Texture
    {
        public static RenderTexture active;

        public RenderTexture(int width, int height, int depth)
        {
            this.width = width;
            this.height = height;
        }
    }

    public class Shader : Object
    {
        public static Shader Find(string name) => new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;
        public Color color;
        public readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public Material(Shader shader)
        {
            this.shader = shader;
        }

        public Material(Material source)
        {
            shader = source.shader;
            color = source.color;
            values = new Dictionary<string, object>(source.values);
        }

        public void SetTexture(string property, Texture texture) => values[property] = texture;
        public void SetFloat(string property, float value) => values[property] = value;
        public override string ToString() => $"{shader?.name} {color} {string.Join(" ", values)}";
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;

        /// <summary>
        /// Returns the shared mesh itself, whereas Unity's getter makes a copy owned by this filter
        /// and returns that.
        /// </summary>
        public Mesh mesh
        {
            get => sharedMesh;
            set => sharedMesh = value;
        }
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial;

        public Material material
        {
            get => sharedMaterial;
            set => sharedMaterial = value;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class Light : Behaviour
    {
        public float spotAngle = 30;
        public float intensity = 1;
    }

    public class Projector : Behaviour
    {
        public int ignoreLayers;
        public Material material;
    }

    public class Animator : Behaviour
    {
        public readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value) => bools[name] = value;
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        /// <summary>
        /// Prints the clip's name instead of playing it, so a played sound shows up as a console
        /// line.
        /// </summary>
        public void PlayOneShot(AudioClip clip) => Console.WriteLine("PlayOneShot " + clip.name);
    }
}

namespace UnityEngine.UI
{
    public class Image : Behaviour
    {
        public Color color;
    }
}

namespace UnityEngine.UIElements
{
    //a clickable button and the action that a click runs
    public class Button : Component
    {
        public Action clicked;
    }
}
