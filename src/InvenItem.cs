/*
 * Fills one inventory grid slot from a MarketSystem.MarketItemInfo and sends clicks on it back to
 * the owning MarketInven. Init picks the weapon or armor atlas from the item code, looks the code
 * up in ItemData to set a grade badge, and uses the code itself as the sprite name. MarketInven
 * calls Init again on the same slot whenever it refills the grid. A click on a filled slot asks
 * MarketInven for its stored copy of the item and hands that to SetSelectItemInfo.
 */
using System;
using UnityEngine;

public class InvenItem : MonoBehaviour
{
    private MarketInven marketInven;
    /// <summary>
    /// Index 0 is the item icon, index 1 is the frame that ResetCheckBox resets, and index 2 is the
    /// grade badge.
    /// </summary>
    [SerializeField] private UISprite[] ItemImgs;
    private MarketSystem.MarketItemInfo ItemDataInfo;
    private bool CheckOn;

    public void Init(MarketSystem.MarketItemInfo info, MarketInven inven, UIAtlas weapon, UIAtlas armor)
    {
        marketInven = inven;
        ItemDataInfo = info;

        ItemData.item_weapon check_weapon = null;
        ItemData.item_armor check_armor = null;

        // The badge is hidden first because slots are reused: a code that is empty, unmatched, or
        // neither weapon nor armor must not keep the previous item's badge.
        ItemImgs[2].enabled = false;

        if (ItemDataInfo.ItemCode.Contains("weapon"))
        {
            ItemImgs[0].atlas = weapon;
            check_weapon = ItemData.Instance._item_weapon.Find((ItemData.item_weapon item) => item.Code.Equals(ItemDataInfo.ItemCode));

            if (check_weapon != null)
            {
                ItemImgs[2].enabled = true;
                // Grades "0" to "3" map to N, R, U and L; any other grade leaves the badge shown
                // with whatever sprite name it already had.
                if (check_weapon.Grade.Equals("0"))
                {
                    ItemImgs[2].spriteName = "N";
                }
                if (check_weapon.Grade.Equals("1"))
                {
                    ItemImgs[2].spriteName = "R";
                }
                if (check_weapon.Grade.Equals("2"))
                {
                    ItemImgs[2].spriteName = "U";
                }
                if (check_weapon.Grade.Equals("3"))
                {
                    ItemImgs[2].spriteName = "L";
                }
            }
            else
            {
                ItemImgs[2].spriteName = string.Empty;
            }

        }
        else if (ItemDataInfo.ItemCode.Contains("armor"))
        {
            ItemImgs[0].atlas = armor;
            check_armor = ItemData.Instance._item_armor.Find((ItemData.item_armor item) => item.code.Equals(ItemDataInfo.ItemCode));

            if (check_armor != null)
            {
                ItemImgs[2].enabled = true;
                if (check_armor.rating.Equals("0"))
                {
                    ItemImgs[2].spriteName = "N";
                }
                if (check_armor.rating.Equals("1"))
                {
                    ItemImgs[2].spriteName = "R";
                }
                if (check_armor.rating.Equals("2"))
                {
                    ItemImgs[2].spriteName = "U";
                }
                if (check_armor.rating.Equals("3"))
                {
                    ItemImgs[2].spriteName = "L";
                }
            }
            else
            {
                ItemImgs[2].spriteName = string.Empty;
            }
        }

        // The item code doubles as the sprite name inside the chosen atlas; placeholder slots from
        // MarketInven carry an empty code and so get an empty sprite.
        if (!ItemDataInfo.ItemCode.Equals(string.Empty))
        {
            ItemImgs[0].spriteName = ItemDataInfo.ItemCode;
        }
        else
        {
            ItemImgs[0].spriteName = string.Empty;
        }
    }

    public void ResetCheckBox()
    {
        ItemImgs[1].spriteName = "normal_ilne";
    }

    public void OnclickItem()
    {
        // An empty code marks a placeholder slot, so clicks on it do nothing.
        if (ItemDataInfo.ItemCode.Equals(string.Empty))
        {
            return;
        }
        // Swaps the slot's copy for the entry in MarketInven's lists, which holds the name, grade
        // and tooltip merged in there, before it is shown.
        ItemDataInfo = marketInven.SetRestoreData(ItemDataInfo.ItemCode);
        marketInven.SetSelectItemInfo(ItemDataInfo);
    }

}
