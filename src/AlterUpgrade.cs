/*
 * Runs the altar upgrade screen. It fills a grid with the user's characters that have a next
 * rarity, shows the chosen one's stats, gold cost and materials, and sends the upgrade request.
 * Init must run before BasicSetting, because Create_Prefabs reads user data and every handler uses
 * alter.isClick as a shared click lock. Each slot's click reaches BtnCharacInfo with the current
 * and next JSON nodes, which BtnUpgrade later reads. BtnUpgrade checks the preconditions and sets
 * the mat_*_cost fields, then starts _BtnUpgrade; after confirmation, NotHasCharater or
 * HasCharacter deducts local resources, sends the request and reloads the Altar scene.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class AlterUpgrade : MonoBehaviour {
  /// <summary>
  /// Owning scene. Its isClick flag is set at the start of each handler and cleared when the
  /// handler finishes or a popup closes, so overlapping clicks are ignored.
  /// </summary>
  private AlterScene alter;
  private User user;
  [SerializeField]
  private UISprite spCharac;
  [SerializeField]
  private UISprite spOutline;
  [SerializeField]
  private UISprite spType;
  [SerializeField]
  private UILabel lbName;
  [SerializeField]
  private UILabel lbAttack;
  [SerializeField]
  private UILabel lbPlusAttack;
  [SerializeField]
  private UILabel lbAgility;
  [SerializeField]
  private UILabel lbPlusAgility;
  [SerializeField]
  private UILabel lbIntellect;
  [SerializeField]
  private UILabel lbPlusIntellect;
  [SerializeField]
  private UIGrid stuff_grid;
  [SerializeField]
  private UILabel lbUpgrade;
  [SerializeField]
  private UIPanel scroll;
  [SerializeField]
  private UIGrid grid;
  [SerializeField]
  private GameObject goTemp_Slot;
  [SerializeField]
  private List<GameObject> arrStuff_slot = new List<GameObject>();
  /// <summary>
  /// Holds one entry per spawned slot, in creation order. Reset destroys these entries and the tab
  /// filters reparent them.
  /// </summary>
  private List<stInfo> arrAll = new List<stInfo>();
  /// <summary>
  /// Holds a character code split on '_': part 1 is parsed as the character number, part 2 is the
  /// role letter and part 3 the rarity letter. Create_Prefabs and BtnCharacInfo both overwrite it.
  /// </summary>
  private string[] cut;
  private int charac;
  /// <summary>
  /// Stores the name of the last tab toggle that turned on, so Tap_Pos_Reset can rebuild the same
  /// filter.
  /// </summary>
  private string current_tap = "btnAll_Off";
  private stInfo selectInfo;
  private GameObject selectObject;
  private SimpleJSON.JSONNode currentNode;
  private SimpleJSON.JSONNode nextNode;
  /// <summary>
  /// Set by BtnCharacInfo from the rarity letter (20000, 80000 or 320000). BtnUpgrade compares it
  /// with ServerData.gold and both reward coroutines subtract it.
  /// </summary>
  private int instantGold;
  #region StuffCost
  /// <summary>
  /// BtnUpgrade fills these costs by current_grade. NotHasCharater and HasCharacter subtract them
  /// from inventory items, and Mat_Reset zeroes them.
  /// </summary>
  private int mat_1_cost;
  private int mat_2_cost;
  private int mat_3_cost;
  private int mat_4_cost;
  private int mat_11_cost;
  private int mat_12_cost;
  private int mat_13_cost;
  #endregion

  /// <summary>
  /// The selected character's "rating" value. Only "0", "1" and "2" lead to an upgrade request; any
  /// other value leaves the material check false.
  /// </summary>
  private string current_grade;

  /// <summary>
  /// Pairs a spawned slot with its role sprite name ("DPS", "tanker" or "heal") so the tab filters
  /// can match it.
  /// </summary>
  private struct stInfo {
    public GameObject g;
    public string type;
  }

  /// <summary>
  /// Must be called before BasicSetting or any button handler, since those read alter and user.
  /// </summary>
  public void Init(AlterScene _scene, User _user)
  {
    alter = _scene;
    user = _user;
  }

  /// <summary>
  /// Clears the detail panel first, then spawns the slots from user.userData.
  /// </summary>
  public void BasicSetting() 
  {
    Charac_Basic_View();
    Create_Prefabs();
  }

  /// <summary>
  /// Scrolls back to the top, clears the detail panel and destroys every slot. The slots are
  /// rebuilt and the costs zeroed 0.5 s later in _Reset.
  /// </summary>
  public void Reset() {
    // Uses the same clip values as BtnTag and Tap_Pos_Reset, which together bring the scroll panel
    // back to its start position.
    scroll.clipRange = new Vector4(0, -20, 690, 240);
    scroll.clipOffset = Vector2.zero;
    scroll.transform.localPosition = Vector3.zero;
    
    Charac_Basic_View();
    
    for (int i = 0; i < arrAll.Count; i++) {
      Destroy(arrAll[i].g);
    }
    arrAll.Clear();
    Invoke("_Reset", 0.5f);
  }

  private void _Reset() {
    Create_Prefabs();
    Mat_Reset();
  }
  
  /// <summary>
  /// Called through the EventDelegate built in AddClickEvent. _object is the slot's highlight
  /// child, and _next is the next-rarity entry that Create_Prefabs matched to _current.
  /// </summary>
  private void BtnCharacInfo(GameObject _object, SimpleJSON.JSONNode _current, SimpleJSON.JSONNode _next, stInfo _info) {
    if (alter.isClick) return;
    alter.isClick = true;

    // Clicking the slot that is already selected only releases the lock and keeps the current
    // panel.
    if (selectObject == _object) {
      alter.isClick = false;
      return;
    }

    currentNode = _current;
    nextNode = _next;
    current_grade = _current["rating"].Value;

    // Hides the previous highlight so only one slot shows as selected.
    if (selectObject != null) {
      selectObject.SetActive(false);
    }
    selectInfo = _info;
    selectObject = _object;
    selectObject.SetActive(true);

    spCharac.gameObject.SetActive(true);
    spType.gameObject.SetActive(true);
    lbName.gameObject.SetActive(true);

    // Example: for a code whose parts 1 to 3 are "12", "A" and "R", charac is 12. That picks the
    // Charac2 atlas, sprite "card_character_12b", the rare outline and the DPS role icon.
    cut = _current["code"].Value.Split('_');
    charac = int.Parse(cut[1]);

    if (cut[3].Equals("N")) {
      // Numbers from 1 to 10 use atlas 1 and 11 to 20 use atlas 2. Above 20, the atlas from the
      // previous selection stays.
      if (charac <= 10) {
        spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1") as UIAtlas;
      }
      else if (charac <= 20) {
        spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2") as UIAtlas;
      }
      spCharac.spriteName = "card_character_" + cut[1] + "a";
      spOutline.spriteName = "card_normal";
      lbName.color = Color.white;

      // 즉시 상승 비용
      instantGold = 20000;
      lbUpgrade.text = DefineClass.Comma3Format(instantGold);

      // 상승 재료 셋팅
      for (int i = 0; i < arrStuff_slot.Count; i++) {
        // At normal rarity, every material slot's icon and count are hidden.
        arrStuff_slot[i].transform.GetChild(0).gameObject.SetActive(false);
        arrStuff_slot[i].transform.GetChild(1).gameObject.SetActive(false);
      }
    }
    else if (cut[3].Equals("R")) {
      if (charac <= 10) {
        spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1") as UIAtlas;
      }
      else if (charac <= 20) {
        spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2") as UIAtlas;
      }
      spCharac.spriteName = "card_character_" + cut[1] + "b";
      spOutline.spriteName = "card_rare";
      lbName.color = new Color((float)151/255, (float)189/255, (float)249/255);

      // 즉시 상승 비용
      instantGold = 80000;
      lbUpgrade.text = DefineClass.Comma3Format(instantGold);

      // 상승 재료 셋팅
      for (int i = 0; i < arrStuff_slot.Count; i++) {
        arrStuff_slot[i].transform.GetChild(0).gameObject.SetActive(true);
        arrStuff_slot[i].transform.GetChild(1).gameObject.SetActive(true);
        // These displayed counts (16, 4, 1) match the costs that BtnUpgrade sets for rating "1".
        // Slot 3 stays hidden.
        switch (i)
        {
        case 0:
          arrStuff_slot[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_04";
          arrStuff_slot[i].transform.GetChild(1).GetComponent<UILabel>().text = "16";
          break;
        case 1:
          arrStuff_slot[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_05";
          arrStuff_slot[i].transform.GetChild(1).GetComponent<UILabel>().text = "4";
          break;
        case 2:
          arrStuff_slot[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_06";
          arrStuff_slot[i].transform.GetChild(1).GetComponent<UILabel>().text = "1";
          break;
        case 3:
          arrStuff_slot[i].transform.GetChild(0).gameObject.SetActive(false);
          arrStuff_slot[i].transform.GetChild(1).gameObject.SetActive(false);
          break;
        }
      }
    }
    else if (cut[3].Equals("U")) {
      if (charac <= 10) {
        spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1") as UIAtlas;
      }
      else if (charac <= 20) {
        spCharac.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2") as UIAtlas;
      }
      spCharac.spriteName = "card_character_" + cut[1] + "c";
      spOutline.spriteName = "card_hero";
      lbName.color = new Color((float)249 / 255, (float)145 / 255, (float)186 / 255);

      // 즉시 상승 비용
      instantGold = 320000;
      lbUpgrade.text = DefineClass.Comma3Format(instantGold);

      // 상승 재료 셋팅
      for (int i = 0; i < arrStuff_slot.Count; i++) {
        // At unique rarity, all four slots show a count of 3, matching the rating "2" costs in
        // BtnUpgrade.
        arrStuff_slot[i].transform.GetChild(0).gameObject.SetActive(true);
        arrStuff_slot[i].transform.GetChild(1).gameObject.SetActive(true);
        switch (i)
        {
        case 0:
          arrStuff_slot[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_07";
          arrStuff_slot[i].transform.GetChild(1).GetComponent<UILabel>().text = "3";
          break;
        case 1:
          arrStuff_slot[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_14";
          arrStuff_slot[i].transform.GetChild(1).GetComponent<UILabel>().text = "3";
          break;
        case 2:
          arrStuff_slot[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_15";
          arrStuff_slot[i].transform.GetChild(1).GetComponent<UILabel>().text = "3";
          break;
        case 3:
          arrStuff_slot[i].transform.GetChild(0).GetComponent<UISprite>().spriteName = "item_m_16";
          arrStuff_slot[i].transform.GetChild(1).GetComponent<UILabel>().text = "3";
          break;
        }
      }
    }

    #region job
    // The role letter sets the type icon. These sprite names are also the strings that the tab
    // filters compare against.
    if (cut[2].Equals("D")) {
      spType.spriteName = "tanker";
    }
    else if (cut[2].Equals("S")) {
      spType.spriteName = "heal";
    }
    else if (cut[2].Equals("A")) {
      spType.spriteName = "DPS";
    }
    #endregion

    lbName.text = _current["name"].Value;
    #region status
    // Shows all three base stats. Only the stat named by type1 gets a plus label, showing next
    // minus current; for example, power 120 with a next power of 150 shows 30.
    if (_current["type1"].Value.Equals("power")) {
      lbAttack.text = _current["power"].Value;
      lbAgility.text = _current["agility"].Value;
      lbIntellect.text = _current["intellect"].Value;

      lbPlusAttack.gameObject.SetActive(true);
      lbPlusAgility.gameObject.SetActive(false);
      lbPlusIntellect.gameObject.SetActive(false);

      int balance = _next["power"].AsInt - _current["power"].AsInt;
      lbPlusAttack.text = balance.ToString();
    }
    else if (_current["type1"].Value.Equals("agility")) {
      lbAttack.text = _current["power"].Value;
      lbAgility.text = _current["agility"].Value;
      lbIntellect.text = _current["intellect"].Value;

      lbPlusAttack.gameObject.SetActive(false);
      lbPlusAgility.gameObject.SetActive(true);
      lbPlusIntellect.gameObject.SetActive(false);
      int balance = _next["agility"].AsInt - _current["agility"].AsInt;
      lbPlusAgility.text = balance.ToString();
    }
    else if (_current["type1"].Value.Equals("intellect")) {
      lbAttack.text = _current["power"].Value;
      lbAgility.text = _current["agility"].Value;
      lbIntellect.text = _current["intellect"].Value;

      lbPlusAttack.gameObject.SetActive(false);
      lbPlusAgility.gameObject.SetActive(false);
      lbPlusIntellect.gameObject.SetActive(true);

      int balance = _next["intellect"].AsInt - _current["intellect"].AsInt;
      lbPlusIntellect.text = balance.ToString();
    }
    #endregion
    alter.isClick = false;
  }

  /// <summary>
  /// Returns the panel to its empty "choice" state with zero stats and zero cost. It hides only the
  /// material icons; the count labels keep their last text.
  /// </summary>
  private void Charac_Basic_View() {
    spCharac.gameObject.SetActive(false);
    spType.gameObject.SetActive(false);
    lbName.gameObject.SetActive(false);
    spOutline.spriteName = "choice";

    lbAttack.text = "0";
    lbAgility.text = "0";
    lbIntellect.text = "0";
    lbPlusAttack.gameObject.SetActive(false);
    lbPlusAgility.gameObject.SetActive(false);
    lbPlusIntellect.gameObject.SetActive(false);

    lbUpgrade.text = "0";
    for (int i = 0; i < arrStuff_slot.Count; i++) {
      arrStuff_slot[i].transform.GetChild(0).gameObject.SetActive(false);
    }
  }

  /// <summary>
  /// Parks every slot under goTemp_Slot, then moves back into the grid only the slots that match
  /// the toggle. If the toggle reports value false, no branch matches and all slots stay parked
  /// until an on event arrives.
  /// </summary>
  public void BtnTag(UIToggle _sender) {
    if (alter.isClick) return;
    alter.isClick = true;

    scroll.clipRange = new Vector4(0, -20, 690, 240);
    scroll.clipOffset = Vector2.zero;
    scroll.transform.localPosition = Vector3.zero;

    for (int i = 0; i < arrAll.Count; i++) {
      // Resets the local position so parked slots don't keep their old grid offsets.
      arrAll[i].g.transform.parent = goTemp_Slot.transform;
      arrAll[i].g.transform.localPosition = Vector3.zero;
    }

    if (_sender.name.Equals("btnAll_Off") && _sender.value) {
      current_tap = _sender.name;
      for (int i = 0; i < arrAll.Count; i++) {
        arrAll[i].g.transform.parent = grid.transform;
      }
    }
    else if (_sender.name.Equals("btnDps_Off") && _sender.value) {
      current_tap = _sender.name;
      for (int i = 0; i < arrAll.Count; i++) {
        if (arrAll[i].type.Equals("DPS")) {
          arrAll[i].g.transform.parent = grid.transform;
        }
      }
    }
    else if (_sender.name.Equals("btnTank_Off") && _sender.value) {
      current_tap = _sender.name;
      for (int i = 0; i < arrAll.Count; i++) {
        if (arrAll[i].type.Equals("tanker")) {
          arrAll[i].g.transform.parent = grid.transform;
        }
      }
    }
    else if (_sender.name.Equals("btnHeal_Off") && _sender.value) {
      current_tap = _sender.name;
      for (int i = 0; i < arrAll.Count; i++) {
        if (arrAll[i].type.Equals("heal")) {
          arrAll[i].g.transform.parent = grid.transform;
        }
      }
    }
    grid.Reposition();
    // Turning the grid object off and on again runs its OnDisable and OnEnable handlers after
    // Reposition.
    grid.gameObject.SetActive(false);
    grid.gameObject.SetActive(true);

    alter.isClick = false;
  }

  /// <summary>
  /// Checks, in order: an upgrade already in progress, a selection, party membership, gold, then
  /// materials. Each failure opens a popup whose callback releases the lock. On success the lock
  /// stays held through the coroutines until the scene reloads.
  /// </summary>
  public void BtnUpgrade() {
    if (alter.isClick) return;
    alter.isClick = true;

    if (alter.main.isGrade) {
      alter.showPopup.Show("이미 진행 중인 캐릭터가 있습니다.", delegate(bool ok) {
        alter.isClick = false;
        return;
      });
      return;
    }

    if (selectObject == null) {
      alter.showPopup.Show("캐릭터를 선택해주세요.", delegate(bool ok) {
        alter.isClick = false;
        return;
      });
      return;
    }

    // 진형에 포함되어있는 캐릭터 등급업 불가 //
    if (ServerData.party1 == currentNode["code"].Value ||
        ServerData.party2 == currentNode["code"].Value ||
        ServerData.party3 == currentNode["code"].Value) {
      alter.showPopup.Show("진형 배치 중인 캐릭터입니다.", delegate(bool ok) {
        alter.isClick = false;
        return;
      });
      return;
    }

    // Gold is checked before materials, so a user short of both only sees the gold message.
    if (ServerData.gold >= instantGold) {
      // Builds the request query string. The grade branches below append the material costs only
      // when they pass.
      string param = "&gold=" + instantGold + "&current_code=" + currentNode["code"].Value + "&next_code=" + nextNode["code"].Value;
      bool isMyStuff = false;
      // Rating "0" costs only gold and sends no material fields. For any rating other than "0",
      // "1" or "2", isMyStuff stays false and the shortage popup appears.
      if (current_grade.Equals("0")) {
        mat_1_cost = mat_2_cost = mat_3_cost = mat_4_cost = mat_11_cost = mat_12_cost = mat_13_cost = 0;
        isMyStuff = true;
      } else if (current_grade.Equals("1")) {

        mat_1_cost = 16; mat_2_cost = 4; mat_3_cost = 1;
        mat_4_cost = mat_11_cost = mat_12_cost = mat_13_cost = 0;
        // Example: with mat_1=20, mat_2=3 and mat_3=5, the check fails because 3 < 4, and the
        // material popup appears.
        if (alter.mat_1 >= mat_1_cost && alter.mat_2 >= mat_2_cost && alter.mat_3 >= mat_3_cost) {
          isMyStuff = true;
          param += "&mat_1_cost=" + mat_1_cost + "&mat_2_cost=" + mat_2_cost + "&mat_3_cost=" + mat_3_cost;
        }
      } else if (current_grade.Equals("2")) {

        mat_1_cost = mat_2_cost = mat_3_cost = 0;
        // Rating "2" needs 3 of each of the four other materials and none of the first three.
        mat_4_cost = mat_11_cost = mat_12_cost = mat_13_cost = 3;
        if (alter.mat_4 >= mat_4_cost && alter.mat_11 >= mat_11_cost && alter.mat_12 >= mat_12_cost && alter.mat_13 >= mat_13_cost) {
          isMyStuff = true;
          param += "&mat_4_cost=" + mat_4_cost + "&mat_11_cost=" + mat_11_cost + "&mat_12_cost=" + mat_12_cost + "&mat_13_cost=" + mat_13_cost;
        }
      }
      if (isMyStuff) {
        // The lock is not released here; it stays held through the confirm popup.
        StartCoroutine(_BtnUpgrade(param));
      } else {
        alter.showPopup.Show("재료가 부족합니다.", delegate (bool ok) {
          alter.isClick = false;
          return;
        });
      }
    }
    else {
      alter.showPopup.Show("골드가 부족합니다.", delegate(bool ok) {
        alter.isClick = false;
        return;
      });
    }
  }

  /// <summary>
  /// Refreshes user.userData from the server first, then checks whether the next-rarity code is
  /// already owned. That choice picks the confirmation text and the coroutine to run. Declining
  /// releases the lock; accepting leaves it held.
  /// </summary>
  private IEnumerator _BtnUpgrade(string _param) {
    yield return StartCoroutine(user.Get_AU_MyCharacter());

    bool isCharac = false;

    for (int i = 0; i < user.userData.Count; i++) {
      if (nextNode["code"].Value == user.userData[i]["code"].Value) {
        isCharac = true;
        break;
      }
    }

    if(!isCharac) {
      alter.showPopup.Show("캐릭터 등급업 시 동일한 캐릭터가 있다면 자동으로 분해됩니다. 분해되는 캐릭터가 장착한 장비는 파괴됩니다. 등급업 하시겠습니까?", delegate(bool ok) {
        if (ok) 
          StartCoroutine(NotHasCharater(_param));
        return;
      }, delegate(bool no) {
        alter.isClick = false;
        return;
      });
    } else {
      alter.showPopup.Show("등급업 시 획득하는 캐릭터가 이미 보유한 캐릭터 입니다. 등급업 시 소환석으로 변환됩니다. 그래도 진행 하시겠습니까?", delegate(bool ok) {
        if (ok) 
          StartCoroutine(HasCharacter(_param));
        return;
      }, delegate(bool no) {
        alter.isClick = false;
        return;
      });
    }
  }

  /// <summary>
  /// Deducts gold and materials locally before sending the request. It adds reward=character and a
  /// total_time chosen by grade: 3600, 86400 or 259200.
  /// </summary>
  private IEnumerator NotHasCharater(string _param) {
    ServerData.gold -= instantGold;
    // Matches inventory items by exact name. Costs that don't apply to this grade are zero, so
    // subtracting them changes nothing, and items with other names are left untouched.
    for (int i = 0; i < BeginsData.Instance._inventorData._item.Count; i++) {
      if (BeginsData.Instance._inventorData._item[i].name.Equals("철 광석")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_1_cost;
      } else if (BeginsData.Instance._inventorData._item[i].name.Equals("마법 가루")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_2_cost;
      } else if (BeginsData.Instance._inventorData._item[i].name.Equals("미스릴 광석")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_3_cost;
      } else if (BeginsData.Instance._inventorData._item[i].name.Equals("영혼의 파편")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_4_cost;
      } else if (BeginsData.Instance._inventorData._item[i].name.Equals("숲의 정수")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_11_cost;
      } else if (BeginsData.Instance._inventorData._item[i].name.Equals("불의 정수")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_12_cost;
      } else if (BeginsData.Instance._inventorData._item[i].name.Equals("번개의 정수")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_13_cost;
      }
    }

    string param = _param;
    // 보상 처리 //
    if (current_grade.Equals("0")) {
      param += "&reward=character&total_time=3600&grade=" + current_grade;
    }
    else if (current_grade.Equals("1")) {
      param += "&reward=character&total_time=86400&grade=" + current_grade;
    }
    else if (current_grade.Equals("2")) {
      param += "&reward=character&total_time=259200&grade=" + current_grade;
    }
    // Waits for the request coroutine, then reloads the Altar scene, which rebuilds this screen
    // from scratch.
    yield return StartCoroutine(user.Set_AU_Upgrade(param));
    UnityEngine.SceneManagement.SceneManager.LoadScene("Altar");
  }

  /// <summary>
  /// Uses the same deductions as NotHasCharater, but sends a numeric reward of 40, 160 or 640, each
  /// four times the previous one. Its total_time values (1800, 43200, 129600) are half of those on
  /// the other path.
  /// </summary>
  private IEnumerator HasCharacter(string _param) {
    ServerData.gold -= instantGold;
    for (int i = 0; i < BeginsData.Instance._inventorData._item.Count; i++) {
      if (BeginsData.Instance._inventorData._item[i].name.Equals("철 광석")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_1_cost;
      } else if (BeginsData.Instance._inventorData._item[i].name.Equals("마법 가루")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_2_cost;
      } else if (BeginsData.Instance._inventorData._item[i].name.Equals("미스릴 광석")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_3_cost;
      } else if (BeginsData.Instance._inventorData._item[i].name.Equals("영혼의 파편")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_4_cost;
      } else if (BeginsData.Instance._inventorData._item[i].name.Equals("숲의 정수")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_11_cost;
      } else if (BeginsData.Instance._inventorData._item[i].name.Equals("불의 정수")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_12_cost;
      } else if (BeginsData.Instance._inventorData._item[i].name.Equals("번개의 정수")) {
        BeginsData.Instance._inventorData._item[i].count -= mat_13_cost;
      }
    }

    string param = _param;
    // 보상 처리 //
    if (current_grade.Equals("0")) {
      param += "&reward=40&total_time=1800&grade=" + current_grade;
    }
    else if (current_grade.Equals("1")) {
      param += "&reward=160&total_time=43200&grade=" + current_grade;
    }
    else if (current_grade.Equals("2")) {
      param += "&reward=640&total_time=129600&grade=" + current_grade;
    }
    // As in NotHasCharater, the scene reload follows the request coroutine.
    yield return StartCoroutine(user.Set_AU_Upgrade(param));
    UnityEngine.SceneManagement.SceneManager.LoadScene("Altar");
  }

  /// <summary>
  /// Restores the "all" tab layout, clears the selection and highlight, and switches the scene
  /// state back to main.
  /// </summary>
  public void BtnBack() {
    if (alter.isClick) return;
    alter.isClick = true;

    current_tap = "btnAll_Off";
    Tap_Pos_Reset();

    Charac_Basic_View();
    if (selectObject != null) {
      selectObject.SetActive(false);
    }
    selectObject = null;

    alter.state = AlterScene.stState.main;
    alter.ViewOn((int)alter.state);
  }

  #region Button Control
  /// <summary>
  /// Adds a UIEventTrigger and binds the click to the method named _funcName. The parameters array
  /// takes its size from that method's signature, so the target must take at least four parameters.
  /// EventDelegate.Set replaces any existing onClick handlers.
  /// </summary>
  private void AddClickEvent(GameObject _gameObject, MonoBehaviour _funcTarget, string _funcName,
    object _param_1, object _param_2, object _param_3, object _param_4) {
    UIEventTrigger trigger = _gameObject.AddComponent<UIEventTrigger>();
    EventDelegate eventDelegate = new EventDelegate(_funcTarget, _funcName);
    eventDelegate.parameters[0].value = _param_1;
    eventDelegate.parameters[1].value = _param_2;
    eventDelegate.parameters[2].value = _param_3;
    eventDelegate.parameters[3].value = _param_4;
    EventDelegate.Set(trigger.onClick, eventDelegate);
  }

  #endregion

  /// <summary>
  /// For each owned character whose rarity letter is not "L", builds the next code by swapping the
  /// rarity letter: N to R, R to U, U to L. A slot is spawned only if that next code exists in
  /// alterAllCharacter.
  /// </summary>
  private void Create_Prefabs() {
    if (user.userData != null) {
      GameObject _slot = Resources.Load("Prefabs/Alter_Item") as GameObject;
      for (int i = 0; i < user.userData.Count; i++) {
        cut = user.userData[i]["code"].Value.Split('_');
        if (cut[3].Equals("L")) continue;

        // Example: parts "x", "7", "D" and "N" give "x_7_D_" plus "R", so "x_7_D_R" is searched
        // for.
        string rarity = cut[0] + '_' + cut[1] + '_' + cut[2] + '_';
        if (cut[3].Equals("N")) {
          rarity += "R";
          Debug.Log("user.userData[i].AsInt : " + user.userData[i]["lv"].AsInt);
          Debug.Log("BeginsData.Instance._expData._char_exp_0.Count" + BeginsData.Instance._expData._char_exp_0.Count);
        }
        else if (cut[3].Equals("R")) rarity += "U";
        else if (cut[3].Equals("U")) rarity += "L";

        // 상승할 캐릭터가 있는지 확인한다 //
        bool isNext = true;
        // Both indexes start at 0 and keep the last match in the loop. If the owned code is
        // missing from alterAllCharacter, entry 0 is passed as the current node.
        int i_indext = 0;
        int n_index = 0;
        for (int j = 0; j < user.alterAllCharacter.Count; j++) {
          if (user.userData[i]["code"].Value.Equals(user.alterAllCharacter[j]["code"].Value)) {
            i_indext = j;
          }
          if (rarity.Equals(user.alterAllCharacter[j]["code"].Value)) {
            isNext = false;
            n_index = j;
          }
        }
        if (isNext) continue;

        // The prefab's children are read by index: 0 portrait, 1 rarity frame, 2 role icon, 3
        // selection highlight.
        GameObject go = (GameObject)Instantiate(_slot, Vector3.zero, Quaternion.identity);
        go.transform.parent = grid.transform;
        go.transform.localScale = Vector3.one;

        UISprite char_spr = go.transform.GetChild(0).GetComponent<UISprite>();
        UISprite line_spr = go.transform.GetChild(1).GetComponent<UISprite>();
        UISprite type_spr = go.transform.GetChild(2).GetComponent<UISprite>();
        UISprite sel_spr = go.transform.GetChild(3).GetComponent<UISprite>();
        // The highlight stays hidden until BtnCharacInfo activates it for the clicked slot.
        sel_spr.gameObject.SetActive(false);

        charac = int.Parse(cut[1]);
        if (cut[3].Equals("N")) {
          if (charac <= 10) {
            char_spr.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1") as UIAtlas;
          }
          else if (charac <= 20) {
            char_spr.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2") as UIAtlas;
          }
          char_spr.spriteName = "card_character_" + cut[1] + "a";
          line_spr.spriteName = "normel_line";
        }
        else if (cut[3].Equals("R")) {
          if (charac <= 10) {
            char_spr.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1") as UIAtlas;
          }
          else if (charac <= 20) {
            char_spr.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2") as UIAtlas;
          }
          char_spr.spriteName = "card_character_" + cut[1] + "b";
          line_spr.spriteName = "rare_line";
        }
        else if (cut[3].Equals("U")) {
          if (charac <= 10) {
            char_spr.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac1") as UIAtlas;
          }
          else if (charac <= 20) {
            char_spr.atlas = Resources.Load("Atlas/Alter/Alter_Main_Charac2") as UIAtlas;
          }
          char_spr.spriteName = "card_character_" + cut[1] + "c";
          line_spr.spriteName = "hero_line";
        }

        #region job
        if (cut[2].Equals("D")) {
          type_spr.spriteName = "tanker";
        }
        else if (cut[2].Equals("S")) {
          type_spr.spriteName = "heal";
        }
        else if (cut[2].Equals("A")) {
          type_spr.spriteName = "DPS";
        }
        #endregion

        stInfo _info;
        _info = new stInfo();
        _info.g = go;
        // Copies the role sprite name. If the role letter is not D, S or A, the prefab's default
        // sprite name is stored, and no role tab matches it.
        _info.type = type_spr.spriteName;

        // Binds the click to BtnCharacInfo. The arguments are the highlight object, the current
        // and next JSON entries, and this slot's info.
        AddClickEvent(go, this, "BtnCharacInfo", sel_spr.gameObject, user.alterAllCharacter[i_indext], user.alterAllCharacter[n_index], _info);
        arrAll.Add(_info);
      }
      grid.Reposition();
      grid.gameObject.SetActive(false);
      grid.gameObject.SetActive(true);
    }
  }

  /// <summary>
  /// Performs the same parking and reparenting as BtnTag, but uses the saved current_tap instead of
  /// a toggle event and doesn't touch the click lock.
  /// </summary>
  private void Tap_Pos_Reset() {
    scroll.clipRange = new Vector4(0, -20, 690, 240);
    scroll.clipOffset = Vector2.zero;
    scroll.transform.localPosition = Vector3.zero;

    for (int i = 0; i < arrAll.Count; i++) {
      arrAll[i].g.transform.parent = goTemp_Slot.transform;
      arrAll[i].g.transform.localPosition = Vector3.zero;
    }

    if (current_tap.Equals("btnAll_Off")) {
      for (int i = 0; i < arrAll.Count; i++) {
        arrAll[i].g.transform.parent = grid.transform;
      }
    }
    else if (current_tap.Equals("btnDps_Off")) {
      for (int i = 0; i < arrAll.Count; i++) {
        if (arrAll[i].type.Equals("DPS")) {
          arrAll[i].g.transform.parent = grid.transform;
        }
      }
    }
    else if (current_tap.Equals("btnTank_Off")) {
      for (int i = 0; i < arrAll.Count; i++) {
        if (arrAll[i].type.Equals("tanker")) {
          arrAll[i].g.transform.parent = grid.transform;
        }
      }
    }
    else if (current_tap.Equals("btnHeal_Off")) {
      for (int i = 0; i < arrAll.Count; i++) {
        if (arrAll[i].type.Equals("heal")) {
          arrAll[i].g.transform.parent = grid.transform;
        }
      }
    }
    grid.Reposition();
    grid.gameObject.SetActive(false);
    grid.gameObject.SetActive(true);
  }

  /// <summary>
  /// Zeroes every material cost. _Reset calls it after rebuilding the slots.
  /// </summary>
  private void Mat_Reset() {
    mat_1_cost = mat_2_cost = mat_3_cost = mat_4_cost = mat_11_cost = mat_12_cost = mat_13_cost = 0;
  }
}
