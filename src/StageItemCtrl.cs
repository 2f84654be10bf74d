/*
 * Backs one icon slot in a StageWindows panel, showing a monster or item sprite with an optional
 * outline and an xN count. SetItems fills the slot and stores the owning window, so it must run
 * before Set_TopSpriteImg or OnClickInvenItem, which call into that window. SetInvenItemInfo
 * supplies the inventory entry whose name and code those calls pass on.
 */
using UnityEngine;

public class StageItemCtrl : MonoBehaviour
{
    private StageWindows stageWindows;

    public enum ITEMTYPE
    {
        MONSTER = 0,
        ITEM
    };

    public ITEMTYPE eType = ITEMTYPE.MONSTER;
    [SerializeField] private UISprite[] ItemImgs;
    [SerializeField] private UILabel ItemCount;

    private Inventory_class.item InvenItemInfo;

    private int ItemCnt;

    private void Set_TopSpriteImg()
    {
        stageWindows.Set_SelectItemInfo(ItemImgs[0].spriteName, InvenItemInfo.code);
    }

    public Inventory_class.item GetItemInfo()
    {
        return InvenItemInfo;
    }

    /// <summary>
    /// Atlas precedence is weapon, then armor, then item; with none given the current atlas stays.
    /// A w of 0 keeps the sprite size, and h is read only when w is set. An empty outLine leaves
    /// ItemImgs[1] unchanged.
    /// </summary>
    public void SetItems(StageWindows window, string mainSpriteName, 
        string outLine = "", int itemCnt = 0, UIAtlas weapon = null,
        UIAtlas armor = null, UIAtlas item = null, bool invenItem = false, int w = 0, int h = 0)
    {
        stageWindows = window;

        if (weapon != null)
        {
            ItemImgs[0].atlas = weapon;
        }
        else if (armor != null)
        {
            ItemImgs[0].atlas = armor;
        }
        else if (item != null)
        {
            ItemImgs[0].atlas = item;
        }

        ItemImgs[0].spriteName = mainSpriteName;

        if (!w.Equals(0))
        {
            ItemImgs[0].SetDimensions(w, h);
        }

        if (!outLine.Equals(string.Empty))
            ItemImgs[1].spriteName = outLine;

        // The count label appears only for inventory items, and an itemCnt of 0 keeps the earlier
        // count and text.
        if (invenItem) // 인벤토리 아이템 유무를 가르키는 BOOL변수
        {
            ItemCount.gameObject.SetActive(invenItem);
            if (!itemCnt.Equals(0))
            {
                ItemCnt = itemCnt;
                ItemCount.text = "x" + ItemCnt.ToString();
            }
        }
    }

    public void SetInvenItemInfo(Inventory_class.item info)
    {
        this.InvenItemInfo = info;
    }

    /// <summary>
    /// Adds to the stored count instead of replacing it; a negative count lowers it, e.g. 3 plus -1
    /// shows x2.
    /// </summary>
    public void ItemCountSet(int count)
    {
        ItemCnt += count;
        ItemCount.text = "x" + ItemCnt.ToString();
    }



    public void OnClickInvenItem()
    {
        PopUpManager.Instance.ShowPopup(PopUp_Type.OK_ITEM,
            null,
            null,
            ItemImgs[0].spriteName,
            "item",
            InvenItemInfo.name,
            InvenItemInfo.info);
        // Registers the window's Set_SelectItemInfo by name, with the item's name and code as its
        // arguments, for the popup's OK.
        PopUpManager.Instance.TwoButOK_event(stageWindows, "Set_SelectItemInfo", InvenItemInfo.name, InvenItemInfo.code);
    }
}
