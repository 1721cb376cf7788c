// Stands in for UnityEngine.BoxCollider, the 3D box the UI's buttons and covers take taps with: it keeps its box.
namespace UnityEngine
{
    public class BoxCollider : Component
    {
        public bool enabled { get; set; } = true;

        public Vector3 center { get; set; }

        public Vector3 size { get; set; } = new Vector3(1f, 1f, 1f);
    }
}
