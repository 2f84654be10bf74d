/*
 * Shows one market listing in a row and handles its two buttons. Init stores the listing and a
 * default status, then DataSet writes the labels, icon and grade frame. ItemTime then replaces the
 * time label with remaining hours or a sold or expired notice, and changes the status to match.
 * The status in eItemType decides which sprite SetCancelBtn shows and what OnClickItemAddCancel
 * does: cancel with confirmation, collect, or pay out a sale. Both click handlers share a 0.5
 * second lock through _DelayCheck.
 */
using System;
using System.Collections;
using UnityEngine;

public class MarketItem : MonoBehaviour
{
    public enum ITEMTYPE
    {
        CANCEL,
        COLLECT,
        SELL,
        NONE
    }
    private MarketSystem marketScene;
    [SerializeField]
    private UISprite[] ItemImgs;               //0번이 아이템 1번이 등급
    [SerializeField]
    private UILabel[] Infos;
    [SerializeField]
    private GameObject CancelButton;
    [SerializeField]
    private UIAtlas[] ItemAtlas;
    /// <summary>
    /// Status of the listing; Init sets it, and ItemTime may override it with SELL or COLLECT.
    /// </summary>
    public ITEMTYPE eItemType = ITEMTYPE.NONE;
    private int ItemID;
    private bool isClick;

    private UISprite CancelSprite;

    /// <summary>
    /// Grey at 195/255 on each channel, restored on the time label for listings still running.
    /// </summary>
    private Color NormalCol = new Color(195f / 255f, 195f / 255f, 195f / 255f);

    private MarketSystem.MarketItemInfo ItemData;

    public void Init(MarketSystem.MarketItemInfo info, MarketSystem market, ITEMTYPE type = ITEMTYPE.CANCEL)
    {
        marketScene = market;
        ItemData = info;
        ItemID = info.ItemID;
        eItemType = type;
        CancelSprite = CancelButton.GetComponent<UISprite>();
        DataSet();
    }

    private void DataSet()
    {
        Infos[0].text = ItemData.ItemName;
        Infos[1].text = ItemData.ItemInfo;
        // Placeholder text that ItemTime replaces at the end of DataSet.
        Infos[2].text = ItemData.ItemUploadTime.ToString();
        Infos[3].text = Constants.GetThousandCommaText(ItemData.ItemPrice);

        // Any code without "weapon" uses the second atlas.
        if (ItemData.ItemCode.Contains("weapon"))
        {
            ItemImgs[0].atlas = ItemAtlas[0];
        }
        else
        {
            ItemImgs[0].atlas = ItemAtlas[1];
        }
        ItemImgs[0].spriteName = ItemData.ItemCode;
        // Sets the frame sprite by grade; grades other than "0" to "3" leave the frame unchanged.
        switch (ItemData.ItemGrade)
        {
            case "0":
                ItemImgs[1].spriteName = "normal_ilne";
                break;
            case "1":
                ItemImgs[1].spriteName = "rare_ilne";
                break;
            case "2":
                ItemImgs[1].spriteName = "hero_ilne";
                break;
            case "3":
                ItemImgs[1].spriteName = "legend_ilne";
                break;
        }

        // Listings seen in the FIND tab get no cancel button.
        if (marketScene.GetMarketType().Equals(MarketSystem.TAPTYPE.FIND))
        {
            CancelButton.SetActive(false);
        }
        else
        {
            CancelButton.SetActive(true);
        }

        ItemTime();
    }

    private void ItemTime()
    {
        // Gives remaining whole hours plus one. An upload time of 0 gives 72 + 1 = 73, and 255600
        // gives 1 + 1 = 2; the listing counts as expired only from 262800 upward. The label shows
        // the value cast to int, so 2.5 shows as 2.
        float time = 259200f - ItemData.ItemUploadTime;
        time = time/3600f;
        time++; 

        // A sold item takes priority over an expired one, and this branch leaves the label colour
        // as it was.
        if (ItemData.ItemSell.Equals(1))
        {
            Infos[2].text = "판매 완료";
            eItemType = ITEMTYPE.SELL;
        }
        else if (time <= 0)
        {
            Infos[2].color = Color.red;
            Infos[2].text = "등록기간 만료";
            eItemType = ITEMTYPE.COLLECT;
        }
        else
        {
            Infos[2].color = NormalCol;
            Infos[2].text = "남은시간 : " + (int)time+ "시간";
        }
    }

    public int GetItemID()
    {
        return ItemID;
    }

