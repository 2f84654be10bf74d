/*
 * Drives the inventory scene. On start it loads the player's weapons, armor and items from the
 * server one after another, then adds the weapon, armor, material and button components and opens
 * the weapon tab. Button handlers share the selected slot held by Inventory_Button.click_Item.
 * They read the selected slot's sprite name both as a category prefix and as the item code used
 * for grade, name and type lookups. Disassembly and sale first show a confirmation popup whose
 * confirm button is bound by method name to Deco_Weapon, Deco_Armor, sale_weapon or sale_armor.
 * Those methods send the request, reload the affected lists and rebuild the current tab.
 */
using UnityEngine;

public class Inventory_Manager : SceneClass
{
    /// <summary>
    /// Assigned at the end of Awake, so it is only usable after this component has woken.
    /// </summary>
    public static Inventory_Manager Instance;

    public GameObject main_cam;

    public WeaponinfoPopup _WeaponinfoPopup;
    public ArmorinfoPopup _ArmorinfoPopup;
    public MaterialinfoPopup _MeterialPopup;
    GameObject MaterialPopup;


    public Inventory_Weapon _inventory_Weapon;
    public Inventory_Armor _inventory_Armor;
    public Inventory_Material _Inventory_Material;

    public Inventory_Button _inventory_Button;

    public UISprite top1;
    public UISprite top2;
    public UISprite top3;
    public UILabel count_label;
    public UISprite list_but;


    /// <summary>
    /// Current tab: "weapon" or "armor", or null while the material tab is shown; Ranking_up_but
    /// compares it to pick the list to rebuild.
    /// </summary>
    public string type;

    /// <summary>
    /// Sort direction, true for "up_list" and false for "dawn_list"; reset to true whenever the
    /// weapon or armor tab is opened.
    /// </summary>
    public bool Ranking_up;

    public GameObject Inventory_Grid;

    void Awake()
    {
        // Run the base scene setup before the popups are initialised and before Instance is
        // published.
        base.Awake();
        

        _WeaponinfoPopup.Init();
        _ArmorinfoPopup.Init();
        _MeterialPopup.Init();

        Instance = this;
    }

    void Start()
    {
        Init();
    }


