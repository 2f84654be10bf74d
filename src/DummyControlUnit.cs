/*
 * Receives OnItemPlace from cells below it and saves the placed item's sprite name to PlayerPrefs
 * under Slot_0, Slot_1 or Slot_2. The key is picked by the name of the item's current parent.
 */
using UnityEngine;
using UnityEngine.UI;

//在有兩個插槽的物件上使用
//當碰到玩家丟入物件時會收到訊息
public class DummyControlUnit : MonoBehaviour
{
    void OnItemPlace(DragAndDropCell.DropDescriptor desc)
    {
        //sourceCell 多的道具  destinationCell 原本擺放的道具

        DummyControlUnit srcOwner        = desc.sourceCell.GetComponentInParent<DummyControlUnit>();
        DummyControlUnit destinationOwner= desc.destinationCell.GetComponentInParent<DummyControlUnit>();

        // Nothing is saved when the destination cell's owner is named InSlot. The parent checks
        // see the item after it has been reparented, since the notice waits for the drag to end.
        if(destinationOwner.name != "InSlot")
        {
            if (desc.item.transform.parent.name == "EmptySlot_0")
            {
                PlayerPrefs.SetString("Slot_0", desc.item.GetComponent<Image>().sprite.name);
            }
            if (desc.item.transform.parent.name == "EmptySlot_1")
            {
                PlayerPrefs.SetString("Slot_1", desc.item.GetComponent<Image>().sprite.name);
            }
            if (desc.item.transform.parent.name == "EmptySlot_2")
            {
                PlayerPrefs.SetString("Slot_2", desc.item.GetComponent<Image>().sprite.name);
            }
        }
    }
}
