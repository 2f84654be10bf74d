/*
 * Shows a stage-info popup. SetInfos takes a stage id such as "2-14" and sets the background, the
 * story text, the reward grid and the monster grid from EpisodeData. The grids reuse icons built
 * once in Init and parked under Locker[0] (rewards) and Locker[1] (monsters); they are moved
 * between those holders and the grids rather than destroyed. Init also filters the player's
 * inventory and starts requests through `user` whose callbacks build the usable-item strip and the
 * friend list. Picking or cancelling an item or friend writes to or clears fields on Constants,
 * and the arrow handlers slide the item strip in 116-unit steps.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageWindows : SceneClass
{
    [SerializeField]
    private UISprite BackMapImg;

    /// <summary>
    /// Index 0 gets the stage-level text, index 1 the episode label and index 2 the story text, so
    /// the array needs at least three labels.
    /// </summary>
    [SerializeField]
    private UILabel[] Infos;
    [SerializeField]
    private GameObject MonsterPrefab;

    [SerializeField]
    private GameObject ItemPrefab;

    [SerializeField]
    private GameObject FriendPrefab;

    [SerializeField]
    private UIScrollView MonsterScroll;

    [SerializeField]
    private UIScrollView ItemScroll;

    [SerializeField]
    private UIScrollView FriendScroll;

    [SerializeField]
    private UIGrid MonsterGrid;

    [SerializeField]
    private UIGrid ItemGrid;

    [SerializeField]
    private UIGrid FriendGrid;

    [SerializeField]
    private UIGrid InvenItemGrid;

    [SerializeField]
    private UIAtlas[] AtlasPrefab;

    /// <summary>
    /// Locker[0] parks pooled reward icons and Locker[1] pooled monster icons; the grids take icons
    /// from here with GetChild(0) and hand them back on the next stage.
    /// </summary>
    [SerializeField]
    private GameObject[] Locker;

    /// <summary>
    /// Atlas handed to every icon in the usable-item strip.
    /// </summary>
    [SerializeField]
    private UIAtlas UseItemAtlas;

    /// <summary>
    /// Shows the sprite named by the selected item code, or nothing when the sprite name is empty.
    /// </summary>
    [SerializeField]
    private UISprite TopItemImgs;

    /// <summary>
    /// Reward row of the stage last passed to SetInfos, replaced by each DataCheck_Item_Set call
    /// for episodes 1 to 3.
    /// </summary>
    private EpisodeData.stage_rewards StageData_Item;
    /// <summary>
    /// Every monster row of the current stage, bosses and regular monsters together.
    /// </summary>
    private List<EpisodeData.stage_monster> StageData_Monster;
    /// <summary>
    /// Filled by the friend callback; rows are appended and the list is never cleared in this
    /// class.
    /// </summary>
    private List<FriendInfo> FriendList = new List<FriendInfo>();
    /// <summary>
    /// Character name, code and info rows from the server, passed whole to each friend icon.
    /// </summary>
    private List<CharacterInfos> CharacterInfoList = new List<CharacterInfos>();

    /// <summary>
    /// Last friend passed to Set_SelectFriendInfo or Set_SelectFriendCancel.
    /// </summary>
    private FriendInfo SelectFriendInfo;

    /// <summary>
    /// Value type, so each icon and this field hold their own copy. Its fields come from one row of
    /// the friend response.
    /// </summary>
    public struct FriendInfo
    {
        public string UserNickName;
        public string FriendChar;
        public string FriendCharLv;
        public int OnUse;
        /// <summary>
        /// Filled from "friend_resettime", read as an int and widened to float.
        /// </summary>
        public float Time;
    }

    public struct CharacterInfos
    {
        public string Name;
        public string Code;
        public string Info;
    }

    /// <summary>
    /// Inventory entries whose code matches one of the substrings tested in Init; their info and
    /// name are filled in later by GetInvenItemInfo.
    /// </summary>
    private List<Inventory_class.item> InvenItemList = new List<Inventory_class.item>();

    private int InvenItemCnt;

    /// <summary>
    /// base.Awake runs first, then Init builds the icon pools, so the pools exist before any
    /// SetInfos call.
    /// </summary>
    public override void Awake()
    {
        base.Awake();
        Init();
    }

    public void Init()
    {
        // Every reward icon a stage shows is borrowed from these 25, so the pool bounds how many
        // reward icons fit in the grid at once.
        for (int i = 0; i < 25; i++)
        {
            GameObject TargetObj = Instantiate(ItemPrefab, Vector3.zero, Quaternion.identity);
            TargetObj.transform.SetParent(Locker[0].transform);
        }

        // Ten monster icons for Locker[1], borrowed the same way by DataCheck_Monster_Set.
        for (int i = 0; i < 10; i++)
        {
            GameObject TargetObj = Instantiate(MonsterPrefab, Vector3.zero, Quaternion.identity);
            TargetObj.transform.SetParent(Locker[1].transform);
        }

        TopItemImgs.spriteName = string.Empty;
        for (int i = 0; i < BeginsData.Instance._inventorData._item.Count; i++)
        {
            // Contains matches anywhere in the code, not only at the end. For example, "x_17" is
            // kept, and so is any code holding "170" or "2019", because "17" or "19" appears
            // inside it.
            if(BeginsData.Instance._inventorData._item[i].code.Contains("17") ||
               BeginsData.Instance._inventorData._item[i].code.Contains("18") ||
               BeginsData.Instance._inventorData._item[i].code.Contains("19") ||
               BeginsData.Instance._inventorData._item[i].code.Contains("20") ||
               BeginsData.Instance._inventorData._item[i].code.Contains("21") ||
               BeginsData.Instance._inventorData._item[i].code.Contains("22") ||
               BeginsData.Instance._inventorData._item[i].code.Contains("23") ||
               BeginsData.Instance._inventorData._item[i].code.Contains("24") ||
               BeginsData.Instance._inventorData._item[i].code.Contains("25"))
            {
                InvenItemList.Add(BeginsData.Instance._inventorData._item[i]);
            }
        }
        // Both calls only send requests. Each grid is built later, inside its callback, and only
        // if the response data is non-null.
        GetInvenItemInfo();
        GetFriendList();
    }

    /// <summary>
    /// Rebuilds the usable-item strip from InvenItemList with new instances. The old icons are
    /// destroyed, not pooled.
    /// </summary>
    private void CreateInvenItem()
    {
        if (!InvenItemGrid.transform.childCount.Equals(0))
        {
            while (!InvenItemGrid.transform.childCount.Equals(0))
            {
                Transform child = InvenItemGrid.GetChild(0);
                // Destroy only takes effect at the end of the frame. Detaching first makes
                // childCount drop now, so the while loop ends.
                child.SetParent(null);
                Destroy(child.gameObject);
            }
        }

        for (int i = 0; i < InvenItemList.Count; i++)
        {
            GameObject TargetItem = Instantiate(ItemPrefab, Vector3.zero, Quaternion.identity);
            // Drag-scrolling is turned off on these icons, so the strip moves only through
            // OnClickLeftArrow and OnClickRightArrow.
            TargetItem.gameObject.GetComponent<UIDragScrollView>().enabled = false;
            TargetItem.gameObject.GetComponent<StageItemCtrl>().SetItems(this, InvenItemList[i].code, string.Empty, InvenItemList[i].count, null, null, UseItemAtlas);
            // The icon keeps the whole inventory entry so that GetItemInfo().code can be matched
            // later against Constants.UseItemCode.
            TargetItem.gameObject.GetComponent<StageItemCtrl>().SetInvenItemInfo(InvenItemList[i]);
            InvenItemGrid.AddChild(TargetItem.transform);
            // Position and scale are reset after reparenting so that Reposition lays each icon out
            // from the grid's origin at unit scale.
            TargetItem.transform.localPosition = Vector3.zero;
            TargetItem.transform.localScale = Vector3.one;
        }
        InvenItemGrid.Reposition();
    }

    /// <summary>
    /// Clears the friend grid the same way as the item strip, then makes one icon per FriendList
    /// entry. Each icon gets the friend, the full character list and this window, so its clicks can
    /// call back into Set_SelectFriendInfo or Set_SelectFriendCancel.
    /// </summary>
    private void CreateFriendItem()
    {
        if (!FriendGrid.transform.childCount.Equals(0))
        {
            while (!FriendGrid.transform.childCount.Equals(0))
            {
                Transform child = FriendGrid.GetChild(0);
                child.SetParent(null);
                Destroy(child.gameObject);
            }
        }

        for (int i = 0; i < FriendList.Count; i++)
        {  
            GameObject FriendIcon = Instantiate(FriendPrefab, Vector3.zero, Quaternion.identity);        
            FriendIcon.GetComponent<Friend_InGameItem>().SetFriendInfo_Sprite(FriendList[i],CharacterInfoList,this);
            FriendGrid.AddChild(FriendIcon.transform);
            FriendIcon.transform.localPosition = Vector3.zero;
            FriendIcon.transform.localScale = Vector3.one;            
        }
    }

    /// <summary>
    /// Hides Infos[0] and puts the story text for the exact stage id into Infos[2]. Ids are matched
    /// as whole strings; for example "1-12" falls in the 1-10 to 1-19 group. An id with no case
    /// leaves whatever text an earlier call set.
    /// </summary>
    private void StageStorySet(string stageNum)
    {
        Infos[0].enabled = false;
        switch (stageNum)
        {
            case "1-1":
                Infos[2].text = "론디니움 왕국 변방, 한적한 시골 마을의 소년 아돌은 용사가 되는 막연한 꿈을 꾸며 하루하루를 보내고 있다";
                break;
            case "1-2":
            case "1-3":
                Infos[2].text = "꿈을 위해 매일같이 모험하는 소년의 곁을 항상 지키고 있는 소녀, 에리카";
                break;
            case "1-4":
            case "1-5":
                Infos[2].text = "아돌의 형제와 같은 친구이자 영주 가문의 막내, 루이는 귀족으로서의 삶보다 대륙 곳곳에 산재해 있는 구체의 비밀을 풀고 싶어한다";
                break;
            case "1-6":
            case "1-7":
            case "1-8":
            case "1-9":
                Infos[2].text = "어느 날, 아돌은 꿈에서 여신의 목소리를 듣는다… \"언젠가 다가올 거대한 악을 막기 위해, 오큘러스의 타락을 막고 힘을 모아주세요\" …. 이제, 용사 아돌 일행의 진짜 모험이 시작된다";
                break;
            case "1-10":
            case "1-11":
            case "1-12":
            case "1-13":
            case "1-14":
            case "1-15":
            case "1-16":
            case "1-17":
            case "1-18":
            case "1-19":
                Infos[2].text = "처음 만나는 강적. 페나인 숲의 맹수왕, 숲의 폭군";
                break;
            case "1-20":
            case "1-21":
            case "1-22":
            case "1-23":
            case "1-24":
            case "1-25":
            case "1-26":
            case "1-27":
            case "1-28":
            case "1-29":
                Infos[2].text = "거미여왕은 페나인 숲에서 가장 치명적인 존재로, 많은 전사들이 그녀에 의해 목숨을 잃었다";
                break;
            case "1-30":
                Infos[2].text = "페나인 숲을 수호하는 엘프들의 지도자는 숲을 어지럽히는 자들을 용서하지 않는다";
                break;
            case "1-31":
            case "1-32":
            case "1-33":
            case "1-34":
                Infos[2].text = "점점 퍼져가는 타락의 기운… 일행은 발길을 서두른다";
                break;
            case "1-35":
                Infos[2].text = "일행에게 닥친 첫번째 시련… 오염된 오큘러스의 영향으로 광기에 휩싸인 페나인 숲의 관리자, 스텀프";
                break;

            // Episode 2 follows the same layout as episode 1: groups of stages share a line, and
            // stages 30 and 35 each have their own.
            case "2-1":
            case "2-2":
            case "2-3":
            case "2-4":
            case "2-5":
            case "2-6":
            case "2-7":
            case "2-8":
            case "2-9":
                Infos[2].text = "첫 번째 시련을 극복한 일행은 다음 목적지, 카틀라 화산 지대로 향하고…";
                break;

            case "2-10":
            case "2-11":
            case "2-12":
            case "2-13":
            case "2-14":
            case "2-15":
            case "2-16":
            case "2-17":
            case "2-18":
            case "2-19":
                Infos[2].text = "카틀라 화산 지대는 인간이 살 수 없는 척박한 환경 탓에 이종족들의 터전이 되었다. 불고블린도 그런 존재들 중 하나";
                break;
            case "2-20":
            case "2-21":
            case "2-22":
            case "2-23":
            case "2-24":
            case "2-25":
            case "2-26":
            case "2-27":
            case "2-28":
            case "2-29":
                Infos[2].text = "화산 지대 오크들의 우두머리는 용맹하고, 강인하며, 무자비하다… 그리고 인간을 증오한다";
                break;
            case "2-30":
                Infos[2].text = "죽어도 다시 부활한다는 전설 속의 환수 불사조. 먼 옛날부터 영웅의 이야기 속에 등장해왔다고 전해진다";
                break;
            case "2-31":
            case "2-32":
            case "2-33":
            case "2-34":
                Infos[2].text = "카틀라 화산의 관리자는 인간에 대한 믿음을 잃었다고 하는데…\"언젠가 내 불꽃으로 인간 세상을 정화하겠다\"";
                break;
            case "2-35":
                Infos[2].text = "아돌 일행의 앞을 막아선 카틀라 화산의 관리자, 라니에로… \"네가 여신의 계시를 받은 용사라면 증명해 보여라!\"";
                break;

            // Episode 3 uses the same stage groups.
            case "3-1":
            case "3-2":
            case "3-3":
            case "3-4":
            case "3-5":
            case "3-6":
            case "3-7":
            case "3-8":
            case "3-9":
                Infos[2].text = "도시국가 칼리토스 제국의 마법과학 기술 남용으로 주변의 대지는 병들어 죽어가고 있다";
                break;
            case "3-10":
            case "3-11":
            case "3-12":
            case "3-13":
            case "3-14":
            case "3-15":
            case "3-16":
            case "3-17":
            case "3-18":
            case "3-19":
                Infos[2].text = "일행이 마주치게 된 칼리토스 제국의 군대는 마법과학 병기로 무장한 막강한 군사력을 바탕으로 침략 전쟁을 준비하고 있었다";
                break;

            case "3-20":
            case "3-21":
            case "3-22":
            case "3-23":
            case "3-24":
            case "3-25":
            case "3-26":
            case "3-27":
            case "3-28":
            case "3-29":
                Infos[2].text = "화산 지대 오크들의 우두머리는 용맹하고, 강인하며, 무자비하다… 그리고 인간을 증오한다";
                break;
            case "3-30":
                Infos[2].text = "죽어도 다시 부활한다는 전설 속의 환수 불사조. 먼 옛날부터 영웅의 이야기 속에 등장해왔다고 전해진다";
                break;
            case "3-31":
            case "3-32":
            case "3-33":
            case "3-34":
                Infos[2].text = "카틀라 화산의 관리자는 인간에 대한 믿음을 잃었다고 하는데…\"언젠가 내 불꽃으로 인간 세상을 정화하겠다\"";
                break;
            case "3-35":
                Infos[2].text = "아돌 일행의 앞을 막아선 카틀라 화산의 관리자, 라니에로… \"네가 여신의 계시를 받은 용사라면 증명해 보여라!\"";
                break;
        }
    }
    /// <summary>
    /// Publishes the chosen code to Constants.UseItemCode, then lowers the shown count by one on
    /// the first strip icon with that code. The later icons with that code are left alone because
    /// of the break. OnClickItemCancel undoes this by adding one back. The itemname argument is not
    /// read.
    /// </summary>
    public void Set_SelectItemInfo(string itemname, string itemcode)
    {
        Constants.UseItemCode = itemcode;
        List<Transform> itemList = InvenItemGrid.GetChildList();
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].GetComponent<StageItemCtrl>().GetItemInfo().code.Equals(Constants.UseItemCode))
            {
                itemList[i].GetComponent<StageItemCtrl>().ItemCountSet(-1);
                break;
            }
        }
        TopItemImgs.spriteName = itemcode;
    }

    /// <summary>
    /// Keeps the chosen friend, unchecks every icon whose nickname differs from it, and publishes
    /// that friend's character code and level through Constants. Icons that share the chosen
    /// nickname keep their check state.
    /// </summary>
    public void Set_SelectFriendInfo(FriendInfo info)
    {
        SelectFriendInfo = info;

        //기존에 선택된 인포가 아닐 경우 체크해제
        List<Transform> friendList = FriendGrid.GetChildList();
        for(int i = 0; i < friendList.Count; i++)
        {
            FriendInfo fInfo = friendList[i].gameObject.GetComponent<Friend_InGameItem>().GetFriendInfo();
            if (SelectFriendInfo.UserNickName.Equals(fInfo.UserNickName))            
                continue;
            friendList[i].gameObject.GetComponent<Friend_InGameItem>().SetClickObject(false);
        }
        SelectFriendInfo = info;
        Constants.FriendData_CharCode = SelectFriendInfo.FriendChar;
        Constants.FriendData_CharLv = SelectFriendInfo.FriendCharLv;
    }

    /// <summary>
    /// Stores the given friend but clears the character code and level on Constants, so no friend
    /// character is passed on.
    /// </summary>
    public void Set_SelectFriendCancel(FriendInfo info)
    {
        SelectFriendInfo = info;
        Constants.FriendData_CharCode = null;
        Constants.FriendData_CharLv = null;
    }
    /// <summary>
    /// stageNum must have the form "episode-stage". For "2-14", Split gives ["2","14"], the
    /// background becomes "stace2_popup", the story comes from the 2-10 to 2-19 group, and rewards
    /// and monsters are looked up for episode "2", stage 14. Without a '-', splitnum[1] is out of
    /// range. A non-numeric stage part makes int.Parse throw. An episode outside 1 to 3 keeps the
    /// previous background.
    /// </summary>
    public void SetInfos(string stageNum, string stageLv = "")
    {
        // stageLv defaults to empty, so then the label ends right after the colon.
        Infos[0].text = "현재 스테이지 레벨 : " + stageLv;
        Infos[1].text = "에피소드 " + stageNum;

        string[] splitnum = stageNum.Split('-');
        switch (splitnum[0])
        {
            case "1":
                BackMapImg.spriteName = "stace1_popup";
                break;
            case "2":
                BackMapImg.spriteName = "stace2_popup";
                break;
            case "3":
                BackMapImg.spriteName = "stace3_popup";
                break;
        }
        StageStorySet(stageNum);
        DataCheck_Item_Set(splitnum[0], int.Parse(splitnum[1]));
        DataCheck_Monster_Set(splitnum[0], int.Parse(splitnum[1]));
    }

    /// <summary>
    /// Fills the reward grid for one stage. It first returns every shown icon to Locker[0], then
    /// looks up the reward row and borrows one pooled icon per reward. AddChild moves the borrowed
    /// icon out of Locker[0], so GetChild(0) always yields the next unused icon. ItemCnt counts the
    /// tier and gear icons only, and it decides whether the grid scrolls.
    /// </summary>
    private void DataCheck_Item_Set(string episode, int stagenum)
    {
        int ItemCnt = 0;
        if (!ItemGrid.transform.childCount.Equals(0))
        {
            List<Transform> childItemList = ItemGrid.GetChildList();
            for (int i = 0; i < childItemList.Count; i++)
            {
                // Icons go back to the pool rather than being destroyed, so the 25 built in Init
                // serve every stage.
                childItemList[i].SetParent(Locker[0].transform);
            }
        }

        // Find takes the first reward row whose stage number matches. An episode other than 1 to 3
        // leaves the row from the previous call in place.
        switch (episode)
        {
            case "1":
                StageData_Item = EpisodeData.Instance._stage_rewards_1.Find(item => item.stage.Equals(stagenum));
                break;

            case "2":
                StageData_Item = EpisodeData.Instance._stage_rewards_2.Find(item => item.stage.Equals(stagenum));
                break;

            case "3":
                StageData_Item = EpisodeData.Instance._stage_rewards_3.Find(item => item.stage.Equals(stagenum));
                break;
        }

        // One "item_m_04" icon per normal_count; for example, a count of 3 gives three icons. The
        // next three loops do the same for the rare, hero and legend counts with codes 05, 06 and
        // 07.
        for (int i = 0; i < StageData_Item.normal_count; i++)
        {
            Transform item = Locker[0].transform.GetChild(0);
            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this, "item_m_04",string.Empty,0);
            // The event trigger is disabled on every reward icon.
            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
            ItemGrid.AddChild(item);
            item.localScale = Vector3.one;
            item.localPosition = Vector3.zero;
            ItemCnt++;
        }

        for (int i = 0; i < StageData_Item.rare_count; i++)
        {
            Transform item = Locker[0].transform.GetChild(0);
            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this, "item_m_05",string.Empty,0);
            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
            ItemGrid.AddChild(item);
            item.localScale = Vector3.one;
            item.localPosition = Vector3.zero;
            ItemCnt++;
        }

        for (int i = 0; i < StageData_Item.hero_count; i++)
        {
            Transform item = Locker[0].transform.GetChild(0);
            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"item_m_06",string.Empty,0);
            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
            ItemGrid.AddChild(item);
            item.localScale = Vector3.one;
            item.localPosition = Vector3.zero;
            ItemCnt++;
        }

        for (int i = 0; i < StageData_Item.legend_count; i++)
        {
            Transform item = Locker[0].transform.GetChild(0);
            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"item_m_07",string.Empty,0);
            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
            ItemGrid.AddChild(item);
            item.localScale = Vector3.one;
            item.localPosition = Vector3.zero;
            ItemCnt++;
        }

        // Runs once per weapon_count. A name containing "weapon" is skipped, and only a name
        // containing "random" places icons. The name is split on '_'.
        for (int i = 0; i < StageData_Item.weapon_count; i++)
        {
            if (StageData_Item.weapon_name.Contains("weapon"))
                continue;

            Transform item = null;
            if (StageData_Item.weapon_name.Contains("random"))
            {
                var splitname = StageData_Item.weapon_name.Split('_');
                // Exactly two parts gives one box, chosen by the digit: "random_2" gives
                // hero_wp_box. With weapon_count 2, the loop places two such boxes.
                if (splitname.Length.Equals(2))
                {                  
                    item = Locker[0].transform.GetChild(0);
                    switch (splitname[1])
                    {
                        case "0":
                            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"normal_wp_box",string.Empty,0);
                            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                            break;
                        case "1":
                            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"rare_wp_box",string.Empty,0);
                            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                            break;
                        case "2":
                            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"hero_wp_box",string.Empty,0);
                            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                            break;
                        case "3":
                            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"legend_wp_box",string.Empty,0);
                            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                            break;
                    }
                    ItemGrid.AddChild(item);
                    item.localScale = Vector3.one;
                    item.localPosition = Vector3.zero;
                    ItemCnt++;
                }
                else
                {
                    // With more parts, each part after the first adds a box. For example,
                    // "random_0_3" adds normal_wp_box and then legend_wp_box, so ItemCnt rises by
                    // two on each pass.
                    for (int j = 1; j < splitname.Length; j++)
                    {
                        item = Locker[0].transform.GetChild(0);
                        switch (splitname[j])
                        {
                            case "0":
                                item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"normal_wp_box",string.Empty,0);
                                item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                                break;
                            case "1":
                                item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"rare_wp_box",string.Empty,0);
                                item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                                break;
                            case "2":
                                item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"hero_wp_box",string.Empty,0);
                                item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                                break;
                            case "3":
                                item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"legend_wp_box",string.Empty,0);
                                item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                                break;
                        }
                        ItemGrid.AddChild(item);
                        item.localScale = Vector3.one;
                        item.localPosition = Vector3.zero;
                        ItemCnt++;
                    }
                }
            }
        }

        // Armor follows the weapon rules. A name containing "armor" is skipped, and "random" names
        // pick normal_a_box through legend_a_box by digit.
        for (int i = 0; i < StageData_Item.armor_count; i++)
        {
            if (StageData_Item.armor_name.Contains("armor"))
                continue;
            Transform item = null;

            if (StageData_Item.armor_name.Contains("random"))
            {              
                var splitname = StageData_Item.armor_name.Split('_');

                if (splitname.Length.Equals(2))
                {
                    item = Locker[0].transform.GetChild(0);
                    switch (splitname[1])
                    {
                        case "0":
                            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"normal_a_box",string.Empty,0);
                            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                            break;
                        case "1":
                            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"rare_a_box",string.Empty,0);
                            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                            break;
                        case "2":
                            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"hero_a_box",string.Empty,0);
                            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                            break;
                        case "3":
                            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"legend_a_box",string.Empty,0);
                            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                            break;
                    }
                    ItemGrid.AddChild(item);
                    item.localScale = Vector3.one;
                    item.localPosition = Vector3.zero;
                    ItemCnt++;
                }
                else
                {
                    for (int j = 1; j < splitname.Length; j++)
                    {
                        item = Locker[0].transform.GetChild(0);
                        switch (splitname[j])
                        {
                            case "0":
                                item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"normal_a_box",string.Empty,0);
                                item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                                break;
                            case "1":
                                item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"rare_a_box",string.Empty,0);
                                item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                                break;
                            case "2":
                                item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"hero_a_box",string.Empty,0);
                                item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                                break;
                            case "3":
                                item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"legend_a_box",string.Empty,0);
                                item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
                                break;
                        }
                        ItemGrid.AddChild(item);
                        item.localScale = Vector3.one;
                        item.localPosition = Vector3.zero;
                        ItemCnt++;
                    }
                }
            }
            if (item != null)
            {
                ItemGrid.AddChild(item);
                item.localScale = Vector3.one;
                item.localPosition = Vector3.zero;
            }
        }

        // Each element reward shows a single icon, however large its nonzero count is: item_m_14
        // here, then item_m_15 for fire and item_m_16 for electro. Unlike the tier icons, these
        // pass extra arguments ending in 95, 95. They are not added to ItemCnt.
        if (!StageData_Item.forest_count.Equals(0))
        {
            Transform item = Locker[0].transform.GetChild(0);
            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this, "item_m_14",string.Empty,0,null,null,null, false, 95, 95);
            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
            ItemGrid.AddChild(item);
            item.localScale = Vector3.one;
            item.localPosition = Vector3.zero;
        }

        if (!StageData_Item.fire_count.Equals(0))
        {
            Transform item = Locker[0].transform.GetChild(0);
            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"item_m_15",string.Empty,0,null,null, null, false, 95, 95);
            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
            ItemGrid.AddChild(item);
            item.localScale = Vector3.one;
            item.localPosition = Vector3.zero;
        }

        if (!StageData_Item.electro_count.Equals(0))
        {
            Transform item = Locker[0].transform.GetChild(0);
            item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,"item_m_16",string.Empty,0,null,null, null, false, 95, 95);
            item.gameObject.GetComponent<SubEventTrigger>().enabled = false;
            ItemGrid.AddChild(item);
            item.localScale = Vector3.one;
            item.localPosition = Vector3.zero;
        }

        // Scrolling is on only above five counted icons. For example, four normal and two rare
        // rewards give six, which enables the scroll view.
        if (ItemCnt <= 5)       
            ItemScroll.enabled = false;       
        else        
            ItemScroll.enabled = true;
        
        ItemGrid.Reposition();
    }

    /// <summary>
    /// Fills the monster grid for one stage. It returns shown icons to Locker[1] and collects all
    /// rows for the stage. It places bosses (solo not zero) first with a "legend_ilne" frame, then
    /// regular monsters with "normal_ilne". MinsterCodes ensures each code appears once, so a
    /// monster already shown as a boss is not shown again as a regular one.
    /// </summary>
    private void DataCheck_Monster_Set(string episode, int stagenum)
    {
        if (!MonsterGrid.transform.childCount.Equals(0))
        {
            List<Transform> childItemList = MonsterGrid.GetChildList();
            for (int i = 0; i < childItemList.Count; i++)
            {
                childItemList[i].SetParent(Locker[1].transform);
            }
        }

        switch (episode)
        {
            case "1":
                StageData_Monster = EpisodeData.Instance._stage_monster_1.FindAll(item => item.stage.Equals(stagenum));
                break;
            case "2":
                StageData_Monster = EpisodeData.Instance._stage_monster_2.FindAll(item => item.stage.Equals(stagenum));
                break;
            case "3":
                StageData_Monster = EpisodeData.Instance._stage_monster_3.FindAll(item => item.stage.Equals(stagenum));
                break;
        }

        List<string> MinsterCodes = new List<string>();
        // Bosses are handled in a separate pass so that they sit at the front of the grid.
        List<EpisodeData.stage_monster> boss = StageData_Monster.FindAll(item => !item.solo.Equals(0));
        for (int i = 0; i < boss.Count; i++)
        {
            var check = MinsterCodes.Find(item => item.Equals(boss[i].monster_code));

            if (check == null)
            {

                Transform item = Locker[1].transform.GetChild(0);
                item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,boss[i].monster_code,"legend_ilne",0);
                MonsterGrid.AddChild(item);
                item.localScale = Vector3.one;
                item.localPosition = Vector3.zero;
            }
            // The code is added even when it was already present, so MinsterCodes counts rows, not
            // icons.
            MinsterCodes.Add(boss[i].monster_code);
        }

        for (int i = 0; i < StageData_Monster.Count; i++)
        {
            if (StageData_Monster[i].solo.Equals(0))
            {
                var check = MinsterCodes.Find(item => item.Equals(StageData_Monster[i].monster_code));

                if (check == null)
                {
                    Transform item = Locker[1].transform.GetChild(0);
                    item.gameObject.GetComponent<StageItemCtrl>().SetItems(this,StageData_Monster[i].monster_code,"normal_ilne",0);
                    MonsterGrid.AddChild(item);
                    item.localScale = Vector3.one;
                    item.localPosition = Vector3.zero;
                }
                // For example, rows A(boss), B, B, A give two icons (A with the legend frame, B
                // with the normal frame), but MinsterCodes holds four entries.
                MinsterCodes.Add(StageData_Monster[i].monster_code);
            }
        }
        // The scroll offset is reset before the grid lays out the new icons, so a new stage starts
        // at the beginning of the list.
        MonsterScroll.ResetPosition();
        MonsterGrid.Reposition();

        // The scroll check uses the entry count, duplicates included. Five rows of three distinct
        // monsters therefore still turn scrolling on.
        if (MinsterCodes.Count <= 4)
            MonsterScroll.enabled = false;
        else
            MonsterScroll.enabled = true;
    }

    /// <summary>
    /// Passes the friend's name and use value straight to `user`, with no callback.
    /// </summary>
    public void Set_FriendUseTime(string friend_name ,int use)
    {
        user.Set_FriendUseTime(friend_name, use, null);
    }

    /// <summary>
    /// Keeps only rows whose type is "Friend" and whose user_id equals user.userId, and appends
    /// them to FriendList. It then requests character infos, so friend icons are built only after
    /// both responses arrive. On null data nothing further happens.
    /// </summary>
    private void GetFriendList()
    {
        //로긴 데이터로 그룹 가져오고그안에 있는 유저정보 가져오고

        user.Get_Refresh_Friend((data) =>
        {
            if (data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    if (data[i]["type"].Value.Equals("Friend") && data[i]["user_id"].Value.Equals(user.userId))
                    {
                        var list = new FriendInfo();
                        list.UserNickName = data[i]["user_nickname"];
                        list.FriendChar = data[i]["user_character"];
                        list.FriendCharLv = data[i]["user_character_lv"];
                        list.OnUse = data[i]["friend_use"].AsInt;
                        list.Time = data[i]["friend_resettime"].AsInt;
                        FriendList.Add(list);
                    }
                }
                GetFriendInfos();
            }

        });
    }

    /// <summary>
    /// Appends every returned character row to CharacterInfoList, then builds the friend icons. On
    /// null data the friend grid stays as it was.
    /// </summary>
    private void GetFriendInfos()
    {
        user.Get_CharacterInfo((data) =>
        {
            if (data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    var list = new CharacterInfos();
                    list.Name = data[i]["name"];
                    list.Code = data[i]["code"];
                    list.Info = data[i]["info"];
                    CharacterInfoList.Add(list);
                }
                CreateFriendItem();
            }
        });
    }

    /// <summary>
    /// Builds a lookup of code, info and name from the response. It then copies info and name onto
    /// each InvenItemList entry whose code matches, using the first match. Entries with no match
    /// keep their own text. The item type is a reference type, so the assignments change the
    /// objects stored in InvenItemList before CreateInvenItem reads them.
    /// </summary>
    private void GetInvenItemInfo()
    {
        var list = new List<Inventory_class.item>();
        user.Get_InvenItem_Info((data) =>
        {
            if (data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    Inventory_class.item item = new Inventory_class.item();
                    item.code = data[i]["code"];
                    item.info = data[i]["info"];
                    item.name = data[i]["name"];
                    list.Add(item);
                }

                for (int i = 0; i < InvenItemList.Count; i++)
                {
                    var tar = list.Find(item => item.code.Equals(InvenItemList[i].code));
                    if (tar != null)
                    {
                        InvenItemList[i].info = tar.info;
                        InvenItemList[i].name = tar.name;
                    }
                }
                CreateInvenItem();
            }
        });
        
    }

    /// <summary>
    /// Reverses Set_SelectItemInfo: the first icon whose code equals Constants.UseItemCode gets one
    /// count back, then the selection and the top image are cleared. When no item is selected,
    /// Equals(null) matches nothing and no count changes.
    /// </summary>
    public void OnClickItemCancel()
    {
        List<Transform> itemList = InvenItemGrid.GetChildList();
        for (int i = 0; i < itemList.Count; i++)
        {
            if (itemList[i].GetComponent<StageItemCtrl>().GetItemInfo().code.Equals(Constants.UseItemCode))
            {
                itemList[i].GetComponent<StageItemCtrl>().ItemCountSet(1);
                break;
            }
        }
        Constants.UseItemCode = null;
        TopItemImgs.spriteName = string.Empty;
    }

    public void OnClickLeftArrow()
    {
        // With four or fewer icons the whole strip is visible, so there is nothing to slide.
        if (InvenItemGrid.transform.childCount <= 4)     
            return;

        Vector3 overPos = InvenItemGrid.transform.localPosition;
        // -174 is the leftmost resting x. The exact float comparison holds only while x stays on
        // -174 plus whole multiples of 116.
        if (overPos.x.Equals(-174f))       
            return;       

        // Moves the strip one icon width (116) to the right, toward its starting position.
        InvenItemGrid.transform.localPosition = new Vector3(InvenItemGrid.transform.localPosition.x + 116f, 0f, 0f);
    }

    public void OnClickRightArrow()
    {
        if (InvenItemGrid.transform.childCount <= 4)
            return;

        float posx = 0f;
        float defaultpos = -174f;
        // The stop position allows one step per icon beyond four. For example, 7 icons give -174 -
        // 3 * 116 = -522, so three presses from -174 reach the end.
        int itemcnt = InvenItemGrid.transform.childCount - 4;
        posx = defaultpos - (itemcnt * 116f);
        Vector3 overPos = InvenItemGrid.transform.localPosition;
        if (overPos.x.Equals(posx))
            return;

        // Moves the strip one icon width to the left, revealing the next icon.
        InvenItemGrid.transform.localPosition = new Vector3(InvenItemGrid.transform.localPosition.x - 116f, 0f, 0f);

    }
}
