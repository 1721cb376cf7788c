// Stands in for UnityEngine.Camera: an orthographic camera at its transform, looking along +z, mapping screen pixels to world points.
using System.Linq;

namespace UnityEngine
{
    public class Camera : Behaviour
    {
        public bool orthographic { get; set; } = true;

        /// <summary>Half the view's height in world units.</summary>
        public float orthographicSize { get; set; } = 5f;

        /// <summary>The first enabled camera tagged "MainCamera", else the first enabled camera, else null.</summary>
        public static Camera main
        {
            get
            {
                var cameras = Engine.Live<Camera>().Where(c => c.enabled).ToList();
                return cameras.FirstOrDefault(c => c.CompareTag("MainCamera")) ?? cameras.FirstOrDefault();
            }
        }

        float UnitsPerPixel => 2f * orthographicSize / Screen.height;

        /// <summary>Screen pixels (origin bottom left) to world; z is the distance in front of the camera.</summary>
        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                c.x + (position.x - Screen.width * 0.5f) * UnitsPerPixel,
                c.y + (position.y - Screen.height * 0.5f) * UnitsPerPixel,
                c.z + position.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 c = transform.position;
            return new Vector3(
                (position.x - c.x) / UnitsPerPixel + Screen.width * 0.5f,
                (position.y - c.y) / UnitsPerPixel + Screen.height * 0.5f,
                position.z - c.z);
        }
    }
}
