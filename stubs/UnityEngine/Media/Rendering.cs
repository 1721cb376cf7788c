// Stands in for Unity's rendering components and assets: they keep their state and draw nothing.
namespace UnityEngine
{
    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }

    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class Texture : Object { }

    public class Texture2D : Texture { }

    public class Sprite : Object { }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public int sortingOrder { get; set; }
        public string sortingLayerName { get; set; } = "Default";
        public Material material { get; set; } = new Material();
        /// <summary>
        /// Unlike Unity, reading material gives no copy for this renderer: material and
        /// sharedMaterial are one object.
        /// </summary>
        public Material sharedMaterial { get => material; set => material = value; }
        /// <summary>
        /// Unlike Unity, no camera is consulted: visible means only an enabled renderer on an
        /// active object.
        /// </summary>
        public bool isVisible => enabled && gameObject.activeInHierarchy;
    }

    public class MeshRenderer : Renderer { }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }

    public class ParticleSystem : Component
    {
        float stopAt = -1f;
        public float duration { get; set; } = 1f;
        public bool loop { get; set; }

        public bool isPlaying => stopAt >= 0f && (loop || Time.time < stopAt);

        public void Play() => stopAt = Time.time + duration;

        public void Stop() => stopAt = -1f;

        public void Clear() { }
    }
}