    public void SetCancelBtn(bool isOn)
    {
        CancelButton.SetActive(isOn);
        if (isOn)
        {
            // NONE keeps the current sprite, while SELL and COLLECT share the collect sprite.
            switch (eItemType)
            {
                case ITEMTYPE.CANCEL:
                    CancelSprite.spriteName = "cencel_but2";
                    break;
                case ITEMTYPE.SELL:
                case ITEMTYPE.COLLECT:
                    CancelSprite.spriteName = "collect_but";
                    break;
            }
        }
    }

    /// <summary>
    /// Sets isClick for 0.5 seconds; both click handlers return early while it is set.
    /// </summary>
    IEnumerator _DelayCheck()
    {
        isClick = true;
        yield return new WaitForSeconds(0.5f);
        isClick = false;
    }

    public void OnClikcItemObject()//물품 눌렀을떄
    {
        if (isClick)
        {
            return;
        }

        // Listings are not opened while the ADD tab is active.
        if (marketScene.eTapType.Equals(MarketSystem.TAPTYPE.ADD))
        {
            return;
        }

        if (ItemData.ItemCode.Contains("weapon"))
        {
            marketScene.GetWeaponinfoPopup().Show(ItemData.ItemCode, ItemData.ItemType.ToString(), ItemData.ItemGrade, ItemData.ItemMinAtt.ToString(), ItemData.ItemMaxAtt.ToString(), 0);
        }
        else if (ItemData.ItemCode.Contains("armor"))
        {
            marketScene.GetArmorinfoPopup().Show(ItemData.ItemCode, ItemData.ItemType.ToString(), ItemData.ItemGrade, ItemData.ItemDefence.ToString(), 1);
        }
        // The listing is passed to SetBuyItemInfo even when its code matches neither popup.
        marketScene.SetBuyItemInfo(ItemData);
        StartCoroutine(_DelayCheck());
    }

    public void OnClickItemAddCancel()//구매완료 거나 취소
    {
        if (isClick)
        {
            return;
        }

        switch (eItemType)
        {
            case ITEMTYPE.CANCEL:
                marketScene.GetShowPopup().Show("거래소에 등록된 물품을 취소 하시겠습니까?", (bool IsOk) =>
                {
                    // The mailbox limit is checked only after the player confirms; at 10 or more
                    // posts nothing is deleted.
                    if (marketScene.GetPostCount() >= 10)
                    {
                        marketScene.GetShowPopup().Show("우편함이 가득 찼습니다. 우편함 정리 후 다시 시도해주세요", null, null);
                        return;
                    }

                    // The listing is deleted by its ID, then the item is sent back with
                    // SendPos_Item and the action is logged.
                    marketScene.Set_MarketItemDelete(ItemID);

                    if (ItemData.ItemCode.Contains("weapon"))
                    {
                        marketScene.SendPos_Item(ItemData, 0);
                    }
                    else
                    {
                        marketScene.SendPos_Item(ItemData, 0);
                    }
                    marketScene.SetUserLog("거래소 아이템 등록취소", "아이템 : " + ItemData.ItemName +
                                                        "Min : " + ItemData.ItemMinAtt + "Max : " + ItemData.ItemMaxAtt +
                                                        "Armor : " + ItemData.ItemDefence);

                }, (bool cancel) =>
                {
                    return;
                });
                break;
            case ITEMTYPE.COLLECT:
                if (marketScene.GetPostCount() >= 10)
                {
                    marketScene.GetShowPopup().Show("우편함이 가득 찼습니다. 우편함 정리 후 다시 시도해주세요", null, null);
                    break;
                }

                marketScene.Set_MarketItemDelete(ItemID);

                if (ItemData.ItemCode.Contains("weapon"))
                {
                    marketScene.SendPos_Item(ItemData, 0);
                }
                else
                {
                    marketScene.SendPos_Item(ItemData, 0);
                }
                marketScene.SetUserLog("거래소 아이템 회수", "아이템 : " + ItemData.ItemName +
                                                    "Min : " + ItemData.ItemMinAtt + "Max : " + ItemData.ItemMaxAtt +
                                                    "Armor : " + ItemData.ItemDefence);
                break;
            case ITEMTYPE.SELL:
                if (marketScene.GetPostCount() >= 10)
                {
                    marketScene.GetShowPopup().Show("우편함이 가득 찼습니다. 우편함 정리 후 다시 시도해주세요", null, null);
                    break;
                }

                // The payout is 80% of the price, truncated to int: 1250 gives 1000, and 999 gives
                // 799.
                float num = ItemData.ItemPrice*0.8f;

                marketScene.Set_MarketItemDelete(ItemID);
                marketScene.SendGold((int)num, ItemData.ItemBuyUserName);
                break;
        }

        // The lock starts after every branch, including when the mailbox was full.
        StartCoroutine(_DelayCheck());
    }
}
