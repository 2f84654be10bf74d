/*
 * Builds the player's sellable-item inventory panel, with a weapon tab and an armor tab sharing
 * one grid of 30 slots. Init stores the atlases and requests both owned-item lists from
 * MarketSystem. Each callback parses the JSON into MarketItemInfo entries and fills in name, grade
 * and tooltip from ItemData, and the weapon callback also creates the slots. Switching tabs or
 * removing an item re-Inits the existing slots rather than creating new ones. Clicking a slot
 * selects an item and opens its info popup, and OnClickAddBtn then hands that selection to the
 * market popup in ADD mode.
 */
using System;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

public class MarketInven : MonoBehaviour
{
    public enum TAPTYPE
    {
        WEAPON,
        ARMOR
    }
    private MarketSystem marketSystem;
    public TAPTYPE eType;
    [SerializeField]
    private UIScrollView InvenScroll;
    [SerializeField]
    private UIGrid InvenGrid;
    [SerializeField]
    private GameObject InvenItemPrefab;
    [SerializeField]
    private UIButton[] TapImgs;
    [SerializeField]
    private UISprite[] TapInImgs;
    [SerializeField]
    private UIAtlas[] ItemAtlas;

    /// <summary>
    /// The last item chosen by a slot click; OnClickAddBtn treats the default value as nothing
    /// selected.
    /// </summary>
    private MarketSystem.MarketItemInfo SelectItemInfo;

    private UIAtlas WeaponAtlas;
    private UIAtlas ArmorAtlas;

    /// <summary>
    /// Items the player owns, filled by the GetMyItemList callbacks and shrunk by Remove.
    /// </summary>
    private List<MarketSystem.MarketItemInfo> WeaponList = new List<MarketSystem.MarketItemInfo>();
    private List<MarketSystem.MarketItemInfo> ArmorList = new List<MarketSystem.MarketItemInfo>();

    /// <summary>
    /// The 30 slot components from CreateItem, in grid order; slot i shows entry i of the active
    /// tab's list, or a placeholder.
    /// </summary>
    private List<InvenItem> InvenItemDataList = new List<InvenItem>();

    /// <summary>
    /// Market-wide item data passed in through SetItemData, used only to overwrite fields of
    /// matching owned items.
    /// </summary>
    private List<MarketSystem.MarketItemInfo> AllWeaponInfo = new List<MarketSystem.MarketItemInfo>();
    private List<MarketSystem.MarketItemInfo> AllArmorInfo = new List<MarketSystem.MarketItemInfo>();

    public void Init(MarketSystem market, UIAtlas weapon, UIAtlas armor)
    {
        marketSystem = market;
        eType = TAPTYPE.WEAPON;
        WeaponAtlas = weapon;
        ArmorAtlas = armor;
        GetMyItemList();
        // Marks tab 0 (weapons) as active, matching eType set above.
        ChangeTap(0);

        // TapInImgs follows the same order as the tabs: index 0 is weapons and index 1 is armor.
        TapInImgs[0].alpha = 1f;
        TapInImgs[1].alpha = 0.5f;
    }

    private void CreateItem()
    {
        // There are always 30 slots. With 12 weapons, slots 0 to 11 show them and slots 12 to 29
        // get placeholders; any weapon past index 29 gets no slot.
        for (int i = 0; i < 30; i++)
        {
            GameObject select = Instantiate(InvenItemPrefab, Vector3.zero, Quaternion.identity);

            if (WeaponList.Count > i)
            {
                InvenItem info = select.GetComponent<InvenItem>();
                info.Init(WeaponList[i], this, WeaponAtlas, ArmorAtlas);
                InvenItemDataList.Add(info);
            }
            else
            {
                // A placeholder with an empty code, which InvenItem shows blank and ignores on
                // click.
                MarketSystem.MarketItemInfo info1 = new MarketSystem.MarketItemInfo();
                info1.ItemCode = string.Empty;
                info1.ItemGrade = "0";
                InvenItem info = select.GetComponent<InvenItem>();
                info.Init(info1, this, WeaponAtlas, ArmorAtlas);
                InvenItemDataList.Add(info);
            }
            // Scale and position are reset after the grid takes the slot, so that Reposition below
            // places every slot the same way.
            InvenGrid.AddChild(select.transform);
            select.transform.localScale = Vector3.one;
            select.transform.localPosition = Vector3.zero;
        }
        InvenGrid.Reposition();
    }

