// Stands in for Unity's uGUI and event system types the scripts name: Graphic/Image, IDropHandler/PointerEventData.
namespace UnityEngine.UI
{
    public partial class Graphic : MonoBehaviour
    {
        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;
    }

    public partial class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }
}

namespace UnityEngine.EventSystems
{
    public partial class PointerEventData { }

    public partial interface IDropHandler
    {
        void OnDrop(PointerEventData eventData);
    }
}
