// Stands in for UnityEngine.UI and UnityEngine.EventSystems as the game uses them: a Button that keeps
// its interactable state, and the pointer handler interfaces.
namespace UnityEngine.UI
{
    public class Button : Behaviour
    {
        public bool interactable { get; set; } = true;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position { get; set; }
    }

    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }
}