    void Init()
    {
        // The three loads run strictly in sequence, each started only from the previous one's
        // "success" callback; any other result ends the chain silently and the list components are
        // never created.
        user.Get_inventory_weapon((string weapon) => {

            if (weapon.Equals("success"))
            {
                user.Get_inventory_armor((string armor) => {

                    if(armor.Equals("success"))
                    {
                        user.Get_inventory_item((string item) =>
                        {
                            if (item.Equals("success"))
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
        // The list and button components exist only after this point, so the goto and button
        // handlers must not run before Set_inIt.
        _inventory_Weapon = gameObject.AddComponent<Inventory_Weapon>();
        _inventory_Armor = gameObject.AddComponent<Inventory_Armor>();
        _Inventory_Material = gameObject.AddComponent<Inventory_Material>();
        _inventory_Button = gameObject.AddComponent<Inventory_Button>();


        // The weapon tab is the default view once data is loaded.
        gotoWeapon();
    }

    public void gotoWeapon()
    {
        type = "weapon";
        Ranking_up = true;
        list_but.spriteName = "up_list";

        // Clear the selection highlight of the previously chosen slot so no stale choice carries
        // over to the new tab.
        if (_inventory_Button.click_Item != null)
        {
            _inventory_Button.click_Item.transform.Find("choice").gameObject.SetActive(false);
            _inventory_Button.click_Item = null;
        }

        // The tab component rebuilds its list and reads type and Ranking_up from this manager, so
        // both are set before this call.
        _inventory_Weapon.Init(this);
    }

    public void gotoArmor()
    {
        type = "armor";
        Ranking_up = true;
        list_but.spriteName = "up_list";

        if (_inventory_Button.click_Item != null)
        {
            _inventory_Button.click_Item.transform.Find("choice").gameObject.SetActive(false);
            _inventory_Button.click_Item = null;

        }

        _inventory_Armor.Init(this);
    }

    public void gotoMeterial()
    {
        if(_inventory_Button.click_Item != null)
        {
            _inventory_Button.click_Item.transform.Find("choice").gameObject.SetActive(false);
            _inventory_Button.click_Item = null;
        }
        // Null marks the material tab; Ranking_up is left as it was.
        type = null;

        _Inventory_Material.Init(this);
    }
    
    public void Ranking_up_but()
    {
        // The sprite name doubles as the toggle state: "up_list" becomes "dawn_list" with
        // Ranking_up false, and the reverse sets it true; either way the current weapon or armor
        // list is rebuilt.
        if(list_but.spriteName.Equals("up_list"))
        {
            list_but.spriteName = "dawn_list";
            Ranking_up = false;
            if (type.Equals("weapon"))
            {
                _inventory_Weapon.Init(this);
            }
            else if (type.Equals("armor"))
            {
                _inventory_Armor.Init(this);
            }
        }
        else
        {
            list_but.spriteName = "up_list";
            Ranking_up = true;

            if (type.Equals("weapon"))
            {
                _inventory_Weapon.Init(this);
            }
            else if (type.Equals("armor"))
            {
                _inventory_Armor.Init(this);
            }
        }



    }

    public void info_but()
    {

        // Every action button does nothing until a slot has been clicked.
        if (_inventory_Button.click_Item == null) return;


        // The category prefix picks which popup to show; a prefix other than "weapon", "armor" or
        // "item" shows nothing.
        string _type = return_type();
        // The slot's sprite name is the item code itself, used unchanged for the grade and name
        // lookups.
        string _Name = _inventory_Button.click_Item.transform.Find("Item").GetComponent<UISprite>().spriteName;

        if (_type.Equals("weapon"))
        {
            _WeaponinfoPopup.Show(_inventory_Button.click_Item.name,_type, _Name, Get_rating_weapon(_Name), false);

        }
        else if (_type.Equals("armor"))
        {
            _ArmorinfoPopup.Show(_inventory_Button.click_Item.name,_type, _Name, Get_rating_armor(_Name), false);
        }
        else if (_type.Equals("item"))
        {
            _MeterialPopup.Show(_type, _Name);
        }

    }

    public void deco_but()
    {
        if (_inventory_Button.click_Item == null) return;


        string _type = return_type();
        if(_type.Equals("weapon"))
        {
            string _Name = _inventory_Button.click_Item.transform.Find("Item").GetComponent<UISprite>().spriteName;

            string Name = Get_rating_weapon(_Name);
            string item_name = return_Wepon_name(_Name);

            // Each grade gets its own colour tag and reward line, and a four-count vector with a
            // single 1 in the grade's position: N first, then R, U, L. The vector matches the
            // parameter order of Deco_Weapon.
            if (Name.Equals("N"))
            {
                string deco = "[ 무기 : [e3d3db]" + item_name + "[ffffff] ]" + "\n" + "분해한 아이템은 복구할 수 없습니다." + "\n" + "분해하시겠습니까?" + "\n\n" + "철광석 x 1";
                PopUpManager.Instance.ShowPopup(0, null,deco, null, null, null, null);
                // The popup is given this component, the target method's name and the four counts
                // to use when the second button is confirmed.
                PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "Deco_Weapon", 1, 0, 0, 0); // 1,0,0,0
            }
            else if (Name.Equals("R"))
            {
                string deco = "[ 무기 : [5682c3]" + item_name + "[ffffff] ]" + "\n" + "분해한 아이템은 복구할 수 없습니다." + "\n" + "분해하시겠습니까?" + "\n\n" + "마법가루 x 1";
                PopUpManager.Instance.ShowPopup(0, null,deco, null, null, null, null);
                PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "Deco_Weapon", 0, 1, 0, 0);
            }
            else if (Name.Equals("U"))
            {

                string deco = "[ 무기 : [c64086]" + item_name + "[ffffff] ]" + "\n" + "분해한 아이템은 복구할 수 없습니다." + "\n" + "분해하시겠습니까?" + "\n\n" + "미스릴광석 x 1";
                PopUpManager.Instance.ShowPopup(0, null,deco, null, null, null, null);
                PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "Deco_Weapon", 0, 0, 1, 0);
            }
            else if (Name.Equals("L"))
            {
                string deco = "[ 무기 : [ffb445]" + item_name + "[ffffff] ]" + "\n" + "분해한 아이템은 복구할 수 없습니다." + "\n" + "분해하시겠습니까?" + "\n\n" + "영혼의파편 x 1";
                PopUpManager.Instance.ShowPopup(0, null,deco, null, null, null, null);
                PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "Deco_Weapon", 0, 0, 0, 1);
            }
        }
        else if(_type.Equals("armor"))
        {
            string _Name = _inventory_Button.click_Item.transform.Find("Item").GetComponent<UISprite>().spriteName;

            string Name = Get_rating_armor(_Name);
            string item_name = return_Armor_name(_Name);

            if (Name.Equals("N"))
            {

                string deco = "[ 방어구 : [e3d3db]" + item_name + "[ffffff] ]" + "\n" + "분해한 아이템은 복구할 수 없습니다." + "\n" + "분해하시겠습니까?" + "\n\n" + "철광석 x 1";
                PopUpManager.Instance.ShowPopup(0, null,deco, null, null, null, null);
                PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "Deco_Armor", 1, 0, 0, 0);
            }
            else if (Name.Equals("R"))
            {
                string deco = "[ 방어구 : [5682c3]" + item_name + "[ffffff] ]" + "\n" + "분해한 아이템은 복구할 수 없습니다." + "\n" + "분해하시겠습니까?" + "\n\n" + "마법가루 x 1";
                PopUpManager.Instance.ShowPopup(0, null,deco, null, null, null, null);
                PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "Deco_Armor", 0, 1, 0, 0);
            }
            else if (Name.Equals("U"))
            {

                string deco = "[ 방어구 : [c64086]" + item_name + "[ffffff] ]" + "\n" + "분해한 아이템은 복구할 수 없습니다." + "\n" + "분해하시겠습니까?" + "\n\n" + "미스릴광석 x 1";
                PopUpManager.Instance.ShowPopup(0, null,deco, null, null, null, null);
                PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "Deco_Armor", 0, 0, 1, 0);
            }
            else if (Name.Equals("L"))
            {
                string deco = "[ 방어구 : [ffb445]" + item_name + "[ffffff] ]" + "\n" + "분해한 아이템은 복구할 수 없습니다." + "\n" + "분해하시겠습니까?" + "\n\n" + "영혼의파편 x 1";
                PopUpManager.Instance.ShowPopup(0, null,deco, null, null, null, null);
                PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "Deco_Armor", 0, 0, 0, 1);
            }
        }
    }

