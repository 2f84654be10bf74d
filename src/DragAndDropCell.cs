/*
 * Makes a UI slot that takes dropped DragAndDropItem children, moves, swaps or clones them
 * according to its CellType, and tints its Image to show whether it holds an item. Each enabled
 * cell listens to the static drag start and drag end events of DragAndDropItem, so every cell, not
 * just the one under the pointer, reacts to every drag. OnDrop reads the static icon, draggedItem
 * and sourceCell fields of DragAndDropItem and moves the item by reparenting it. It then starts a
 * coroutine that waits until draggedItem is cleared before sending OnItemPlace up the hierarchy
 * with a DropDescriptor. Items are child objects of the cell, so every lookup goes through
 * GetComponentInChildren.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

//在插槽遊戲物件上使用。
public class DragAndDropCell : MonoBehaviour, IDropHandler
{
    /// <summary>
    /// As a target, Swap exchanges items with a Swap source or takes the item from any other
    /// source, and DropOnly replaces whatever it holds. DragOnly and UnlimitedSource fall into the
    /// default branch in OnDrop and take nothing. As a source, UnlimitedSource hands out a clone
    /// and keeps its own item.
    /// </summary>
    public enum CellType { Swap, DropOnly, DragOnly, UnlimitedSource }//有的type  有的沒有

    /// <summary>
    /// Read both when this cell is the drag source (drag start and the clone step in OnDrop) and
    /// when it is the drop target.
    /// </summary>
    public CellType cellType;

    /// <summary>
    /// Payload of OnItemPlace. A swap sends two of these, one per moved item, with source and
    /// destination reversed in the second.
    /// </summary>
    public struct DropDescriptor
    {
        public DragAndDropCell sourceCell;       //拖曳物所在格子
        public DragAndDropCell destinationCell;  //拖曳物要放入格子
        public DragAndDropItem item;             //拖曳物
    }

    /// <summary>
    /// Tints applied by SetBackgroundState. Both start as new Color(), all components zero, until
    /// set in the Inspector.
    /// </summary>
    public Color empty = new Color();
    public Color full = new Color();

    /// <summary>
    /// Subscribed only while enabled, so disabled cells ignore drags. OnDisable removes the same
    /// handlers so the static events hold no disabled or destroyed cells.
    /// </summary>
    void OnEnable()
    {
        DragAndDropItem.OnItemDragStartEvent += OnAnyItemDragStart;
        DragAndDropItem.OnItemDragEndEvent   += OnAnyItemDragEnd;
    }
    void OnDisable()
    {
        DragAndDropItem.OnItemDragStartEvent -= OnAnyItemDragStart;
        DragAndDropItem.OnItemDragEndEvent   -= OnAnyItemDragEnd;
    }

    void Start()
    {
        // The starting tint follows whether an item child is already in the scene.
        SetBackgroundState(GetComponentInChildren<DragAndDropItem>() != null);
    }

    /// <summary>
    /// Every enabled cell runs this on any drag start and calls MakeRaycast(false) on its own item.
    /// Only the cell that owns the dragged item then applies its type-specific visuals.
    /// </summary>
    void OnAnyItemDragStart(DragAndDropItem item)//item=拖曳物件包
    {
        var curItem = GetComponentInChildren<DragAndDropItem>();
        if (curItem != null)
        {
            curItem.MakeRaycast(false);

            if (curItem == item) //如果自己手上有一樣的東西的話對它設定
            {
                switch (cellType)
                {
                    // While the shared icon stays inactive, OnDrop on every cell skips its whole
                    // body.
                    case CellType.DropOnly:    //DropOnly只放東西  物品圖片不會消失
                        DragAndDropItem.icon.SetActive(false);
                        break;

                    // The source keeps its item shown and tinted, because OnDrop places a clone,
                    // not this item.
                    case CellType.UnlimitedSource://取不為0  取完不會消失
                        //Do nothing
                        break;

                    // Swap and DragOnly sources hide the item and clear the tint while it is
                    // dragged. OnAnyItemDragEnd sets them back.
                    default:         //當物件被拿起 物件或背景消失
                        item.MakeVisible(false); //物件拿起物件不透明化 icon透明化
                        SetBackgroundState(false);
                        break;
                }
            }
        }
    }

    /// <summary>
    /// The cell that owns the item tints itself full again, and every cell that still holds an item
    /// re-enables its raycasts. A cell with no item child is tinted empty.
    /// </summary>
    void OnAnyItemDragEnd(DragAndDropItem item)
    {
        var curItem = GetComponentInChildren<DragAndDropItem>();
        if (curItem != null)
        {
            if (curItem == item)
            {
                SetBackgroundState(true);
            }

            curItem.MakeRaycast(true);
        }
        else //兩個等待物重疊
        {
            SetBackgroundState(false);
        }
    }

    //每個拿起來的東西都有points position 記住誰丟在那裡
    //pointdata 裡面有事件!!! 調換成功放入物品
    public void OnDrop(PointerEventData data)
    {
        // Acts only while the static drag icon is active.
        if (DragAndDropItem.icon != null && DragAndDropItem.icon.activeSelf)
        {
            DragAndDropItem draggedItem = DragAndDropItem.draggedItem;
            DragAndDropCell sourceCell  = DragAndDropItem.sourceCell;
            DropDescriptor desc;
            desc.sourceCell      = null;
            desc.destinationCell = null;
            desc.item            = null;

            // A drop onto the item's own cell skips placement and only reaches the parent check
            // below.
            if (draggedItem != null && sourceCell != this)
            {
                switch (sourceCell.cellType)
                {
                    // The copy made by Instantiate is what gets placed. Its name is reset so it
                    // lacks Unity's "(Clone)" suffix.
                    case CellType.UnlimitedSource:
                        {
                            string itemName = draggedItem.name;
                            draggedItem = (DragAndDropItem)Instantiate(draggedItem); //複製
                            draggedItem.name = itemName;
                        }
                        break;

                    default:
                        break;
                }

                switch (cellType)
                {
                    case CellType.Swap: // InSlot 目前使用的道具放到裡面
                        {
                            // Read before the swap so the item that was here can be reported as
                            // moving to the source cell.
                            var curItem = GetComponentInChildren<DragAndDropItem>();
                            switch (sourceCell.cellType)//sourcCell 自己所放位置的狀態
                            {
                                case CellType.Swap: //交換放入  
                                    {
                                        // sourceCell is passed first, so the dragged item moves
                                        // here and curItem, if any, moves to the source.
                                        SwapItems(sourceCell, this);
                                        desc.item = draggedItem;
                                        desc.sourceCell = sourceCell;
                                        desc.destinationCell = this;
                                        StartCoroutine(NotifyOnDragEnd(desc)); //拖曳結束時發送訊息
                                        if (curItem != null)
                                        {
                                            // desc is a struct copied into each coroutine, so
                                            // overwriting it for the second notice leaves the
                                            // first unchanged.
                                            desc.item = curItem;
                                            desc.sourceCell = this;
                                            desc.destinationCell = sourceCell;
                                            StartCoroutine(NotifyOnDragEnd(desc)); //拖曳結束時發送訊息
                                        }
                                        break;
                                    }

                                // From a DragOnly or UnlimitedSource source, PlaceItem destroys
                                // whatever was here and nothing is sent back to the source.
                                default: // 把InEquip物件放到InSlot底下
                                    {
                                        PlaceItem(draggedItem.gameObject);

                                        desc.item = draggedItem;
                                        desc.sourceCell = sourceCell;
                                        desc.destinationCell = this;
                                        StartCoroutine(NotifyOnDragEnd(desc));
                                    }
                                    break;
                            }
                        }
                        break;

                    case CellType.DropOnly:
                        {
                            // Replaces the current item whatever the source type; RemoveItem
                            // destroys the old one.
                            PlaceItem(draggedItem.gameObject);

                            desc.item = draggedItem;
                            desc.sourceCell = sourceCell;
                            desc.destinationCell = this;
                            StartCoroutine(NotifyOnDragEnd(desc)); //拖曳結束時發送訊息
                        }

                        break;

                    default:
                        break;
                }
            }

            // Anything not under a cell is destroyed. This catches an UnlimitedSource clone
            // dropped on a DragOnly or UnlimitedSource target, because the clone is made before
            // the target type is checked.
            if (draggedItem.GetComponentInParent<DragAndDropCell>() == null)
            {
                Destroy(draggedItem.gameObject);
            }
        }
    }

    void SetBackgroundState(bool condition)
    {
        // Needs an Image on the same object; true picks full and false picks empty.
        GetComponent<Image>().color = (condition ? full : empty);
    }

    public void RemoveItem()
    {
        // Takes every item under this cell, nested ones included. Destroy is deferred to the end
        // of the frame, so the objects still exist for the rest of this call.
        DragAndDropItem[] items = GetComponentsInChildren<DragAndDropItem>();

        foreach (DragAndDropItem item in items)
        {
            Destroy(item.gameObject);
        }

        SetBackgroundState(false);
    }

    public void PlaceItem(GameObject itemObj)
    {
        // Always empties the cell first, so passing null just clears it.
        RemoveItem();

        if (itemObj != null)
        {
            // worldPositionStays is false and the position is zeroed, so the item sits centred in
            // the cell's local space.
            itemObj.transform.SetParent(transform, false);
            itemObj.transform.localPosition = Vector3.zero;

            DragAndDropItem item = itemObj.GetComponent<DragAndDropItem>();
            if (item != null)
            {
                item.MakeRaycast(true);
            }

            SetBackgroundState(true);
        }

    }

    public DragAndDropItem GetItem()
    {
        // Returns null when the cell holds nothing.
        return GetComponentInChildren<DragAndDropItem>();
    }

    /// <summary>
    /// Swaps items between two cells by reparenting both, with no destroy and no notice. Only a
    /// cell that receives an item is tinted full; a cell left empty keeps its tint.
    /// </summary>
    public void SwapItems(DragAndDropCell firstCell, DragAndDropCell secondCell) //舊新
    {
        if (firstCell != null && secondCell != null) //是否不為空
        {
            // Both items are read before either moves. Read after the first move, secondCell would
            // hold two children and could return the one just moved.
            DragAndDropItem curItem   = firstCell.GetItem();//當前放入的 
            DragAndDropItem saveItem = secondCell.GetItem();  //保存物件 儲存被丟入的新物件 
            if (curItem != null)
            {
                curItem.transform.SetParent(secondCell.transform, false);
                curItem.transform.localPosition = Vector3.zero;
                secondCell.SetBackgroundState(true);//物品背景顯示不透明
            }
            if (saveItem != null)
            {
                saveItem.transform.SetParent(firstCell.transform, false);
                saveItem.transform.localPosition = Vector3.zero;
                firstCell.SetBackgroundState(true);
            }
        }
    }

    //拖曳結束時發送訊息
    IEnumerator NotifyOnDragEnd(DropDescriptor desc)
    {
        // Checks again at the end of each frame until draggedItem is cleared, so handlers see the
        // finished drag.
        while (DragAndDropItem.draggedItem != null)
        {
            yield return new WaitForEndOfFrame();
        }

        // Always starts on the drop target, so even the second swap notice is sent upwards from
        // this cell. DontRequireReceiver keeps it silent when nothing handles it.
        gameObject.SendMessageUpwards("OnItemPlace", desc, SendMessageOptions.DontRequireReceiver);
    }
}
