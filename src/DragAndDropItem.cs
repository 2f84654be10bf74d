using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//在拖曳物件上使用。
/// <summary>
/// The item that DragAndDropCell holds. While one item is dragged, draggedItem, sourceCell and the
/// shared icon describe the drag, and every cell hears the start and end events.
/// </summary>
public class DragAndDropItem : MonoBehaviour
{
    public delegate void DragEvent(DragAndDropItem item);
    public static event DragEvent OnItemDragStartEvent;     //拖曳開始
    public static event DragEvent OnItemDragEndEvent;       //拖曳結束

    public static DragAndDropItem draggedItem;  //拖曳中的物件
    public static GameObject icon;              //跟著指標的圖示
    public static DragAndDropCell sourceCell;   //拖曳物所在格子

    bool raycastTarget = true;

    public void OnBeginDrag(PointerEventData eventData)
    {
        // An item that does not take raycasts cannot be picked up (another item is being dragged).
        if (!raycastTarget || draggedItem != null)
        {
            return;
        }

        sourceCell = GetComponentInParent<DragAndDropCell>();
        draggedItem = this;
        icon = new GameObject("Icon");

        if (OnItemDragStartEvent != null)
        {
            OnItemDragStartEvent(this);
        }
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        if (draggedItem != this)
        {
            return;
        }

        if (icon != null)
        {
            Destroy(icon);
        }
        MakeVisible(true);

        if (OnItemDragEndEvent != null)
        {
            OnItemDragEndEvent(this);
        }
        draggedItem = null;
        icon = null;
        sourceCell = null;
    }

    public void MakeRaycast(bool condition)
    {
        raycastTarget = condition;
    }

    public void MakeVisible(bool condition)
    {
        GetComponent<Image>().enabled = condition;
    }
}
