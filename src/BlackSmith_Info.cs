/*
 * Drives the detail panel for one equipment item in a blacksmith screen, covering the making,
 * smelting, decomposition and selling actions. Init stores the scene and user references,
 * BasicSetting builds 13 reusable material slots once, and Show fills the panel from a JSON item
 * node. Show also computes the gold cost, the rank-scaled material amounts and whether the player
 * can afford them, and picks which button group is visible. The button handlers share the scene's
 * isClick flag as a re-entry guard and check gold or materials or ask for confirmation through
 * popups. Their coroutines then update local totals, build an ampersand-joined parameter string,
 * await a User request, and either reload the scene or reset the inventory and close. Show must
 * run before any button handler, because it sets select_node, cost, arrMatCost and isPurchase.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using SimpleJSON;
using LitJson;
using System;

public class BlackSmith_Info : MonoBehaviour 
{
    /// <summary>
    /// The numeric values matter: ViewOn uses them as indices into arrBtn, so index 0 is the
    /// smelting buttons, 1 the making buttons and 2 the decomposition/sell buttons.
    /// </summary>
    enum State
    {
        smelting = 0,
        making,
        decomposition_sell,
    }
    /// <summary>
    /// One material slot: g is the cloned slot root, and lbCount is the UILabel on its second
    /// child, which shows the required amount.
    /// </summary>
    struct stStuff
    {
        public GameObject g;
        public UILabel lbCount;
    }
    private BlackSmithScene blackSmith;
    private User user;

    [SerializeField] GameObject goRank;
    [SerializeField] UISprite spItem;
    [SerializeField] UISprite spGrade;
    [SerializeField] UILabel lbTitle;
    [SerializeField] GameObject goWeapon;
    [SerializeField] GameObject goArmor;
    [SerializeField] UILabel lbAttack;
    [SerializeField] UILabel lbHealth;
    [SerializeField] UILabel lbDefense;
    [SerializeField] GameObject goStuff;
    [SerializeField] UIPanel scroll_Panel;
    [SerializeField] UIScrollView scroll;
    [SerializeField] UIGrid grid;
    [SerializeField] GameObject goBlank;
    [SerializeField] UILabel lbCost;
    /// <summary>
    /// Button groups, one per State value and in enum order; ViewOn leaves exactly one of them
    /// active.
    /// </summary>
    [SerializeField] List<GameObject> arrBtn = new List<GameObject>();
    /// <summary>
    /// Filled by BasicSetting with 13 slots; Show reaches entry i for material i (0 to 12) and
    /// moves it between goBlank and the grid.
    /// </summary>
    List<stStuff> arrStuff = new List<stStuff>();
    /// <summary>
    /// Rank-adjusted amount of each of the 13 materials for the current item, rebuilt by every Show
    /// and subtracted from the scene totals by the making and smelting coroutines.
    /// </summary>
    List<int> arrMatCost = new List<int>();

    /// <summary>
    /// Set by Show from its _type argument; if _type matches none of the three names, the previous
    /// value is kept.
    /// </summary>
    private State state;
    /// <summary>
    /// Gold needed for making or smelting, or gold paid for selling, depending on the mode Show was
    /// called with.
    /// </summary>
    private int cost;
    /// <summary>
    /// True only when every material the item needs is covered by the matching blackSmith.mat_N
    /// total; checked by BtnMaking and BtnSmelting.
    /// </summary>
    private bool isPurchase;
    private GameObject select_checked;
    /// <summary>
    /// The item node passed to the last Show; every handler and coroutine reads its fields again
    /// when it runs.
    /// </summary>
    private SimpleJSON.JSONNode select_node;
    /// <summary>
    /// Result message chosen in the decomposition confirm callback and shown by _BtnDecomposition
    /// once the server call finishes.
    /// </summary>
    private string decompositionText;

    /// <summary>
    /// Must be called before Show or any button handler, since all of them go through blackSmith
    /// and user.
    /// </summary>
    public void Init(BlackSmithScene _scene, User _user)
    {
        blackSmith = _scene;
        user = _user;
    }

    /// <summary>
    /// Builds the 13 material slots under goBlank from the Stuff_Item prefab. The prefab needs a
    /// UISprite on child 0 and a UILabel on child 1. Each call appends 13 more entries, so it is
    /// meant to run once; Show only reads indices 0 to 12.
    /// </summary>
    public void BasicSetting()
    {
        GameObject Flag_Prefab = Resources.Load("Prefabs/Stuff_Item", typeof(GameObject)) as GameObject;
        for (int i = 0; i < 13; i++)
        {
            GameObject Flag_Clone = Instantiate(Flag_Prefab, Vector3.zero, Quaternion.identity);
            Flag_Clone.transform.parent = goBlank.transform;
            Flag_Clone.transform.localScale = Vector3.one;

            // Slot i gets sprite "item_m_" followed by i + 4 as two digits, for example i = 0
            // gives item_m_04 and i = 12 gives item_m_16.
            if (i.Equals(0))
            {
                Flag_Clone.transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_04";
            }
            else if(i.Equals(1))
            {
                Flag_Clone.transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_05";
            }
            else if(i.Equals(2))
            {
                Flag_Clone.transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_06";
            }
            else if (i.Equals(3))
            {
                Flag_Clone.transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_07";
            }
            else if(i.Equals(4))
            {
                Flag_Clone.transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_08";
            }
            else if (i.Equals(5))
            {
                Flag_Clone.transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_09";
            }
            else if (i.Equals(6))
            {
                Flag_Clone.transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_10";
            }
            else if (i.Equals(7))
            {
                Flag_Clone.transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_11";
            }
            else if (i.Equals(8))
            {
                Flag_Clone.transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_12";
            }
            else if (i.Equals(9))
            {
                Flag_Clone.transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_13";
            }
            else if (i.Equals(10))
            {
                Flag_Clone.transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_14";
            }
            else if (i.Equals(11))
            {
                Flag_Clone.transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_15";
            }
            else if (i.Equals(12))
            {
                Flag_Clone.transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_16";
            }

            // The struct is built after the sprite is set, and its position in arrStuff is the
            // material index that Show and the coroutines use.
            stStuff temp = new stStuff();
            temp.g = Flag_Clone;
            temp.lbCount = Flag_Clone.transform.GetChild(1).GetComponent<UILabel>();
            arrStuff.Add(temp);
        }
    }

    /// <summary>
    /// Hides every button group and then shows the one at _sender. _sender must be a valid index
    /// into arrBtn, otherwise the indexer throws.
    /// </summary>
    void ViewOn(int _sender)
    {
        for (int i = 0; i < arrBtn.Count; i++) arrBtn[i].SetActive(false);

        arrBtn[_sender].SetActive(true);
    }

    /// <summary>
    /// Fills the panel for _node in the mode named by _type ("Making", "Smelting" or
    /// "Decomposition_Sell"). It sets the icon, stats, grade, material list, cost and visible
    /// buttons, then shows the panel and clears blackSmith.isClick. Fields that no branch matches,
    /// such as an unknown type or rating, keep what the previous call set.
    /// </summary>
    public void Show(string _type, SimpleJSON.JSONNode _node)
    {
        select_node = _node;

        spItem.spriteName = _node["code"].Value;

        // The type picks the sprite atlas and which stat block is visible. A weapon shows its
        // min-max attack range; an armor shows health and defense bonuses.
        if (_node["type"].Value.Equals("weapon"))
        {
            spItem.atlas = Resources.Load("Atlas/Equipment/weapon", typeof(UIAtlas)) as UIAtlas;
            goWeapon.SetActive(true);
            goArmor.SetActive(false);

            lbAttack.text = "최소 "+ DefineClass.Comma3Format(_node["MinAtk"].AsFloat) + " - 최대 " + DefineClass.Comma3Format(_node["MaxAtk"].AsFloat);
        }
        else if (_node["type"].Value.Equals("armor"))
        {
            spItem.atlas = Resources.Load("Atlas/Equipment/armor", typeof(UIAtlas)) as UIAtlas;
            goWeapon.SetActive(false);
            goArmor.SetActive(true);

            lbHealth.text = "+ " + DefineClass.Comma3Format(_node["health"].AsFloat);
            lbDefense.text = "+ " + DefineClass.Comma3Format(_node["armor"].AsFloat);
        }

        // Rating "0" to "3" maps to grade sprite N, R, U or L and to a title colour given as 0-255
        // RGB values divided by 255.
        if (_node["rating"].Value.Equals("0"))
        {
            spGrade.spriteName = "N";
            lbTitle.color = Color.white;
        }
        else if (_node["rating"].Value.Equals("1"))
        {
            spGrade.spriteName = "R";
            lbTitle.color = new Color(151f / 255f, 189f / 255f, 249f / 255f);
        }
        else if (_node["rating"].Value.Equals("2"))
        {
            spGrade.spriteName = "U";
            lbTitle.color = new Color(249f / 255f, 145f / 255f, 186f / 255f);
        }
        else if (_node["rating"].Value.Equals("3"))
        {
            spGrade.spriteName = "L";
            lbTitle.color = new Color(255f / 255f, 196f / 255f, 69f / 255f);
        }
        lbTitle.text = _node["name"].Value;

        // The list is cleared and isPurchase is reset before the loop, so each material below can
        // only turn affordability off.
        arrMatCost.Clear();
        isPurchase = true;

        string temp;
        for (int i = 0; i < 13; i++)
        {
            temp = "item_"+i.ToString();

            // Material amounts shrink with the smith's rank: rank 9 and up ×0.85, 6 and up ×0.9, 3
            // and up ×0.95, 1 and up unchanged, truncated to int. For example, item_0 = 100 at
            // rank 9 gives about 85. A rank below 1 leaves 0, which hides the slot.
            int final_time = 0;
            if(blackSmith.main.rank_lv >= 9)
            {
                final_time = (int)((float)_node[temp].AsFloat * 0.85f); 
            }
            else if(blackSmith.main.rank_lv >= 6)
            {
                final_time = (int)((float)_node[temp].AsFloat * 0.9f);
            }
            else if(blackSmith.main.rank_lv >= 3)
            {
                final_time = (int)((float)_node[temp].AsFloat * 0.95f);
            }
            else if(blackSmith.main.rank_lv >= 1)
            {
                final_time = _node[temp].AsInt;
            }

            // Added in index order, so arrMatCost[i] always lines up with material i and with
            // blackSmith.mat_(i+1).
            arrMatCost.Add(final_time);

            arrStuff[i].lbCount.text = DefineClass.Comma3Format(final_time);
            arrStuff[i].lbCount.color = Color.white;
            // Every slot is first parked under goBlank at the origin, so slots the previous item
            // used do not stay in the grid.
            arrStuff[i].g.transform.parent = goBlank.transform;
            arrStuff[i].g.transform.localPosition = Vector3.zero;

            // Only materials with a nonzero amount are moved into the grid. A shortfall against
            // the matching scene total, mat_1 for index 0 through mat_13 for index 12, turns the
            // label red and clears isPurchase.
            if (final_time > 0)
            {
                arrStuff[i].g.transform.parent = grid.transform;

                if (i.Equals(0) && final_time > blackSmith.mat_1)
                {
                    arrStuff[i].lbCount.color = Color.red;
                    isPurchase = false;
                }
                else if (i.Equals(1) && final_time > blackSmith.mat_2)
                {
                    arrStuff[i].lbCount.color = Color.red;
                    isPurchase = false;
                }
                else if(i.Equals(2) && final_time > blackSmith.mat_3)
                {
                    arrStuff[i].lbCount.color = Color.red;
                    isPurchase = false;
                }
                else if (i.Equals(3) && final_time > blackSmith.mat_4)
                {
                    arrStuff[i].lbCount.color = Color.red;
                    isPurchase = false;
                }
                else if (i.Equals(4) && final_time > blackSmith.mat_5)
                {
                    arrStuff[i].lbCount.color = Color.red;
                    isPurchase = false;
                }
                else if (i.Equals(5) && final_time > blackSmith.mat_6)
                {
                    arrStuff[i].lbCount.color = Color.red;
                    isPurchase = false;
                }
                else if (i.Equals(6) && final_time > blackSmith.mat_7)
                {
                    arrStuff[i].lbCount.color = Color.red;
                    isPurchase = false;
                }
                else if (i.Equals(7) && final_time > blackSmith.mat_8)
                {
                    arrStuff[i].lbCount.color = Color.red;
                    isPurchase = false;
                }
                else if (i.Equals(8) && final_time > blackSmith.mat_9)
                {
                    arrStuff[i].lbCount.color = Color.red;
                    isPurchase = false;
                }
                else if (i.Equals(9) && final_time > blackSmith.mat_10)
                {
                    arrStuff[i].lbCount.color = Color.red;
                    isPurchase = false;
                }
                else if (i.Equals(10) && final_time > blackSmith.mat_11)
                {
                    arrStuff[i].lbCount.color = Color.red;
                    isPurchase = false;
                }
                else if (i.Equals(11) && final_time > blackSmith.mat_12)
                {
                    arrStuff[i].lbCount.color = Color.red;
                    isPurchase = false;
                }
                else if (i.Equals(12) && final_time > blackSmith.mat_13)
                {
                    arrStuff[i].lbCount.color = Color.red;
                    isPurchase = false;
                }
            }
        }

        // Resets the clip window, offset and panel position, so the material list starts scrolled
        // to its beginning for each item.
        scroll_Panel.clipRange = new Vector4(0, 0, 270, 60);
        scroll_Panel.clipOffset = Vector2.zero;
        scroll_Panel.transform.localPosition = new Vector3(0f, -40f, 0f);

        // Scrolling is turned on only when more than five material slots are in the grid.
        if (grid.transform.childCount <= 5)
            scroll.enabled = false;
        else
            scroll.enabled = true;

        // Lays out the slots moved in above, then deactivates and reactivates the grid object.
        grid.Reposition();
        grid.gameObject.SetActive(false);
        grid.gameObject.SetActive(true);

        // Making and Smelting take the cost from the node's gold field. For Decomposition_Sell the
        // cost is derived from type1 and rating instead.
        if (_type.Equals("Making") || _type.Equals("Smelting"))
        {
            cost = _node["gold"].AsInt;
        }
        //분해 매각 골드 -> 매각 비용은 레어도에 따른 골드 갯수임
        else if (_type.Equals("Decomposition_Sell"))
        {
            // type1 "0", "1", "2" or empty pays 400 × 4^rating: 400, 1600, 6400 or 25600 for
            // ratings 0 to 3.
            if (select_node["type1"].Value.Equals("0") || select_node["type1"].Value.Equals("1") || select_node["type1"].Value.Equals("2") || select_node["type1"].Value.Equals(string.Empty))
            {
                if (select_node["rating"].Value.Equals("0"))
                { cost = 400; }
                else if (select_node["rating"].Value.Equals("1"))
                { cost = 1600; }
                else if (select_node["rating"].Value.Equals("2"))
                { cost = 6400; }
                else if (select_node["rating"].Value.Equals("3"))
                { cost = 25600; }
            }
            else if (select_node["type1"].Value.Equals("3"))
            {
                // type1 "3" pays 1.8 times the base table: 720, 2880, 11520 or 46080.
                if (select_node["rating"].Value.Equals("0"))
                { cost = 720; }
                else if (select_node["rating"].Value.Equals("1"))
                { cost = 2880; }
                else if (select_node["rating"].Value.Equals("2"))
                { cost = 11520; }
                else if (select_node["rating"].Value.Equals("3"))
                { cost = 46080; }
            }
        }

        lbCost.text = DefineClass.Comma3Format(cost);

        // The mode also toggles the material list, which is hidden for decomposition/sell, and
        // sets state, which then selects the button group through ViewOn.
        if (_type.Equals("Making"))
        {
            goStuff.SetActive(true);
            state = State.making;
        }
        else if (_type.Equals("Smelting"))
        {
            goStuff.SetActive(true);
            state = State.smelting;
        }
        else if (_type.Equals("Decomposition_Sell"))
        {
            goStuff.SetActive(false);
            state = State.decomposition_sell;
        }
        ViewOn((int)state);

        // The panel is shown and isClick is released here, so a click guard left set by the caller
        // is cleared once the panel is ready.
        gameObject.SetActive(true);
        blackSmith.isClick = false;
    }

    /// <summary>
    /// Hides the checked marker of the item selected in blackSmith.making, clears that reference,
    /// then hides this panel.
    /// </summary>
    public void Close()
    {
        if (blackSmith.making.select_checked != null)
        {
            blackSmith.making.select_checked.SetActive(false);
        }

        blackSmith.making.select_checked = null;

        gameObject.SetActive(false);
    }
    /// <summary>
    /// While the panel is visible, goRank is hidden; OnDisable shows it again when the panel is
    /// hidden.
    /// </summary>
    private void OnEnable()
    {
        goRank.SetActive(false);
    }
    private void OnDisable()
    {
        goRank.SetActive(true);
    }

    #region 버튼_제작
    /// <summary>
    /// Starts making the current item. isClick blocks repeated presses. A running make, too little
    /// gold or a material shortfall shows a popup whose callback releases isClick. On success the
    /// flag stays set, because the coroutine ends in a scene reload.
    /// </summary>
    public void BtnMaking()
    {
        if (blackSmith.isClick == true)
            return;
        blackSmith.isClick = true;

        // Only one make can be running at a time, as tracked by blackSmith.main.isMaking.
        if(blackSmith.main.isMaking)
        {
            blackSmith.showPopup.Show("이미 제작중인 아이템이 있습니다.", (bool ok) =>
            {
                blackSmith.isClick = false;
            });
            return;
        }
        else
        {
            // Gold is checked before materials, so a player short on both sees the gold message.
            if (ServerData.gold >= cost)
            {
                if (isPurchase)
                {
                    StartCoroutine(_BtnMaking());
                }
                else
                {
                    blackSmith.showPopup.Show("재료가 부족합니다.", (bool ok) =>
                    {
                        blackSmith.isClick = false;
                    });
                }
            }
            else
            {
                blackSmith.showPopup.Show("골드가 부족합니다.", (bool ok) =>
                {
                    blackSmith.isClick = false;
                });
            }
        }
    }

    /// <summary>
    /// Takes the gold and materials off the local totals, sends the making request with the item's
    /// data and rolled stats, then reloads the Blacksmith scene. Local totals are reduced before
    /// the request is awaited.
    /// </summary>
    IEnumerator _BtnMaking()
    {
        string param = "&gold=" + cost.ToString();
        ServerData.gold -= cost;

        // Subtracts arrMatCost[i] from mat_(i+1) and appends "&item_i_cost=amount" for all 13
        // materials, including the zero entries.
        for (int i = 0; i < 13; i++)
        {
            if (i.Equals(0))
            {
                blackSmith.mat_1 -= arrMatCost[i];
            }
            else if(i.Equals(1))
            {
                blackSmith.mat_2 -= arrMatCost[i];
            }
            else if(i.Equals(2))
            {
                blackSmith.mat_3 -= arrMatCost[i];
            }
            else if (i.Equals(3))
            {
                blackSmith.mat_4 -= arrMatCost[i];
            }
            else if (i.Equals(4))
            {
                blackSmith.mat_5 -= arrMatCost[i];
            }
            else if (i.Equals(5))
            {
                blackSmith.mat_6 -= arrMatCost[i];
            }
            else if (i.Equals(6))
            {
                blackSmith.mat_7 -= arrMatCost[i];
            }
            else if (i.Equals(7))
            {
                blackSmith.mat_8 -= arrMatCost[i];
            }
            else if (i.Equals(8))
            {
                blackSmith.mat_9 -= arrMatCost[i];
            }
            else if (i.Equals(9))
            {
                blackSmith.mat_10 -= arrMatCost[i];
            }
            else if (i.Equals(10))
            {
                blackSmith.mat_11 -= arrMatCost[i];
            }
            else if (i.Equals(11))
            {
                blackSmith.mat_12 -= arrMatCost[i];
            }
            else if (i.Equals(12))
            {
                blackSmith.mat_13 -= arrMatCost[i];
            }

            param += "&item_"+i.ToString()+"_cost="+ arrMatCost[i].ToString();
        }

        // Item fields are copied from select_node as they stand, with the exp field sent as
        // rank_exp.
        param += "&rating=" + select_node["rating"].Value + "&rank_exp=" + select_node["exp"].Value + "&code=" + select_node["code"].Value + "&name=" + select_node["name"].Value + "&type1=" + select_node["type1"].Value + "&info=" + select_node["info"].Value;

        float min = 0f;
        float max = 0f;
        float armor = 0f;
        float health = 0f;
        // Weapons roll each attack bound uniformly within ±10% of the node value, for example
        // MinAtk 100 gives 90 to 110. Armor rolls its armor value the same way but keeps health
        // unchanged. The unused stats are sent as 0.
        if (select_node["type"].Value.Equals("weapon"))
        {
            min = UnityEngine.Random.Range(select_node["MinAtk"].AsFloat * 0.9f, select_node["MinAtk"].AsFloat * 1.1f);
            max = UnityEngine.Random.Range(select_node["MaxAtk"].AsFloat * 0.9f, select_node["MaxAtk"].AsFloat * 1.1f);
        }
        else if (select_node["type"].Value.Equals("armor"))
        {
            armor = UnityEngine.Random.Range(select_node["armor"].AsFloat * 0.9f, select_node["armor"].AsFloat * 1.1f);
            health = select_node["health"].AsFloat;
        }

        param += "&min_atk=" + min + "&max_atk=" + max + "&armor=" + armor + "&health=" + health;

        // Build time uses rank thresholds 8, 5 and 2 for ×0.85, ×0.9 and ×0.95, and is unchanged
        // from rank 1. For example, time 100 at rank 5 gives about 90. A rank below 1 sends 0.
        int final_time = 0;
        if(blackSmith.main.rank_lv >= 8)
        {
            final_time = (int)((float)select_node["time"].AsFloat * 0.85f);
        }
        else if(blackSmith.main.rank_lv >= 5)
        {
            final_time = (int)((float)select_node["time"].AsFloat * 0.9f);
        }
        else if(blackSmith.main.rank_lv >= 2)
        {
            final_time = (int)((float)select_node["time"].AsFloat * 0.95f);
        }
        else if(blackSmith.main.rank_lv >= 1)
        {
            final_time = select_node["time"].AsInt;
        }

        param += "&total_time=" + final_time;

        param += "&kind=" + "making";

        // The scene reload waits until Set_BS_BlackSmith has finished.
        yield return StartCoroutine(user.Set_BS_BlackSmith(param));

        // Reloading the scene rebuilds the whole blacksmith screen, which is how the new job and
        // the updated totals are shown.
        UnityEngine.SceneManagement.SceneManager.LoadScene("Blacksmith");
    }
    #endregion

    #region 버튼_제련
    /// <summary>
    /// Same flow as BtnMaking, but blocked by blackSmith.main.isSmelting and ending in
    /// _BtnSmelting.
    /// </summary>
    public void BtnSmelting()
    {
        if (blackSmith.isClick == true)
            return;
        blackSmith.isClick = true;

        if(blackSmith.main.isSmelting)
        {
            blackSmith.showPopup.Show("이미 제련중인 아이템이 있습니다.", (bool ok) =>
            {
                blackSmith.isClick = false;
            });
            return;
        }
        else
        {
            if (ServerData.gold >= cost)
            {
                if (isPurchase)
                {
                    StartCoroutine(_BtnSmelting());
                }
                else
                {
                    blackSmith.showPopup.Show("재료가 부족합니다.", (bool ok) =>
                    {
                        blackSmith.isClick = false;
                    });
                }
            }
            else
            {
                blackSmith.showPopup.Show("골드가 부족합니다.", (bool ok) =>
                {
                    blackSmith.isClick = false;
                });
            }
        }
    }

    /// <summary>
    /// Like _BtnMaking, with two differences: it first fetches item info by type and code, and it
    /// rolls the new stats from the fetched data rather than from select_node. It then sends
    /// kind=smelting and reloads the scene.
    /// </summary>
    IEnumerator _BtnSmelting()
    {
        string param = "&gold=" + cost.ToString();
        ServerData.gold -= cost;

        for (int i = 0; i < 13; i++)
        {
            if (i.Equals(0))
            {
                blackSmith.mat_1 -= arrMatCost[i];
            }
            else if(i.Equals(1))
            {
                blackSmith.mat_2 -= arrMatCost[i];
            }
            else if(i.Equals(2))
            {
                blackSmith.mat_3 -= arrMatCost[i];
            }
            else if (i.Equals(3))
            {
                blackSmith.mat_4 -= arrMatCost[i];
            }
            else if (i.Equals(4))
            {
                blackSmith.mat_5 -= arrMatCost[i];
            }
            else if (i.Equals(5))
            {
                blackSmith.mat_6 -= arrMatCost[i];
            }
            else if (i.Equals(6))
            {
                blackSmith.mat_7 -= arrMatCost[i];
            }
            else if (i.Equals(7))
            {
                blackSmith.mat_8 -= arrMatCost[i];
            }
            else if (i.Equals(8))
            {
                blackSmith.mat_9 -= arrMatCost[i];
            }
            else if (i.Equals(9))
            {
                blackSmith.mat_10 -= arrMatCost[i];
            }
            else if (i.Equals(10))
            {
                blackSmith.mat_11 -= arrMatCost[i];
            }
            else if (i.Equals(11))
            {
                blackSmith.mat_12 -= arrMatCost[i];
            }
            else if (i.Equals(12))
            {
                blackSmith.mat_13 -= arrMatCost[i];
            }

            param += "&item_" + i.ToString() + "_cost=" + arrMatCost[i].ToString();
        }

        param += "&rating=" + select_node["rating"].Value + "&rank_exp=" + select_node["exp"].Value + "&code=" + select_node["code"].Value + "&name=" + select_node["name"].Value + "&type1=" + select_node["type1"].Value + "&info=" + select_node["info"].Value;

        float min = 0f;
        float max = 0f;
        float armor = 0f;
        float health = 0f;

        // The rolls below read user.userData, so they depend on Get_BS_ItemInfo having finished
        // and filled that data.
        string item_info = "&type=" + select_node["type"].Value + "&code=" + select_node["code"].Value;
        yield return StartCoroutine(user.Get_BS_ItemInfo(item_info));

        // New stats are rolled within ±10% of the fetched MinAtk, MaxAtk or armor, and the fetched
        // health is sent unchanged.
        if (select_node["type"].Value.Equals("weapon"))
        {
            min = UnityEngine.Random.Range(user.userData["MinAtk"].AsFloat * 0.9f, user.userData["MinAtk"].AsFloat * 1.1f);
            max = UnityEngine.Random.Range(user.userData["MaxAtk"].AsFloat * 0.9f, user.userData["MaxAtk"].AsFloat * 1.1f);
        }
        else if (select_node["type"].Value.Equals("armor"))
        {
            armor = UnityEngine.Random.Range(user.userData["armor"].AsFloat * 0.9f, user.userData["armor"].AsFloat * 1.1f);
            health = user.userData["health"].AsFloat;
        }
        // The item's present stats are sent as current_* next to the rolled values; for the stats
        // an item lacks, AsFloat of the missing field is sent.
        param += "&current_min_atk=" + select_node["MinAtk"].AsFloat + "&current_max_atk=" + select_node["MaxAtk"].AsFloat + "&current_armor=" + select_node["armor"].AsFloat + "&current_health=" + select_node["health"].AsFloat;
        param += "&min_atk=" + min + "&max_atk=" + max + "&armor=" + armor + "&health=" + health;
        

        // Smelting time uses rank thresholds 10, 7 and 4, whereas Show uses 9, 6 and 3 for
        // materials and making uses 8, 5 and 2.
        int final_time = 0;
        if(blackSmith.main.rank_lv >= 10)
        {
            final_time = (int)((float)select_node["time"].AsFloat * 0.85f);
        }
        else if(blackSmith.main.rank_lv >= 7)
        {
            final_time = (int)((float)select_node["time"].AsFloat * 0.9f);
        }
        else if(blackSmith.main.rank_lv >= 4)
        {
            final_time = (int)((float)select_node["time"].AsFloat * 0.95f);
        }
        else if(blackSmith.main.rank_lv >= 1)
        {
            final_time = select_node["time"].AsInt;
        }
        param += "&total_time=" + final_time;

        param += "&kind=" + "smelting";

        // Set_BS_BlackSmith is the same request making uses; only the kind field tells the two
        // apart.
        yield return StartCoroutine(user.Set_BS_BlackSmith(param));

        UnityEngine.SceneManagement.SceneManager.LoadScene("Blacksmith");
    }
    #endregion

    #region 버튼_분해
    /// <summary>
    /// Asks for confirmation before breaking the item down. The rating picks the name's colour tag
    /// and the single material reward: rating 0 gives item_m_04, up to rating 3 which gives
    /// item_m_07. A rating outside "0" to "3" shows no popup.
    /// </summary>
    public void BtnDecomposition()
    {
        if (blackSmith.isClick == true)
            return;
        blackSmith.isClick = true;

        // The popup text is the type label plus the coloured name, a notice that decomposition
        // cannot be undone, and the reward line.
        if (select_node["rating"].Value.Equals("0"))
        {
            string text = string.Empty;
            if (select_node["type"].Value.Equals("weapon"))
            {
                text = "[ 무기 : [e3d3db]";
            }
            else if (select_node["type"].Value.Equals("armor"))
            {
                text = "[ 방어구 : [e3d3db]";
            }
            text += select_node["name"].Value + "[ffffff] ]\n분해한 아이템은 복구할 수 없습니다.\n분해하시겠습니까?\n\n철광석 x 1";
            // The first callback runs with ok; only a true value sets the result message and
            // starts the request. The second callback releases isClick when the player declines.
            blackSmith.showPopup.Show(text, (bool ok) =>
            {
                if(ok)
                {
                    decompositionText = "철광석 1개를 획득하였습니다.";
                    StartCoroutine(_BtnDecomposition("&item_code=item_m_04&count=1"));
                }

            }, (bool no) =>
            {
                blackSmith.isClick = false;
            });
        }
        else if (select_node["rating"].Value.Equals("1"))
        {
            string text = string.Empty;
            if (select_node["type"].Value.Equals("weapon"))
            {
                text = "[ 무기 : [5682c3]";
            }
            else if (select_node["type"].Value.Equals("armor"))
            {
                text = "[ 방어구 : [5682c3]";
            }
            text += select_node["name"].Value + "[ffffff] ]\n분해한 아이템은 복구할 수 없습니다.\n분해하시겠습니까?\n\n마법가루 x 1";
            blackSmith.showPopup.Show(text, (bool ok) =>
            {
                if (ok)
                {
                    decompositionText = "마법가루 1개를 획득하였습니다.";
                    StartCoroutine(_BtnDecomposition("&item_code=item_m_05&count=1"));
                }

            }, (bool no) =>
            {
                blackSmith.isClick = false;
            });
        }
        else if (select_node["rating"].Value.Equals("2"))
        {
            string text = string.Empty;
            if (select_node["type"].Value.Equals("weapon"))
            {
                text = "[ 무기 : [c64086]";
            }
            else if (select_node["type"].Value.Equals("armor"))
            {
                text = "[ 방어구 : [c64086]";
            }
            text += select_node["name"].Value + "[ffffff] ]\n분해한 아이템은 복구할 수 없습니다.\n분해하시겠습니까?\n\n미스릴 광석 x 1";
            blackSmith.showPopup.Show(text, (bool ok) =>
            {
                if (ok)
                {
                    decompositionText = "미스릴 광석 1개를 획득하였습니다.";
                    StartCoroutine(_BtnDecomposition("&item_code=item_m_06&count=1"));
                }

            }, (bool no) =>
            {
                blackSmith.isClick = false;
            });
        }
        else if (select_node["rating"].Value.Equals("3"))
        {
            string text = string.Empty;

            if (select_node["type"].Value.Equals("weapon"))
            {
                text = "[ 무기 : [ffb445]";
            }
            else if (select_node["type"].Value.Equals("armor"))
            {
                text = "[ 방어구 : [ffb445]";
            }
            text += select_node["name"].Value + "[ffffff] ]\n분해한 아이템은 복구할 수 없습니다.\n분해하시겠습니까?\n\n영혼의 파편 x 1";
            blackSmith.showPopup.Show(text, (bool ok) =>
            {
                if (ok)
                {
                    decompositionText = "영혼의 파편 1개를 획득하였습니다.";
                    StartCoroutine(_BtnDecomposition("&item_code=item_m_07&count=1"));
                }

            }, (bool no) =>
            {
                blackSmith.isClick = false;
            });
        }
    }

    /// <summary>
    /// Sends the decomposition request for select_node with the reward given in _param, refreshes
    /// the inventory, then shows the result message. _param is appended last, after code, type and
    /// the item's stats.
    /// </summary>
    IEnumerator _BtnDecomposition(string _param)
    {
        // Weapons add MinAtk and MaxAtk and armor adds its armor value, so the request carries
        // stats along with the code.
        string param = "&code=" + select_node["code"].Value + "&type=" + (string)select_node["type"];

        if (select_node["type"].Value.Equals("weapon"))
        {
            param += "&MinAtk=" +select_node["MinAtk"].AsFloat + "&MaxAtk=" + select_node["MaxAtk"].AsFloat;
        }
        else if (select_node["type"].Value.Equals("armor"))
        {
            param += "&armor=" + select_node["armor"].AsFloat;
        }

        param += _param;

        // The inventory refresh starts only after Set_BS_Decomposition has finished.
        yield return StartCoroutine(user.Set_BS_Decomposition(param));

        // Inventory_Reset gets the type and two stats truncated to int: MinAtk and MaxAtk for a
        // weapon, health and armor for an armor.
        if (select_node["type"].Value.Equals("weapon"))
        {
            yield return StartCoroutine(blackSmith.making.Inventory_Reset("weapon", (int)select_node["MinAtk"].AsFloat, (int)select_node["MaxAtk"].AsFloat));
        }
        else if (select_node["type"].Value.Equals("armor"))
        {
            yield return StartCoroutine(blackSmith.making.Inventory_Reset("armor", (int)select_node["health"].AsFloat, (int)select_node["armor"].AsFloat));
        }

        // isClick is released and the panel closed only when the result popup reports ok; no
        // second callback is given.
        blackSmith.showPopup.Show(decompositionText, (bool ok) =>
        {
            if (ok)
            {
                blackSmith.isClick = false;
                Close();
            }
        },null);
    }
    #endregion

    #region 버튼_판매
    /// <summary>
    /// Asks for confirmation before selling the item for gold. The price follows the same type1 and
    /// rating table that Show uses for cost, with the number shown formatted in the popup text. A
    /// type1 or rating outside that table shows no popup.
    /// </summary>
    public void BtnSell()
    {
        if (blackSmith.isClick == true)
            return;
        blackSmith.isClick = true;

        // type1 "0", "1", "2" or empty uses the base prices 400 to 25600, and the type picks a
        // weapon or armor label.
        if (select_node["type1"].Value.Equals("0") || select_node["type1"].Value.Equals("1") || select_node["type1"].Value.Equals("2") || select_node["type1"].Value.Equals(string.Empty))
        {
            if (select_node["rating"].Value.Equals("0"))
            {
                string text = string.Empty;

                if (select_node["type"].Value.Equals("weapon"))
                {
                    text = "[ 무기 : [e3d3db]";
                }
                else if (select_node["type"].Value.Equals("armor"))
                {
                    text = "[ 방어구 : [e3d3db]";
                }
                text += select_node["name"].Value + "[ffffff] ]\n판매한 아이템은 복구할 수 없습니다.\n판매하시겠습니까?\n\n골드 x 400";
                // On confirm, the price is added to ServerData.gold immediately, before _BtnSell
                // sends the request. The same amount goes into the request as the gold field.
                blackSmith.showPopup.Show(text, (bool ok) =>
                {
                    if (ok)
                    {
                        ServerData.gold += 400;
                        StartCoroutine(_BtnSell("&gold=400"));
                    }

                }, (bool no) =>
                {
                    blackSmith.isClick = false;
                });
            }
            else if (select_node["rating"].Value.Equals("1"))
            {
                string text = string.Empty;

                if (select_node["type"].Value.Equals("weapon"))
                {
                    text = "[ 무기 : [5682c3]";
                }
                else if (select_node["type"].Value.Equals("armor"))
                {
                    text = "[ 방어구 : [5682c3]";
                }
                text += select_node["name"].Value + "[ffffff] ]\n판매한 아이템은 복구할 수 없습니다.\n판매하시겠습니까?\n\n골드 x 1,600";
                blackSmith.showPopup.Show(text, (bool ok) =>
                {
                    if (ok)
                    {
                        ServerData.gold += 1600;
                        StartCoroutine(_BtnSell("&gold=1600"));
                    }

                }, (bool no) =>
                {
                    blackSmith.isClick = false;
                });
            }
            else if (select_node["rating"].Value.Equals("2"))
            {
                string text = string.Empty;
                if (select_node["type"].Value.Equals("weapon"))
                {
                    text = "[ 무기 : [c64086]";
                }
                else if (select_node["type"].Value.Equals("armor"))
                {
                    text = "[ 방어구 : [c64086]";
                }
                text += select_node["name"].Value + "[ffffff] ]\n판매한 아이템은 복구할 수 없습니다.\n판매하시겠습니까?\n\n골드 x 6,400";
                blackSmith.showPopup.Show(text, (bool ok) =>
                {
                    if (ok)
                    {
                        ServerData.gold += 6400;
                        StartCoroutine(_BtnSell("&gold=6400"));
                    }

                }, (bool no) =>
                {
                    blackSmith.isClick = false;
                });
            }
            else if (select_node["rating"].Value.Equals("3"))
            {
                string text = string.Empty;

                if (select_node["type"].Value.Equals("weapon"))
                {
                    text = "[ 무기 : [ffb445]";
                }
                else if (select_node["type"].Value.Equals("armor"))
                {
                    text = "[ 방어구 : [ffb445]";
                }
                text += select_node["name"].Value + "[ffffff] ]\n판매한 아이템은 복구할 수 없습니다.\n판매하시겠습니까?\n\n골드 x 25,600";
                blackSmith.showPopup.Show(text, (bool ok) =>
                {
                    if (ok)
                    {
                        ServerData.gold += 25600;
                        StartCoroutine(_BtnSell("&gold=25600"));
                    }

                }, (bool no) =>
                {
                    blackSmith.isClick = false;
                });
            }
        }
        else if (select_node["type1"].Value.Equals("3"))
        {
            // type1 "3" uses the higher prices 720 to 46080, and every popup here starts with the
            // weapon label.
            if (select_node["rating"].Value.Equals("0"))
            {
                string text = "[ 무기 : [e3d3db]";
                text += select_node["name"].Value + "[ffffff] ]\n판매한 아이템은 복구할 수 없습니다.\n판매하시겠습니까?\n\n골드 x 720";
                blackSmith.showPopup.Show(text, (bool ok) =>
                {
                    if (ok)
                    {
                        ServerData.gold += 720;
                        StartCoroutine(_BtnSell("&gold=720"));
                    }

                }, (bool no) =>
                {
                    blackSmith.isClick = false;
                });
            }
            else if (select_node["rating"].Value.Equals("1"))
            {
                string text = "[ 무기 : [5682c3]";
                text += select_node["name"].Value + "[ffffff] ]\n판매한 아이템은 복구할 수 없습니다.\n판매하시겠습니까?\n\n골드 x 2,880";
                blackSmith.showPopup.Show(text, (bool ok) =>
                {
                    if (ok)
                    {
                        ServerData.gold += 2880;
                        StartCoroutine(_BtnSell("&gold=2880"));
                    }

                }, (bool no) =>
                {
                    blackSmith.isClick = false;
                });
            }
            else if (select_node["rating"].Value.Equals("2"))
            {
                string text = "[ 무기 : [c64086]";
                text += select_node["name"].Value + "[ffffff] ]\n판매한 아이템은 복구할 수 없습니다.\n판매하시겠습니까?\n\n골드 x 11,520";
                blackSmith.showPopup.Show(text, (bool ok) =>
                {
                    if (ok)
                    {
                        ServerData.gold += 11520;
                        StartCoroutine(_BtnSell("&gold=11520"));
                    }

                }, (bool no) =>
                {
                    blackSmith.isClick = false;
                });
            }
            else if (select_node["rating"].Value.Equals("3"))
            {
                string text = "[ 무기 : [ffb445]";
                text += select_node["name"].Value + "[ffffff] ]\n판매한 아이템은 복구할 수 없습니다.\n판매하시겠습니까?\n\n골드 x 46,080";
                blackSmith.showPopup.Show(text, (bool ok) =>
                {
                    if (ok)
                    {
                        ServerData.gold += 46080;
                        StartCoroutine(_BtnSell("&gold=46080"));
                    }

                }, (bool no) =>
                {
                    blackSmith.isClick = false;
                });
            }
        }
    }

    /// <summary>
    /// Sends the sale for select_node with the gold amount from _param, refreshes the inventory the
    /// same way decomposition does, then releases isClick and closes. Unlike decomposition, it
    /// shows no result popup.
    /// </summary>
    IEnumerator _BtnSell(string _param)
    {
        string param = "&code=" + select_node["code"].Value + "&type=" + (string)select_node["type"];

        if (select_node["type"].Value.Equals("weapon"))
        {
            param += "&MinAtk=" + select_node["MinAtk"].AsFloat + "&MaxAtk=" + select_node["MaxAtk"].AsFloat;
        }
        else if (select_node["type"].Value.Equals("armor"))
        {
            param += "&armor=" + select_node["armor"].AsFloat;
        }

        param += _param;

        // The inventory refresh waits for Set_BS_Sell to finish.
        yield return StartCoroutine(user.Set_BS_Sell(param));

        // Passes the type and two int-truncated stats to Inventory_Reset: MinAtk and MaxAtk for a
        // weapon, health and armor for an armor.
        if (select_node["type"].Value.Equals("weapon"))
        {
            yield return StartCoroutine(blackSmith.making.Inventory_Reset("weapon", (int)select_node["MinAtk"].AsFloat, (int)select_node["MaxAtk"].AsFloat));
        }
        else if (select_node["type"].Value.Equals("armor"))
        {
            yield return StartCoroutine(blackSmith.making.Inventory_Reset("armor", (int)select_node["health"].AsFloat, (int)select_node["armor"].AsFloat));
        }

        // The click guard is released only after the request and the inventory refresh have both
        // finished.
        blackSmith.isClick = false;
        Close();
    }
    #endregion
}
