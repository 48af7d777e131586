// Stand-in for UnityEngine.EventSystems: the UI base class and the pointer event data the host sends.
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }

    public class BaseEventData { }

    public class PointerEventData : BaseEventData
    {
        public Vector2 position { get; set; }
    }
}
