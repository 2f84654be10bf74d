/*
 * A market item popup that a MarketSystem opens for buying a listed item or for putting an owned
 * item up for sale. Init must run first: it stores the market and the weapon and armor atlases
 * that Show uses to draw the item icon. Show fills the labels and picks which button set is
 * visible. Price is the shared state: Show seeds it, the plus, minus and input handlers change it,
 * and the button handlers read it.
 */
using UnityEngine;

public class MarketPopup : Popup {
    MarketSystem marketScene;
    /// <summary>
    /// Infos indices as used below: 0 item name, 1 description, 2 editable price text, 3 purchase
    /// price text.
    /// </summary>
    [SerializeField]
    UILabel[] Infos;
    [SerializeField]
    UISprite[] ItemImgs;
    /// <summary>
    /// Slot 0 of ButtonType is the purchase button set and slot 1 the sale-registration set.
    /// </summary>
    [SerializeField]
    GameObject[] ButtonType;
    [SerializeField]
    UIInput PriceInput;

    UIAtlas WeaponAtlas, ArmorAtlas;
    int Price;

    MarketSystem.MarketItemInfo ItemInfo;
    public virtual void Init(MarketSystem market, UIAtlas weapon, UIAtlas armor)
    {
        base.Init();
        WeaponAtlas = weapon;
        ArmorAtlas = armor;
        marketScene = market;
    }

    public void Show(MarketSystem.POPUPTYPE type, MarketSystem.MarketItemInfo iteminfo)
    {
        Show();
        // Price starts at the item's own price, not at the input's "0", so a plus click on a 50 G
        // item shows 51.
        PriceInput.value = "0";
        ItemInfo = iteminfo;
        Infos[1].text = iteminfo.ItemInfo;
        Price = iteminfo.ItemPrice;
        switch (type)
        {
            case MarketSystem.POPUPTYPE.PURCHASE:
                ButtonType[0].SetActive(true);
                ButtonType[1].SetActive(false);
                Infos[3].text = "[FFC445FF]" + iteminfo.ItemPrice + "[-][FFFFFFFF] G[-]";
                break;

            case MarketSystem.POPUPTYPE.ADD:
                ButtonType[0].SetActive(false);
                ButtonType[1].SetActive(true);
                Infos[2].text = string.Empty;
                break;
        }
        // Any item code containing "weapon" uses the weapon atlas; every other code falls back to
        // the armor atlas.
        if (iteminfo.ItemCode.Contains("weapon"))
        {
            ItemImgs[0].atlas = WeaponAtlas;
        }
        else
        {
            ItemImgs[0].atlas = ArmorAtlas;
        }
        ItemImgs[0].spriteName = iteminfo.ItemCode;

        // Only grades "0" to "3" are handled; any other grade leaves the name label and frame
        // sprite from the previous Show.
        switch (iteminfo.ItemGrade)
        {
            case "0":
                Infos[0].text = "[E3D3BDFF]" + iteminfo.ItemName + "[-]";
                ItemImgs[1].spriteName = "normal_ilne";
                break;

            case "1":
                Infos[0].text = "[97BDF9FF]" + iteminfo.ItemName + "[-]";
                ItemImgs[1].spriteName = "rare_ilne";
                break;

            case "2":
                Infos[0].text = "[F991BAFF]" + iteminfo.ItemName + "[-]";
                ItemImgs[1].spriteName = "hero_ilne";
                break;

            case "3":
                Infos[0].text = "[FFC445FF]" + iteminfo.ItemName + "[-]";
                ItemImgs[1].spriteName = "legend_ilne";
                break;
        }
    }

    public override void Close()
    {
        base.Close();
    }

	public void OnChangeInput()
    {
        // If parsing fails, TryParse sets Price to 0.
        int.TryParse(Infos[2].text, out Price);
    }

    public void OnClickPurchaseBtn()    // 구매 버튼을 눌렀을 경우
    {
        // The popup closes before the checks, so every outcome ends with the popup hidden.
        int calculate = ServerData.gold - Price;
        Close();
        if (calculate < 0)
        {
            marketScene.GetShowPopup().Show("골드가 부족합니다", null, null);
        }
        else
        {
            // A post count of 10 or more blocks the purchase.
            if(marketScene.GetPostCount() >= 10)
            {
                marketScene.GetShowPopup().Show("우편함이 가득 찼습니다. 우편함 정리 후 다시 시도해주세요", null, null);
            }
            else
            {
                marketScene.Get_SellCheck(ItemInfo.ItemID, ItemInfo);
            }
        }
    }

    public void OnClickAddItemBtn() // 판매 등록 버튼을 눌렀을 경우
    {
        Close();
        Debug.Log("Infos : " + Infos[2].text);
        // Both the label and the input must hold something other than empty or "0", so clicking
        // plus alone still leaves PriceInput at "0".
        if (Infos[2].text.Equals("0") || Infos[2].text.Equals(string.Empty) || PriceInput.value.Equals("0") || PriceInput.value.Equals(string.Empty))
        {
            marketScene.GetShowPopup().Show("가격을 입력해주세요", null, null);
        }
        else
        {
            ItemInfo.ItemPrice = Price;
            ItemInfo.ItemUploadUserName = ServerData.nickname;
            marketScene.SetUserLog("거래소 아이템 등록", "아이템 : " + ItemInfo.ItemName + "Min : " + ItemInfo.ItemMinAtt +
                "Max : " + ItemInfo.ItemMaxAtt + "Armor : "+ ItemInfo.ItemDefence);
            // 0 is passed for weapons and 1 for all other items, matching the atlas choice in
            // Show.
            if (ItemInfo.ItemCode.Contains("weapon"))
            {
                marketScene.SetPurchaseDeleteItems(ItemInfo, 0);
            }
            else
            {
                marketScene.SetPurchaseDeleteItems(ItemInfo, 1);
            }
            marketScene.Set_MarketItemAdd(ItemInfo);

            PriceInput.value = "0";
        }
    }

    public void OnClickCancelBtn()
    {
        Price = 0;
        Infos[2].text = "0";
        Close();
    }

    public void OnClikcPlusBtn()
    {
        Price++;
        Infos[2].text = Price.ToString();
    }

    public void OnClickMinusBtn()
    {
        // Clamps at zero so the price never goes negative.
        if (Price <= 0)
            Price = 0;
        else
            Price--;
        Infos[2].text = Price.ToString();
    }
}