    private void ChangeTapData()
    {
        // Refills the slots that CreateItem already made, using the list of the tab in eType. With
        // 5 armors, slots 0 to 4 show them and the rest become placeholders. Before CreateItem has
        // run, the slot list is empty and this does nothing.
        for (int i = 0; i < InvenItemDataList.Count; i++)
        {
            switch (eType)
            {
                case TAPTYPE.WEAPON:
                    if (WeaponList.Count > i)
                    {
                        InvenItemDataList[i].Init(WeaponList[i], this, WeaponAtlas, ArmorAtlas);
                    }
                    else
                    {
                        MarketSystem.MarketItemInfo info1 = new MarketSystem.MarketItemInfo();
                        info1.ItemCode = string.Empty;
                        info1.ItemGrade = "0";
                        InvenItemDataList[i].Init(info1, this, WeaponAtlas, ArmorAtlas);
                    }
                    break;
                case TAPTYPE.ARMOR:
                    if (ArmorList.Count > i)
                    {
                        InvenItemDataList[i].Init(ArmorList[i], this, WeaponAtlas, ArmorAtlas);
                    }
                    else
                    {
                        MarketSystem.MarketItemInfo info1 = new MarketSystem.MarketItemInfo();
                        info1.ItemCode = string.Empty;
                        info1.ItemGrade = "0";
                        InvenItemDataList[i].Init(info1, this, WeaponAtlas, ArmorAtlas);
                    }
                    break;
            }
        }
        InvenGrid.Reposition();
    }

    public void ResetItemCheck()
    {
        for (int i = 0; i < InvenItemDataList.Count; i++)
        {
            InvenItemDataList[i].ResetCheckBox();
        }
    }

    public MarketSystem.MarketItemInfo SetRestoreData(string itemCode)
    {
        // Weapons are searched first. Only when that yields the default value is the armor list
        // searched, and its result, which may also be default, is returned.
        MarketSystem.MarketItemInfo item1 = WeaponList.Find((MarketSystem.MarketItemInfo item) => item.ItemCode.Equals(itemCode));

        if (item1.Equals(default(MarketSystem.MarketItemInfo)))
        {
            item1 = ArmorList.Find((MarketSystem.MarketItemInfo item) => item.ItemCode.Equals(itemCode));

            return item1;
        }
        return item1;
    }

    public WeaponinfoPopup GetWeaponinfoPopup()
    {
        return marketSystem.GetWeaponinfoPopup();
    }

    public ArmorinfoPopup GetArmorinfoPopup()
    {
        return marketSystem.GetArmorinfoPopup();
    }

    public void SetSelectItemInfo(MarketSystem.MarketItemInfo info)
    {
        SelectItemInfo = info;

        // Codes containing "weapon" open the weapon popup with attack values, and codes containing
        // "armor" open the armor popup with defence; any other code is stored but opens nothing.
        if (SelectItemInfo.ItemCode.Contains("weapon"))
        {
            marketSystem.GetWeaponinfoPopup().Show(SelectItemInfo.ItemCode, SelectItemInfo.ItemType.ToString(), SelectItemInfo.ItemGrade, SelectItemInfo.ItemMinAtt.ToString(), SelectItemInfo.ItemMaxAtt.ToString(), 1);
        }
        else if (SelectItemInfo.ItemCode.Contains("armor"))
        {
            marketSystem.GetArmorinfoPopup().Show(SelectItemInfo.ItemCode, SelectItemInfo.ItemType.ToString(), SelectItemInfo.ItemGrade, SelectItemInfo.ItemDefence.ToString(), 1);
        }
    }

