/*
 * Shows the gold and four material costs of a blacksmith rank-up and spends them, either normally
 * or instantly for diamonds. Rank_Show(level) writes the material costs into the slot label texts
 * and sets the time and gold fields. BtnRankUp and BtnRankUpInstant later parse those same label
 * texts back into numbers, so the labels are the only place the material costs are kept. Both
 * buttons use the scene's isClick flag to block repeated presses; it is set on entry and cleared
 * on a reported completion or when a shortage message is answered. Local gold, diamonds and
 * materials are reduced before the request is sent.
 */
using UnityEngine;
using System.Collections.Generic;
public class RankupPopup : Popup {

    private BlackSmithScene blackSmith;

    /// <summary>
    /// Set by Rank_Show and used only to price the instant path through GetUseDia.
    /// </summary>
    int time;
    /// <summary>
    /// Gold cost for the shown level; it is displayed, checked and deducted. Across levels it grows
    /// by a factor of 2.4, rounded: 10000, 24000, 57600, 138240 and so on.
    /// </summary>
    int gold;
    [SerializeField]
    List<UISprite> arrSpSlot = new List<UISprite>();
    [SerializeField]
    List<UILabel> arrLbSlot = new List<UILabel>();

    [SerializeField]
    UILabel lbGold;
    
    public void InitPopup(BlackSmithScene _scene)
    {
        base.Init();
        this.blackSmith = _scene;
    }

    /// <summary>
    /// All four slots are re-enabled first, so slots hidden by an earlier call do not stay hidden.
    /// Level 2 then leaves slot 0 visible, level 3 slots 0 and 1, level 4 slots 0 to 2, and levels
    /// 5 to 10 all four. A level outside 2 to 10 keeps the previous texts, time and gold, with
    /// every slot shown.
    /// </summary>
    public void Rank_Show(int _lv)
    {
        for (int i = 0; i < 4; ++i)
        {
            arrSpSlot[i].gameObject.SetActive(true);
            arrLbSlot[i].gameObject.SetActive(true);
        }

        switch (_lv)
        {
            case 2:
                // Counts down from 3 to 1 and hides those slots, leaving only slot 0.
                for (int i = 3; i > 0; --i)
                {
                    arrSpSlot[i].gameObject.SetActive(false);
                    arrLbSlot[i].gameObject.SetActive(false);
                }

                // Hidden slots still get "0", so the purchase checks that parse these texts pass
                // for them. Each level's costs are the previous level's shifted one slot right;
                // for example, level 5 slot 1 is 58, which is level 4 slot 0.
                arrLbSlot[0].text = "10";
                arrLbSlot[1].text = "0";
                arrLbSlot[2].text = "0";
                arrLbSlot[3].text = "0";
                time = 10;
                gold = 10000;
                break;
            case 3:
                for (int i = 3; i > 1; --i)
                {
                    arrSpSlot[i].gameObject.SetActive(false);
                    arrLbSlot[i].gameObject.SetActive(false);
                }
                arrLbSlot[0].text = "24";
                arrLbSlot[1].text = "10";
                arrLbSlot[2].text = "0";
                arrLbSlot[3].text = "0";
                time = 60;
                gold = 24000;
                break;
            case 4:
                arrSpSlot[3].gameObject.SetActive(false);
                arrLbSlot[3].gameObject.SetActive(false);
                arrLbSlot[0].text = "58";
                arrLbSlot[1].text = "24";
                arrLbSlot[2].text = "10";
                arrLbSlot[3].text = "0";
                time = 600;
                gold = 57600;
                break;
            case 5:
                arrLbSlot[0].text = "138";
                arrLbSlot[1].text = "58";
                arrLbSlot[2].text = "24";
                arrLbSlot[3].text = "10";
                time = 1800;
                gold = 138240;
                break;
            case 6:
                arrLbSlot[0].text = "332";
                arrLbSlot[1].text = "138";
                arrLbSlot[2].text = "58";
                arrLbSlot[3].text = "24";
                time = 3600;
                gold = 331776;
                break;
            case 7:
                arrLbSlot[0].text = "796";
                arrLbSlot[1].text = "332";
                arrLbSlot[2].text = "138";
                arrLbSlot[3].text = "58";
                time = 10800;
                gold = 796262;
                break;
            case 8:
                arrLbSlot[0].text = "1911";
                arrLbSlot[1].text = "796";
                arrLbSlot[2].text = "332";
                arrLbSlot[3].text = "138";
                time = 32400;
                gold = 1911030;
                break;
            case 9:
                arrLbSlot[0].text = "4586";
                arrLbSlot[1].text = "1911";
                arrLbSlot[2].text = "796";
                arrLbSlot[3].text = "332";
                time = 86400;
                gold = 4586471;
                break;
            case 10:
                arrLbSlot[0].text = "11008";
                arrLbSlot[1].text = "4586";
                arrLbSlot[2].text = "1911";
                arrLbSlot[3].text = "796";
                time = 259200;
                gold = 11007531;
                break;
        }
        // The gold label is refreshed for every call, including an unmatched level, where it shows
        // the previous gold.
        lbGold.text = DefineClass.Comma3Format(gold);

        base.Show();
        // Clears the guard when the popup opens, so its buttons accept the first press.
        blackSmith.isClick = false;
    }

