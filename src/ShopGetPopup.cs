/*
 * Shows the result of opening a shop item. It starts with a common preview panel, then, on
 * confirmation, shows a summon-pack result with one character card and two pieces, a rotation
 * character card, or one of three package panels. Show fills the preview and records the item type
 * and remaining count. BtnCommon dispatches on that type, and the summon and character paths wait
 * on a server request through user before filling widgets from user.userData. Every panel switch
 * goes through ViewOn, which activates the goList child indexed by the State value. PopupShow
 * overlays a message whose confirm button runs a stored callback.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopGetPopup : Popup
{
    private CoinDataManager coinDataManager;

    /// <summary>
    /// ViewOn uses each value as an index into goList, so goList must hold the matching panels in
    /// this exact order: common 0, summon 1, character 2, package 3, package_1 4, package_2 5,
    /// popup 6. Adding or reordering members needs the scene list reordered to match.
    /// </summary>
    private enum State
    {
        common,
        summon,
        character,

        package,
        package_1,
        package_2,

        popup
    }
    /// <summary>
    /// Panel currently shown. BtnPopupOK also reads it to hide the message panel, which relies on
    /// PopupShow having set it to popup.
    /// </summary>
    private State state;

    [SerializeField]
    private UISprite spGoods;
    [SerializeField]
    private UILabel lbGoodsName;
    [SerializeField]
    private UILabel lbGoodsInfo;

    [SerializeField]
    private UISprite spOutline;
    [SerializeField]
    private UISprite spType;
    [SerializeField]
    private UISprite spCharac;
    [SerializeField]
    private UILabel lbName;


    /// <summary>
    /// Slots _1 and _2 show the two pieces taken from user.userData entries 1 and 2 of a
    /// summon-pack result.
    /// </summary>
    [SerializeField]
    private UISprite spSlot_1;
    [SerializeField]
    private UILabel lbName_1;
    [SerializeField]
    private UISprite spGrade_1;

    [SerializeField]
    private UISprite spSlot_2;
    [SerializeField]
    private UILabel lbName_2;
    [SerializeField]
    private UISprite spGrade_2;


    /// <summary>
    /// The Rot widgets are filled only by CharacterPackSetting and belong to the character panel.
    /// </summary>
    [SerializeField]
    private UISprite spRotOutline;
    [SerializeField]
    private UISprite spRotType;
    [SerializeField]
    private UISprite spRotCharac;
    [SerializeField]
    private UILabel lbRotName;
    [SerializeField]
    private UILabel lbRotInfo;

    [SerializeField]
    private TweenScale tsPopup;
    [SerializeField]
    private TweenAlpha taPopup;
    [SerializeField]
    private TweenAlpha tablackMask;
    [SerializeField]
    private UILabel lbInfo;


    /// <summary>
    /// In summon-pack previews exactly one of these is active: goButton1 when count - 1 is zero or
    /// less, goButton2 otherwise.
    /// </summary>
    [SerializeField]
    private GameObject goButton1;
    [SerializeField]
    private GameObject goButton2;

    [SerializeField]
    private List<GameObject> goList = new List<GameObject>();

    /// <summary>
    /// Only its parent is used, as the anchor for the effect held after a summon pack opens.
    /// </summary>
    [SerializeField]
    private Transform trEffect;

    /// <summary>
    /// type is compared against SummonPack, Package, Package_1, Package_2 and CharacterPack to
    /// choose the path in BtnCommon and BtnOk. count is the packs remaining; it is lowered after
    /// each summon-pack opening and kept at or above zero.
    /// </summary>
    string type;
    int count;
    string title;
    string subtitle;

    /// <summary>
    /// The setting methods set isSummonStone when any received entry was already owned.
    /// summonStoneSum totals the stones reported for those entries and is shown in the follow-up
    /// message.
    /// </summary>
    bool isSummonStone;
    int summonStoneSum;
    /// <summary>
    /// Scratch shared by both setting methods: cut holds the last code split on underscores, and
    /// charac holds its numeric second segment.
    /// </summary>
    string[] cut;
    int charac;


    /// <summary>
    /// Double-tap guard. Show and BtnCommon set it on entry, and ViewOn and BtnPopupOK clear it, so
    /// it stays true only while a server request or the effect delay is pending.
    /// </summary>
    bool isClick = false;
    System.Action<bool> callBack_ok;
    System.Action<bool> callBack_compelete;
    /// <summary>
    /// callBack_ok comes from Show. callBack_PopupOK holds the action for the next BtnPopupOK and
    /// is replaced by each PopupShow.
    /// </summary>
    System.Action<bool> callBack_PopupOK;

    /// <summary>
    /// Must run before a character pack is bought, because _CharacterPack reads the rotation code
    /// and cost from the stored manager.
    /// </summary>
    public void InitPopup(CoinDataManager _coinDataManager)
    {
        coinDataManager = _coinDataManager;
        Init();
    }

    /// <summary>
    /// Hides every panel in goList and shows only the one for the current state, so callers set
    /// state first and goList must have an entry at that index. Clearing isClick here is what
    /// re-enables the buttons after each asynchronous step.
    /// </summary>
    void ViewOn()
    {

        for (int i = 0; i < goList.Count; i++)
        {
            goList[i].SetActive(false);
        }

        goList[(int)state].SetActive(true);

        isClick = false;
    }
    void CommonSetting(string _spName, string _title, string _subtitle)
    {
        spGoods.spriteName = _spName;
        lbGoodsName.text = _title;
        lbGoodsInfo.text = _subtitle;
    }
    /// <summary>
    /// Fills the summon panel from a result in which user.userData holds three entries: index 0 is
    /// a character shown on the card widgets, and indexes 1 and 2 are pieces shown in slots 1 and
    /// 2. If userData is null nothing changes, so the panel keeps its previous contents. Ratings
    /// outside 0 to 3, piece numbers outside 1 to 9 and unknown type1 values match no branch and
    /// leave those widgets as they were.
    /// </summary>
    void SummonPackSetting()
    {
        if (user.userData != null)
        {
            // Reset before summing, because BtnOk or BtnContinue read these totals for this one
            // opening only.
            isSummonStone = false;
            summonStoneSum = 0;

            //캐릭터
            cut = user.userData[0]["code"].Value.Split('_');
            // int.Parse throws if the second segment is not numeric. Example: a segment of 12
            // gives charac 12, which loads the Charac2 atlas; with rating 1 the sprite becomes
            // card_character_12b with the card_rare outline. Values above 20 load no atlas and
            // keep the previous one.
            charac = int.Parse(cut[1]);
            if (user.userData[0]["rating"].Value.Equals("0"))
            {
                if (charac <= 10)
                {
                    spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1", typeof(UIAtlas)) as UIAtlas;
                }
                else if (charac <= 20)
                {
                    spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2", typeof(UIAtlas)) as UIAtlas;
                }
                spCharac.spriteName = "card_character_" + cut[1] + "a";
                spOutline.spriteName = "card_normal";
                lbName.color = Color.white;
            }
            else if (user.userData[0]["rating"].Value.Equals("1"))
            {
                if (charac <= 10)
                {
                    spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1", typeof(UIAtlas)) as UIAtlas;
                }
                else if (charac <= 20)
                {
                    spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2", typeof(UIAtlas)) as UIAtlas;
                }
                spCharac.spriteName = "card_character_" + cut[1] + "b";
                spOutline.spriteName = "card_rare";
                // Name colours per rating are written as 0-255 components divided by 255f.
                lbName.color = new Color(151 / 255f, 189 / 255f, 249 / 255f);
            }
            else if (user.userData[0]["rating"].Value.Equals("2"))
            {
                if (charac <= 10)
                {
                    spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1", typeof(UIAtlas)) as UIAtlas;
                }
                else if (charac <= 20)
                {
                    spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2", typeof(UIAtlas)) as UIAtlas;
                }
                spCharac.spriteName = "card_character_" + cut[1] + "c";
                spOutline.spriteName = "card_hero";
                lbName.color = new Color(249 / 255f, 145 / 255f, 186 / 255f);
            }
            else if (user.userData[0]["rating"].Value.Equals("3"))
            {
                if (charac <= 10)
                {
                    spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1", typeof(UIAtlas)) as UIAtlas;
                }
                else if (charac <= 20)
                {
                    spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2", typeof(UIAtlas)) as UIAtlas;
                }
                spCharac.spriteName = "card_character_" + cut[1] + "d";
                spOutline.spriteName = "card_legend";
                lbName.color = new Color(255 / 255f, 196 / 255f, 69 / 255f);
            }
            lbName.text = user.userData[0]["name"].Value;

            // type1 chooses the role icon sprite: power, agility or intellect.
            if (user.userData[0]["type1"].Value.Equals("power"))
            {
                //공
                spType.spriteName = "DPS";
            }
            else if (user.userData[0]["type1"].Value.Equals("agility"))
            {
                //방
                spType.spriteName = "tanker";
            }
            else if (user.userData[0]["type1"].Value.Equals("intellect"))
            {
                //힐
                spType.spriteName = "heal";
            }

            // Each owned entry adds its summonStone value to the running total. For example,
            // entries 0 and 2 owned with 5 and 3 stones give summonStoneSum 8.
            if (user.userData[0]["isHave"].AsBool)
            {
                isSummonStone = true;
                summonStoneSum += user.userData[0]["summonStone"].AsInt;
            }
            //파편
            cut = user.userData[1]["code"].Value.Split('_');
            // The piece grade letter comes from ratings 0 to 3, mapped to N, R, U or L.
            if (user.userData[1]["rating"].Value.Equals("0"))
            {
                spGrade_1.spriteName = "N";
            }
            else if (user.userData[1]["rating"].Value.Equals("1"))
            {
                spGrade_1.spriteName = "R";
            }
            else if (user.userData[1]["rating"].Value.Equals("2"))
            {
                spGrade_1.spriteName = "U";
            }
            else if (user.userData[1]["rating"].Value.Equals("3"))
            {
                spGrade_1.spriteName = "L";
            }

            // The fifth underscore segment of the piece code is its piece number, 1 to 9. It
            // selects the CharPuzzle atlas with the matching two-digit suffix and the ordinal
            // appended to the name, and the full code is used as the sprite name. For example, a
            // segment of 3 loads CharPuzzle03. A code with fewer than five segments throws here.
            if (cut[4].Equals("1"))
            {
                lbName_1.text = user.userData[1]["name"].Value + " 의 첫번째조각";
                spSlot_1.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle01", typeof(UIAtlas)) as UIAtlas;
                spSlot_1.spriteName = user.userData[1]["code"].Value;
            }
            else if (cut[4].Equals("2"))
            {
                lbName_1.text = user.userData[1]["name"].Value + " 의 두번째조각";
                spSlot_1.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle02", typeof(UIAtlas)) as UIAtlas;
                spSlot_1.spriteName = user.userData[1]["code"].Value;
            }
            else if (cut[4].Equals("3"))
            {
                lbName_1.text = user.userData[1]["name"].Value + " 의 세번째조각";
                spSlot_1.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle03", typeof(UIAtlas)) as UIAtlas;
                spSlot_1.spriteName = user.userData[1]["code"].Value;
            }
            else if (cut[4].Equals("4"))
            {
                lbName_1.text = user.userData[1]["name"].Value + " 의 네번째조각";
                spSlot_1.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle04", typeof(UIAtlas)) as UIAtlas;
                spSlot_1.spriteName = user.userData[1]["code"].Value;
            }
            else if (cut[4].Equals("5"))
            {
                lbName_1.text = user.userData[1]["name"].Value + " 의 다섯번째조각";
                spSlot_1.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle05", typeof(UIAtlas)) as UIAtlas;
                spSlot_1.spriteName = user.userData[1]["code"].Value;
            }
            else if (cut[4].Equals("6"))
            {
                lbName_1.text = user.userData[1]["name"].Value + " 의 여섯번째조각";
                spSlot_1.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle06", typeof(UIAtlas)) as UIAtlas;
                spSlot_1.spriteName = user.userData[1]["code"].Value;
            }
            else if (cut[4].Equals("7"))
            {
                lbName_1.text = user.userData[1]["name"].Value + " 의 일곱번째조각";
                spSlot_1.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle07", typeof(UIAtlas)) as UIAtlas;
                spSlot_1.spriteName = user.userData[1]["code"].Value;
            }
            else if (cut[4].Equals("8"))
            {
                lbName_1.text = user.userData[1]["name"].Value + " 의 여덟번째조각";
                spSlot_1.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle08", typeof(UIAtlas)) as UIAtlas;
                spSlot_1.spriteName = user.userData[1]["code"].Value;
            }
            else if (cut[4].Equals("9"))
            {
                lbName_1.text = user.userData[1]["name"].Value + " 의 아홉번째조각";
                spSlot_1.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle09", typeof(UIAtlas)) as UIAtlas;
                spSlot_1.spriteName = user.userData[1]["code"].Value;
            }

            if (user.userData[1]["isHave"].AsBool)
            {
                isSummonStone = true;
                summonStoneSum += user.userData[1]["summonStone"].AsInt;
            }

            //파편
            cut = user.userData[2]["code"].Value.Split('_');
            if (user.userData[2]["rating"].Value.Equals("0"))
            {
                spGrade_2.spriteName = "N";
            }
            else if (user.userData[2]["rating"].Value.Equals("1"))
            {
                spGrade_2.spriteName = "R";
            }
            else if (user.userData[2]["rating"].Value.Equals("2"))
            {
                spGrade_2.spriteName = "U";
            }
            else if (user.userData[2]["rating"].Value.Equals("3"))
            {
                spGrade_2.spriteName = "L";
            }

            // Same mapping as slot 1, applied to entry 2 and slot 2.
            if (cut[4].Equals("1"))
            {
                lbName_2.text = user.userData[2]["name"].Value + " 의 첫번째조각";
                spSlot_2.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle01", typeof(UIAtlas)) as UIAtlas;
                spSlot_2.spriteName = user.userData[2]["code"].Value;
            }
            else if (cut[4].Equals("2"))
            {
                lbName_2.text = user.userData[2]["name"].Value + " 의 두번째조각";
                spSlot_2.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle02", typeof(UIAtlas)) as UIAtlas;
                spSlot_2.spriteName = user.userData[2]["code"].Value;
            }
            else if (cut[4].Equals("3"))
            {
                lbName_2.text = user.userData[2]["name"].Value + " 의 세번째조각";
                spSlot_2.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle03", typeof(UIAtlas)) as UIAtlas;
                spSlot_2.spriteName = user.userData[2]["code"].Value;
            }
            else if (cut[4].Equals("4"))
            {
                lbName_2.text = user.userData[2]["name"].Value + " 의 네번째조각";
                spSlot_2.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle04", typeof(UIAtlas)) as UIAtlas;
                spSlot_2.spriteName = user.userData[2]["code"].Value;
            }
            else if (cut[4].Equals("5"))
            {
                lbName_2.text = user.userData[2]["name"].Value + " 의 다섯번째조각";
                spSlot_2.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle05", typeof(UIAtlas)) as UIAtlas;
                spSlot_2.spriteName = user.userData[2]["code"].Value;
            }
            else if (cut[4].Equals("6"))
            {
                lbName_2.text = user.userData[2]["name"].Value + " 의 여섯번째조각";
                spSlot_2.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle06", typeof(UIAtlas)) as UIAtlas;
                spSlot_2.spriteName = user.userData[2]["code"].Value;
            }
            else if (cut[4].Equals("7"))
            {
                lbName_2.text = user.userData[2]["name"].Value + " 의 일곱번째조각";
                spSlot_2.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle07", typeof(UIAtlas)) as UIAtlas;
                spSlot_2.spriteName = user.userData[2]["code"].Value;
            }
            else if (cut[4].Equals("8"))
            {
                lbName_2.text = user.userData[2]["name"].Value + " 의 여덟번째조각";
                spSlot_2.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle08", typeof(UIAtlas)) as UIAtlas;
                spSlot_2.spriteName = user.userData[2]["code"].Value;
            }
            else if (cut[4].Equals("9"))
            {
                lbName_2.text = user.userData[2]["name"].Value + " 의 아홉번째조각";
                spSlot_2.atlas = Resources.Load("Atlas/Puzzle/CharPuzzle09", typeof(UIAtlas)) as UIAtlas;
                spSlot_2.spriteName = user.userData[2]["code"].Value;
            }

            if (user.userData[2]["isHave"].AsBool)
            {
                isSummonStone = true;
                summonStoneSum += user.userData[2]["summonStone"].AsInt;
            }


            // Joins the character name, its rating and the two piece labels as
            // name:rating_label1_label2, and records the result through user.LogInput.
            string contents = lbName.text + ":" + user.userData[0]["rating"].Value + "_" + lbName_1.text + "_" + lbName_2.text;
            user.LogInput("소환팩 오픈", contents);
        }
    }
    /// <summary>
    /// Rotation-character counterpart of SummonPackSetting. Here user.userData is a single entry
    /// read directly by key, and the same rating, atlas and role rules fill the Rot widgets. If the
    /// character was already owned, summonStoneSum is set to its reported stones rather than added,
    /// since there is only one entry.
    /// </summary>
    void CharacterPackSetting()
    {
        if (user.userData != null)
        {
            isSummonStone = false;
            summonStoneSum = 0;

            //캐릭터
            cut = user.userData["code"].Value.Split('_');
            charac = int.Parse(cut[1]);
            if (user.userData["rating"].Value.Equals("0"))
            {
                if (charac <= 10)
                {
                    spRotCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1", typeof(UIAtlas)) as UIAtlas;
                }
                else if (charac <= 20)
                {
                    spRotCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2", typeof(UIAtlas)) as UIAtlas;
                }
                spRotCharac.spriteName = "card_character_" + cut[1] + "a";
                spRotOutline.spriteName = "card_normal";
                lbRotName.color = Color.white;
            }
            else if (user.userData["rating"].Value.Equals("1"))
            {
                if (charac <= 10)
                {
                    spRotCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1", typeof(UIAtlas)) as UIAtlas;
                }
                else if (charac <= 20)
                {
                    spRotCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2", typeof(UIAtlas)) as UIAtlas;
                }
                spRotCharac.spriteName = "card_character_" + cut[1] + "b";
                spRotOutline.spriteName = "card_rare";
                lbRotName.color = new Color(151 / 255f, 189 / 255f, 249 / 255f);
            }
            else if (user.userData["rating"].Value.Equals("2"))
            {
                if (charac <= 10)
                {
                    spRotCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1", typeof(UIAtlas)) as UIAtlas;
                }
                else if (charac <= 20)
                {
                    spRotCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2", typeof(UIAtlas)) as UIAtlas;
                }
                spRotCharac.spriteName = "card_character_" + cut[1] + "c";
                spRotOutline.spriteName = "card_hero";
                lbRotName.color = new Color(249 / 255f, 145 / 255f, 186 / 255f);
            }
            else if (user.userData["rating"].Value.Equals("3"))
            {
                if (charac <= 10)
                {
                    spRotCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1", typeof(UIAtlas)) as UIAtlas;
                }
                else if (charac <= 20)
                {
                    spRotCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2", typeof(UIAtlas)) as UIAtlas;
                }
                spRotCharac.spriteName = "card_character_" + cut[1] + "d";
                spRotOutline.spriteName = "card_legend";
                lbRotName.color = new Color(255 / 255f, 196 / 255f, 69 / 255f);
            }

            if (user.userData["type1"].Value.Equals("power"))
            {
                //공
                spRotType.spriteName = "DPS";
            }
            else if (user.userData["type1"].Value.Equals("agility"))
            {
                //방
                spRotType.spriteName = "tanker";
            }
            else if (user.userData["type1"].Value.Equals("intellect"))
            {
                //힐
                spRotType.spriteName = "heal";
            }
            lbRotName.text = user.userData["name"].Value;

            if (user.userData["isHave"].AsBool)
            {
                isSummonStone = true;
                summonStoneSum = user.userData["summonStone"].AsInt;
            }
        }
    }


    /// <summary>
    /// Handles the preview's main button for the current type. Summon packs run the ok callback,
    /// pass count to user.Summoner_Box_DisCount, then open a pack asynchronously. The three package
    /// types only switch to their own panel, and character packs start a purchase request. Any
    /// other type returns with isClick still set, so taps stay blocked until ViewOn or BtnPopupOK
    /// runs.
    /// </summary>
    public void BtnCommon()
    {
        if (isClick)
            return;
        isClick = true;

        if (type.Equals("SummonPack"))
        {
            // The ok callback runs before the request starts, so the caller receives true before
            // any server reply.
            if (callBack_ok != null) callBack_ok(true);
            user.Summoner_Box_DisCount(count);
            StartCoroutine(_SummonPack());


        }
        else if (type.Equals("Package"))
        {
            state = State.package;
            ViewOn();
        }
        else if (type.Equals("Package_1"))
        {
            state = State.package_1;
            ViewOn();
        }
        else if (type.Equals("Package_2"))
        {
            state = State.package_2;
            ViewOn();
        }
        else if (type.Equals("CharacterPack"))
        {
            StartCoroutine(_CharacterPack());
        }
    }

    /// <summary>
    /// Waits for the server result, lowers count and fills the widgets from the result. It then
    /// holds the effect under trEffect's parent and, after 0.1 seconds, switches to the summon
    /// panel, where ViewOn also releases isClick.
    /// </summary>
    IEnumerator _SummonPack()
    {
        yield return StartCoroutine(user.Get_SummonPack());

        // Clamped so count never goes below zero; for example, 3 becomes 2 and 1 becomes 0.
        count--;
        if (count <= 0)
            count = 0;


        SummonPackSetting();
        Singleton<EffectManager>.Instance.HoldEffect(trEffect.parent, EffectManager.TYPE.EF_11_CLASSUP, null);
        yield return new WaitForSeconds(0.1f);
        state = State.summon;
        ViewOn();
    }

    /// <summary>
    /// Sends the rotation character code and price from coinDataManager as query parameters. A
    /// result code of dia ends the coroutine before any widget is filled and shows a message whose
    /// confirmation closes the popup. Otherwise the character panel is shown.
    /// </summary>
    IEnumerator _CharacterPack()
    {
        string param = "&code=" + coinDataManager.RotationCharacCode + "&dia=" + coinDataManager.RotationCost;
        yield return StartCoroutine(user.Get_CharacterPack(param));
        if (httpRequest.resultCode.Equals("dia"))
        {
            PopupShow("다이아가 부족합니다.", (bool ok) => { CloseSelf(); });
            yield break;
        }
        CharacterPackSetting();
        state = State.character;
        ViewOn();
    }

    /// <summary>
    /// Stores type, count and title, shows the preview panel and opens the popup; calls made while
    /// isClick is set are ignored. For summon packs the subtitle reports count and sets the button
    /// pair: count 1 shows goButton1 because count - 1 is 0, while count 3 shows goButton2. btnOk
    /// is stored after ViewOn and replaces the previous callback even when it is null.
    /// </summary>
    public void Show(string _type, string _image, string _title, string _subtitle, int _count, System.Action<bool> btnOk = null)
    {
        if (isClick)
            return;
        isClick = true;
        type = _type;
        count = _count;
        title = _title;

        state = State.common;

        if (type.Equals("SummonPack"))
        {
            subtitle = "소환팩 " + count + "개 남았습니다.";
            CommonSetting(_image, title, subtitle);
            if (count - 1 <= 0)
            {
                goButton1.SetActive(true);
                goButton2.SetActive(false);
            }
            else
            {
                goButton1.SetActive(false);
                goButton2.SetActive(true);
            }
        }
        else if (type.Equals("Package") || type.Equals("Package_1") || type.Equals("Package_2"))
        {
            CommonSetting(_image, title, _subtitle);
        }
        else if (type.Equals("CharacterPack"))
        {
            CommonSetting(_image, title, _subtitle);
        }
        ViewOn();
        callBack_ok = btnOk;
        base.Show();
    }

    /// <summary>
    /// Leaves a result panel. For summon packs BtnCommon has already run the ok callback; if any
    /// entry was already owned, effects are reset and the stone message must be confirmed before
    /// closing. Packages run the callback and close. Character packs run it too, after the owned
    /// message when there is one.
    /// </summary>
    public void BtnOk()
    {
        if (type.Equals("SummonPack"))
        {
            if (isSummonStone)
            {

                Singleton<EffectManager>.Instance.EffectReset();
                string str = "보유할 수 있는 캐릭터 혹은 캐릭터 조각 개수를 초과했습니다. 초과된 개수 만큼 자동 분해됩니다. 소환석 " + summonStoneSum + "개를 획득 하였습니다.";
                PopupShow(str, (bool ok) =>
                {
                    if (ok)
                    {
                        isClick = false;
                        CloseSelf();
                    }
                });
            }
            else
            {
                isClick = false;
                Close();
            }
        }
        else if (type.Equals("Package") || type.Equals("Package_1") || type.Equals("Package_2"))
        {
            isClick = false;
            if (callBack_ok != null) callBack_ok(true);
            Close();
        }
        else if (type.Equals("CharacterPack"))
        {
            if (isSummonStone)
            {

                string str = "이미 보유한 캐릭터입니다. 소환석 " + summonStoneSum + "개를 획득 하였습니다.";
                PopupShow(str, (bool ok) =>
                {
                    if (ok)
                    {
                        isClick = false;
                        if (callBack_ok != null) callBack_ok(true);
                        CloseSelf();
                    }
                });
            }
            else
            {
                isClick = false;
                if (callBack_ok != null) callBack_ok(true);
                Close();
            }
        }
    }
    /// <summary>
    /// Returns from a summon result to the preview for the next pack, showing the fixed
    /// summons_pack sprite, a refreshed count subtitle and the same button rule as Show. count was
    /// already lowered in _SummonPack, so after opening the second of 3 packs the text reports 1
    /// and goButton1 is active. When stones were granted, the stone message is confirmed first.
    /// </summary>
    public void BtnContinue()
    {
        if (isSummonStone)
        {

            Singleton<EffectManager>.Instance.EffectReset();
            string str = "보유할 수 있는 캐릭터 혹은 캐릭터 조각 개수를 초과했습니다. 초과된 개수 만큼 자동 분해됩니다. 소환석 " + summonStoneSum + "개를 획득 하였습니다.";
            PopupShow(str, (bool ok) =>
            {
                if (ok)
                {
                    if (count - 1 <= 0)
                    {
                        goButton1.SetActive(true);
                        goButton2.SetActive(false);
                    }
                    else
                    {
                        goButton1.SetActive(false);
                        goButton2.SetActive(true);
                    }
                    state = State.common;
                    subtitle = "소환팩 " + count + "개 남았습니다.";
                    CommonSetting("summons_pack", title, subtitle);

                    ViewOn();
                }
            });
        }
        else
        {
            if (count - 1 <= 0)
            {
                goButton1.SetActive(true);
                goButton2.SetActive(false);
            }
            else
            {
                goButton1.SetActive(false);
                goButton2.SetActive(true);
            }
            state = State.common;
            subtitle = "소환팩 " + count + "개 남았습니다.";
            CommonSetting("summons_pack", title, subtitle);

            ViewOn();
        }
    }

    /// <summary>
    /// Overlays the message panel. The tweens are rewound before the panel is activated so every
    /// showing animates from the start, and the confirm action is stored for BtnPopupOK. Setting
    /// state to popup hides the result panel while the message is visible.
    /// </summary>
    private void PopupShow(string _info, System.Action<bool> ok)
    {
        tsPopup.ResetToBeginning();
        taPopup.ResetToBeginning();
        tablackMask.ResetToBeginning();
        lbInfo.text = _info;
        state = State.popup;
        ViewOn();
        tsPopup.PlayForward();
        taPopup.PlayForward();
        tablackMask.PlayForward();

        callBack_PopupOK = ok;
    }

    /// <summary>
    /// Hides the message panel, plays the mask fade in reverse, clears isClick and runs the stored
    /// action with true. Actions that do not close the popup must set state and call ViewOn
    /// themselves, as BtnContinue does, because the panel underneath stays hidden.
    /// </summary>
    public void BtnPopupOK()
    {
        goList[(int)state].SetActive(false);
        tablackMask.PlayReverse();
        isClick = false;
        if (callBack_PopupOK != null) callBack_PopupOK(true);

    }

    private void CloseSelf()
    {
        Close();
    }
}
