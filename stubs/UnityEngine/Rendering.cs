// Stand-in for the Unity engine, written from this project's calls: the camera, renderers, text
// meshes and particles. Nothing is drawn; Host lists what would be seen.

namespace UnityEngine
{
    /// <summary>
    /// An orthographic camera looking down the Y axis from its position; orthographicSize is half
    /// the height it sees. Screen x follows world x, screen y follows world z (origin bottom left)
    /// and screen z is the depth below the camera.
    /// </summary>
    public class Camera : Component
    {
        public float orthographicSize { get; set; }

        public Camera()
        {
            orthographicSize = 5f;
        }

        private float PixelsPerUnit
        {
            get { return Screen.height / (2f * orthographicSize); }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(Screen.width / 2f + (position.x - eye.x) * PixelsPerUnit,
                               Screen.height / 2f + (position.z - eye.z) * PixelsPerUnit,
                               eye.y - position.y);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 eye = transform.position;
            return new Vector3(eye.x + (position.x - Screen.width / 2f) / PixelsPerUnit,
                               eye.y - position.z,
                               eye.z + (position.y - Screen.height / 2f) / PixelsPerUnit);
        }
    }

    public class Renderer : Component
    {
        internal Color color = new Color(1f, 1f, 1f, 1f);

        /// <summary>
        /// Each renderer has a material of its own.
        /// </summary>
        public Material material
        {
            get { return new Material(this); }
        }
    }

    public class Material
    {
        private readonly Renderer _renderer;

        internal Material(Renderer renderer)
        {
            _renderer = renderer;
        }

        public Color color
        {
            get { return _renderer.color; }
            set { _renderer.color = value; }
        }
    }

    public class TextMesh : Component
    {
        public string text { get; set; }
    }

    public class ParticleEmitter : Component
    {
        public bool emit { get; set; }
    }

    public class ParticleAnimator : Component
    {
        public bool autodestruct { get; set; }
    }

    public class GUISkin : Object
    {
    }

    public class Texture : Object
    {
    }
}