    public void sale_but()
    {
        if (_inventory_Button.click_Item == null) return;


        string _type = return_type();

        if(_type.Equals("weapon"))
        {
            string _Name = _inventory_Button.click_Item.transform.Find("Item").GetComponent<UISprite>().spriteName;
            string Name = Get_rating_weapon(_Name);

            string item_name = return_Wepon_name(_Name);
            // Looked up in the player's owned weapon list; an empty result (code not owned) falls
            // into the else branches below.
            string wType = return__weapon_type1(_Name);

            if (Name.Equals("N"))
            {
                // Weapons with type1 "1" or "2" use the base price and other types use 1.8 times
                // it. For example grade R gives 1600 or 2880, and grade L gives 25600 or 46080.
                // Each grade is 4 times the previous: 400, 1600, 6400, 25600.
                if (wType.Equals("1")||wType.Equals("2"))
                {

                    string sale = "[ 무기 : [e3d3db]" + item_name + "[ffffff] ]" + "\n" + "판매한 아이템은 복구할 수 없습니다." + "\n" + "판매하시겠습니까?" + "\n\n" + "골드 x 400";
                    PopUpManager.Instance.ShowPopup(0, null,sale, null, null, null, null);
                    // The gold amount is passed on to sale_weapon as its single argument.
                    PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "sale_weapon", 400);
                }
                else
                {
                    string sale = "[ 무기 : [e3d3db]" + item_name + "[ffffff] ]" + "\n" + "판매한 아이템은 복구할 수 없습니다." + "\n" + "판매하시겠습니까?" + "\n\n" + "골드 x 720";
                    PopUpManager.Instance.ShowPopup(0, null,sale, null, null, null, null);
                    PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "sale_weapon", 720);
                }
            }
            else if (Name.Equals("R"))
            {
                if (wType.Equals("1") || wType.Equals("2"))
                {
                    string sale = "[ 무기 : [5682c3]" + item_name + "[ffffff] ]" + "\n" + "판매한 아이템은 복구할 수 없습니다." + "\n" + "판매하시겠습니까?" + "\n\n" + "골드 x 1600";
                    PopUpManager.Instance.ShowPopup(0, null,sale, null, null, null, null);
                    PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "sale_weapon", 1600);
                }
                else
                {
                    string sale = "[ 무기 : [5682c3]" + item_name + "[ffffff] ]" + "\n" + "판매한 아이템은 복구할 수 없습니다." + "\n" + "판매하시겠습니까?" + "\n\n" + "골드 x 2880";
                    PopUpManager.Instance.ShowPopup(0, null,sale, null, null, null, null);
                    PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "sale_weapon", 2880);
                }
            }
            else if (Name.Equals("U"))
            {
                if (wType.Equals("1") || wType.Equals("2"))
                {
                    string sale = "[ 무기 : [c64086]" + item_name + "[ffffff] ]" + "\n" + "판매한 아이템은 복구할 수 없습니다." + "\n" + "판매하시겠습니까?" + "\n\n" + "골드 x 6400";
                    PopUpManager.Instance.ShowPopup(0, null,sale, null, null, null, null);
                    PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "sale_weapon", 6400);
                }
                else
                {
                    string sale = "[ 무기 : [c64086]" + item_name + "[ffffff] ]" + "\n" + "판매한 아이템은 복구할 수 없습니다." + "\n" + "판매하시겠습니까?" + "\n\n" + "골드 x 11520";
                    PopUpManager.Instance.ShowPopup(0, null,sale, null, null, null, null);
                    PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "sale_weapon", 11520);
                }
            }
            else if (Name.Equals("L"))
            {
                if (wType.Equals("1") || wType.Equals("2"))
                {
                    string sale = "[ 무기 : [ffb445]" + item_name + "[ffffff] ]" + "\n" + "판매한 아이템은 복구할 수 없습니다." + "\n" + "판매하시겠습니까?" + "\n\n" + "골드 x 25600";
                    PopUpManager.Instance.ShowPopup(0, null,sale, null, null, null, null);
                    PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "sale_weapon", 25600);
                }
                else
                {
                    string sale = "[ 무기 : [ffb445]" + item_name + "[ffffff] ]" + "\n" + "판매한 아이템은 복구할 수 없습니다." + "\n" + "판매하시겠습니까?" + "\n\n" + "골드 x 46080";
                    PopUpManager.Instance.ShowPopup(0, null,sale, null, null, null, null);
                    PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "sale_weapon", 46080);
                }
            }
        }
        else if(_type.Equals("armor"))
        {
            // Armor has no type split and always uses the base price column: 400, 1600, 6400,
            // 25600 for N, R, U, L.
            string _Name = _inventory_Button.click_Item.transform.Find("Item").GetComponent<UISprite>().spriteName;
            string Name = Get_rating_armor(_Name);

            string item_name = return_Armor_name(_Name);

            if (Name.Equals("N"))
            {
                string sale = "[ 방어구 : [e3d3db]" + item_name + "[ffffff] ]" + "\n" + "판매한 아이템은 복구할 수 없습니다." + "\n" + "판매하시겠습니까?" + "\n\n" + "골드 x 400";
                PopUpManager.Instance.ShowPopup(0, null,sale, null, null, null, null);
                PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "sale_armor", 400);
            }
            else if (Name.Equals("R"))
            {
                string sale = "[ 방어구 : [5682c3]" + item_name + "[ffffff] ]" + "\n" + "판매한 아이템은 복구할 수 없습니다." + "\n" + "판매하시겠습니까?" + "\n\n" + "골드 x 1600";
                PopUpManager.Instance.ShowPopup(0, null,sale, null, null, null, null);
                PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "sale_armor", 1600);
            }
            else if (Name.Equals("U"))
            {
                string sale = "[ 방어구 : [c64086]" + item_name + "[ffffff] ]" + "\n" + "판매한 아이템은 복구할 수 없습니다." + "\n" + "판매하시겠습니까?" + "\n\n" + "골드 x 6400";
                PopUpManager.Instance.ShowPopup(0, null,sale, null, null, null, null);
                PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "sale_armor", 6400);
            }
            else if (Name.Equals("L"))
            {
                string sale = "[ 방어구 : [ffb445]" + item_name + "[ffffff] ]" + "\n" + "판매한 아이템은 복구할 수 없습니다." + "\n" + "판매하시겠습니까?" + "\n\n" + "골드 x 25600";
                PopUpManager.Instance.ShowPopup(0, null, sale, null, null, null, null);
                PopUpManager.Instance.TwoButOk_envent(GetComponent<Inventory_Manager>(), "sale_armor", 25600);
            }
        }
    }


    string return_type()
    {
        // Takes the text before the first underscore of the selected sprite name. For example
        // "weapon_abc" gives "weapon"; a name without an underscore is returned whole.
        return _inventory_Button.click_Item.transform.Find("Item").GetComponent<UISprite>().spriteName.Split(new char[] { '_' })[0];
    }

    /// <summary>
    /// Linear search of the weapon definition table by code.
    /// </summary>
    string return_Wepon_name(string code)
    {
        for (int i = 0; i < ItemData.Instance._item_weapon.Count; i++)
        {
            if (ItemData.Instance._item_weapon[i].Code.Equals(code))
                return ItemData.Instance._item_weapon[i].Name.ToString();
        }

        // Unknown codes give an empty name, so the popup shows an empty name slot.
        return string.Empty;
    }
    string return_Armor_name(string code)
    {
        for (int i = 0; i < ItemData.Instance._item_armor.Count; i++)
        {
            if (ItemData.Instance._item_armor[i].code.Equals(code))
                return ItemData.Instance._item_armor[i].name.ToString();
        }
        return string.Empty;
    }

    /// <summary>
    /// Unlike the name lookups, this searches the player's inventory data rather than the item
    /// definition table.
    /// </summary>
    string return__weapon_type1(string code)
    {
        for(int i=0; i<BeginsData.Instance._inventorData._weapon.Count; i++)
        {
            if(BeginsData.Instance._inventorData._weapon[i].code.Equals(code))
            {
                return BeginsData.Instance._inventorData._weapon[i].type1.ToString();
            }
        }
        return string.Empty;
    }



    public void GotoLoby()
    {
        // The target scene and type are stored in LoadManager's static fields before the loading
        // scene is requested.
        LoadManager.SceneName = "LobbyScene";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, global::SceneManager.Transition.FadeInOutBlack);
    }





    public string Get_rating_armor(string code)
    {

        // Maps the definition's rating "0", "1", "2", "3" to N, R, U, L. For example rating "2"
        // gives "U".
        for (int j = 0; j < ItemData.Instance._item_armor.Count; j++) //방어구 itemId 리스트로 정보가져오기
        {
            if (ItemData.Instance._item_armor[j].code.Equals(code))
            {
                if (ItemData.Instance._item_armor[j].rating.Equals("0"))
                {
                    return "N";
                }
                else if (ItemData.Instance._item_armor[j].rating.Equals("1"))
                {
                    return "R";
                }
                else if (ItemData.Instance._item_armor[j].rating.Equals("2"))
                {
                    return "U";
                }
                else if (ItemData.Instance._item_armor[j].rating.Equals("3"))
                {
                    return "L";
                }
            }

        }
        // Unknown codes and ratings outside "0" to "3" both fall back to "N", so disassembly and
        // sale treat them as the lowest grade.
        return "N";
    }

    /// <summary>
    /// Same mapping as Get_rating_armor but reads the weapon table's Grade field.
    /// </summary>
    public string Get_rating_weapon(string code)
    {

        for (int i = 0; i < ItemData.Instance._item_weapon.Count; i++)
        {
            if (ItemData.Instance._item_weapon[i].Code.Equals(code))
            {
                if (ItemData.Instance._item_weapon[i].Grade.Equals("0"))
                {
                    return "N";
                }
                else if (ItemData.Instance._item_weapon[i].Grade.Equals("1"))
                {
                    return "R";
                }
                else if (ItemData.Instance._item_weapon[i].Grade.Equals("2"))
                {
                    return "U";
                }
                else if (ItemData.Instance._item_weapon[i].Grade.Equals("3"))
                {
                    return "L";
                }
            }

        }
        return "N";
    }





    public void summons_pack_open(int count)
    {
        // The shop popup opens the given count of packs; only a completed result triggers the
        // reload below.
        bdFramework.coinDataManager.shopGetPopup.Show("SummonPack", "summons_pack", "소환팩", null, count, (bool complete) =>
        {

            if (complete.Equals(true))
            {
                // Opening a pack can change any category, so all three lists are reloaded in
                // sequence before the material tab is redrawn.
                user.Get_inventory_weapon((string weapon) => {

                    if (weapon.Equals("success"))
                    {
                        user.Get_inventory_armor((string armor) => {

                            if (armor.Equals("success"))
                            {
                                user.Get_inventory_item((string item) =>
                                {
                                    if (item.Equals("success"))
                                    {
                                        _Inventory_Material.Init(this);
                                    }
                                });
                            }
                        });
                    }
                });
            }
        });


    }

    /// <summary>
    /// Runs when the disassembly confirmation is accepted. It reads the selection at that moment,
    /// so click_Item must still hold the slot chosen in deco_but. The slot's GameObject name is
    /// sent as the item identifier.
    /// </summary>
    public void Deco_Weapon(int Item04_count, int Item05_count, int Item06_count, int Item07_count)
    {
        user.Deco_Weapon(_inventory_Button.click_Item.name,
            Item04_count,
            Item05_count,
            Item06_count,
            Item07_count,
            (string ok) => {


            user.Get_inventory_weapon((string weapon) =>
                {
                    if (weapon.Equals("success"))
                    {
                        _inventory_Weapon.Init(this);
                        // Materials gained from disassembly are refreshed without a callback,
                        // since the weapon tab stays on screen.
                        user.Get_inventory_item(null);
                    }
                });
            });
    }


    /// <summary>
    /// Armor counterpart of Deco_Weapon, with the same selection and refresh rules.
    /// </summary>
    public void Deco_Armor(int Item04_count, int Item05_count, int Item06_count, int Item07_count)
    {


        user.Deco_Armor(_inventory_Button.click_Item.name,
            Item04_count,
            Item05_count,
            Item06_count,
            Item07_count,
            (string ok) => {

            user.Get_inventory_armor((string armor) => {
                if (armor.Equals("success"))
                {
                    _inventory_Armor.Init(this);
                    user.Get_inventory_item(null);
                }
            });
        });
    }



    /// <summary>
    /// Sends the sale for the selected slot's name and the gold amount fixed by sale_but.
    /// </summary>
    public void sale_weapon(int gold)
    {
        user.sale_weapon(_inventory_Button.click_Item.name,
            gold,
            (string ok) => {
            user.Get_inventory_weapon((string armor) => {

                if (armor.Equals("success"))
                {
                    // User data is reloaded after the weapon list, and the tab is redrawn only if
                    // both loads return "success".
                    user.Get_User((string _user) =>
                    {
                        if (_user.Equals("success"))
                        {
                            _inventory_Weapon.Init(this);
                        }
                    });
                }
            });
        });
    }
    /// <summary>
    /// Armor counterpart of sale_weapon.
    /// </summary>
    public void sale_armor(int gold)
    {
        user.sale_armor(_inventory_Button.click_Item.name,
            gold,
            (string ok) => {
            user.Get_inventory_armor((string armor) => {

                if (armor.Equals("success"))
                {
                    user.Get_User((string _user) =>
                    {
                        if( _user.Equals("success"))
                        {
                            _inventory_Armor.Init(this);
                        }
                    });
                }
            });
        });
    }


    void Update()
    {
        // Escape closes the topmost layer first: framework popups, then the PopUpManager popup,
        // and only when neither is open does it return to the lobby.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameManager.bdFramework.popupList.Count > 0)
                ClosePopup(true);
            else if (PopUpManager.Instance.PopupRoot.activeSelf == true)
                PopUpManager.Instance.HidePopup();
            else
            {
                GotoLoby();
            }
        }
    }
}
