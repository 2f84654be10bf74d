/*
 * Builds a list of posted items from the server and lets the player claim them one at a time or
 * all at once. BasicSetting fetches user.userData through user.Get_Post_My, clones a Post_Item
 * prefab for each entry under grid, and wires the entry's btnGet button to ItemGet. A claim sends
 * the entry back through user.Set_Post_My, adds any gold, dia or summoner amount to ServerData,
 * destroys the row and lays out the grid again. ClickBangJi blocks further claims for one second
 * after each click. arrObject keeps the rows in user.userData order, so the claim-all pass can
 * destroy them by index.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using SimpleJSON;

public class PostSystem : Page 
{
    /// <summary>
    /// Parent of every row; Reposition lays the rows out again after rows are added or removed.
    /// </summary>
    [SerializeField]
    private UIGrid grid;

    /// <summary>
    /// ItemGet sets this and selectNode, and _ItemGet copies both into locals before its first
    /// yield, so a later click cannot change which entry that coroutine finishes.
    /// </summary>
    private GameObject selectObject;
    private JSONNode selectNode;

    /// <summary>
    /// True for one second after a claim click, set by _BangJi; while it is true, ItemGet and
    /// BtnAllGet return at once.
    /// </summary>
    private bool ClickBangJi = false;
    /// <summary>
    /// Holds every row created by _BasicSetting in creation order, so index i matches
    /// user.userData[i].
    /// </summary>
    private List<GameObject> arrObject = new List<GameObject>();

    public PostSystem()
    {

    }

    public override void Init()
    {
        base.Init();
    }

    /// <summary>
    /// Called by SocialScene.viewOn when goList[1] is the panel shown.
    /// </summary>
    public void BasicSetting()
    {
        StartCoroutine(_BasicSetting());
    }

    IEnumerator _BasicSetting()
    {
        // Loaded once per call and then cloned for each entry.
        GameObject post_item = Resources.Load("Prefabs/Post_Item", typeof(GameObject)) as GameObject;

        // Waits for the request to finish so user.userData holds the fetched list. If it is null,
        // no rows are built and the grid is not laid out again.
        yield return StartCoroutine(user.Get_Post_My());

        if (user.userData != null)
        {
            for (int i = 0; i < user.userData.Count; ++i)
            {
                GameObject go = Instantiate(post_item, Vector3.zero, Quaternion.identity) as GameObject;
                go.transform.parent = grid.transform;
                go.transform.localScale = Vector3.one;

                // The part of item_code before the first underscore picks the branch. For example,
                // "item_m_02" splits into ["item","m","02"] and takes the Goods branch. A prefix
                // other than weapon, armor or item leaves the prefab as it was loaded, with no
                // click handler, though the row is still added to arrObject.
                string[] cut = user.userData[i]["item_code"].Value.Split('_');

                if (cut[0].Equals("weapon"))
                {
                    UISprite sprite = go.transform.Find("spBack/spItem").GetComponent<UISprite>();
                    sprite.atlas = Resources.Load("Atlas/Equipment/weapon", typeof(UIAtlas)) as UIAtlas;
                    sprite.spriteName = user.userData[i]["item_code"].Value;

                    // An item_grade of "0" to "3" maps to the sprite N, R, U or L; any other value
                    // keeps the prefab's own grade sprite.
                    if (user.userData[i]["item_grade"].Value.Equals("0"))
                    {
                        go.transform.Find("spBack/spGrade").GetComponent<UISprite>().spriteName = "N";
                    }
                    else if (user.userData[i]["item_grade"].Value.Equals("1"))
                    {
                        go.transform.Find("spBack/spGrade").GetComponent<UISprite>().spriteName = "R";
                    }
                    else if (user.userData[i]["item_grade"].Value.Equals("2"))
                    {
                        go.transform.Find("spBack/spGrade").GetComponent<UISprite>().spriteName = "U";
                    }
                    else if (user.userData[i]["item_grade"].Value.Equals("3"))
                    {
                        go.transform.Find("spBack/spGrade").GetComponent<UISprite>().spriteName = "L";
                    }

                    go.transform.Find("goLabel/lbItemName").GetComponent<UILabel>().text = user.userData[i]["item_name"].Value;
                    go.transform.Find("goLabel/lbNickName").GetComponent<UILabel>().text = user.userData[i]["post_user_name"].Value;

                    // An hour of "0" is shown as the one-hour label, so the label never shows
                    // zero. Any other value is shown as given, followed by the same suffix.
                    if (user.userData[i]["hour"].Value.Equals("0"))
                    {
                        go.transform.Find("goLabel/lbTime").GetComponent<UILabel>().text = "1시간";
                    }
                    else
                    {
                        go.transform.Find("goLabel/lbTime").GetComponent<UILabel>().text = user.userData[i]["hour"].Value + "시간";
                    }

                    // The button passes itself, the row and the JSON entry, matching ItemGet's
                    // three parameters in that order.
                    AddClickEvent(go.transform.Find("btnGet").gameObject, this, "ItemGet", go, user.userData[i]);

                }
                else if (cut[0].Equals("armor"))
                {
                    UISprite sprite = go.transform.Find("spBack/spItem").GetComponent<UISprite>();
                    sprite.atlas = Resources.Load("Atlas/Equipment/armor", typeof(UIAtlas)) as UIAtlas;
                    sprite.spriteName = user.userData[i]["item_code"].Value;

                    if (user.userData[i]["item_grade"].Value.Equals("0"))
                    {
                        go.transform.Find("spBack/spGrade").GetComponent<UISprite>().spriteName = "N";
                    }
                    else if (user.userData[i]["item_grade"].Value.Equals("1"))
                    {
                        go.transform.Find("spBack/spGrade").GetComponent<UISprite>().spriteName = "R";
                    }
                    else if (user.userData[i]["item_grade"].Value.Equals("2"))
                    {
                        go.transform.Find("spBack/spGrade").GetComponent<UISprite>().spriteName = "U";
                    }
                    else if (user.userData[i]["item_grade"].Value.Equals("3"))
                    {
                        go.transform.Find("spBack/spGrade").GetComponent<UISprite>().spriteName = "L";
                    }

                    go.transform.Find("goLabel/lbItemName").GetComponent<UILabel>().text = user.userData[i]["item_name"].Value;
                    go.transform.Find("goLabel/lbNickName").GetComponent<UILabel>().text = user.userData[i]["post_user_name"].Value;

                    if (user.userData[i]["hour"].Value.Equals("0"))
                    {
                        go.transform.Find("goLabel/lbTime").GetComponent<UILabel>().text = "1시간";
                    }
                    else
                    {
                        go.transform.Find("goLabel/lbTime").GetComponent<UILabel>().text = user.userData[i]["hour"].Value + "시간";
                    }

                    AddClickEvent(go.transform.Find("btnGet").gameObject, this, "ItemGet", go, user.userData[i]);
                }
                else if (cut[0].Equals("item"))
                {
                    UISprite sprite = go.transform.Find("spBack/spItem").GetComponent<UISprite>();
                    sprite.atlas = Resources.Load("Atlas/Equipment/Goods", typeof(UIAtlas)) as UIAtlas;
                    sprite.spriteName = user.userData[i]["item_code"].Value;
                    // Goods carry no grade, so the grade sprite is hidden.
                    go.transform.Find("spBack/spGrade").gameObject.SetActive(false);

                    // The three currency codes show the amount from the gold, dia or summoner
                    // field with a unit suffix. Any other goods code shows item_name followed by
                    // item_count.
                    if (sprite.spriteName.Equals("item_m_01"))
                    {
                        go.transform.Find("goLabel/lbItemName").GetComponent<UILabel>().text = user.userData[i]["gold"].Value + "골드";
                    }
                    else if (sprite.spriteName.Equals("item_m_02"))
                    {
                        go.transform.Find("goLabel/lbItemName").GetComponent<UILabel>().text = user.userData[i]["dia"].Value + "다이아";
                    }
                    else if (sprite.spriteName.Equals("item_m_03"))
                    {
                        go.transform.Find("goLabel/lbItemName").GetComponent<UILabel>().text = user.userData[i]["summoner"].Value + "소환석";
                    }
                    else
                    {
                        go.transform.Find("goLabel/lbItemName").GetComponent<UILabel>().text = user.userData[i]["item_name"].Value + " " + user.userData[i]["item_count"].Value + "개";
                    }

                    go.transform.Find("goLabel/lbNickName").GetComponent<UILabel>().text = user.userData[i]["post_user_name"].Value;

                    if (user.userData[i]["hour"].Value.Equals("0"))
                    {
                        go.transform.Find("goLabel/lbTime").GetComponent<UILabel>().text = "1시간";
                    }
                    else
                    {
                        go.transform.Find("goLabel/lbTime").GetComponent<UILabel>().text = user.userData[i]["hour"].Value + "시간";
                    }

                    AddClickEvent(go.transform.Find("btnGet").gameObject, this, "ItemGet", go, user.userData[i]);
                }

                arrObject.Add(go);
            }

            grid.Reposition();
        }
    }

    /// <summary>
    /// Reached through the EventDelegate that AddClickEvent binds by the name "ItemGet", so
    /// renaming this method or changing its parameters breaks every claim button.
    /// </summary>
    void ItemGet(GameObject _btnGet, GameObject _object, JSONNode _node)
    {
        if (ClickBangJi)
            return;

        selectObject = _object;
        selectNode = _node;

        // _BangJi starts first, so the lock is already set before _ItemGet reaches its first
        // yield.
        StartCoroutine(_BangJi());
        StartCoroutine(_ItemGet());
    }

    IEnumerator _ItemGet()
    {
        JSONNode node = selectNode;
        GameObject obj = selectObject;
        yield return StartCoroutine(user.Set_Post_My(node));

        // Only the first positive amount is added, checked in the order gold, dia, summoner; an
        // entry with several positive amounts adds just one of them.
        if (node["gold"].AsInt > 0)
        {
            ServerData.gold += node["gold"].AsInt;
        }
        else if (node["dia"].AsInt > 0)
        {
            ServerData.dia += node["dia"].AsInt;
        }
        else if (node["summoner"].AsInt > 0)
        {
            ServerData.summoner += node["summoner"].AsInt;
        }

        // Destroy takes effect at the end of the frame, so the wait below lets Reposition lay out
        // the grid without this row.
        Destroy(obj);

        yield return new WaitForEndOfFrame();

        grid.Reposition();
    }

    /// <summary>
    /// Returns early when the grid has no rows or the one-second lock from a previous click is
    /// still set.
    /// </summary>
    public void BtnAllGet()
    {
        if (grid.transform.childCount.Equals(0))
            return;

        if (ClickBangJi)
            return;

        StartCoroutine(_BangJi());
        StartCoroutine(_BtnAllGet());
    }

    IEnumerator _BangJi()
    {
        ClickBangJi = true;
        yield return new WaitForSeconds(1.0f);
        ClickBangJi = false;
    }

    IEnumerator _BtnAllGet()
    {
        if (user.userData != null)
        {
            // Sends the entries one by one, and each request finishes before the next one starts.
            for (int i = 0; i < user.userData.Count; ++i)
            {
                yield return StartCoroutine(user.Set_Post_My(user.userData[i]));
            }

            // Destroys row i for entry i, relying on the order in which _BasicSetting filled
            // arrObject.
            for (int i = 0; i < user.userData.Count; ++i)
            {
                Destroy(arrObject[i]);
            }
        }

        // Waits for the destroyed rows to leave the grid before it is laid out.
        yield return new WaitForEndOfFrame();

        grid.Reposition();
    }

    /// <summary>
    /// Adds a UIEventTrigger whose onClick calls the method named _funcName on _funcTarget. That
    /// method must take three parameters: the clicked object, then _param_1, then _param_2.
    /// EventDelegate.Set replaces any delegates already on onClick, so wiring the same button twice
    /// keeps only the last binding.
    /// </summary>
    void AddClickEvent(GameObject _gameObject, MonoBehaviour _funcTarget, string _funcName, System.Object _param_1, System.Object _param_2)
    {
        UIEventTrigger _trigger = _gameObject.AddComponent<UIEventTrigger>();
        EventDelegate _evt = new EventDelegate(_funcTarget, _funcName);
        _evt.parameters[0].value = _gameObject;
        _evt.parameters[1].value = _param_1;
        _evt.parameters[2].value = _param_2;
        EventDelegate.Set(_trigger.onClick, _evt);
    }
}
