using UnityEngine;
using UnityEngine.UI;

//在拖曳物件上使用。
/// <summary>
/// The item that DragAndDropCell holds. While one item is dragged, draggedItem, sourceCell and the
/// shared icon describe the drag, and every cell hears the start and end events. Nothing here starts
/// or ends a drag; the cells read and subscribe to these members.
/// </summary>
public class DragAndDropItem : MonoBehaviour
{
    public delegate void DragEvent(DragAndDropItem item);
    public static event DragEvent OnItemDragStartEvent;     //拖曳開始
    public static event DragEvent OnItemDragEndEvent;       //拖曳結束

    public static DragAndDropItem draggedItem;  //拖曳中的物件
    public static GameObject icon;              //跟著指標的圖示
    public static DragAndDropCell sourceCell;   //拖曳物所在格子

    public void MakeRaycast(bool condition)
    {
        GetComponent<Image>().raycastTarget = condition;
    }

    public void MakeVisible(bool condition)
    {
        GetComponent<Image>().enabled = condition;
    }
}