    public void SetItemData(int type, List<MarketSystem.MarketItemInfo> infolist)
    {
        int index = 0;

        switch (type)
        {
            case 0:
                AllWeaponInfo = infolist;

                // Merges by item code: each owned weapon with a match in AllWeaponInfo takes its
                // name, grade, info and attack range, and unmatched weapons keep their values. The
                // entry is copied out, changed and stored back at the same index, which matters if
                // MarketItemInfo is a value type, since the indexer then returns a copy.
                for (int i = 0; i < WeaponList.Count; i++)
                {
                    index = AllWeaponInfo.FindIndex((MarketSystem.MarketItemInfo item) => item.ItemCode.Equals(WeaponList[i].ItemCode));

                    if (!index.Equals(-1))
                    {
                        MarketSystem.MarketItemInfo info = WeaponList[i];
                        info.ItemName = AllWeaponInfo[index].ItemName;
                        info.ItemGrade = AllWeaponInfo[index].ItemGrade;
                        info.ItemInfo = AllWeaponInfo[index].ItemInfo;
                        info.ItemMinAtt = AllWeaponInfo[index].ItemMinAtt;
                        info.ItemMaxAtt = AllWeaponInfo[index].ItemMaxAtt;
                        WeaponList[i] = info;
                    }
                }

                // After the weapon merge, armor data is requested through GetItemInfo2 with the
                // AllArmorInfo list.
                marketSystem.GetItemInfo2(AllArmorInfo);

                break;
            case 1:

                // This branch merges from AllArmorInfo, the list passed to GetItemInfo2 in case 0,
                // and does not read infolist; attack values are not copied for armor.
                for (int i = 0; i < ArmorList.Count; i++)
                {
                    index = AllArmorInfo.FindIndex((MarketSystem.MarketItemInfo item) => item.ItemCode.Equals(ArmorList[i].ItemCode));
                    if (!index.Equals(-1))
                    {
                        MarketSystem.MarketItemInfo info = ArmorList[i];
                        info.ItemName = AllArmorInfo[index].ItemName;
                        info.ItemGrade = AllArmorInfo[index].ItemGrade;
                        info.ItemInfo = AllArmorInfo[index].ItemInfo;
                        ArmorList[i] = info;
                    }
                }
                break;
        }
    }

    public void Remove(MarketSystem.MarketItemInfo info)
    {
        // Looks up the code in the weapon list first and falls back to the armor list.
        int index = WeaponList.FindIndex((MarketSystem.MarketItemInfo item) => item.ItemCode.Equals(info.ItemCode));

        if (index.Equals(-1))
        {
            index = ArmorList.FindIndex((MarketSystem.MarketItemInfo item) => item.ItemCode.Equals(info.ItemCode));
            ArmorList.RemoveAt(index);
        }
        else
        {
            WeaponList.RemoveAt(index);
        }

        // Refreshes the active tab's slots, so the items after the removed one move forward by one
        // slot.
        ChangeTapData();
        marketSystem.PageMoveToMarket(info);
    }

    private void GetMyItemList()
    {
        // Slots are created inside the weapon callback because CreateItem reads the filled
        // WeaponList; a null payload leaves the list empty and creates no slots.
        marketSystem.Get_MyItem_Weapon((JSONNode data) =>
        {
            if (data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    MarketSystem.MarketItemInfo info = new MarketSystem.MarketItemInfo();
                    info.ItemID = data[i]["id"].AsInt;
                    info.ItemCode = data[i]["code"];
                    // Damage arrives as a float and is truncated to int, so 12.9 becomes 12.
                    info.ItemMaxAtt = (int)data[i]["maximum_damage"].AsFloat;
                    info.ItemMinAtt = (int)data[i]["minimal_damage"].AsFloat;
                    info.ItemType = data[i]["type1"].AsInt;
                    WeaponList.Add(info);
                }

                // Name, grade and tooltip come from the static ItemData table matched by code,
                // each found by its own search.
                for (int i = 0; i < WeaponList.Count; i++)
                {
                    MarketSystem.MarketItemInfo item = WeaponList[i];
                    item.ItemName = ItemData.Instance._item_weapon.Find((ItemData.item_weapon item1) => item1.Code.Equals(WeaponList[i].ItemCode)).Name;
                    item.ItemGrade = ItemData.Instance._item_weapon.Find((ItemData.item_weapon item1) => item1.Code.Equals(WeaponList[i].ItemCode)).Grade;
                    item.ItemInfo = ItemData.Instance._item_weapon.Find((ItemData.item_weapon item1) =>item1.Code.Equals(WeaponList[i].ItemCode)).Weapon_ToolTip;
                    WeaponList[i] = item;
                }
                CreateItem();
            }
        }
        );

