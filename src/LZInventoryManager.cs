/*
 * Fills the first four equip slots with item data built from the matching sprite names, one second
 * after Start. Both lists need at least four entries.
 */
using System.Collections.Generic;
using UnityEngine;

public class LZInventoryManager : MonoBehaviour
{
    public UIAtlas atlas;

    public List<LZItemSlot> equipSlots;

    public List<string> itemSpriteNames;

    private void Start()
    {
        Invoke("SetupEquiptSlot", 1);
    }

    private void SetupEquiptSlot()
    {
        for (int i = 0; i < 4; i++)
        {
            LZItemData itemData = new LZItemData();
            itemData.spriteName = itemSpriteNames[i];

            equipSlots[i].SetSlot(itemData);
        }
    }

}
