/*
 * Loads the three inventories one after another, each request made only inside the previous one's
 * callback, and starts the panels only when all three report "success". Equipping, breaking down
 * and leader choice each send a server request, then update ServerData or reload the character
 * inventory in the callback before redrawing a panel. The back key steps back through open popups
 * and views before leaving for the lobby. Equipment grades are turned into one-letter ratings
 * through a shared lookup.
 */
using UnityEngine;

/// <summary>
/// Character scene script. Loads the weapon, armour and character inventories, then starts the
/// card list (Character_card), the buttons (Character_Button), the detail panel
/// (Character_Information) and the equip inventory (Character_Inventory). Equipping, breaking a
/// character into summoning stones and choosing the leader go to the server and refresh the view.
/// </summary>
public class CharaterSceneManger : SceneClass
{
    public GameObject main_cam;

    public Character_card _char_card;
    public Character_Button _char_but;
    public Character_Information _char_info;
    public Character_Inventory _char_inven;

    public UISprite Top1;
    public UISprite Top2;
    public UISprite Top3;
    public UISprite Top4;

    public GameObject Bottom_but1;
    public GameObject Bottom_but2;

    public GameObject Card;
    public GameObject Information;
    public GameObject Inventory;

    public GameObject Card_Grid;
    public GameObject Inventory_Grid;

    //정보창에서 누른 장비
    public string click_weapon1;
    public string click_weapon2;
    public string click_armor;

    void Start()
    {
        // If any step's result is not "success", the chain stops and Set_inIt never runs, so the
        // panels stay uninitialized.
        user.Get_inventory_weapon((string weapon) =>
        {
            if (weapon.Equals("success"))
            {
                user.Get_inventory_armor((string armor) =>
                {
                    if (armor.Equals("success"))
                    {
                        user.Get_inventory_character((string character) =>
                        {
                            if (character.Equals("success"))
                            {
                                Set_inIt();
                            }
                        });
                    }
                });
            }
        });
    }

    void Set_inIt()
    {
        // Every panel gets this scene before Character_Card_But opens the card list, which is why
        // the Init calls come first.
        _char_but.Init(this);
        _char_card.Init(this);
        _char_info.Init(this);
        _char_inven.Init(this);

        _char_but.Character_Card_But();
    }

    /// <summary>
    /// 장비 장착. slot: 1, 2 = 무기(Type1), 3 = 그 밖의 무기, 4 = 방어구.
    /// </summary>
    public void Add_Item(string charCode, string itemId, int slot)
    {
        // Whatever Item_Add returns, the character inventory is reloaded; only once that reload
        // reports "success" does the view switch to the information panel for charCode.
        user.Item_Add(charCode, itemId, slot, (string result) =>
        {
            user.Get_inventory_character((string character) =>
            {
                if (character.Equals("success"))
                {
                    Card.SetActive(false);
                    Information.SetActive(true);
                    Inventory.SetActive(false);
                    _char_info.Set_Info(charCode);
                }
            });
        });
    }

    /// <summary>
    /// 캐릭터 분해: 캐릭터를 지우고 소환석을 받는다.
    /// </summary>
    public void Gain_Summoner(string code, int value)
    {
        user.Gain_Summoner(code, value, (string result) =>
        {
            // The stone count is raised locally by value as soon as the server answers, before the
            // inventory reload; But_ALL with Top1 then redraws the list.
            ServerData.summoner += value;
            user.Get_inventory_character((string character) =>
            {
                if (character.Equals("success"))
                {
                    _char_but.But_ALL(Top1.gameObject);
                }
            });
        });
    }

    /// <summary>
    /// 대표 캐릭터 설정.
    /// </summary>
    public void Set_leader(string code)
    {
        user.Set_leader(code, (string result) =>
        {
            ServerData.user_character = code;
            // The detail panel's star is turned on straight away, without waiting for a reload.
            _char_info.star.spriteName = "star_on_icon";
        });
    }

    public void GotoLoby()
    {
        // LoadManager's scene name and type are set before LoadingScene is loaded.
        LoadManager.SceneName = "LobbyScene";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            // Priority on back: a framework popup first, then the PopUpManager popup, then any
            // view other than the card list returns to it, and from the card list the scene goes
            // to the lobby.
            if (gameManager.bdFramework.popupList.Count > 0)
                ClosePopup(true);
            else if (PopUpManager.Instance.PopupRoot.activeSelf == true)
                PopUpManager.Instance.HidePopup();
            else if (!Card.activeSelf)
                _char_but.Character_Card_But();
            else
                GotoLoby();
        }
    }

    // 장비 코드의 등급("0"~"3")을 N/R/U/L로 바꾼다. 표에 없는 코드는 N이다.
    public string Get_rating_armor(string code)
    {
        // An unknown code gives null from Find, so Rating receives null and returns "N".
        ItemData.item_armor armor = ItemData.Instance._item_armor.Find(a => a.code.Equals(code));
        return Rating(armor == null ? null : armor.rating);
    }

    public string Get_rating_weapon(string code)
    {
        ItemData.item_weapon weapon = ItemData.Instance._item_weapon.Find(w => w.Code.Equals(code));
        return Rating(weapon == null ? null : weapon.Grade);
    }

    static string Rating(string grade)
    {
        // A grade of "2" has index 2 and gives "U"; null or "7" has index -1 and gives "N".
        int index = System.Array.IndexOf(new[] { "0", "1", "2", "3" }, grade);
        return index < 0 ? "N" : "NRUL"[index].ToString();
    }
}