        // The armor callback only fills ArmorList and creates no slots; the armor tab shows this
        // data once ChangeTapData runs.
        marketSystem.Get_MyItem_Armor((JSONNode data) =>
        {
            if (data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    MarketSystem.MarketItemInfo info = new MarketSystem.MarketItemInfo();
                    info.ItemID = data[i]["id"].AsInt;
                    info.ItemCode = data[i]["code"];
                    info.ItemDefence = (int)data[i]["armor"].AsFloat;
                    ArmorList.Add(info);
                }
                for (int i = 0; i < ArmorList.Count; i++)
                {
                    MarketSystem.MarketItemInfo item = ArmorList[i];
                    item.ItemName = ItemData.Instance._item_armor.Find((ItemData.item_armor item1) => item1.code.Equals(ArmorList[i].ItemCode)).name;
                    item.ItemGrade = ItemData.Instance._item_armor.Find((ItemData.item_armor item1) => item1.code.Equals(ArmorList[i].ItemCode)).rating;
                    item.ItemInfo = ItemData.Instance._item_armor.Find((ItemData.item_armor item1) => item1.code.Equals(ArmorList[i].ItemCode)).info;
                    ArmorList[i] = item;
                }
            }
        }
        );
    }

    private void ChangeTap(int type)
    {
        // The button whose index equals type gets the on sprite and every other button gets the
        // off sprite; type is the TAPTYPE value cast to int.
        for (int i = 0; i < TapImgs.Length; i++)
        {
            if (i.Equals(type))
            {
                TapImgs[i].normalSprite = "s_yellowtep_on";
            }
            else
            {
                TapImgs[i].normalSprite = "s_yellowtep_off";
            }
        }
    }

    public void OnClickAddBtn()
    {
        // Nothing has been selected yet, so a notice is shown and the market popup is not opened.
        if (SelectItemInfo.Equals(default(MarketSystem.MarketItemInfo)))
        {
            marketSystem.GetShowPopup().Show("판매할 아이템을 선택해주세요", null, null);
            return;
        }

        // The matching info popup is closed before the market popup opens.
        if (SelectItemInfo.ItemCode.Contains("weapon"))
        {
            marketSystem.GetWeaponinfoPopup().Close();
        }
        else if (SelectItemInfo.ItemCode.Contains("armor"))
        {
            marketSystem.GetArmorinfoPopup().Close();
        }

        marketSystem.GetMarketPopup().Show(MarketSystem.POPUPTYPE.ADD, SelectItemInfo);
    }

    public void OnClickTap_Weapon()
    {
        // Alpha is set before the early return, so it is applied even when this tab is already
        // active.
        TapInImgs[0].alpha = 1f;
        TapInImgs[1].alpha = 0.5f;

        if (eType.Equals(TAPTYPE.WEAPON))
        {
            return;
        }
        // An actual switch refills the slots, resets every slot's frame and swaps the tab sprites.
        eType = TAPTYPE.WEAPON;
        ChangeTapData();
        ResetItemCheck();
        ChangeTap((int)eType);
    }

    public void OnClickTap_Armor()
    {
        TapInImgs[0].alpha = 0.5f;
        TapInImgs[1].alpha = 1f;

        if (eType.Equals(TAPTYPE.ARMOR))
        {
            return;
        }
        eType = TAPTYPE.ARMOR;
        ChangeTapData();
        ResetItemCheck();
        ChangeTap((int)eType);
    }
}