    /// <summary>
    /// Diamonds are checked before gold and materials, so with too few diamonds the diamond message
    /// appears even if other costs are also short.
    /// </summary>
    public void BtnRankUpInstant()
    {
        if (blackSmith.isClick) return;
        blackSmith.isClick = true;

        // The diamond price comes from the scene, computed from the time value that Rank_Show set.
        int dia = blackSmith.GetUseDia(time);

        if (ServerData.dia >= dia)
        {
            // Each material cost is parsed from its slot label text. A hidden slot holds "0", so
            // its check passes for any stock of zero or more.
            if (ServerData.gold >= gold && blackSmith.mat_1 >= int.Parse(arrLbSlot[0].text) && blackSmith.mat_2 >= int.Parse(arrLbSlot[1].text)
                && blackSmith.mat_3 >= int.Parse(arrLbSlot[2].text) && blackSmith.mat_4 >= int.Parse(arrLbSlot[3].text))
            {
                // Local balances are reduced here, before the server request starts.
                ServerData.dia -= dia;
                ServerData.gold -= gold;

                blackSmith.mat_1 -= int.Parse(arrLbSlot[0].text);
                blackSmith.mat_2 -= int.Parse(arrLbSlot[1].text);
                blackSmith.mat_3 -= int.Parse(arrLbSlot[2].text);
                blackSmith.mat_4 -= int.Parse(arrLbSlot[3].text);

                // Builds query parameters that each begin with "&"; for level 2 the gold and
                // material part reads
                // "&gold=10000&mat_1_cost=10&mat_2_cost=0&mat_3_cost=0&mat_4_cost=0".
                string _msg = "&dia=" + dia
                                + "&gold=" + gold
                                + "&mat_1_cost=" + arrLbSlot[0].text
                                + "&mat_2_cost=" + arrLbSlot[1].text
                                + "&mat_3_cost=" + arrLbSlot[2].text
                                + "&mat_4_cost=" + arrLbSlot[3].text;

                // The guard is cleared and the popup closed only when the coroutine reports true.
                StartCoroutine(blackSmith.main.Rank_Instant_Complete(_msg,
                   (complete) =>
                   {
                       if (complete)
                       {
                           blackSmith.isClick = false;
                           this.Close();
                       }
                   }));
            }
            else
            {
                // Answering the shortage message clears the guard so the player can press again.
                blackSmith.showPopup.Show("재료가 부족합니다.", (ok) => { blackSmith.isClick = false; }, null);
            }
        }
        else
        {
            blackSmith.showPopup.Show("다이아가 부족합니다.", (ok) => { blackSmith.isClick = false; }, null);
        }
    }
    /// <summary>
    /// Works like the instant path but spends no diamonds, and it checks gold before materials, so
    /// a gold shortage hides any material shortage.
    /// </summary>
    public void BtnRankUp()
    {
        if (blackSmith.isClick) return;
        blackSmith.isClick = true;

        if (ServerData.gold >= gold)
        {
            if (blackSmith.mat_1 >= int.Parse(arrLbSlot[0].text) && blackSmith.mat_2 >= int.Parse(arrLbSlot[1].text)
                && blackSmith.mat_3 >= int.Parse(arrLbSlot[2].text) && blackSmith.mat_4 >= int.Parse(arrLbSlot[3].text))
            {
                ServerData.gold -= gold;

                blackSmith.mat_1 -= int.Parse(arrLbSlot[0].text);
                blackSmith.mat_2 -= int.Parse(arrLbSlot[1].text);
                blackSmith.mat_3 -= int.Parse(arrLbSlot[2].text);
                blackSmith.mat_4 -= int.Parse(arrLbSlot[3].text);

                // The same query as the instant path, without the dia parameter.
                string _msg = "&gold=" + gold
                                + "&mat_1_cost=" + arrLbSlot[0].text
                                + "&mat_2_cost=" + arrLbSlot[1].text
                                + "&mat_3_cost=" + arrLbSlot[2].text
                                + "&mat_4_cost=" + arrLbSlot[3].text;

                // Uses the scene's Rank_Before_Complete coroutine instead of the instant one; the
                // popup closes only on a true result.
                StartCoroutine(blackSmith.main.Rank_Before_Complete(_msg,
                (complete) =>
                {
                    if (complete)
                    {
                        blackSmith.isClick = false;
                        this.Close();
                    }
                }));
            }
            else
            {
                blackSmith.showPopup.Show("재료가 부족합니다.", (ok) => { blackSmith.isClick = false; }, null);
            }
        }
        else
        {
            // Shown when gold is short; answering it clears the guard.
            blackSmith.showPopup.Show("골드가 부족합니다.", (ok) => { blackSmith.isClick = false; }, null);
        }
    }

}
