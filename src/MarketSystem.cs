/*
 * Drives the market scene. Each refresh fetches the whole market list from the server and filters
 * it here: other players' live listings on FIND, the player's own listings on ADD. Awake wires the
 * popups, opens the FIND tab and reads the mailbox count. The bag page is filled only once
 * ItemData's armour table has loaded. A purchase is a chain of three server calls, each started
 * from the previous one's callback. postCount is read once from the mailbox, then raised locally
 * after each trade that mails something.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;
using UnityEngine;

/// <summary>
/// Market scene script. The FIND tab lists other players' items for sale; the ADD tab lists the
/// player's own listings (cancel, collect an expired one, collect the proceeds of a sold one) and
/// opens the bag page (MarketInven) to list an item. Every trade goes through User's market calls,
/// and the mailbox count is kept so a full mailbox (10) refuses trades that send mail.
/// </summary>
public class MarketSystem : SceneClass
{
    /// <summary>
    /// default(MarketItemInfo), with every field zero or null, serves as "no item", for example in
    /// PageMoveToMarket.
    /// </summary>
    public struct MarketItemInfo
    {
        public int ItemID;
        public string ItemCode;
        public string ItemName;
        public string ItemGrade;            //"0"~"3"
        public string ItemInfo;
        public string ItemUploadUserName;
        public string ItemBuyUserName;
        public int ItemType;
        public int ItemMinAtt;
        public int ItemMaxAtt;
        public int ItemDefence;
        public int ItemPrice;
        public int ItemSell;                //1 = 판매 완료
        /// <summary>
        /// Compared with ITEM_TIME to hide expired listings.
        /// </summary>
        public int ItemUploadTime;          //등록 후 지난 초
    }

    public enum POPUPTYPE
    {
        PURCHASE,
        ADD
    }

    public enum TAPTYPE
    {
        FIND,   //거래소 물품
        ADD     //내 등록 물품
    }

    public TAPTYPE eTapType = TAPTYPE.FIND;

    [SerializeField] WeaponinfoPopup weaponinfoPopup;
    [SerializeField] ArmorinfoPopup armorinfoPopup;
    [SerializeField] ShowPopup showPopup;
    [SerializeField] MarketPopup marketPopup;
    [SerializeField] MarketInven marketInven;   //내 가방 페이지

    [SerializeField] GameObject goMarketPage;   //물품 목록 페이지
    [SerializeField] GameObject goAddButton;    //물품 등록 버튼 (ADD 탭)
    [SerializeField] UIGrid ItemGrid;
    [SerializeField] GameObject MarketItemPrefab;
    [SerializeField] UIAtlas WeaponAtlas;
    [SerializeField] UIAtlas ArmorAtlas;

    const int MAX_POST = 10;
    /// <summary>
    /// 72 hours × 3600 = 259200 seconds. A listing whose upload_time reaches this value no longer
    /// shows on FIND.
    /// </summary>
    const int ITEM_TIME = 259200;   //등록 기간 72시간

    /// <summary>
    /// Only the mailbox read and the local increments after successful trades change this; it is
    /// never re-read after a trade.
    /// </summary>
    int postCount;
    /// <summary>
    /// Set through SetBuyItemInfo; OnClickBuyBtn reads it, so it must be set before the info
    /// popup's buy button is used.
    /// </summary>
    MarketItemInfo buyItemInfo;

    public override void Awake()
    {
        base.Awake();

        weaponinfoPopup.Init();
        armorinfoPopup.Init();
        showPopup.InitPopup();
        marketPopup.Init(this, WeaponAtlas, ArmorAtlas);

        marketInven.gameObject.SetActive(false);
        // ChangeTap also closes the bag page and starts the first list request.
        ChangeTap(TAPTYPE.FIND);
        PostCountRefresh();
        StartCoroutine(_InvenInit());
    }

    // 가방은 아이템 테이블(ItemData)의 무기, 방어구를 받은 뒤에 채운다.
    IEnumerator _InvenInit()
    {
        // Polls once per frame and checks only the armour list, which it treats as the sign that
        // the table has loaded.
        while (ItemData.Instance == null || ItemData.Instance._item_armor.Count == 0)
        {
            yield return null;
        }
        marketInven.Init(this, WeaponAtlas, ArmorAtlas);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Escape closes the nearest layer first: an open popup, then the bag page, and only
            // then leaves for the lobby.
            if (gameManager.bdFramework.popupList.Count > 0)
            {
                ClosePopup(true);
            }
            else if (marketInven.gameObject.activeSelf)
            {
                // Passing the default struct closes the bag without the "registered" message.
                PageMoveToMarket(default(MarketItemInfo));
            }
            else
            {
                GotoLoby();
            }
        }
    }

    #region 버튼
    public void OnClickTap_Find()
    {
        ChangeTap(TAPTYPE.FIND);
    }

    public void OnClickTap_Add()
    {
        ChangeTap(TAPTYPE.ADD);
    }

    // 내 가방을 열어 등록할 물품을 고른다.
    public void OnClickItemAddPage()
    {
        goMarketPage.SetActive(false);
        marketInven.gameObject.SetActive(true);
    }

    // 물품 정보창의 구매 버튼
    public void OnClickBuyBtn()
    {
        // Any code without "weapon" in it is treated as armour and closes the armour popup.
        if (buyItemInfo.ItemCode.Contains("weapon"))
        {
            weaponinfoPopup.Close();
        }
        else
        {
            armorinfoPopup.Close();
        }
        marketPopup.Show(POPUPTYPE.PURCHASE, buyItemInfo);
    }

    public void GotoLoby()
    {
        soundManager.PlaySFX("sound_button_01", false);
        // LoadManager is filled before LoadingScene loads.
        LoadManager.SceneName = "LobbyScene";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }
    #endregion

    #region 팝업
    public TAPTYPE GetMarketType()
    {
        return eTapType;
    }

    public WeaponinfoPopup GetWeaponinfoPopup()
    {
        return weaponinfoPopup;
    }

    public ArmorinfoPopup GetArmorinfoPopup()
    {
        return armorinfoPopup;
    }

    public ShowPopup GetShowPopup()
    {
        return showPopup;
    }

    public MarketPopup GetMarketPopup()
    {
        return marketPopup;
    }
    #endregion

    #region 목록
    void ChangeTap(TAPTYPE type)
    {
        eTapType = type;
        // The add-item button appears only on the ADD tab.
        goAddButton.SetActive(type.Equals(TAPTYPE.ADD));
        PageMoveToMarket(default(MarketItemInfo));
        MarketListRefresh();
    }

    // 가방 페이지를 닫고 물품 목록으로 돌아온다. 등록한 물품이 있으면 알려준다.
    public void PageMoveToMarket(MarketItemInfo info)
    {
        marketInven.gameObject.SetActive(false);
        goMarketPage.SetActive(true);

        // ValueType equality compares every field, so any filled-in item counts as "registered".
        if (!info.Equals(default(MarketItemInfo)))
        {
            showPopup.Show(info.ItemName + "을(를) 거래소에 등록합니다.", null, null);
        }
    }

    void MarketListRefresh()
    {
        // On any reply other than "success" the old rows stay on screen unchanged.
        user.Get_MarketItemList((string code) =>
        {
            if (!code.Equals("success"))
            {
                return;
            }

            // Runs backwards because children are removed while counting. Each child is detached
            // before Destroy, which only takes effect at the end of the frame, so Reposition does
            // not lay out the dying rows.
            for (int i = ItemGrid.transform.childCount - 1; i >= 0; i--)
            {
                Transform child = ItemGrid.transform.GetChild(i);
                child.parent = null;
                Destroy(child.gameObject);
            }

            // The reply is read from httpRequest's shared resultData inside the callback, before
            // another request can replace it.
            JSONNode data = httpRequest.resultData;
            for (int i = 0; i < data.Count; i++)
            {
                MarketItemInfo info = GetMarketItemInfo(data[i]);
                // Ownership is decided by comparing uploaduser_id with the logged-in userId.
                bool isMine = data[i]["uploaduser_id"].Value.Equals(user.userId);

                if (eTapType.Equals(TAPTYPE.FIND))
                {
                    // 다른 유저의 판매 중인 물품만
                    if (isMine || info.ItemSell.Equals(1) || info.ItemUploadTime >= ITEM_TIME)
                    {
                        continue;
                    }
                }
                else if (!isMine)
                {
                    continue;
                }

                GameObject g = NGUITools.AddChild(ItemGrid.gameObject, MarketItemPrefab);
                g.SetActive(true);
                MarketItem item = g.GetComponent<MarketItem>();
                item.Init(info, this);
                if (eTapType.Equals(TAPTYPE.ADD))
                {
                    // The cancel button is added only to the player's own listings.
                    item.SetCancelBtn(true);
                }
            }
            ItemGrid.Reposition();
        });
    }

    MarketItemInfo GetMarketItemInfo(JSONNode data)
    {
        MarketItemInfo info = new MarketItemInfo();
        info.ItemID = data["id"].AsInt;
        info.ItemCode = data["item_code"];
        info.ItemName = data["item_name"];
        info.ItemGrade = data["item_grade"];
        info.ItemType = data["item_type1"].AsInt;
        info.ItemMinAtt = data["item_attack_min"].AsInt;
        info.ItemMaxAtt = data["item_attack_max"].AsInt;
        info.ItemDefence = data["item_defence"].AsInt;
        info.ItemPrice = data["item_price"].AsInt;
        info.ItemInfo = data["item_info"];
        info.ItemUploadUserName = data["uploaduser_nickname"];
        info.ItemBuyUserName = data["buy_username"];
        info.ItemSell = data["sell"].AsInt;
        info.ItemUploadTime = data["upload_time"].AsInt;
        return info;
    }

    // 방어구 정보를 아이템 테이블에서 채워 가방에 넘긴다.
    public void GetItemInfo2(List<MarketItemInfo> infolist)
    {
        infolist.Clear();
        for (int i = 0; i < ItemData.Instance._item_armor.Count; i++)
        {
            MarketItemInfo info = new MarketItemInfo();
            info.ItemCode = ItemData.Instance._item_armor[i].code;
            info.ItemName = ItemData.Instance._item_armor[i].name;
            info.ItemGrade = ItemData.Instance._item_armor[i].rating;
            info.ItemInfo = ItemData.Instance._item_armor[i].info;
            infolist.Add(info);
        }
        marketInven.SetItemData(1, infolist);
    }

    public void Get_MyItem_Weapon(Action<JSONNode> callback)
    {
        user.Get_MyItemList_Weapon((string code) =>
        {
            // The callback receives null on failure, so callers must check for null before reading
            // rows.
            callback(code.Equals("success") ? httpRequest.resultData : null);
        });
    }

    public void Get_MyItem_Armor(Action<JSONNode> callback)
    {
        user.Get_MyItemList_Armor((string code) =>
        {
            callback(code.Equals("success") ? httpRequest.resultData : null);
        });
    }
    #endregion

    #region 우편함
    public int GetPostCount()
    {
        return postCount;
    }

    void PostCountRefresh()
    {
        StartCoroutine(_PostCountRefresh());
    }

    IEnumerator _PostCountRefresh()
    {
        // Waits for the mailbox request to finish. If userData is null, postCount keeps its
        // previous value, which is 0 on first load.
        yield return StartCoroutine(user.Get_Post_My());
        if (user.userData != null)
        {
            postCount = user.userData.Count;
        }
    }
    #endregion

    #region 거래
    public void SetBuyItemInfo(MarketItemInfo info)
    {
        buyItemInfo = info;
    }

    // 판매 중인지 확인하고 산다: 물품은 우편함으로 (골드 차감), 그리고 판매 완료 표시.
    public void Get_SellCheck(int itemID, MarketItemInfo info)
    {
        user.Get_SellCheck(itemID, (string code) =>
        {
            if (!code.Equals("success"))
            {
                showPopup.Show("이미 판매되었거나 등록 기간이 끝난 물품입니다.", null, null);
                MarketListRefresh();
                return;
            }

            user.Set_MarketPurchaseOK(info, 1, (string result) =>
            {
                if (!result.Equals("success"))
                {
                    showPopup.Show("골드가 부족합니다", null, null);
                    return;
                }

                user.Set_MarketSell(itemID, (string sell) =>
                {
                    // The gold is deducted locally as well. Example: 5000 gold and a price of 1200
                    // leave 3800.
                    ServerData.gold -= info.ItemPrice;
                    // Each purchase mails one item.
                    postCount++;
                    SetUserLog("거래소 아이템 구매", "아이템 : " + info.ItemName + " 가격 : " + info.ItemPrice);
                    showPopup.Show("구매가 완료되었습니다.\n우편함을 확인해주세요.", null, null);
                    MarketListRefresh();
                });
            });
        });
    }

    // 내 물품을 우편함으로 돌려받는다.
    public void SendPos_Item(MarketItemInfo info, int type)
    {
        user.Set_MarketPurchaseOK(info, type, (string code) =>
        {
            if (code.Equals("success"))
            {
                postCount++;
                showPopup.Show(info.ItemName + "을(를) 우편함으로 보냈습니다.", null, null);
            }
            // The list refreshes whatever the reply, so it shows the server's current state.
            MarketListRefresh();
        });
    }

    // 판매 대금을 우편함으로 받는다.
    public void SendGold(int gold, string buyUserName)
    {
        user.Set_MarketSendGold(gold, buyUserName, (string code) =>
        {
            if (code.Equals("success"))
            {
                postCount++;
                showPopup.Show("판매 대금 " + Constants.GetThousandCommaText(gold) + " 골드를 우편함으로 보냈습니다.", null, null);
            }
            // Refreshes after any reply, as SendPos_Item does.
            MarketListRefresh();
        });
    }

    // 등록할 물품을 가방에서 뺀다. (type 0 무기, 1 방어구)
    public void SetPurchaseDeleteItems(MarketItemInfo info, int type)
    {
        // The bag entry is removed only once the server has answered, whatever code comes back.
        user.Set_InvenItemDelete(info.ItemID.ToString(), type, (string code) =>
        {
            marketInven.Remove(info);
        });
    }

    public void Set_MarketItemAdd(MarketItemInfo info)
    {
        user.Set_MarketItemAdd(info, (string code) =>
        {
            // Refreshes after any reply, so a new listing shows on the ADD tab.
            MarketListRefresh();
        });
    }

    public void Set_MarketItemDelete(int itemID)
    {
        user.Set_MarketItemDelete(itemID, (string code) =>
        {
            // A cancelled listing leaves the list on the next refresh.
            MarketListRefresh();
        });
    }

    public void SetUserLog(string type, string etc)
    {
        user.LogInput(type, etc);
    }
    #endregion
}
