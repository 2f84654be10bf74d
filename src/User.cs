/*
 * Each method sends a form-style parameter string to a path under PROJECT_URL through the shared
 * httpRequest helper and copies the reply into ServerData, Constants, BeginsData, a passed-in data
 * object or a JSONNode field here. Most requests are wrapper pairs: the public method saves the
 * caller's Action in a field and starts a private coroutine, which starts _SendData and ends at
 * once, so results come back only through that Action. The IEnumerator methods instead yield on
 * _SendData with GET, so callers can wait and then read a field. Init must run first, and login
 * must set userId.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using LitJson;
using SimpleJSON;

/// <summary>
/// 세이브 데이터
/// </summary>
public class User : DefineClass
{
    //Entity 소스
    private BDFramework bdFramework = null;
    /// <summary>
    /// The framework and its request helper both come from Init and stay null until it runs. Every
    /// request below goes through this helper's _SendData coroutine. The handlers read the reply
    /// from its resultCode and resultData fields, and most of them test the string passed to them
    /// only for emptiness.
    /// </summary>
    private HttpRequest httpRequest = null;

    //1. 유저 데이터 (GET)
    [NonSerialized]
    public JSONNode userInfo = new JSONClass();
    [NonSerialized]
    public JSONNode userData = new JSONClass();
    [NonSerialized]
    public JSONNode alterUpgrade = new JSONClass();
    [NonSerialized]
    public JSONNode alterSummon = new JSONClass();
    [NonSerialized]
    public JSONNode alterAllCharacter = new JSONClass();
    [NonSerialized]
    public JSONNode bsMaking = new JSONClass();
    [NonSerialized]
    public JSONNode bsSmelting = new JSONClass();
    [NonSerialized]
    public JSONNode bsAllMaking = new JSONClass();
    [NonSerialized]
    public JSONNode userAbility = new JSONClass();
    [NonSerialized]
    public JSONNode allAbility = new JSONClass();

    public delegate void ChangeUserData();
    public delegate void ChangeUserInfo();

    public ChangeUserInfo OnChangeUserInfo;

    public ChangeUserData OnChangeUserData;
    //1. 유저 데이터 Finish


    //유저 정보
    [NonSerialized]
    public string result = string.Empty;
    [NonSerialized]
    public string localFolderId = string.Empty; //리소스 폴더에 있는 음원 데이터 Id
    /// <summary>
    /// Server-assigned id, set only by a successful login. Most requests send it as user_id. The
    /// methods that derive inventory_id run int.Parse on it, which throws a FormatException while
    /// it is still empty, so those methods need a completed login first.
    /// </summary>
    [NonSerialized]
    public string userId = string.Empty;

    [NonSerialized]
    public string userCardNum = string.Empty;
    [NonSerialized]
    public string userCardCompany = string.Empty;

    [NonSerialized]
    public string eId = string.Empty;
    [NonSerialized]
    public string userPhone = string.Empty;
    [NonSerialized]
    public string userEmail = string.Empty;
    [NonSerialized]
    public string userPassWord = string.Empty;
    /// <summary>
    /// Init clears this field. The login and device-check requests read the id from bdFramework
    /// instead.
    /// </summary>
    [NonSerialized]
    public string deviceId = string.Empty;
    [NonSerialized]
    public string mode = "guest"; // 모드 정보 ( guest, 자사, facebook)
    /// <summary>
    /// Set to true only by a success reply to the login request; this class never sets it back to
    /// false.
    /// </summary>
    [NonSerialized]
    public bool isLogin = false;
    [NonSerialized]
    public bool isUpdate = false;
    [NonSerialized]
    public int heartTime = 0;
    [NonSerialized]
    public int accounLevel = 1;
    // 최소 버전 설정
    [NonSerialized]
    public string AD_AppVer = string.Empty;
    [NonSerialized]
    public string AD_AppUrl = string.Empty;
    [NonSerialized]
    public int AD_AppBundleVer = 0;
    // ipa 버전 설정
    [NonSerialized]
    public string IOS_AppVer = string.Empty;
    [NonSerialized]
    public string IOS_AppUrl = string.Empty;
    [NonSerialized]
    public int IOS_AppBundleVer = 0;
    [NonSerialized]
    public string FairyVer = string.Empty;
    // 임시 정보
    [NonSerialized]
    public bool isGamePause = false;  //앱 종료 이벤트 사용 로직

    [NonSerialized]
    public bool isWorking = false;  // 강제 파업 차단
    
    //Get 요청 시 필요한 Callback들
    private Action<string> m_ServerCheck_Callback;
    /// <summary>
    /// Callback slots for the wrapper-style requests. Each public wrapper overwrites its slot
    /// before starting the request, and the handler reads the slot when the reply arrives. If the
    /// same request is started twice before the first reply, both replies go to the newer callback.
    /// </summary>
    private Action<string> m_Nick_List_Callback;
    private Action<string> m_LoginUser_Callback;
    private Action<string> m_DeviceCheck_Callback;
    private Action<string> m_CouponCheck_Callback;
    private Action<string> m_UserNick_Callback;
    private Action<string> m_Get_Stage_monster_Callback;
    private Action<string> m_Get_Stage_Rewards_Callback;
    private Action<string> m_Get_character_ability_Callback;
    private Action<string> m_Get_character_skill_Callback;
    private Action<string> m_Monster_Callback;
    private Action<string> m_item_weapon_Callback;
    private Action<JSONNode> m_finduser_Callback;
    private Action<JSONNode> m_refreshfriend_Callback;
    private Action<JSONNode> m_equalsfriend_Callback;
    private Action<JSONNode> m_Get_InApp_Callback;
    private Action<JSONNode> m_Set_InApp_Callback;
    private Action<string> m_Del_InApp_Callback;
    private Action<string> m_Check_Char_Callback;
    private Action<bool> m_User_Log_Callback;
    private Action<string> m_sendfriend_Callback;
    private Action<string> m_delfriend_Callback;
    private Action<string> m_activefriend_Callback;
    private Action<string> m_setUserInfo_Callback;
    private Action<string> m_set_Max_ep_stage_Info_Callback;
    private Action<string> m_checkfriend_Callback;
    private Action<string> m_Get_User_Callback;
    private Action<string> m_Set_leader_Callback;
    private Action<string> m_Get_inventory_weapon_Callback;
    private Action<string> m_Get_inventory_armor_Callback;
    private Action<string> m_Get_inventory_item_Callback;
    private Action<string> m_Get_inventory_character_Callback;
    private Action<string> m_Get_inventory_character_puzzle_Callback;

    //계정 레벨 Get할 시에 필요한 Call back 
    private Action<string> m_GetAccountChar_Callback;
    private Action<string> m_GetAccountUser_Callback;

    //캐릭터 장착 관련
    private Action<string> m_Item_Add_Callback;
    private Action<string> m_Gain_Summoner_Callback;

    //인벤 넣기
    private Action<string> m_AddItem_Callback;
    private Action<string> m_UpdateLevelItem_Callback;
    private Action<string> m_UpdateCountItem_Callback;
    private Action<string> m_Result_Callback;
    private Action<string> m_Server_Callback;

    //Pvp UserInfo Get
    private Action<string> m_Pvp_GetAllUser_Callback;
    private Action<string> m_Pvp_GetAllUserParty_Callback;

    //Market
    private Action<string> m_Market_GetItemList_Callback;
    private Action<string> m_Market_SetDeleteItem_Callback;
    private Action<string> m_Market_SetItemAdd_Callback;
    private Action<string> m_Market_GetMailCount_Callback;
    private Action<string> m_Market_GetMyItemWeapon_Callback;
    private Action<string> m_Market_GetMyItemArmor_Callback;
    private Action<string> m_Market_GetItemInfo_Callback;
    private Action<string> m_Market_InvenDelete_Callback;
    private Action<string> m_Market_PurchaseOk_Callback;
    private Action<string> m_Market_SetSendGold_Callback;
    private Action<string> m_Market_SetInvemItemAdd_Callback;
    private Action<string> m_MarketSell_Callback;
    private Action<string> m_MarketSellCheck_Callback;
    private Action<string> m_SetMyGold_Callback;

    //스테이지
    private Action<string> m_GetStageInfo_Monster_Callback;
    private Action<string> m_GetStageInfo_Item_Callback;
    private Action<JSONNode> m_GetCharacterInfo_Callback;
    private Action<JSONNode> m_GetInvenItemInfo_Callback;
    private Action<string> m_SetFriendTime_Callback;
    private Action<string> m_SetFriendUseTime_Callback;
    private Action<string> m_UserLvExpSet_Callback;

    //인벤토리 Set_Callback

    private Action<string> m_Insert_Weapon_Callback;
    private Action<string> m_Insert_Armor_Callback;
    private Action<string> m_Insert_Material_Callback;
    private Action<string> m_Insert_Character_Callback;
    private Action<string> m_Insert_Puzzle_Callback;
    private Action<string> m_Deco_Weapon_Callback;
    private Action<string> m_Deco_Armor_Callback;
    private Action<string> m_sale_weapon_Callback;
    private Action<string> m_release_Callback;
    private Action<string> m_set_point_Callback;
    private Action<string> m_text_Callback;
    /************************************************************************
     * 
     * User.Init!!
     *  
    *************************************************************************/
    #region Init

    public void Init(BDFramework _bdFramework)
    {
        // Must run before any request, because the coroutines below dereference httpRequest and
        // bdFramework, which are null until this assignment.
        bdFramework = _bdFramework;
        httpRequest = _bdFramework.httpRequest;
        deviceId = string.Empty;
    }

    #endregion

    /************************************************************************
     * 
     * 서버 데이터 처리 
     * 
    *************************************************************************/
    #region  unity_localData


    public void ServerCheck(IntroManager mgr, Action<string> callback = null)
    {
        // Keeps the callback and starts the status check as a coroutine on this component,
        // returning before any reply arrives.
        m_ServerCheck_Callback = callback;

        // Coroutines started here belong to this component, so Unity stops them if its GameObject
        // is deactivated or the component is destroyed before they finish.
        base.StartCoroutine(_ServerCheck(mgr));
    }


    IEnumerator _ServerCheck(IntroManager mgr)
    {
        // The status request needs no parameters; the URL is PROJECT_URL plus the fixed path.
        string _url = DefineClass.PROJECT_URL + "/Update/getServerInfo";
        string _param = string.Empty;
        // Most coroutines below share this shape. _SendData is started as a separate coroutine
        // with a handler lambda, and this coroutine ends with yield break right after. It never
        // waits for the reply; all result handling happens inside the lambda when _SendData calls
        // it.
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            // An empty reply string makes the handler do nothing at all.
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // An is_live value of 0 shows the server's game_notice text in the intro
                    // popup. Any other value clears Constants.VersionAliveFlag to 0 straight away.
                    if (httpRequest.resultData["is_live"].AsInt == 0)
                    {
                        PopUpManager.Instance.show_intro(httpRequest.resultData["game_notice"].Value, (ok) =>
                        {
                            // The flag becomes 1 as soon as the popup answers, whichever button
                            // was pressed; only an ok answer then quits the application.
                            Constants.VersionAliveFlag = 1;
                            if (ok)
                            {
                                Application.Quit(); // 게임 종료
                            }
                        });
                    }
                    else
                    {
                        Constants.VersionAliveFlag = 0;
                    }
                    // The nickname from the reply is stored on every success reply, whether or not
                    // the server is live.
                    ServerData.nickname = (string)httpRequest.resultData["user_nickname"];
                }
            }
        }));
        yield break;
    }
    
    public void LoginUser(IntroManager introManager,string login_id="",string login_email="",string login_type="",Action<string> callback = null)
    {
        // Keeps the caller's callback for the success reply and starts the login coroutine.
        m_LoginUser_Callback = callback;

        base.StartCoroutine(_LoginUser(introManager, login_id, login_email,login_type));
    }
       

    IEnumerator _LoginUser(IntroManager introManager, string login_id = "", string login_email = "", string login_type = "")
    {
        // The email and the framework's device id are written to the field and to PlayerPrefs
        // before the request is sent, so they persist even when the login reply never reports
        // success.
        userEmail = login_email;
        PlayerPrefs.SetString("email", login_email);
        PlayerPrefs.SetString("deviceId", bdFramework.deviceId);

        string _url = DefineClass.PROJECT_URL + "/user/login_user";
        // Sends device and build details: the framework's device id, market and OS type, with
        // Application.version under os_ver and BUNDLE_VERSION under app_ver.
        string _param = "device_id=" + bdFramework.deviceId + "&market=" + bdFramework.market + "&os_type=" + bdFramework.osType + "&os_ver=" + Application.version + "&app_ver=" + BUNDLE_VERSION;
        // Empty login arguments still send their keys with nothing after the equals sign, as in
        // login_id=&login_type=.
        _param += "&login_id=" + login_id + "&login_type=" + login_type + "&login_email=" + login_email;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) => {            
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // Only a success code marks the user logged in and sets userId, which later
                    // requests send as user_id. Any other code leaves these fields as they were,
                    // and the callback is not called.
                    isLogin = true;
                    userId = (string)httpRequest.resultData["user_id"];
                    ServerData.nickname = (string)httpRequest.resultData["user_nickname"];
                    ServerData.user_character = (string)httpRequest.resultData["user_character"];
                    
                    if (m_LoginUser_Callback != null)
                    {
                        // The callback therefore only ever receives success.
                        m_LoginUser_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }

    public void LogInput(string type = "",string etc = "", Action<bool> callback = null)
    {
        // Keeps the bool callback and starts the log upload.
        m_User_Log_Callback = callback;

        base.StartCoroutine(_LogInput(type, etc));
    }

    IEnumerator _LogInput(string type = "", string etc = "")
    {
        string _url = DefineClass.PROJECT_URL + "/Log/setLogData";
        // type and etc are passed through exactly as given, next to the current userId.
        string _param = "user_id=" + userId + "&type=" + type + "&etc=" + etc;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) => {
            // Unlike the other handlers, this one compares the raw reply text with success instead
            // of using httpRequest.resultCode. The callback is only ever called with true.
            if (result.Equals("success"))
            {
                if (m_User_Log_Callback != null)
                {
                    m_User_Log_Callback(true);
                }
            }
        }));
        yield break;
    }

    public void CheckDevice(string login_email="", Action<string> callback = null)
    {
        // Keeps the callback that will receive the device-check result code.
        m_DeviceCheck_Callback = callback;

        base.StartCoroutine(_CheckDevice(login_email));
    }

    IEnumerator _CheckDevice(string login_email ="")
    {
        // The email argument replaces userEmail before it is sent, so the field keeps the last
        // email checked.
        userEmail = login_email;
        string _url = DefineClass.PROJECT_URL + "/user/user_DeviceCheck";
        string _param = "device_id=" + bdFramework.deviceId + "&login_email=" + userEmail;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) => {      
            if (result != string.Empty)       
            {
                // Any non-empty result code is forwarded, success or not, so the callback must
                // branch on the code itself.
                if (!httpRequest.resultCode.Equals(string.Empty))
                {
                    if(m_DeviceCheck_Callback != null)
                    {
                        m_DeviceCheck_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }

    public void CheckCoupon(string Coupon = "", Action<string> callback = null)
    {
        // Keeps the callback that will receive the coupon result code.
        m_CouponCheck_Callback = callback;

        base.StartCoroutine(_CheckCoupon(Coupon));
    }

    IEnumerator _CheckCoupon(string Coupon = "")
    {
        //유저 고유 토큰 또는 아이디 값 : userId
        string _url = DefineClass.PROJECT_URL + "/Coupon/user_CouponCheck";
        // The coupon string goes out with the current userId. Before login, userId is empty, so
        // the request sends user_id with no value.
        string _param = "user_id=" + userId + "&coupon=" + Coupon;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) => {
            if (result != string.Empty)
            {
                // As with the device check, every non-empty code reaches the callback, which
                // decides whether the coupon was accepted.
                if (!httpRequest.resultCode.Equals(string.Empty))
                {
                    if (m_CouponCheck_Callback != null)
                    {
                        m_CouponCheck_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }

    public void Nick(string _nick, Action<string> callback = null)
    {
        m_UserNick_Callback = callback;
        base.StartCoroutine(_Nick(_nick));
    }

    IEnumerator _Nick(string _nick = "")
    {
        string _url = DefineClass.PROJECT_URL + "/user/user_nick";
        // Sends the requested nickname with the current userId.
        string _param = "user_id=" + userId + "&user_nickname=" + _nick;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // On success the stored nickname is the one in the reply rather than _nick, so
                    // ServerData holds what the server recorded.
                    ServerData.nickname = (string)httpRequest.resultData["user_nickname"];
                }
            }
        }));
        yield break;
    }

    public void Get_Nick_List(NickNameManager mgr, Action<string> callback = null)
    {
        m_Nick_List_Callback = callback;

        base.StartCoroutine(_Get_Nick_List(mgr));
    }

    IEnumerator _Get_Nick_List(NickNameManager mgr)
    {
        string _url = DefineClass.PROJECT_URL + "/user/get_user_list";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                // Each entry of the reply's nick_list.user_nickname array is appended to
                // mgr.l_nick after whatever it already holds, so a second call adds the list
                // again.
                for (int i = 0; i < httpRequest.resultData["nick_list"]["user_nickname"].Count; i++)
                {
                    mgr.l_nick.Add(httpRequest.resultData["nick_list"]["user_nickname"][i].Value);
                }
            }
        }));
        yield break;
    }
    #endregion

    /************************************************************************
     * 
     * 마스터 ( 개발 전용 데이터 ) Get!!
     * 
    *************************************************************************/
    #region User_level_exp

    public void Get_User_Account_level(Action<string> callback = null)
    {
        // Keeps the callback that runs after the user level table is stored.
        m_GetAccountUser_Callback = callback;

        base.StartCoroutine(_Get_User_Account_level());
    }

    IEnumerator _Get_User_Account_level()
    {
        // This is master data: the whole user level table comes back in one reply, so no user id
        // is sent.
        string _url = DefineClass.PROJECT_URL + "/user/get_user_account_level";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // The reply is column-shaped: user_list holds parallel arrays, and row i is
                    // built from the i-th element of user_level, user_exp and point. The row count
                    // comes from user_level. For example, index 0 holding 1, 100 and 3 becomes a
                    // record with level 1, need_exp 100 and Abillity_point 3.
                    for (int i = 0; i < httpRequest.resultData["user_list"]["user_level"].Count; i++)
                    {
                        Exp_class.user_exp _temp = new Exp_class.user_exp();
                        _temp.account_user_level = httpRequest.resultData["user_list"]["user_level"][i].AsInt;
                        _temp.need_exp = httpRequest.resultData["user_list"]["user_exp"][i].AsInt;
                        _temp.Abillity_point = httpRequest.resultData["user_list"]["point"][i].AsInt;
                        // Rows are appended to the shared BeginsData list without clearing it
                        // first, so loading the table twice stores every level twice.
                        BeginsData.Instance._expData._user_exp.Add(_temp);
                    }

                    // The callback runs only after every row is stored, so it can read the
                    // finished table.
                    if (m_GetAccountUser_Callback != null)
                    {
                        m_GetAccountUser_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }

    public void Get_Char_Account_level(Action<string> callback = null)
    {
        // Keeps the callback that runs after the character level tables are filled.
        m_GetAccountChar_Callback = callback;

        base.StartCoroutine(_Get_Char_Account_level());
    }

    IEnumerator _Get_Char_Account_level()
    {
        string _url = DefineClass.PROJECT_URL + "/user/get_char_account_level";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // Same column layout as the user table, under rating, lv and exp, with the row
                    // count taken from rating.
                    for(int i = 0; i < httpRequest.resultData["user_list"]["rating"].Count; i++)
                    {
                        Exp_class.char_exp _temp = new Exp_class.char_exp();
                        _temp.rating = httpRequest.resultData["user_list"]["rating"][i].AsInt;
                        _temp.lv = httpRequest.resultData["user_list"]["lv"][i].AsInt;
                        _temp.exp = httpRequest.resultData["user_list"]["exp"][i].AsInt;
                        // The rating picks one of four lists, 0 to 3; a row with any other rating
                        // is parsed and then dropped. For example, a row with rating 2, lv 5 and
                        // exp 300 lands in _char_exp_2.
                        if (_temp.rating == 0)
                        {
                            BeginsData.Instance._expData._char_exp_0.Add(_temp);
                        }
                        else if(_temp.rating == 1)
                        {
                            BeginsData.Instance._expData._char_exp_1.Add(_temp);
                        }
                        else if (_temp.rating == 2)
                        {
                            BeginsData.Instance._expData._char_exp_2.Add(_temp);
                        }
                        else if (_temp.rating == 3)
                        {
                            BeginsData.Instance._expData._char_exp_3.Add(_temp);
                        }
                    }


                    // Called after the whole table has been sorted into the four lists.
                    if (m_GetAccountChar_Callback != null)
                    {
                        m_GetAccountChar_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }

    public void Get_User(Action<string> callback = null)
    {
        m_Get_User_Callback = callback;

        base.StartCoroutine(_Get_User());
    }

    IEnumerator _Get_User()
    {
        string _url = DefineClass.PROJECT_URL + "/user/get_user";
        // Only the user id is sent; the reply carries the user's whole saved state.
        string _param = "user_id=" + userId;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // On success the reply is copied into the static ServerData store that the
                    // rest of the game reads, with AsInt turning each numeric field into an int.
                    ServerData.gold = httpRequest.resultData["gold"].AsInt;
                    ServerData.dia = httpRequest.resultData["dia"].AsInt;
                    ServerData.summoner = httpRequest.resultData["summoner"].AsInt;
                    ServerData.user_lv = httpRequest.resultData["user_lv"].AsInt;
                    ServerData.user_exp = httpRequest.resultData["user_exp"].AsInt;
                    ServerData.max_ep_stage = httpRequest.resultData["max_ep_stage"].Value;
                    // The furthest episode stage is also written to Constants.MAX_EP_STAGE, so
                    // both copies agree after this call.
                    Constants.MAX_EP_STAGE = httpRequest.resultData["max_ep_stage"].Value;
                    ServerData.user_character = httpRequest.resultData["user_character"].Value;
                    ServerData.point = httpRequest.resultData["point"].AsInt;
                    ServerData.party1 = httpRequest.resultData["party1"].Value;
                    ServerData.party2 = httpRequest.resultData["party2"].Value;
                    ServerData.party3 = httpRequest.resultData["party3"].Value;
                    // Party slot positions are stored as ints, while party contents are kept as
                    // the reply's text.
                    ServerData.party1_pos = httpRequest.resultData["party1_pos"].AsInt;
                    ServerData.party2_pos = httpRequest.resultData["party2_pos"].AsInt;
                    ServerData.party3_pos = httpRequest.resultData["party3_pos"].AsInt;

                    // The callback runs once every ServerData field has been filled.
                    if(m_Get_User_Callback != null)
                    {
                        m_Get_User_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }

    public void Set_Max_ep_stage_Info(string max_ep_stage, Action<string> callback = null)
    {
        m_set_Max_ep_stage_Info_Callback = callback;

        base.StartCoroutine(_Set_Max_ep_stage_Info(max_ep_stage));
    }

    IEnumerator _Set_Max_ep_stage_Info(string _max_ep_stage)
    {
        string _url = DefineClass.PROJECT_URL + "/user/Set_Max_ep_stage_Info";
        // Sends the new furthest stage as text, unchanged.
        string _param = "user_id=" + userId + "&max_ep_stage=" + _max_ep_stage;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // The stored value is the one the server echoes back.
                    ServerData.max_ep_stage = httpRequest.resultData["max_ep_stage"].Value;
                    if (m_set_Max_ep_stage_Info_Callback != null)
                    {
                        m_set_Max_ep_stage_Info_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }
    #endregion
    /************************************************************************
     * 
     * User 정보
     * 
    *************************************************************************/
    #region User_Info

    public void Set_UserInfo(int _gold, int _dia, int _summoner, int _user_lv, int user_exp,string max_ep_stage, int point, Action<string> callback = null)
    {
        m_setUserInfo_Callback = callback;

        base.StartCoroutine(_Set_UserInfo(_gold, _dia, _summoner, _user_lv, user_exp, max_ep_stage,point));
    }

    IEnumerator _Set_UserInfo(int _gold, int _dia, int _summoner, int _user_lv, int _user_exp, string _max_ep_stage, int point)
    {
        string _url = DefineClass.PROJECT_URL + "/user/Set_UserInfo";
        // One request carries gold, diamonds, summoner, level, experience, furthest stage and
        // point together for the current user.
        string _param = "user_id=" + userId + "&gold=" + _gold + "&dia=" + _dia + "&summoner=" + _summoner + "&user_lv=" + _user_lv + "&user_exp=" + _user_exp + "&max_ep_stage=" + _max_ep_stage + "&point=" + point;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // On success ServerData takes the values the server echoes, so it reflects
                    // what the server stored rather than the arguments.
                    ServerData.gold = httpRequest.resultData["gold"].AsInt;
                    ServerData.dia = httpRequest.resultData["dia"].AsInt;
                    ServerData.summoner = httpRequest.resultData["summoner"].AsInt;
                    ServerData.user_lv = httpRequest.resultData["user_lv"].AsInt;
                    ServerData.user_exp = httpRequest.resultData["user_exp"].AsInt;
                    ServerData.max_ep_stage = httpRequest.resultData["max_ep_stage"].Value;
                }
            }
        }));
        yield break;
    }
    #endregion

    /************************************************************************
     * 
     * 스테이지 모드 Get!!
     * 
    *************************************************************************/
    #region stage_Monster
    public void Get_Stage_Monster(EpisodeData _episodeData , Action<string> callback = null)
    {
        // Fills the EpisodeData passed in. Through its success handler, it then fills that
        // object's reward tables as well.
        m_Get_Stage_monster_Callback = callback;

        base.StartCoroutine(_Get_Stage_Monster(_episodeData));
    }

    IEnumerator _Get_Stage_Monster(EpisodeData _episodeData)
    {
        string _url = DefineClass.PROJECT_URL + "/stage/Get_stage_monster";
        // This is master data: the whole stage monster table, so no parameters are sent.
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // Rows are column-shaped under stage_list and counted by the episode column;
                    // row i reads the i-th element of every column.
                    for (int i = 0; i < httpRequest.resultData["stage_list"]["episode"].Count; i++)
                    {
                       
                        // The episode number picks one of three lists, 1 to 3, and each branch
                        // builds the same record. A row for any other episode is skipped. For
                        // example, a row with episode 2, stage 4 and wave 1 ends up in
                        // _stage_monster_2.
                        if (httpRequest.resultData["stage_list"]["episode"][i].AsInt == 1)
                        {
                            EpisodeData.stage_monster _temp = new EpisodeData.stage_monster();
                            _temp.episode = httpRequest.resultData["stage_list"]["episode"][i].AsInt;
                            _temp.stage = httpRequest.resultData["stage_list"]["stage"][i].AsInt;
                            _temp.wave = httpRequest.resultData["stage_list"]["wave"][i].AsInt;
                            _temp.wave_count = httpRequest.resultData["stage_list"]["wave_count"][i].AsInt;
                            _temp.monster_name = httpRequest.resultData["stage_list"]["monster_name"][i].Value;
                            _temp.monster_code = httpRequest.resultData["stage_list"]["monster_code"][i].Value;
                            _temp.location = httpRequest.resultData["stage_list"]["location"][i].Value;
                            _temp.max_location = httpRequest.resultData["stage_list"]["max_location"][i].AsInt;
                            _temp.solo = httpRequest.resultData["stage_list"]["solo"][i].AsInt;
                            _episodeData._stage_monster_1.Add(_temp);
                        }
                        else if (httpRequest.resultData["stage_list"]["episode"][i].AsInt == 2)
                        {
                            EpisodeData.stage_monster _temp = new EpisodeData.stage_monster();
                            _temp.episode = httpRequest.resultData["stage_list"]["episode"][i].AsInt;
                            _temp.stage = httpRequest.resultData["stage_list"]["stage"][i].AsInt;
                            _temp.wave = httpRequest.resultData["stage_list"]["wave"][i].AsInt;
                            _temp.wave_count = httpRequest.resultData["stage_list"]["wave_count"][i].AsInt;
                            _temp.monster_name = httpRequest.resultData["stage_list"]["monster_name"][i].Value;
                            _temp.monster_code = httpRequest.resultData["stage_list"]["monster_code"][i].Value;
                            _temp.location = httpRequest.resultData["stage_list"]["location"][i].Value;
                            _temp.max_location = httpRequest.resultData["stage_list"]["max_location"][i].AsInt;
                            _temp.solo = httpRequest.resultData["stage_list"]["solo"][i].AsInt;
                            _episodeData._stage_monster_2.Add(_temp);
                        }
                        else if (httpRequest.resultData["stage_list"]["episode"][i].AsInt == 3)
                        {
                            EpisodeData.stage_monster _temp = new EpisodeData.stage_monster();
                            _temp.episode = httpRequest.resultData["stage_list"]["episode"][i].AsInt;
                            _temp.stage = httpRequest.resultData["stage_list"]["stage"][i].AsInt;
                            _temp.wave = httpRequest.resultData["stage_list"]["wave"][i].AsInt;
                            _temp.wave_count = httpRequest.resultData["stage_list"]["wave_count"][i].AsInt;
                            _temp.monster_name = httpRequest.resultData["stage_list"]["monster_name"][i].Value;
                            _temp.monster_code = httpRequest.resultData["stage_list"]["monster_code"][i].Value;
                            _temp.location = httpRequest.resultData["stage_list"]["location"][i].Value;
                            _temp.max_location = httpRequest.resultData["stage_list"]["max_location"][i].AsInt;
                            _temp.solo = httpRequest.resultData["stage_list"]["solo"][i].AsInt;
                            _episodeData._stage_monster_3.Add(_temp);
                        }

                    }
                    // Once every monster row is stored, the reward table is requested for the same
                    // EpisodeData, so one call fills both tables, rewards after monsters. If the
                    // monster reply is not a success, the rewards are never requested.
                    Get_Stage_Rewards(_episodeData);
                }
            }
        }));
        yield break;
    }
    #endregion
    #region stage_Rewards

    public void Get_Stage_Rewards(EpisodeData _episodeData,Action<string> callback = null)
    {
        m_Get_Stage_Rewards_Callback = callback;

        base.StartCoroutine(_Get_Stage_Rewards(_episodeData));
    }

    IEnumerator _Get_Stage_Rewards(EpisodeData _episodeData)
    {
        string _url = DefineClass.PROJECT_URL + "/stage/Get_stage_rewards";
        // Also master data: the full reward table, requested without parameters.
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // Same column layout under stage_list, counted by the episode column.
                    for (int i = 0; i < httpRequest.resultData["stage_list"]["episode"].Count; i++)
                    {
                        // Rows are split by episode 1 to 3 into three reward lists, just as the
                        // monster rows are; other episodes are skipped.
                        if (httpRequest.resultData["stage_list"]["episode"][i].AsInt ==1)
                        {
                            EpisodeData.stage_rewards _temp = new EpisodeData.stage_rewards();
                            _temp.episode = httpRequest.resultData["stage_list"]["episode"][i].AsInt;
                            _temp.stage = httpRequest.resultData["stage_list"]["stage"][i].AsInt;
                            _temp.max_wave = httpRequest.resultData["stage_list"]["max_wave"][i].AsInt;
                            _temp.user_exp = httpRequest.resultData["stage_list"]["user_exp"][i].AsInt;
                            _temp.char_exp = httpRequest.resultData["stage_list"]["char_exp"][i].AsInt;
                            _temp.gold = httpRequest.resultData["stage_list"]["gold"][i].AsInt;
                            _temp.diamond = httpRequest.resultData["stage_list"]["diamond"][i].AsInt;
                            _temp.summoner = httpRequest.resultData["stage_list"]["summoner"][i].AsInt;
                            _temp.normal_count = httpRequest.resultData["stage_list"]["normal_count"][i].AsInt;
                            _temp.normal_percent = httpRequest.resultData["stage_list"]["normal_percent"][i].AsInt;
                            _temp.rare_count = httpRequest.resultData["stage_list"]["rare_count"][i].AsInt;
                            _temp.rare_percent = httpRequest.resultData["stage_list"]["rare_percent"][i].AsInt;
                            _temp.hero_count = httpRequest.resultData["stage_list"]["hero_count"][i].AsInt;
                            _temp.hero_percent = httpRequest.resultData["stage_list"]["hero_percent"][i].AsInt;
                            _temp.legend_count = httpRequest.resultData["stage_list"]["legend_count"][i].AsInt;
                            _temp.legend_percent = httpRequest.resultData["stage_list"]["legend_percent"][i].AsInt;
                            _temp.char_name = httpRequest.resultData["stage_list"]["char_name"][i].Value;
                            _temp.char_count = httpRequest.resultData["stage_list"]["char_count"][i].AsInt;
                            _temp.char_percent = httpRequest.resultData["stage_list"]["char_percent"][i].AsInt;
                            _temp.piece_name = httpRequest.resultData["stage_list"]["piece_name"][i].Value;
                            _temp.piece_count = httpRequest.resultData["stage_list"]["piece_count"][i].AsInt;
                            _temp.piece_percent = httpRequest.resultData["stage_list"]["piece_percent"][i].AsInt;

                            _temp.weapon_name = httpRequest.resultData["stage_list"]["weapon_name"][i].Value;
                            _temp.weapon_count = httpRequest.resultData["stage_list"]["weapon_count"][i].AsInt;
                            // weapon_percent and armor_percent are kept as the reply's text, while
                            // the other percent columns are parsed as ints.
                            _temp.weapon_percent = httpRequest.resultData["stage_list"]["weapon_percent"][i].Value;
                            _temp.armor_name = httpRequest.resultData["stage_list"]["armor_name"][i].Value;
                            _temp.armor_count = httpRequest.resultData["stage_list"]["armor_count"][i].AsInt;
                            _temp.armor_percent = httpRequest.resultData["stage_list"]["armor_percent"][i].Value;
                            _temp.accessories_name = httpRequest.resultData["stage_list"]["accessories_name"][i].Value;
                            _temp.accessories_count = httpRequest.resultData["stage_list"]["accessories_count"][i].AsInt;
                            _temp.accessories_percent = httpRequest.resultData["stage_list"]["accessories_percent"][i].AsInt;
                            // etc_name is parsed as an int, unlike the other name columns, which
                            // are kept as text.
                            _temp.etc_name = httpRequest.resultData["stage_list"]["etc_name"][i].AsInt;
                            _temp.etc_count = httpRequest.resultData["stage_list"]["etc_count"][i].AsInt;
                            _temp.etc_percent = httpRequest.resultData["stage_list"]["etc_percent"][i].AsInt;

                            _temp.forest_count = httpRequest.resultData["stage_list"]["forest_count"][i].AsInt;
                            _temp.forest_percent = httpRequest.resultData["stage_list"]["forest_percent"][i].AsInt;
                            _temp.fire_count = httpRequest.resultData["stage_list"]["fire_count"][i].AsInt;
                            _temp.fire_percent = httpRequest.resultData["stage_list"]["fire_percent"][i].AsInt;
                            _temp.electro_count = httpRequest.resultData["stage_list"]["electro_count"][i].AsInt;
                            _temp.electro_percent = httpRequest.resultData["stage_list"]["electro_percent"][i].AsInt;
                            _episodeData._stage_rewards_1.Add(_temp);

                        }
                        else if (httpRequest.resultData["stage_list"]["episode"][i].AsInt == 2)
                        {
                            EpisodeData.stage_rewards _temp = new EpisodeData.stage_rewards();
                            _temp.episode = httpRequest.resultData["stage_list"]["episode"][i].AsInt;
                            _temp.stage = httpRequest.resultData["stage_list"]["stage"][i].AsInt;
                            _temp.max_wave = httpRequest.resultData["stage_list"]["max_wave"][i].AsInt;
                            _temp.user_exp = httpRequest.resultData["stage_list"]["user_exp"][i].AsInt;
                            _temp.char_exp = httpRequest.resultData["stage_list"]["char_exp"][i].AsInt;
                            _temp.gold = httpRequest.resultData["stage_list"]["gold"][i].AsInt;
                            _temp.diamond = httpRequest.resultData["stage_list"]["diamond"][i].AsInt;
                            _temp.summoner = httpRequest.resultData["stage_list"]["summoner"][i].AsInt;
                            _temp.normal_count = httpRequest.resultData["stage_list"]["normal_count"][i].AsInt;
                            _temp.normal_percent = httpRequest.resultData["stage_list"]["normal_percent"][i].AsInt;
                            _temp.rare_count = httpRequest.resultData["stage_list"]["rare_count"][i].AsInt;
                            _temp.rare_percent = httpRequest.resultData["stage_list"]["rare_percent"][i].AsInt;
                            _temp.hero_count = httpRequest.resultData["stage_list"]["hero_count"][i].AsInt;
                            _temp.hero_percent = httpRequest.resultData["stage_list"]["hero_percent"][i].AsInt;
                            _temp.legend_count = httpRequest.resultData["stage_list"]["legend_count"][i].AsInt;
                            _temp.legend_percent = httpRequest.resultData["stage_list"]["legend_percent"][i].AsInt;
                            _temp.char_name = httpRequest.resultData["stage_list"]["char_name"][i].Value;
                            _temp.char_count = httpRequest.resultData["stage_list"]["char_count"][i].AsInt;
                            _temp.char_percent = httpRequest.resultData["stage_list"]["char_percent"][i].AsInt;
                            _temp.piece_name = httpRequest.resultData["stage_list"]["piece_name"][i].Value;
                            _temp.piece_count = httpRequest.resultData["stage_list"]["piece_count"][i].AsInt;
                            _temp.piece_percent = httpRequest.resultData["stage_list"]["piece_percent"][i].AsInt;
                            _temp.weapon_name = httpRequest.resultData["stage_list"]["weapon_name"][i].Value;
                            _temp.weapon_count = httpRequest.resultData["stage_list"]["weapon_count"][i].AsInt;
                            _temp.weapon_percent = httpRequest.resultData["stage_list"]["weapon_percent"][i].Value;
                            _temp.armor_name = httpRequest.resultData["stage_list"]["armor_name"][i].Value;
                            _temp.armor_count = httpRequest.resultData["stage_list"]["armor_count"][i].AsInt;
                            _temp.armor_percent = httpRequest.resultData["stage_list"]["armor_percent"][i].Value;
                            _temp.accessories_name = httpRequest.resultData["stage_list"]["accessories_name"][i].Value;
                            _temp.accessories_count = httpRequest.resultData["stage_list"]["accessories_count"][i].AsInt;
                            _temp.accessories_percent = httpRequest.resultData["stage_list"]["accessories_percent"][i].AsInt;
                            _temp.etc_name = httpRequest.resultData["stage_list"]["etc_name"][i].AsInt;
                            _temp.etc_count = httpRequest.resultData["stage_list"]["etc_count"][i].AsInt;
                            _temp.etc_percent = httpRequest.resultData["stage_list"]["etc_percent"][i].AsInt;
                            _temp.forest_count = httpRequest.resultData["stage_list"]["forest_count"][i].AsInt;
                            _temp.forest_percent = httpRequest.resultData["stage_list"]["forest_percent"][i].AsInt;
                            _temp.fire_count = httpRequest.resultData["stage_list"]["fire_count"][i].AsInt;
                            _temp.fire_percent = httpRequest.resultData["stage_list"]["fire_percent"][i].AsInt;
                            _temp.electro_count = httpRequest.resultData["stage_list"]["electro_count"][i].AsInt;
                            _temp.electro_percent = httpRequest.resultData["stage_list"]["electro_percent"][i].AsInt;
                            _episodeData._stage_rewards_2.Add(_temp);

                        }
                        else if (httpRequest.resultData["stage_list"]["episode"][i].AsInt == 3)
                        {
                            EpisodeData.stage_rewards _temp = new EpisodeData.stage_rewards();
                            _temp.episode = httpRequest.resultData["stage_list"]["episode"][i].AsInt;
                            _temp.stage = httpRequest.resultData["stage_list"]["stage"][i].AsInt;
                            _temp.max_wave = httpRequest.resultData["stage_list"]["max_wave"][i].AsInt;
                            _temp.user_exp = httpRequest.resultData["stage_list"]["user_exp"][i].AsInt;
                            _temp.char_exp = httpRequest.resultData["stage_list"]["char_exp"][i].AsInt;
                            _temp.gold = httpRequest.resultData["stage_list"]["gold"][i].AsInt;
                            _temp.diamond = httpRequest.resultData["stage_list"]["diamond"][i].AsInt;
                            _temp.summoner = httpRequest.resultData["stage_list"]["summoner"][i].AsInt;
                            _temp.normal_count = httpRequest.resultData["stage_list"]["normal_count"][i].AsInt;
                            _temp.normal_percent = httpRequest.resultData["stage_list"]["normal_percent"][i].AsInt;
                            _temp.rare_count = httpRequest.resultData["stage_list"]["rare_count"][i].AsInt;
                            _temp.rare_percent = httpRequest.resultData["stage_list"]["rare_percent"][i].AsInt;
                            _temp.hero_count = httpRequest.resultData["stage_list"]["hero_count"][i].AsInt;
                            _temp.hero_percent = httpRequest.resultData["stage_list"]["hero_percent"][i].AsInt;
                            _temp.legend_count = httpRequest.resultData["stage_list"]["legend_count"][i].AsInt;
                            _temp.legend_percent = httpRequest.resultData["stage_list"]["legend_percent"][i].AsInt;
                            _temp.char_name = httpRequest.resultData["stage_list"]["char_name"][i].Value;
                            _temp.char_count = httpRequest.resultData["stage_list"]["char_count"][i].AsInt;
                            _temp.char_percent = httpRequest.resultData["stage_list"]["char_percent"][i].AsInt;
                            _temp.piece_name = httpRequest.resultData["stage_list"]["piece_name"][i].Value;
                            _temp.piece_count = httpRequest.resultData["stage_list"]["piece_count"][i].AsInt;
                            _temp.piece_percent = httpRequest.resultData["stage_list"]["piece_percent"][i].AsInt;
                            _temp.weapon_name = httpRequest.resultData["stage_list"]["weapon_name"][i].Value;
                            _temp.weapon_count = httpRequest.resultData["stage_list"]["weapon_count"][i].AsInt;
                            _temp.weapon_percent = httpRequest.resultData["stage_list"]["weapon_percent"][i].Value;
                            _temp.armor_name = httpRequest.resultData["stage_list"]["armor_name"][i].Value;
                            _temp.armor_count = httpRequest.resultData["stage_list"]["armor_count"][i].AsInt;
                            _temp.armor_percent = httpRequest.resultData["stage_list"]["armor_percent"][i].Value;
                            _temp.accessories_name = httpRequest.resultData["stage_list"]["accessories_name"][i].Value;
                            _temp.accessories_count = httpRequest.resultData["stage_list"]["accessories_count"][i].AsInt;
                            _temp.accessories_percent = httpRequest.resultData["stage_list"]["accessories_percent"][i].AsInt;
                            _temp.etc_name = httpRequest.resultData["stage_list"]["etc_name"][i].AsInt;
                            _temp.etc_count = httpRequest.resultData["stage_list"]["etc_count"][i].AsInt;
                            _temp.etc_percent = httpRequest.resultData["stage_list"]["etc_percent"][i].AsInt;
                            _temp.forest_count = httpRequest.resultData["stage_list"]["forest_count"][i].AsInt;
                            _temp.forest_percent = httpRequest.resultData["stage_list"]["forest_percent"][i].AsInt;
                            _temp.fire_count = httpRequest.resultData["stage_list"]["fire_count"][i].AsInt;
                            _temp.fire_percent = httpRequest.resultData["stage_list"]["fire_percent"][i].AsInt;
                            _temp.electro_count = httpRequest.resultData["stage_list"]["electro_count"][i].AsInt;
                            _temp.electro_percent = httpRequest.resultData["stage_list"]["electro_percent"][i].AsInt;
                            _episodeData._stage_rewards_3.Add(_temp);

                        }

                    }
                }
            }
        }));
        yield break;
    }
    #endregion
    /************************************************************************
     * 
     * 캐릭터 정보 Get!!
     * 
    *************************************************************************/
    #region Character 
    #region Character_ability

    public void Get_Character_Ability(CharacterData _characterData, Action<string> callback = null)
    {
        // Fills the CharacterData passed in with abilities, and then with skills.
        m_Get_character_ability_Callback = callback;

        base.StartCoroutine(_Get_Character_Ability(_characterData));
    }

    IEnumerator _Get_Character_Ability(CharacterData _characterData)
    {
        string _url = DefineClass.PROJECT_URL + "/Character/Get_Character_Ability";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // Rows come from parallel arrays under character_list, counted by code; each
                    // index becomes one ability record.
                    for (int i = 0; i < httpRequest.resultData["character_list"]["code"].Count; i++)
                    {
                        CharacterData.character_ability _temp = new CharacterData.character_ability();
                        _temp.code = httpRequest.resultData["character_list"]["code"][i].Value;
                        _temp.name = httpRequest.resultData["character_list"]["name"][i].Value;
                        _temp.type1 = httpRequest.resultData["character_list"]["type1"][i].Value;
                        _temp.type2 = httpRequest.resultData["character_list"]["type2"][i].Value;
                        _temp.rating = httpRequest.resultData["character_list"]["rating"][i].Value;
                        _temp.power = httpRequest.resultData["character_list"]["power"][i].AsInt;
                        _temp.agility = httpRequest.resultData["character_list"]["agility"][i].AsInt;
                        _temp.intellect = httpRequest.resultData["character_list"]["intellect"][i].AsInt;
                        _temp.level_stat = httpRequest.resultData["character_list"]["level_stat"][i].AsInt;
                        _temp.health = httpRequest.resultData["character_list"]["health"][i].AsInt;
                        _temp.level_health = httpRequest.resultData["character_list"]["level_health"][i].AsInt;
                        _temp.evasion = httpRequest.resultData["character_list"]["evasion"][i].AsInt;
                        _temp.critical_hit = httpRequest.resultData["character_list"]["critical_hit"][i].AsInt;
                        _temp.accuracy = httpRequest.resultData["character_list"]["accuracy"][i].AsInt;
                        _temp.info = httpRequest.resultData["character_list"]["info"][i].Value;
                        _characterData._character_ability.Add(_temp);

                    }
                }
                // The skill request sits outside the success test, so it starts after any
                // non-empty reply, even one that did not report success. The skills then fill the
                // same CharacterData.
                Get_Character_Skill(_characterData);
            }
        }));
        yield break;
    }
    #endregion

    #region Character_skill
    public void Get_Character_Skill(CharacterData _characterData, Action<string> callback = null)
    {
        m_Get_character_skill_Callback = callback;

        base.StartCoroutine(_Get_Character_Skill(_characterData));
    }

    IEnumerator _Get_Character_Skill(CharacterData _characterData)
    {
        string _url = DefineClass.PROJECT_URL + "/Character/Get_Character_Skill";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // Skill rows use the same character_list layout, counted by code, with one
                    // record per array index.
                    for (int i = 0; i < httpRequest.resultData["character_list"]["code"].Count; i++)
                    {
                        CharacterData.character_skill _temp = new CharacterData.character_skill();
                        _temp.code = httpRequest.resultData["character_list"]["code"][i].Value;
                        _temp.skil_code = httpRequest.resultData["character_list"]["skil_code"][i].Value;
                        _temp.name = httpRequest.resultData["character_list"]["name"][i].Value;
                        _temp.rating = httpRequest.resultData["character_list"]["rating"][i].Value;
                        _temp.stat = httpRequest.resultData["character_list"]["stat"][i].Value;
                        _temp.skill_name = httpRequest.resultData["character_list"]["skill_name"][i].Value;
                        _temp.type1 = httpRequest.resultData["character_list"]["type1"][i].Value;
                        _temp.type2 = httpRequest.resultData["character_list"]["type2"][i].Value;
                        _temp.casting_time = httpRequest.resultData["character_list"]["casting_time"][i].AsInt;
                        _temp.damage = httpRequest.resultData["character_list"]["damage"][i].AsInt;
                        _temp.damage_debuff = httpRequest.resultData["character_list"]["damage_debuff"][i].AsInt;
                        _temp.damage_debuff_value = httpRequest.resultData["character_list"]["damage_debuff_value"][i].AsInt;
                        _temp.recovery = httpRequest.resultData["character_list"]["recovery"][i].AsInt;
                        _temp.damage_type = httpRequest.resultData["character_list"]["damage_type"][i].AsInt;
                        _temp.recovery_type = httpRequest.resultData["character_list"]["recovery_type"][i].AsInt;
                        _temp.reuse_time = httpRequest.resultData["character_list"]["reuse_time"][i].AsInt;
                        _temp.eventuality_gauge = httpRequest.resultData["character_list"]["eventuality_gauge"][i].AsInt;
                        _temp.debuff = httpRequest.resultData["character_list"]["debuff"][i].AsInt;
                        _temp.debuff_overlap = httpRequest.resultData["character_list"]["debuff_overlap"][i].AsInt;
                        _temp.debuff_percentage = httpRequest.resultData["character_list"]["debuff_percentage"][i].AsInt;
                        _temp.debuff_time = httpRequest.resultData["character_list"]["debuff_time"][i].AsInt;
                        _temp.buff1 = httpRequest.resultData["character_list"]["buff1"][i].AsInt;
                        _temp.buff1_value = httpRequest.resultData["character_list"]["buff1_value"][i].AsInt;
                        _temp.buff2 = httpRequest.resultData["character_list"]["buff2"][i].AsInt;
                        _temp.buff2_value = httpRequest.resultData["character_list"]["buff2_value"][i].AsInt;
                        _temp.buff3 = httpRequest.resultData["character_list"]["buff3"][i].AsInt;
                        _temp.buff3_value = httpRequest.resultData["character_list"]["buff3_value"][i].AsInt;
                        _temp.buff_percentage = httpRequest.resultData["character_list"]["buff_percentage"][i].AsInt;
                        _temp.buff_type = httpRequest.resultData["character_list"]["buff_type"][i].AsInt;
                        // buff_time is the only column here parsed as a float.
                        _temp.buff_time = httpRequest.resultData["character_list"]["buff_time"][i].AsFloat;
                        _temp.info = httpRequest.resultData["character_list"]["info"][i].Value;
                        _characterData._character_skill.Add(_temp);

                    }
                    
                }
            }
        }));
        yield break;
    }
    #endregion

    #endregion
    /************************************************************************
     * 
     * 몬스터 정보 Get!!
     * 
    *************************************************************************/
    #region monster

    public void Get_Monster(MonsterData _monsterdata, Action<string> callback = null)
    {
        m_Monster_Callback = callback;

        base.StartCoroutine(_Get_Monster(_monsterdata));
    }

    IEnumerator _Get_Monster(MonsterData _monsterdata)
    {
        string _url = DefineClass.PROJECT_URL + "/monster/get_monster";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // Rows come from parallel arrays under monster_list, counted by the code
                    // column. Each index becomes one Monster, added to the MonsterData passed in.
                    for (int i = 0; i < httpRequest.resultData["monster_list"]["code"].Count; i++)
                    {
                        MonsterData.Monster _temp = new MonsterData.Monster();
                        _temp.name = httpRequest.resultData["monster_list"]["name"][i].Value;
                        _temp.code = httpRequest.resultData["monster_list"]["code"][i].Value;
                        // The reply's class column is stored in char_class.
                        _temp.char_class = httpRequest.resultData["monster_list"]["class"][i].Value;
                        _temp.type = httpRequest.resultData["monster_list"]["type"][i].Value;
                        _temp.attack = httpRequest.resultData["monster_list"]["attack"][i].AsInt;
                        _temp.health = httpRequest.resultData["monster_list"]["health"][i].AsInt;
                        _temp.armor = httpRequest.resultData["monster_list"]["armor"][i].AsInt;
                        _temp.evasion = httpRequest.resultData["monster_list"]["evasion"][i].AsInt;
                        _temp.critical_hit = httpRequest.resultData["monster_list"]["critical_hit"][i].AsInt;
                        _temp.accuracy = httpRequest.resultData["monster_list"]["accuracy"][i].AsInt;
                        _temp.damage1_info = httpRequest.resultData["monster_list"]["damage1_info"][i].AsInt;
                        _temp.damage1 = httpRequest.resultData["monster_list"]["damage1"][i].AsFloat;
                        _temp.damage1_type = httpRequest.resultData["monster_list"]["damage1_type"][i].AsInt;
                        _temp.damage1_debuff = httpRequest.resultData["monster_list"]["damage1_debuff"][i].Value;
                        _temp.damage1_percentage = httpRequest.resultData["monster_list"]["damage1_percentage"][i].AsFloat;
                        _temp.damage1_time = httpRequest.resultData["monster_list"]["damage1_time"][i].AsInt;
                        _temp.damage1_casting = httpRequest.resultData["monster_list"]["damage1_casting"][i].AsFloat;
                        _temp.damage1_castingtime = httpRequest.resultData["monster_list"]["damage1_castingtime"][i].AsFloat;
                        _temp.damage2_info = httpRequest.resultData["monster_list"]["damage2_info"][i].Value;
                        _temp.damage2 = httpRequest.resultData["monster_list"]["damage2"][i].AsFloat;
                        _temp.damage2_type = httpRequest.resultData["monster_list"]["damage2_type"][i].AsInt;
                        _temp.damage2_debuff = httpRequest.resultData["monster_list"]["damage2_debuff"][i].Value;
                        _temp.damage2_percentage = httpRequest.resultData["monster_list"]["damage2_percentage"][i].AsFloat;
                        _temp.damage2_time = httpRequest.resultData["monster_list"]["damage2_time"][i].AsInt;
                        _temp.damage2_casting = httpRequest.resultData["monster_list"]["damage2_casting"][i].AsFloat;
                        _temp.damage2_castingtime = httpRequest.resultData["monster_list"]["damage2_castingtime"][i].AsFloat;
                        _temp.damage3_info = httpRequest.resultData["monster_list"]["damage3_info"][i].Value;
                        _temp.damage3 = httpRequest.resultData["monster_list"]["damage3"][i].AsFloat;
                        _temp.damage3_type = httpRequest.resultData["monster_list"]["damage3_type"][i].AsInt;
                        _temp.damage3_debuff = httpRequest.resultData["monster_list"]["damage3_debuff"][i].Value;
                        _temp.damage3_percentage = httpRequest.resultData["monster_list"]["damage3_percentage"][i].AsFloat;
                        _temp.damage3_time = httpRequest.resultData["monster_list"]["damage3_time"][i].AsInt;
                        _temp.damage3_casting = httpRequest.resultData["monster_list"]["damage3_casting"][i].AsFloat;
                        _temp.damage3_castingtime = httpRequest.resultData["monster_list"]["damage3_castingtime"][i].AsFloat;
                        _temp.block_type = httpRequest.resultData["monster_list"]["block_type"][i].Value;
                        _temp.block_time = httpRequest.resultData["monster_list"]["block_time"][i].AsFloat;
                        _monsterdata._monster.Add(_temp);

                    }
                }
            }
        }));
        yield break;
    }

    #endregion

    /************************************************************************
     * 
     * 미궁의 아이템 정보 GET 
     * 
    *************************************************************************/
    #region Item_info 

    #region Item_weapon
    public void Get_item_weapon(ItemData _data, Action<string> callback = null)
    {
        // Starts the item master chain. Weapons load first, then armor, making armor, making
        // weapon, reclamation armor, reclamation weapon and material, each started from the
        // previous one's success handler.
        m_item_weapon_Callback = callback;

        base.StartCoroutine(_Get_item_weapon(_data));
    }

    IEnumerator _Get_item_weapon(ItemData _data)
    {
        string _url = DefineClass.PROJECT_URL + "/item/get_item_weapon";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // Weapon rows come from parallel arrays under item_list and are counted by
                    // code. Several column keys such as Grade and MinAtk are capitalised in the
                    // reply.
                    for (int i = 0; i < httpRequest.resultData["item_list"]["code"].Count; i++)
                    {
                        ItemData.item_weapon _temp = new ItemData.item_weapon();
                        _temp.Code = httpRequest.resultData["item_list"]["code"][i].Value;
                        _temp.Name = httpRequest.resultData["item_list"]["name"][i].Value;
                        _temp.Type1 = httpRequest.resultData["item_list"]["type1"][i].Value;
                        _temp.Type2 = httpRequest.resultData["item_list"]["type2"][i].Value;
                        _temp.Grade = httpRequest.resultData["item_list"]["Grade"][i].Value;
                        _temp.MinAtk = httpRequest.resultData["item_list"]["MinAtk"][i].AsFloat;
                        _temp.MaxAtk = httpRequest.resultData["item_list"]["MaxAtk"][i].AsFloat;
                        _temp.AtkSpeed = httpRequest.resultData["item_list"]["AtkSpeed"][i].AsFloat;
                        _temp.Stat_Str = httpRequest.resultData["item_list"]["Stat_Str"][i].AsFloat;
                        _temp.Stat_Dex = httpRequest.resultData["item_list"]["Stat_Dex"][i].AsFloat;
                        _temp.Stat_Int = httpRequest.resultData["item_list"]["Stat_Int"][i].AsFloat;
                        _temp.Stat_HP = httpRequest.resultData["item_list"]["Stat_HP"][i].AsFloat;
                        _temp.Stat_Def = httpRequest.resultData["item_list"]["Stat_Def"][i].AsFloat;
                        _temp.Stat_Ctr = httpRequest.resultData["item_list"]["Stat_Ctr"][i].AsFloat;
                        _temp.Stat_Acc = httpRequest.resultData["item_list"]["Stat_Acc"][i].AsFloat;
                        _temp.Stat_Dodge = httpRequest.resultData["item_list"]["Stat_Dodge"][i].AsFloat;
                        _temp.Condition_Type = httpRequest.resultData["item_list"]["Condition_Type"][i].Value;
                        _temp.Condition_ActChance = httpRequest.resultData["item_list"]["Condition_ActChance"][i].AsInt;
                        _temp.Condition_Time = httpRequest.resultData["item_list"]["Condition_Time"][i].AsFloat;
                        _temp.Buff_Type = httpRequest.resultData["item_list"]["Buff_Type"][i].Value;
                        _temp.Buff_ActChance = httpRequest.resultData["item_list"]["Buff_ActChance"][i].AsFloat;
                        _temp.Buff_Time = httpRequest.resultData["item_list"]["Buff_Time"][i].AsInt;
                        _temp.Weapon_ToolTip = httpRequest.resultData["item_list"]["Weapon_ToolTip"][i].Value;
                        _data._item_weapon.Add(_temp);

                    }
                    // The next link, armor, starts only after a success reply; if this request
                    // fails, every later item table is left as it was.
                    Get_item_armor(_data);
                }
            }
        }));
        yield break;
    }

    #endregion

    #region item_armor
    public void Get_item_armor(ItemData _data, Action<string> callback = null)
    {
        // All seven item loaders keep their callback in the same m_item_weapon_Callback slot.
        m_item_weapon_Callback = callback;

        base.StartCoroutine(_Get_item_armor(_data));
    }

    IEnumerator _Get_item_armor(ItemData _data)
    {
        string _url = DefineClass.PROJECT_URL + "/item/get_item_armor";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // Armor rows come from parallel arrays under item_list, counted by code.
                    for (int i = 0; i < httpRequest.resultData["item_list"]["code"].Count; i++)
                    {
                        ItemData.item_armor _temp = new ItemData.item_armor();

                        _temp.code = httpRequest.resultData["item_list"]["code"][i].Value;
                        _temp.name = httpRequest.resultData["item_list"]["name"][i].Value;
                        _temp.type = httpRequest.resultData["item_list"]["type"][i].Value;
                        _temp.rating = httpRequest.resultData["item_list"]["rating"][i].Value;
                        _temp.power = httpRequest.resultData["item_list"]["power"][i].AsFloat;
                        _temp.agility = httpRequest.resultData["item_list"]["agility"][i].AsFloat;
                        _temp.intellect = httpRequest.resultData["item_list"]["intellect"][i].AsFloat;
                        _temp.health = httpRequest.resultData["item_list"]["health"][i].AsFloat;
                        _temp.armor = httpRequest.resultData["item_list"]["armor"][i].AsFloat;
                        _temp.critical_hit = httpRequest.resultData["item_list"]["critical_hit"][i].AsFloat;
                        _temp.accuracy = httpRequest.resultData["item_list"]["accuracy"][i].AsFloat;
                        _temp.evasion = httpRequest.resultData["item_list"]["evasion"][i].AsFloat;
                        _temp.info = httpRequest.resultData["item_list"]["info"][i].Value;
                        _data._item_armor.Add(_temp);
                    }

                    // Next link: the armor making recipes.
                    Get_making_armor(_data);
                }
            }
        }));
        yield break;
    }

    #endregion

    #region making_armor
    public void Get_making_armor(ItemData _data, Action<string> callback = null)
    {
        m_item_weapon_Callback = callback;

        base.StartCoroutine(_Get_making_armor(_data));
    }

    IEnumerator _Get_making_armor(ItemData _data)
    {
        string _url = DefineClass.PROJECT_URL + "/item/get_making_armor";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // Each recipe row holds a gold value, thirteen integer columns item_0 to
                    // item_12, a float time, a dia value and an exp value.
                    for (int i = 0; i < httpRequest.resultData["item_list"]["code"].Count; i++)
                    {
                        ItemData.making_armor _temp = new ItemData.making_armor();
                        _temp.code = httpRequest.resultData["item_list"]["code"][i].Value;
                        _temp.name = httpRequest.resultData["item_list"]["name"][i].Value;
                        _temp.gold = httpRequest.resultData["item_list"]["gold"][i].AsInt;
                        _temp.item_0 = httpRequest.resultData["item_list"]["item_0"][i].AsInt;
                        _temp.item_1 = httpRequest.resultData["item_list"]["item_1"][i].AsInt;
                        _temp.item_2 = httpRequest.resultData["item_list"]["item_2"][i].AsInt;
                        _temp.item_3 = httpRequest.resultData["item_list"]["item_3"][i].AsInt;
                        _temp.item_4 = httpRequest.resultData["item_list"]["item_4"][i].AsInt;
                        _temp.item_5 = httpRequest.resultData["item_list"]["item_5"][i].AsInt;
                        _temp.item_6 = httpRequest.resultData["item_list"]["item_6"][i].AsInt;
                        _temp.item_7 = httpRequest.resultData["item_list"]["item_7"][i].AsInt;
                        _temp.item_8 = httpRequest.resultData["item_list"]["item_8"][i].AsInt;
                        _temp.item_9 = httpRequest.resultData["item_list"]["item_9"][i].AsInt;
                        _temp.item_10 = httpRequest.resultData["item_list"]["item_10"][i].AsInt;
                        _temp.item_11 = httpRequest.resultData["item_list"]["item_11"][i].AsInt;
                        _temp.item_12 = httpRequest.resultData["item_list"]["item_12"][i].AsInt;
                        _temp.time = httpRequest.resultData["item_list"]["time"][i].AsFloat;
                        _temp.dia = httpRequest.resultData["item_list"]["dia"][i].AsInt;
                        _temp.exp = httpRequest.resultData["item_list"]["exp"][i].AsInt;
                        _data._making_armor.Add(_temp);
                    }

                    // Next link: the weapon making recipes, in the same layout as the armor
                    // recipes.
                    Get_making_weapon(_data);

                }
            }
        }));
        yield break;
    }

    #endregion

    #region making_weapon
    public void Get_making_weapon(ItemData _data, Action<string> callback = null)
    {
        m_item_weapon_Callback = callback;

        base.StartCoroutine(_Get_making_weapon(_data));
    }

    IEnumerator _Get_making_weapon(ItemData _data)
    {
        string _url = DefineClass.PROJECT_URL + "/item/get_making_weapon";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // Same column set as the armor recipes, stored in the weapon recipe list.
                    for (int i = 0; i < httpRequest.resultData["item_list"]["code"].Count; i++)
                    {
                        ItemData.making_weapon _temp = new ItemData.making_weapon();
                        _temp.code = httpRequest.resultData["item_list"]["code"][i].Value;
                        _temp.name = httpRequest.resultData["item_list"]["name"][i].Value;
                        _temp.gold = httpRequest.resultData["item_list"]["gold"][i].AsInt;
                        _temp.item_0 = httpRequest.resultData["item_list"]["item_0"][i].AsInt;
                        _temp.item_1 = httpRequest.resultData["item_list"]["item_1"][i].AsInt;
                        _temp.item_2 = httpRequest.resultData["item_list"]["item_2"][i].AsInt;
                        _temp.item_3 = httpRequest.resultData["item_list"]["item_3"][i].AsInt;
                        _temp.item_4 = httpRequest.resultData["item_list"]["item_4"][i].AsInt;
                        _temp.item_5 = httpRequest.resultData["item_list"]["item_5"][i].AsInt;
                        _temp.item_6 = httpRequest.resultData["item_list"]["item_6"][i].AsInt;
                        _temp.item_7 = httpRequest.resultData["item_list"]["item_7"][i].AsInt;
                        _temp.item_8 = httpRequest.resultData["item_list"]["item_8"][i].AsInt;
                        _temp.item_9 = httpRequest.resultData["item_list"]["item_9"][i].AsInt;
                        _temp.item_10 = httpRequest.resultData["item_list"]["item_10"][i].AsInt;
                        _temp.item_11 = httpRequest.resultData["item_list"]["item_11"][i].AsInt;
                        _temp.item_12 = httpRequest.resultData["item_list"]["item_12"][i].AsInt;
                        _temp.time = httpRequest.resultData["item_list"]["time"][i].AsFloat;
                        _temp.dia = httpRequest.resultData["item_list"]["dia"][i].AsInt;
                        _temp.exp = httpRequest.resultData["item_list"]["exp"][i].AsInt;
                        _data._making_weapon.Add(_temp);

                    }

                    // Next link: the armor reclamation table.
                    Get_reclamation_armor(_data);

                }
            }
        }));
        yield break;
    }

    #endregion

    #region reclamation_armor
    public void Get_reclamation_armor(ItemData _data, Action<string> callback = null)
    {
        m_item_weapon_Callback = callback;

        base.StartCoroutine(_Get_reclamation_armor(_data));
    }

    IEnumerator _Get_reclamation_armor(ItemData _data)
    {
        string _url = DefineClass.PROJECT_URL + "/item/get_reclamation_armor";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // Rows are counted by the code column, although a reclamation record keeps
                    // only type and the cost columns and stores no code.
                    for (int i = 0; i < httpRequest.resultData["item_list"]["code"].Count; i++)
                    {
                        ItemData.reclamation_armor _temp = new ItemData.reclamation_armor();
                        _temp.type = httpRequest.resultData["item_list"]["type"][i].Value;
                        _temp.gold = httpRequest.resultData["item_list"]["gold"][i].AsInt;
                        _temp.item_0 = httpRequest.resultData["item_list"]["item_0"][i].AsInt;
                        _temp.item_1 = httpRequest.resultData["item_list"]["item_1"][i].AsInt;
                        _temp.item_2 = httpRequest.resultData["item_list"]["item_2"][i].AsInt;
                        _temp.item_3 = httpRequest.resultData["item_list"]["item_3"][i].AsInt;
                        _temp.item_4 = httpRequest.resultData["item_list"]["item_4"][i].AsInt;
                        _temp.item_5 = httpRequest.resultData["item_list"]["item_5"][i].AsInt;
                        _temp.item_6 = httpRequest.resultData["item_list"]["item_6"][i].AsInt;
                        _temp.item_7 = httpRequest.resultData["item_list"]["item_7"][i].AsInt;
                        _temp.item_8 = httpRequest.resultData["item_list"]["item_8"][i].AsInt;
                        _temp.item_9 = httpRequest.resultData["item_list"]["item_9"][i].AsInt;
                        _temp.item_10 = httpRequest.resultData["item_list"]["item_10"][i].AsInt;
                        _temp.item_11 = httpRequest.resultData["item_list"]["item_11"][i].AsInt;
                        _temp.item_12 = httpRequest.resultData["item_list"]["item_12"][i].AsInt;
                        _temp.time = httpRequest.resultData["item_list"]["time"][i].AsFloat;
                        _temp.dia = httpRequest.resultData["item_list"]["dia"][i].AsInt;
                        _temp.exp = httpRequest.resultData["item_list"]["exp"][i].AsInt;
                        _data._reclamation_armor.Add(_temp);

                    }

                    // Next link: the weapon reclamation table.
                    Get_reclamation_weapon(_data);

                }
            }
        }));
        yield break;
    }

    #endregion

    #region reclamation_weapon
    public void Get_reclamation_weapon(ItemData _data, Action<string> callback = null)
    {
        m_item_weapon_Callback = callback;

        base.StartCoroutine(_Get_reclamation_weapon(_data));
    }

    IEnumerator _Get_reclamation_weapon(ItemData _data)
    {
        string _url = DefineClass.PROJECT_URL + "/item/get_reclamation_weapon";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    for (int i = 0; i < httpRequest.resultData["item_list"]["code"].Count; i++)
                    {
                        ItemData.reclamation_weapon _temp = new ItemData.reclamation_weapon();
                        _temp.type = httpRequest.resultData["item_list"]["type"][i].Value;
                        _temp.gold = httpRequest.resultData["item_list"]["gold"][i].AsInt;
                        _temp.item_0 = httpRequest.resultData["item_list"]["item_0"][i].AsInt;
                        _temp.item_1 = httpRequest.resultData["item_list"]["item_1"][i].AsInt;
                        _temp.item_2 = httpRequest.resultData["item_list"]["item_2"][i].AsInt;
                        _temp.item_3 = httpRequest.resultData["item_list"]["item_3"][i].AsInt;
                        _temp.item_4 = httpRequest.resultData["item_list"]["item_4"][i].AsInt;
                        _temp.item_5 = httpRequest.resultData["item_list"]["item_5"][i].AsInt;
                        _temp.item_6 = httpRequest.resultData["item_list"]["item_6"][i].AsInt;
                        _temp.item_7 = httpRequest.resultData["item_list"]["item_7"][i].AsInt;
                        _temp.item_8 = httpRequest.resultData["item_list"]["item_8"][i].AsInt;
                        _temp.item_9 = httpRequest.resultData["item_list"]["item_9"][i].AsInt;
                        _temp.item_10 = httpRequest.resultData["item_list"]["item_10"][i].AsInt;
                        _temp.item_11 = httpRequest.resultData["item_list"]["item_11"][i].AsInt;
                        _temp.item_12 = httpRequest.resultData["item_list"]["item_12"][i].AsInt;
                        _temp.time = httpRequest.resultData["item_list"]["time"][i].AsFloat;
                        _temp.dia = httpRequest.resultData["item_list"]["dia"][i].AsInt;
                        _temp.exp = httpRequest.resultData["item_list"]["exp"][i].AsInt;
                        _data._reclamation_weapon.Add(_temp);

                    }

                    // Last link: the material table.
                    Get_item_material(_data);

                }
            }
        }));
        yield break;
    }

    #endregion

    #region item_material
    public void Get_item_material(ItemData _data, Action<string> callback = null)
    {
        m_item_weapon_Callback = callback;

        base.StartCoroutine(_Get_item_material(_data));
    }

    IEnumerator _Get_item_material(ItemData _data)
    {
        string _url = DefineClass.PROJECT_URL + "/item/get_item_material";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    for (int i = 0; i < httpRequest.resultData["item_list"]["code"].Count; i++)
                    {
                        ItemData.item_material _temp = new ItemData.item_material();
                        _temp.code = httpRequest.resultData["item_list"]["code"][i].Value;
                        _temp.type = httpRequest.resultData["item_list"]["type"][i].Value;
                        _temp.name = httpRequest.resultData["item_list"]["name"][i].Value;
                        _temp.rating = httpRequest.resultData["item_list"]["rating"][i].Value;
                        _temp.info = httpRequest.resultData["item_list"]["info"][i].Value;
                        // Materials end the chain; nothing is requested after them.
                        _data._item_material.Add(_temp);

                    }
                }
            }
        }));
        yield break;
    }

    #endregion 

    #endregion

    /************************************************************************
     * 
     * 월드레이드 관련
     * 
    *************************************************************************/
    #region WorldBoss

    #region 월드레이드 현재 정보 가져오기 (내정보)
    public IEnumerator Get_WB_MyInfo()
    {
        //유저 고유 토큰 또는 아이디 값 : userId
        string param = "user_id=" + userId;
        // Set to null before the request so a caller can tell that no reply has been handled yet.
        // The handler then sets it to an empty object first, so after any handled reply it is not
        // null.
        userInfo = null;
        // yield return on StartCoroutine suspends this method until the _SendData coroutine
        // finishes, so a caller that yields on it resumes only after the request is done. The
        // waitable methods pass GET as the last argument.
        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/WorldBoss/getMyInfo", param, (result) => {
            userInfo = SimpleJSON.JSON.Parse("{}");
            if (result != string.Empty)
            {
                // These waitable endpoints are matched against uppercase SUCCESS, while the
                // wrapper-style ones use lowercase success. Equals is case-sensitive, so the
                // spelling must match the endpoint.
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {                 
                    userInfo = httpRequest.resultData;
                }
            }
        }, "GET"));
    }
    #endregion

    #region 월드레이드 현재 기여도 가져오기 (랭킹정보)
    public IEnumerator Get_WB_UserRank()
    {
        // The rank list is global, so no user id is sent.
        string param = string.Empty;

        // Here the empty object is built only on success, so on any other outcome userData stays
        // null.
        userData = null;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/WorldBoss/getUserRank", param, (result) =>
        {

            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = SimpleJSON.JSON.Parse("{}");
                    for (int i = 0; i < httpRequest.resultData.Count; i++)
                    {
                        // Each element of the reply is added into a fresh object rather than
                        // keeping the reply node itself.
                        userData.Add(httpRequest.resultData[i]);
                    }
                }
            }
        }, "GET"));
    }

    #endregion
    #endregion

    #region FriendSystem
    //친구 신청하기
    public void Set_Send_Friend(string friend_id, System.Action<string> callback = null)
    {
        m_sendfriend_Callback = callback;
        base.StartCoroutine(_Set_Send_Friend(friend_id));
    }

    IEnumerator _Set_Send_Friend(string _friend_id)
    {
        string _url = DefineClass.PROJECT_URL + "/Soical/SendFriend";
        // The request pairs the current userId with the target friend_id.
        string _param = "user_id=" + userId + "&friend_id=" + _friend_id;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                // Only three codes reach the callback, each passed as the same word: success, full
                // and fail. Any other code ends with no call.
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_sendfriend_Callback != null)
                    {
                        m_sendfriend_Callback("success");
                    }
                }
                else if (httpRequest.resultCode.Equals("full"))
                {
                    if (m_sendfriend_Callback != null)
                    {
                        m_sendfriend_Callback("full");
                    }
                }
                else if (httpRequest.resultCode.Equals("fail"))
                {
                    if (m_sendfriend_Callback != null)
                    {
                        m_sendfriend_Callback("fail");
                    }
                }
            }
        }));
        yield break;
    }

    //친구 삭제하기
    public void Set_Delete_Friend(string friend_id, System.Action<string> callback = null)
    {
        m_delfriend_Callback = callback;
        base.StartCoroutine(_Set_Delete_Friend(friend_id));
    }

    IEnumerator _Set_Delete_Friend(string _friend_id)
    {
        string _url = DefineClass.PROJECT_URL + "/Soical/DeleteFriend";
        // Deletion reports back only on success; other codes end without a call.
        string _param = "user_id=" + userId + "&friend_id=" + _friend_id;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_delfriend_Callback != null)
                    {
                        m_delfriend_Callback("success");
                    }
                }
            }
        }));
        yield break;
    }

    //친구 수락하기
    public void Set_Active_Friend(string friend_id, System.Action<string> callback = null)
    {
        m_activefriend_Callback = callback;
        base.StartCoroutine(_Set_Active_Friend(friend_id));
    }

    IEnumerator _Set_Active_Friend(string _friend_id)
    {
        string _url = DefineClass.PROJECT_URL + "/Soical/ActiveFriend";
        // Acceptance reports back only on success.
        string _param = "user_id=" + userId + "&friend_id=" + _friend_id;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_activefriend_Callback != null)
                    {
                        m_activefriend_Callback("success");
                    }
                }
            }
        }));
        yield break;
    }

    //친구 검색하기
    public void Get_Find_Friend(string nickname = "", System.Action<JSONNode> callback = null)
    {
        m_finduser_Callback = callback;
        base.StartCoroutine(_Get_Find_Friend(nickname));
    }

    IEnumerator _Get_Find_Friend(string _nickname = "")
    {
        string _url = DefineClass.PROJECT_URL + "/Soical/FindFriend";
        // Search is by nickname alone; the user id is not sent.
        string _param = "nickname=" + _nickname;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_finduser_Callback != null)
                    {
                        // The callback gets the whole reply node and must pick out the fields it
                        // needs.
                        m_finduser_Callback(httpRequest.resultData);
                    }
                }
            }
        }));
        yield break;
    }

    //최근 친구 불러오기
    public void Get_Refresh_Friend(System.Action<JSONNode> callback = null)
    {
        m_refreshfriend_Callback = callback;
        base.StartCoroutine(_Get_Refresh_Friend());
    }

    IEnumerator _Get_Refresh_Friend()
    {
        string _url = DefineClass.PROJECT_URL + "/Soical/RefreshFriend";
        // Recent friends are fetched for the current userId; on success the callback receives the
        // raw reply node.
        string _param = "user_id=" + userId;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_refreshfriend_Callback != null)
                    {
                        m_refreshfriend_Callback(httpRequest.resultData);
                    }
                }
            }
        }));
        yield break;
    }

    public void Get_Equals_Friend(System.Action<JSONNode> callback = null)
    {
        m_equalsfriend_Callback = callback;
        base.StartCoroutine(_Get_Equals_Friend());
    }

    IEnumerator _Get_Equals_Friend()
    {
        string _url = DefineClass.PROJECT_URL + "/Soical/GetEqualsFriend";
        // Same request shape as the recent-friends list, for the current userId, with the reply
        // node passed on success.
        string _param = "user_id=" + userId;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_equalsfriend_Callback != null)
                    {
                        m_equalsfriend_Callback(httpRequest.resultData);
                    }
                }
            }
        }));
        yield break;
    }

    //과거 로그인여부에 대하여 판단하기.
    public void Get_Check_Friend(string friend_id, System.Action<string> callback = null)
    {
        m_checkfriend_Callback = callback;
        base.StartCoroutine(_Get_Check_Friend(friend_id));
    }

    IEnumerator _Get_Check_Friend(string _friend_id)
    {
        // Asks about one friend_id for the current user.
        string _url = DefineClass.PROJECT_URL + "/Soical/GetFriend";
        string _param = "user_id=" + userId + "&friend_id=" + _friend_id;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {

                // Every non-empty reply forwards its code, success or not, leaving the meaning to
                // the callback.
                if (m_checkfriend_Callback != null)
                {
                    m_checkfriend_Callback(httpRequest.resultCode);
                }

            }
        }));
        yield break;
    }

    #endregion

    #region MailSystem
    public IEnumerator Get_Post_My()
    {
        //유저 고유 토큰 또는 아이디 값 : userId
        string param = "user_id=" + userId;

        // Cleared before the request. Like the rank list, it is rebuilt only on a SUCCESS reply
        // and stays null otherwise.
        userData = null;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Mail/getMyPost", param, (result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = SimpleJSON.JSON.Parse("{}");
                    for (int i = 0; i < httpRequest.resultData.Count; i++)
                    {
                        userData.Add(httpRequest.resultData[i]);
                    }
                }
            }
        }, "GET"));
    }

    public IEnumerator Set_Post_My(SimpleJSON.JSONNode _param)
    {
        // The item code is split at underscores, and its first part is sent as the inventory name.
        // For abc_12 that is abc; a code with no underscore is sent whole.
        string[] cut = _param["item_code"].Value.Split('_');
        // inventory_id is the last decimal digit of the user_id inside the node, not of
        // this.userId, so 1234 % 10 gives 4. int.Parse throws if that id is not a number.
        int inventory_id = int.Parse(_param["user_id"].Value) % 10;
        string param = "inventory=" + cut[0];
        param += "&inventory_id=" + inventory_id.ToString();
        param += "&id=" + (string)_param["id"];
        param += "&user_id=" + (string)_param["user_id"];
        param += "&gold=" + (string)_param["gold"];
        param += "&dia=" + (string)_param["dia"];
        param += "&item_code=" + (string)_param["item_code"];
        param += "&item_name=" + (string)_param["item_name"];
        param += "&item_count=" + (string)_param["item_count"];
        param += "&item_grade=" + (string)_param["item_grade"];
        param += "&item_type1=" + (string)_param["item_type1"];
        param += "&item_min_attack=" + (string)_param["item_min_attack"];
        param += "&item_max_attack=" + (string)_param["item_max_attack"];
        param += "&item_defense=" + (string)_param["item_defense"];
        // The handler is empty, so waiting on this coroutine only tells the caller the request
        // finished; no field records the outcome.
        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Mail/setMyPost", param, (result) =>
        {
        }, "GET"));
    }

    public IEnumerator Get_Post_Count()
    {
        string param = "user_id=" + userId;
        // This handler does not store the reply anywhere.
        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Mail/getPostCount", param, (result) =>
        {
        }, "GET"));
    }
    #endregion

    #region PeerVersusPeer_PVP
    public void Get_UserInfo_PVP(Action<string> callback = null)
    {
        // Unlike the other wrappers, this one starts _SendData directly, with no private coroutine
        // in between.
        m_Pvp_GetAllUser_Callback = callback;
        string _url = DefineClass.PROJECT_URL + "/PVP/GetAllUserInfo_PVP";
        base.StartCoroutine(httpRequest._SendData(_url, string.Empty, (string result) =>
        {
            if (result != string.Empty)
            {
                // Any non-empty reply forwards its result code.
                m_Pvp_GetAllUser_Callback(httpRequest.resultCode);
            }
        }));
    }

    public void Get_UserParty_PVP(Action<string> callback = null)
    {
        m_Pvp_GetAllUserParty_Callback = callback;
        string _url = DefineClass.PROJECT_URL + "/PVP/GetAllUserParty_PVP";
        base.StartCoroutine(httpRequest._SendData(_url, string.Empty, (string result) =>
        {
            if (result != string.Empty)
            {
                m_Pvp_GetAllUserParty_Callback(httpRequest.resultCode);
            }
        }));
    }



    #endregion

    #region Inventory_System
    #region Set_weapon
    public void Set_Inven_Weapon(string code, int min, int max , int type,Action<string> callback = null)
    {
        m_Insert_Weapon_Callback = callback;
        base.StartCoroutine(_Set_Inven_Weapon(code,min,max , type));
    }

    IEnumerator _Set_Inven_Weapon(string code, int min, int max , int type)
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/insert_weapon";
        // Sends the weapon's code, damage range and type for the current user.
        string _param = "user_id=" + userId + "&code=" + code + "&minimal_damage=" + min +
            "&maximum_damage=" + max + "&type1=" + type;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {

                // Every non-empty reply forwards its code, success or not.
                if (m_Insert_Weapon_Callback != null)
                {
                    m_Insert_Weapon_Callback(httpRequest.resultCode);
                }

            }
        }));
        yield break;
    }
    #endregion

    #region Set_armor
    public void Set_Inven_Armor(string code, int info, Action<string> callback = null)
    {
        m_Insert_Armor_Callback = callback;
        base.StartCoroutine(_Set_Inven_Armor(code, info));
    }

    IEnumerator _Set_Inven_Armor(string code, int info)
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/insert_armor";
        // The armor value goes out under the armor key, taken from the info argument.
        string _param = "user_id=" + userId + "&code=" + code + "&armor=" + info;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_Insert_Armor_Callback != null)
                {
                    m_Insert_Armor_Callback(httpRequest.resultCode);
                }
            }
        }));
        yield break;
    }
    #endregion

    #region Insert_Character
    public void Set_Inven_Character(string code, Action<string> callback = null)
    {
        m_Insert_Character_Callback = callback;
        base.StartCoroutine(_Set_Inven_Character(code));
    }

    IEnumerator _Set_Inven_Character(string code)
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/insert_char";
        // New characters always go in at level 1 with 0 experience; these values are fixed in the
        // string rather than taken from arguments.
        string _param = "user_id=" + userId + "&code=" + code + "&lv=1&exp=0";
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_Insert_Character_Callback != null)
                {
                    m_Insert_Character_Callback(httpRequest.resultCode);
                }

            }
        }));
        yield break;
    }
    #endregion

    #region Insert_Character_Puzzle
    public void Set_Inven_CharPuzzle(string code, Action<string> callback = null)
    {
        m_Insert_Puzzle_Callback = callback;
        base.StartCoroutine(_Set_Inven_CharPuzzle(code));
    }

    IEnumerator _Set_Inven_CharPuzzle(string code)
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/insert_puzzle";
        // Puzzle entries are sent with the same fixed level 1 and 0 experience.
        string _param = "user_id=" + userId + "&code=" + code + "&lv=1&exp=0";
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_Insert_Puzzle_Callback != null)
                {
                    m_Insert_Puzzle_Callback(httpRequest.resultCode);
                }

            }
        }));
        yield break;
    }
    #endregion

    #region Set_Material_Add
    public void Set_Inven_Material(string code, int Allcount, Action<string> callback = null)
    {
        m_Insert_Material_Callback = callback;
        base.StartCoroutine(_Set_Inven_Material(code, Allcount));
    }

    IEnumerator _Set_Inven_Material(string code, int Allcount)
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/Reward_Item";
        // Material rewards go out with a total count, so one request carries the whole amount.
        string _param = "user_id=" + userId + "&code=" + code + "&count=" + Allcount;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_Insert_Material_Callback != null)
                {
                    m_Insert_Material_Callback(httpRequest.resultCode);
                }
            }
        }));
        yield break;
    }
    #endregion

    #region User_gold
    public void Set_MyGold(int gold = 0, int dia = 0, int summoner = 0,Action<string> callback = null)
    {
        m_SetMyGold_Callback = callback;
        base.StartCoroutine(_Set_MyGold(gold,dia, summoner));
    }

    IEnumerator _Set_MyGold(int gold, int dia = 0, int summoner = 0)
    {
        string _url = DefineClass.PROJECT_URL + "/User/Set_UserInfo";
        // Shares the endpoint used by Set_UserInfo and fills level, experience and furthest stage
        // from ServerData. Only the currency values come from the arguments, so ServerData must be
        // current before calling. ServerData is not updated from this reply.
        string _param = "user_id=" + userId + "&gold=" + gold + "&dia=" + dia + "&summoner=" + summoner + "&user_lv=" + ServerData.user_lv +
            "&user_exp=" + ServerData.user_exp + "&max_ep_stage=" + ServerData.max_ep_stage;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_SetMyGold_Callback != null)
                {
                    m_SetMyGold_Callback(httpRequest.resultCode);
                }
            }
        }));
        yield break;
    }
    #endregion

    #region Market
    public void Get_MarketPostCount(Action<string> callback = null)
    {
        m_Market_GetMailCount_Callback = callback;
        // Runs the waitable mail count coroutine without waiting on it.
        base.StartCoroutine(Get_Post_Count());
    }

    public void Get_MarketItemList(Action<string> callback = null)
    {
        m_Market_GetItemList_Callback = callback;
        base.StartCoroutine(_Get_MarketItemList());
    }

    IEnumerator _Get_MarketItemList()
    {
        // Requests the full market listing, without parameters.
        string _url = DefineClass.PROJECT_URL + "/Market/Get_MarketItemList";
        base.StartCoroutine(httpRequest._SendData(_url, string.Empty, (string result) =>
        {
            if (result != string.Empty)
            {
                m_Market_GetItemList_Callback(httpRequest.resultCode);
            }
        }));
        yield break;
    }

    public void Set_MarketItemDelete(int itemID, Action<string> callback = null)
    {
        m_Market_SetDeleteItem_Callback = callback;
        base.StartCoroutine(_Set_MarketItem_Delete(itemID));
    }

    IEnumerator _Set_MarketItem_Delete(int itemID)
    {
        string _url = DefineClass.PROJECT_URL + "/Market/Set_DeleteItem";
        // Only the market item id is sent.
        string _param = "item_id=" + itemID;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                m_Market_SetDeleteItem_Callback(httpRequest.resultCode);
            }
        }));
        yield break;
    }

    public void Set_MarketItemAdd(MarketSystem.MarketItemInfo itemInfo, Action<string> callback = null)
    {
        m_Market_SetItemAdd_Callback = callback;
        base.StartCoroutine(_Set_MarketItem_Add(itemInfo));
    }

    IEnumerator _Set_MarketItem_Add(MarketSystem.MarketItemInfo itemInfo)
    {
        string _url = DefineClass.PROJECT_URL + "/Market/Set_MarketAddItem";
        // Listing a market item sends the uploader's nickname and id, along with every display
        // field of the item, including price and info text.
        string _param = "uploaduser_nickname=" + ServerData.nickname + "&uploaduser_id=" + userId + "&item_code=" + itemInfo.ItemCode + "&item_name=" + itemInfo.ItemName + "&item_grade=" +
            itemInfo.ItemGrade + "&item_type1=" + itemInfo.ItemType + "&item_attack_max=" + itemInfo.ItemMaxAtt + "&item_attack_min=" + itemInfo.ItemMinAtt + "&item_defence=" + itemInfo.ItemDefence + "&item_price=" + itemInfo.ItemPrice + "&item_info=" + itemInfo.ItemInfo;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                m_Market_SetItemAdd_Callback(httpRequest.resultCode);
            }
        }));
        yield break;
    }

    public void Set_MarketPurchaseOK(MarketSystem.MarketItemInfo itemInfo, int type, Action<string> callback = null)
    {
        m_Market_PurchaseOk_Callback = callback;
        base.StartCoroutine(_Set_MarketPurchase(itemInfo, type));
    }

    IEnumerator _Set_MarketPurchase(MarketSystem.MarketItemInfo itemInfo, int type)
    {
        string _url = DefineClass.PROJECT_URL + "/Market/Set_PurchaseOK";
        string _param = string.Empty;
        // Type 1 sends the uploader's name as post_user_name and the item price as gold. Any other
        // type sends the user's own nickname and a gold of 0. For example, an item priced 500
        // sends gold=500 with type 1 and gold=0 with type 2.
        if (type.Equals(1))
        {
            _param = "post_user_name=" + itemInfo.ItemUploadUserName + "&user_id=" + userId + "&item_code=" + itemInfo.ItemCode + "&item_name=" + itemInfo.ItemName + "&item_grade=" +
                itemInfo.ItemGrade + "&item_type1=" + itemInfo.ItemType + "&item_max_attack=" + itemInfo.ItemMaxAtt + "&item_min_attack=" + itemInfo.ItemMinAtt + "&item_defense=" + itemInfo.ItemDefence + "&gold=" + itemInfo.ItemPrice;
        }
        else
        {
            _param = "post_user_name=" + ServerData.nickname + "&user_id=" + userId + "&item_code=" + itemInfo.ItemCode + "&item_name=" + itemInfo.ItemName + "&item_grade=" +
                itemInfo.ItemGrade + "&item_type1=" + itemInfo.ItemType + "&item_max_attack=" + itemInfo.ItemMaxAtt + "&item_min_attack=" + itemInfo.ItemMinAtt + "&item_defense=" + itemInfo.ItemDefence + "&gold=" + 0;
        }
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_Market_PurchaseOk_Callback != null)
                {
                    m_Market_PurchaseOk_Callback(httpRequest.resultCode);
                }
            }
        }));
        yield break;
    }

    public void Set_MarketSell(int itemID, Action<string> callback = null)
    {
        m_MarketSell_Callback = callback;
        base.StartCoroutine(_Set_marketSell(itemID));
    }

    IEnumerator _Set_marketSell(int itemID)
    {
        string _url = DefineClass.PROJECT_URL + "/Market/Set_Sell";
        // Marks the listing sold by sending sell=1 with the buyer's nickname.
        string _param = "id=" + itemID + "&sell=1&buy_username=" + ServerData.nickname;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_MarketSell_Callback != null)
                {
                    m_MarketSell_Callback(httpRequest.resultCode);
                }
            }
        }));
        yield break;
    }

    public void Get_SellCheck(int itemID, Action<string> callback = null)
    {
        m_MarketSellCheck_Callback = callback;
        base.StartCoroutine(_Get_SellCheck(itemID));
    }

    IEnumerator _Get_SellCheck(int itemID)
    {
        string _url = DefineClass.PROJECT_URL + "/Market/Get_SellCheck";
        string _param = "id=" + itemID;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_MarketSellCheck_Callback != null)
                {
                    m_MarketSellCheck_Callback(httpRequest.resultCode);
                }
            }
        }));
        yield break;
    }

    public void Set_MarketSendGold(int gold,string buy_username, Action<string> callback = null)
    {
        m_Market_SetSendGold_Callback = callback;
        base.StartCoroutine(_Set_MarketSendGold(gold, buy_username));
    }

    IEnumerator _Set_MarketSendGold(int gold, string buy_username)
    {
        string _url = DefineClass.PROJECT_URL + "/Market/Set_GoldSend";
        // Gold is sent under a fixed item code and addressed to buy_username as post_user_name.
        string _param = "user_id=" + userId + "&gold=" + gold + "&item_code=item_m_01&post_user_name=" + buy_username;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_Market_SetSendGold_Callback != null)
                {
                    m_Market_SetSendGold_Callback(httpRequest.resultCode);
                }
            }
        }));
        yield break;
    }

    public void Get_MyItemList_Weapon(Action<string> callback = null)
    {
        m_Market_GetMyItemWeapon_Callback = callback;
        base.StartCoroutine(_Get_MyItemList_Weapon());
    }

    IEnumerator _Get_MyItemList_Weapon()
    {
        string _url = DefineClass.PROJECT_URL + "/Market/Get_MyItem_Weapon";
        int inven = 0;
        // TryParse leaves inven at 0 when userId is not a number, so such a user reads sheet 0.
        int.TryParse(userId, out inven);
        // sheet_num is the last decimal digit of the numeric id, as in the other inventory_id
        // calculations; for example, 5307 gives 7.
        inven = inven % 10;

        string _param = "user_id=" + userId + "&sheet_num=" + inven;

        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                m_Market_GetMyItemWeapon_Callback(httpRequest.resultCode);
            }
        }));
        yield break;
    }

    public void Get_MyItemList_Armor(Action<string> callback = null)
    {
        m_Market_GetMyItemArmor_Callback = callback;
        base.StartCoroutine(_Get_MyItemList_Armor());
    }

    IEnumerator _Get_MyItemList_Armor()
    {
        string _url = DefineClass.PROJECT_URL + "/Market/Get_MyItem_Armor";
        // Same sheet number rule as the weapon list.
        int inven = 0;
        int.TryParse(userId, out inven);
        inven = inven % 10;

        string _param = "user_id=" + userId + "&sheet_num=" + inven;

        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                m_Market_GetMyItemArmor_Callback(httpRequest.resultCode);
            }
        }));
        yield break;
    }

    public void Get_ItemInfo(string itemCode, int type, Action<string> callback = null)
    {
        m_Market_GetItemInfo_Callback = callback;
        base.StartCoroutine(_Get_ItemInfo(itemCode, type));
    }

    IEnumerator _Get_ItemInfo(string itemCode, int type)
    {
        string _url = DefineClass.PROJECT_URL + "/Market/Get_ItemInfo";
        // The item type goes out as its decimal text.
        string _param = "item_code=" + itemCode + "&item_type=" + type.ToString();

        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                m_Market_GetItemInfo_Callback(httpRequest.resultCode);
            }
        }));
        yield break;
    }

    public void Set_InvenItemDelete(string id, int type, Action<string> callback = null)
    {
        m_Market_InvenDelete_Callback = callback;
        base.StartCoroutine(_Set_InvenItemDelete(id, type));
    }

    IEnumerator _Set_InvenItemDelete(string id, int type)
    {
        string _url = DefineClass.PROJECT_URL + "/Market/Set_InvenItemDelete";
        int inven = 0;
        int.TryParse(userId, out inven);
        inven = inven % 10;

        // Deletion sends the item id, the sheet number from the same last-digit rule, and the item
        // type.
        string _param = "item_id=" + id + "&sheet_num=" + inven + "&type=" + type;

        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                m_Market_InvenDelete_Callback(httpRequest.resultCode);
            }
        }));
        yield break;
    }

    #endregion
    #endregion

    #region stage_system
    #region get_item_count
    public void Get_StageInfoData_Item(string episode, string stage, Action<string> callback = null)
    {
        m_GetStageInfo_Item_Callback = callback;
        base.StartCoroutine(_Get_StageData_Item(episode, stage));
    }

    IEnumerator _Get_StageData_Item(string episode, string stage)
    {
        string _url = DefineClass.PROJECT_URL + "/Stage/Get_Stage_Infos_Item";
        string _param = string.Empty;
        // Episode and stage are sent as given; no user id is involved.
        _param = "episode=" + episode +
            "&stage=" + stage;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                m_GetStageInfo_Item_Callback(httpRequest.resultCode);
            }
        }));
        yield break;
    }
    #endregion

    #region get_item_info
    public void Get_InvenItem_Info(Action<JSONNode> callback = null)
    {
        m_GetInvenItemInfo_Callback = callback;
        base.StartCoroutine(_Get_InvenItem_Info());
    }

    IEnumerator _Get_InvenItem_Info()
    {
        string _url = DefineClass.PROJECT_URL + "/Stage/Get_InvenItem_Info";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_GetInvenItemInfo_Callback != null)
                {
                    // The reply node is passed on for any non-empty reply, without a result code
                    // test.
                    m_GetInvenItemInfo_Callback(httpRequest.resultData);
                }
            }
        }));
        yield break;
    }
    #endregion

    #region Set_set_FriendUseTime
    public void Set_FriendUseTime(string friend_name, int use, Action<string> callback = null)
    {
        m_SetFriendUseTime_Callback = callback;
        base.StartCoroutine(_Set_FriendUseTime(friend_name, use));
    }

    IEnumerator _Set_FriendUseTime(string friend_name, int use)
    {
        string _url = DefineClass.PROJECT_URL + "/Stage/Set_FriendUseTime";
        // Sends the friend name and the use value for the current user.
        string _param = "user_id=" + userId + "&friend_name=" + friend_name + "&use=" + use;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_SetFriendUseTime_Callback != null)
                {
                    m_SetFriendUseTime_Callback(httpRequest.resultCode);
                }
            }
        }));
        yield break;
    }
    #endregion

    #region get_stage_monster
    public void Get_StageInfoData_Monster(string episode, string stage, Action<string> callback = null)
    {
        m_GetStageInfo_Monster_Callback = callback;
        base.StartCoroutine(_Get_StageData_Monster(episode, stage));
    }

    IEnumerator _Get_StageData_Monster(string episode, string stage)
    {
        string _url = DefineClass.PROJECT_URL + "/Stage/Get_Stage_Infos_Monster";
        string _param = string.Empty;
        _param = "episode=" + episode +
            "&stage=" + stage;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                m_GetStageInfo_Monster_Callback(httpRequest.resultCode);
            }
        }));
        yield break;
    }
    #endregion

    #region get_character_info
    public void Get_CharacterInfo(Action<JSONNode> callback = null)
    {
        m_GetCharacterInfo_Callback = callback;
        base.StartCoroutine(_Get_CharacterInfo());
    }

    IEnumerator _Get_CharacterInfo()
    {
        string _url = DefineClass.PROJECT_URL + "/Stage/Get_CharacterInfo";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_GetCharacterInfo_Callback != null)
                {
                    // Unlike the item info request, only a success reply reaches this callback.
                    if (httpRequest.resultCode.Equals("success"))
                    {
                        m_GetCharacterInfo_Callback(httpRequest.resultData);
                    }
                }
            }
        }));
        yield break;
    }
    #endregion

    #region Set_set_FriendTime
    public void Set_FriendTime( Action<string> callback = null)
    {
        m_SetFriendTime_Callback = callback;
        base.StartCoroutine(_Set_FriendTime());
    }

    IEnumerator _Set_FriendTime()
    {
        string _url = DefineClass.PROJECT_URL + "/Stage/Set_FriendUseTime";
        string _param = string.Empty;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_SetFriendTime_Callback != null)
                {
                    // resultData is converted to a string through SimpleJSON's implicit conversion
                    // before it is handed to the callback.
                    m_SetFriendTime_Callback((string)httpRequest.resultData);
                }
            }
        }));
        yield break;
    }

    #endregion

    #region Lv_Exp_Update

    public void Set_Lv_Exp_Update(string  char_1_code, string  char_1_lv, string  char_1_exp
         ,  string  char_2_code,  string  char_2_lv, string char_2_exp
         ,  string char_3_code,  string char_3_lv, string char_3_exp, Action<string> callback = null)
    {
        m_UserLvExpSet_Callback = callback;
        base.StartCoroutine(_Set_Lv_Exp_Update(char_1_code, char_1_lv, char_1_exp,
             char_2_code, char_2_lv, char_2_exp,
             char_3_code, char_3_lv, char_3_exp));
    }
    IEnumerator _Set_Lv_Exp_Update(string  char_1_code, string  char_1_lv, string  char_1_exp
     ,  string  char_2_code,  string  char_2_lv, string char_2_exp
     ,  string char_3_code,  string char_3_lv, string char_3_exp)
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/lv_Set_char";

        Debug.Log("ServerData.point  : " + ServerData.point);

        // User level and exp come from ServerData rather than from arguments, so ServerData must
        // already hold the new values. The three characters' codes, levels and exps follow as
        // text.
        string _param = "user_id=" + userId 
            + "&user_lv=" + ServerData.user_lv 
            + "&user_exp=" + ServerData.user_exp
            + "&char_1_code=" + char_1_code
            + "&char_1_lv=" + char_1_lv
            + "&char_1_exp=" + char_1_exp
            + "&char_2_code=" + char_2_code
            + "&char_2_lv=" + char_2_lv
            + "&char_2_exp=" + char_2_exp
            + "&char_3_code=" + char_3_code
            + "&char_3_lv=" + char_3_lv
            + "&char_3_exp=" + char_3_exp;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (m_UserLvExpSet_Callback != null)
                {
                    // The callback receives the reply data as a string.
                    m_UserLvExpSet_Callback((string)httpRequest.resultData);
                }
            }
        }));
        yield break;
    }

    #endregion

    #region Set_party_info

    public void Set_Party(string _party1,string _party2,string _party3
        ,int _party1_pos, int _party2_pos, int _party3_pos, Action<string> callback = null)
    {
        m_activefriend_Callback = callback;
        base.StartCoroutine(_Set_Party(_party1, _party2, _party3, _party1_pos, _party2_pos, _party3_pos));
    }

    IEnumerator _Set_Party(string _party1, string _party2, string _party3, int  _party1_pos, int _party2_pos, int _party3_pos)
    {
        string _url = DefineClass.PROJECT_URL + "/user/Set_Party";
        // Sends the three party entries and their slot positions for the current user.
        string _param = "user_id=" + userId + "&party1=" + _party1 + "&party2=" + _party2 + "&party3=" + _party3 + "&party1_pos=" + _party1_pos + "&party2_pos=" + _party2_pos + "&party3_pos=" + _party3_pos;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // On success ServerData takes the party values echoed by the server.
                    ServerData.party1 = httpRequest.resultData["party1"].Value;
                    ServerData.party2 = httpRequest.resultData["party2"].Value;
                    ServerData.party3 = httpRequest.resultData["party3"].Value;
                    ServerData.party1_pos = httpRequest.resultData["party1_pos"].AsInt;
                    ServerData.party2_pos = httpRequest.resultData["party2_pos"].AsInt;
                    ServerData.party3_pos = httpRequest.resultData["party3_pos"].AsInt;

                }
            }
        }));
        yield break;

    }

    #endregion
    #endregion

    #region inventory_set
    // 인벤 Get!! 

    #region weapon_get
    public void Get_inventory_weapon(Action<string> callback = null)
    {
        m_Get_inventory_weapon_Callback = callback;

        base.StartCoroutine(_Get_inventory_weapon());
    }

    public IEnumerator _Get_inventory_weapon()
    {
        // Empties the cached weapon list before the request so the reply rebuilds it from scratch.
        // The loop ends once Count reaches 0, which after one Clear happens on the next check. If
        // the reply never succeeds, the list stays empty.
        while (true)
        {
            if (BeginsData.Instance._inventorData._weapon.Count > 0)
            {
                BeginsData.Instance._inventorData._weapon.Clear();
            }
            else
            {
                break;
            }
        }
        string _url = DefineClass.PROJECT_URL + "/Inventory/Get_weapon";
        string _param = "user_id=" + userId;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // The weapon count kept in ServerData is the number of rows in the reply.
                    ServerData.inventory_weapon_count = httpRequest.resultData["item_list"]["code"].Count;

                    for (int i = 0; i < httpRequest.resultData["item_list"]["code"].Count; i++)
                    {

                        Inventory_class.weapon _temp = new Inventory_class.weapon();
                        _temp.id = httpRequest.resultData["item_list"]["id"][i].Value;
                        _temp.code = httpRequest.resultData["item_list"]["code"][i].Value;
                        _temp.minimal_damage = httpRequest.resultData["item_list"]["minimal_damage"][i].AsFloat;
                        _temp.maximum_damage = httpRequest.resultData["item_list"]["maximum_damage"][i].AsFloat;
                        _temp.type1 = httpRequest.resultData["item_list"]["type1"][i].AsInt;
                        // Rows come from parallel arrays under item_list, counted by code, and
                        // each is appended to the freshly cleared list.
                        BeginsData.Instance._inventorData._weapon.Add(_temp);
                    }
                    if (m_Get_inventory_weapon_Callback != null)
                    {
                        m_Get_inventory_weapon_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }

    #endregion

    #region armor_get

    public void Get_inventory_armor(Action<string> callback = null)
    {
        m_Get_inventory_armor_Callback = callback;

        base.StartCoroutine(_Get_inventory_armor());
    }

    public IEnumerator _Get_inventory_armor()
    {
        while (true)
        {
            if (BeginsData.Instance._inventorData._armor.Count > 0)
            {
                BeginsData.Instance._inventorData._armor.Clear();
            }
            else
            {
                break;
            }
        }
        string _url = DefineClass.PROJECT_URL + "/Inventory/Get_armor";
        string _param = "user_id=" + userId;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // The armor count is recorded the same way as the weapon count.
                    ServerData.inventory_armor_count = httpRequest.resultData["item_list"]["code"].Count;

                    for (int i = 0; i < httpRequest.resultData["item_list"]["code"].Count; i++)
                    {
                        Inventory_class.armor _temp = new Inventory_class.armor();
                        _temp.id = httpRequest.resultData["item_list"]["id"][i].Value;
                        _temp.code = httpRequest.resultData["item_list"]["code"][i].Value;
                        _temp.Armor = httpRequest.resultData["item_list"]["armor"][i].AsFloat;
                        BeginsData.Instance._inventorData._armor.Add(_temp);
                    }
                    if (m_Get_inventory_armor_Callback != null)
                    {
                        m_Get_inventory_armor_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }

    #endregion

    #region item_get

    #region get_item_info_call
    public void Get_inventory_item(Action<string> callback = null)
    {
        m_Get_inventory_item_Callback = callback;

        base.StartCoroutine(_Get_inventory_item());
    }

    public IEnumerator _Get_inventory_item()
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/Get_item";
        string _param = "user_id=" + userId;
        // Items are cleared the same way, before the request.
        while (true)
        {
            if (BeginsData.Instance._inventorData._item.Count > 0)
            {
                BeginsData.Instance._inventorData._item.Clear();
            }
            else
            {
                break;
            }
        }
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // The item row count is stored as the material count.
                    ServerData.inventory_material_count = httpRequest.resultData["item_list"]["code"].Count;

                    for (int i = 0; i < httpRequest.resultData["item_list"]["code"].Count; i++)
                    {
                        Inventory_class.item _temp = new Inventory_class.item();
                        _temp.code = httpRequest.resultData["item_list"]["code"][i].Value;
                        _temp.name = httpRequest.resultData["item_list"]["name"][i].Value;
                        _temp.type = httpRequest.resultData["item_list"]["type"][i].Value;
                        _temp.info = httpRequest.resultData["item_list"]["info"][i].Value;
                        _temp.raing = httpRequest.resultData["item_list"]["rating"][i].Value;
                        _temp.count = httpRequest.resultData["item_list"]["count"][i].AsInt;
                        BeginsData.Instance._inventorData._item.Add(_temp);
                    }
                    if (m_Get_inventory_item_Callback != null)
                    {
                        m_Get_inventory_item_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }
    #endregion

    #endregion

    #region chracter_get

    public void Get_inventory_character(Action<string> callback = null)
    {
        m_Get_inventory_character_Callback = callback;

        base.StartCoroutine(_Get_inventory_character());
    }

    IEnumerator _Get_inventory_character()
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/Get_char";
        string _param = "user_id=" + userId;
        // Characters are cleared the same way; this reply sets no count in ServerData.
        while (true)
        {
            if (BeginsData.Instance._inventorData._character.Count > 0)
            {
                BeginsData.Instance._inventorData._character.Clear();
            }
            else
            {
                break;
            }
        }
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    // Each character row carries its level, exp, equipped weapon codes, attack
                    // range, armor code and armor value.
                    for (int i = 0; i < httpRequest.resultData["item_list"]["code"].Count; i++)
                    {
                        Inventory_class.character _temp = new Inventory_class.character();
                        _temp.code = httpRequest.resultData["item_list"]["code"][i].Value;
                        _temp.lv = httpRequest.resultData["item_list"]["lv"][i].AsInt;
                        _temp.exp = httpRequest.resultData["item_list"]["exp"][i].AsInt;
                        _temp.weapon_1_code = httpRequest.resultData["item_list"]["weapon_1_code"][i].Value;
                        _temp.MinAtk = httpRequest.resultData["item_list"]["MinAtk"][i].AsFloat;
                        _temp.MaxAtk = httpRequest.resultData["item_list"]["MaxAtk"][i].AsFloat;
                        _temp.weapon_2_code = httpRequest.resultData["item_list"]["weapon_2_code"][i].Value;
                        _temp.armor_code = httpRequest.resultData["item_list"]["armor_code"][i].Value;
                        _temp.armor = httpRequest.resultData["item_list"]["armor"][i].AsFloat;
                        BeginsData.Instance._inventorData._character.Add(_temp);
                    }
                    if (m_Get_inventory_character_Callback != null)
                    {
                        m_Get_inventory_character_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }
    #endregion

    #region puzzle_get

    public void Get_inventory_puzzle(Action<string> callback = null)
    {
        m_Get_inventory_character_puzzle_Callback = callback;

        base.StartCoroutine(_Get_inventory_puzzle());
    }

    IEnumerator _Get_inventory_puzzle()
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/Get_puzzle";
        // The puzzle list is cleared with a single Clear before the request.
        BeginsData.Instance._inventorData._character_puzzle.Clear();
        string _param = "user_id=" + userId;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    for (int i = 0; i < httpRequest.resultData["item_list"]["code"].Count; i++)
                    {
                        Inventory_class.character_puzzle _temp = new Inventory_class.character_puzzle();
                        _temp.code = httpRequest.resultData["item_list"]["code"][i].Value;
                        // The piece grade is read from a column named raing.
                        _temp.raing = httpRequest.resultData["item_list"]["raing"][i].Value;
                        _temp.count = httpRequest.resultData["item_list"]["count"][i].AsInt;
                        BeginsData.Instance._inventorData._character_puzzle.Add(_temp);
                    }
                    if (m_Get_inventory_character_puzzle_Callback != null)
                    {
                        m_Get_inventory_character_puzzle_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }
    #endregion
    #endregion

    #region user_item_set

    #region set_main_char
    public void Item_Add(string _char_code, string _id, int _type, Action<string> callback = null)
    {
        m_Item_Add_Callback = callback;
        base.StartCoroutine(_Item_Add(_char_code, _id, _type));
    }
    IEnumerator _Item_Add(string _char_code, string _id, int _type)
    {
        string _url = DefineClass.PROJECT_URL + "/Character/Item_Add";
        // Sends the character code, the item id and the type value as given, for the current user.
        string _param = "user_id=" + userId + "&char_code=" + _char_code + "&item_id=" + _id + "&type=" + _type;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_Item_Add_Callback != null)
                    {
                        // The callback is only called on success.
                        m_Item_Add_Callback(httpRequest.resultCode);
                    }

                }
            }
        }));
        yield break;
    }
    #endregion

    #endregion

    #region setTextLevel

    public void SetTextLv(Action<string> callback = null)
    {
        m_text_Callback = callback;
        base.StartCoroutine(_SetTextLv());
    }

    IEnumerator _SetTextLv()
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/SetTextLv";
        // The three Code and Savelv pairs come from Constants, so they must be set before calling.
        string _param = "user_id=" + userId + "&L_Code=" + Constants.L_Code + "&L_Savelv=" + Constants.L_Savelv 
            + "&C_Code=" + Constants.C_Code + "&C_Savelv=" + Constants.C_Savelv
            + "&R_Code=" + Constants.R_Code + "&R_Savelv=" + Constants.R_Savelv;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_text_Callback != null)
                    {
                        m_text_Callback(httpRequest.resultCode);
                    }

                }
            }
        }));
        yield break;

    }

    #endregion

    #region create_user_info


    #region Summoner_Check
    public void Gain_Summoner(string char_code, int value, Action<string> callback = null)
    {
        m_Gain_Summoner_Callback = callback;
        base.StartCoroutine(_Gain_Summoner(char_code, value));
    }

    IEnumerator _Gain_Summoner(string char_code, int value)
    {
        string _url = DefineClass.PROJECT_URL + "/Character/Gain_Summoner";
        // Sends the character code and value for the current user.
        string _param = "user_id=" + userId + "&char_code=" + char_code + "&value=" + value;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_Gain_Summoner_Callback != null)
                    {
                        m_Gain_Summoner_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }
    #endregion
    #endregion

    #region Alter
    public IEnumerator Get_Alter_AllCharacter()
    {
        // Nulled before the request. The handler first sets an empty object, so after any handled
        // reply the field is not null, and on SUCCESS each reply element is copied in.
        alterAllCharacter = null;
        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Alter/getAllCharacter", string.Empty, (result) => {
            alterAllCharacter = SimpleJSON.JSON.Parse("{}");
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    for (int i = 0; i < httpRequest.resultData.Count; i++)
                    {
                        alterAllCharacter.Add(httpRequest.resultData[i]);
                    }
                }
            }
        }, "GET"));
    }

    public IEnumerator Get_AM_IsUpgrade()
    {
        //유저 고유 토큰 또는 아이디 값 : userId
        string param = "user_id=" + userId;

        // Same null-then-empty pattern; on SUCCESS the reply node itself becomes alterUpgrade.
        alterUpgrade = null;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Alter/Get_AM_Upgrade", param, (result) => {
            alterUpgrade = SimpleJSON.JSON.Parse("{}");
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    alterUpgrade = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Get_AM_IsSummon()
    {
        //유저 고유 토큰 또는 아이디 값 : userId
        string param = "user_id=" + userId;

        alterSummon = null;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Alter/Get_AM_Summon", param, (result) => {
            alterSummon = SimpleJSON.JSON.Parse("{}");
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    alterSummon = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Get_AU_MyCharacter()
    {
        // inventory_id is the last decimal digit of userId, for example 4 for 1234. int.Parse
        // throws on an empty or non-numeric id, so a login must have set userId first.
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;

        userData = null;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Alter/Get_AU_Character", param, (result) => {
            userData = SimpleJSON.JSON.Parse("{}");
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    for (int i = 0; i < httpRequest.resultData.Count; i++)
                    {
                        userData.Add(httpRequest.resultData[i]);
                    }
                }
            }
        }, "GET"));
    }

    public IEnumerator Set_AM_UpgradeInstant(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        // The argument is sent as the dia value.
        param += "&dia=" + _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Alter/Set_AM_UpgradeInstant", param, (result) => {
            if (result != string.Empty)
            {
                // Here the expected code is character rather than SUCCESS. Only that code rebuilds
                // userData from the reply elements; any other code leaves userData as it was.
                if (httpRequest.resultCode.Equals("character"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    for (int i = 0; i < httpRequest.resultData.Count; i++)
                    {
                        userData.Add(httpRequest.resultData[i]);
                    }
                }
            }
        }, "GET"));
    }

    public IEnumerator Set_AM_SummonInstant(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        param += "&dia=" + _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Alter/Set_AM_SummonInstant", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("character"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    for (int i = 0; i < httpRequest.resultData.Count; i++)
                    {
                        userData.Add(httpRequest.resultData[i]);
                    }
                }
            }
        }, "GET"));
    }

    public IEnumerator Set_AU_Upgrade(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        // The argument is appended raw, so the caller supplies complete key=value pairs, each
        // starting with &. With userId 1234 and _param &slot=2, the string becomes
        // inventory_id=4&user_id=1234&slot=2.
        param += _param;

        userData = null;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Alter/Set_AU_Upgrade", param, (result) => {
            userData = SimpleJSON.JSON.Parse("{}");
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    for (int i = 0; i < httpRequest.resultData.Count; i++)
                    {
                        userData.Add(httpRequest.resultData[i]);
                    }
                }
            }
        }, "GET"));
    }

    public IEnumerator Get_AD_MyPuzzle()
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;

        // On a SUCCESS reply userData is rebuilt from the reply elements; otherwise it keeps its
        // previous contents.
        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Alter/Get_Ad_Puzzle", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    for (int i = 0; i < httpRequest.resultData.Count; i++)
                    {
                        userData.Add(httpRequest.resultData[i]);
                    }
                }
            }
        }, "GET"));
    }

    public IEnumerator Set_AD_MyPuzzle(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        param += _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Alter/Set_Ad_Puzzle", param, (result) => {
            if (result != string.Empty)
            {
                // No code is tested here: any non-empty reply rebuilds userData from the reply
                // elements.
                userData = null;
                userData = SimpleJSON.JSON.Parse("{}");
                for (int i = 0; i < httpRequest.resultData.Count; i++)
                {
                    userData.Add(httpRequest.resultData[i]);
                }
            }
        }, "GET"));

    }

    public IEnumerator Set_AM_Shorten(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        // The argument is sent as kind.
        param += "&kind=" + _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Alter/Set_AM_Shorten", param, (result) => {
            {
                if (result != string.Empty)
                {
                    // A grade code puts the reply into alterUpgrade; every other code puts it into
                    // alterSummon.
                    if (httpRequest.resultCode.Equals("grade"))
                    {
                        alterUpgrade = null;
                        alterUpgrade = SimpleJSON.JSON.Parse("{}");
                        alterUpgrade = httpRequest.resultData;
                    }
                    else
                    {
                        alterSummon = null;
                        alterSummon = SimpleJSON.JSON.Parse("{}");
                        alterSummon = httpRequest.resultData;
                    }
                }
            }
        }, "GET"));
    }

    public IEnumerator Set_AS_Summon(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        // The argument is appended raw, as in Set_AU_Upgrade.
        param += _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Alter/Set_AS_Summon", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    for (int i = 0; i < httpRequest.resultData.Count; i++)
                    {
                        userData.Add(httpRequest.resultData[i]);
                    }
                }
            }
        }, "GET"));
    }

    public IEnumerator Set_AS_PuzzlePiece(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        // Same raw append; on SUCCESS userData is rebuilt from the reply elements.
        param += _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/Alter/Set_AS_PuzzlePiece", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    for (int i = 0; i < httpRequest.resultData.Count; i++)
                    {
                        userData.Add(httpRequest.resultData[i]);
                    }
                }
            }
        }, "GET"));
    }
    #endregion

    #region InAppShop
    public void Get_User_InAppShop(Action<JSONNode> callback = null)
    {
        m_Get_InApp_Callback = callback;

        base.StartCoroutine(_Get_User_InAppShop());
    }

    IEnumerator _Get_User_InAppShop()
    {
        string _url = DefineClass.PROJECT_URL + "/InAppShop/GetInApp_info";
        // Fetches in-app shop state for the current user; the callback receives the reply node
        // only on success.
        string _param = "user_id=" + userId;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_Get_InApp_Callback != null)
                    {
                        m_Get_InApp_Callback(httpRequest.resultData);
                    }
                }
            }
        }));
        yield break;
    }

    public void Set_User_InAppShop(string item_name = "",Action<JSONNode> callback = null)
    {
        m_Set_InApp_Callback = callback;

        base.StartCoroutine(_Set_User_InAppShop(item_name));
    }

    IEnumerator _Set_User_InAppShop(string item_name = "")
    {
        string _url = DefineClass.PROJECT_URL + "/InAppShop/SetInApp_info";
        // Sends item_name for the current user; the callback receives the reply node on success.
        string _param = "user_id=" + userId + "&item_name=" + item_name;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_Set_InApp_Callback != null)
                    {
                        m_Set_InApp_Callback(httpRequest.resultData);
                    }
                }
            }
        }));
        yield break;
    }

    public void Delete_InAppShop(string item_name = "", Action<string> callback = null)
    {
        m_Del_InApp_Callback = callback;

        base.StartCoroutine(_Delete_InAppShop(item_name));
    }

    IEnumerator _Delete_InAppShop(string item_name = "")
    {
        string _url = DefineClass.PROJECT_URL + "/InAppShop/DelInApp_info";
        // Sends item_name to the delete endpoint for the current user.
        string _param = "user_id=" + userId + "&item_name=" + item_name;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_Del_InApp_Callback != null)
                    {
                        m_Del_InApp_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }

    public void Check_Character_InAppShop(string item_code = "", Action<string> callback = null)
    {
        m_Check_Char_Callback = callback;

        base.StartCoroutine(_Check_Character_InAppShop(item_code));
    }

    IEnumerator _Check_Character_InAppShop(string item_code = "")
    {
        string _url = DefineClass.PROJECT_URL + "/InAppShop/Check_Character";
        // Sends item_code for the current user; only success reaches the callback.
        string _param = "user_id=" + userId + "&item_code=" + item_code;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_Check_Char_Callback != null)
                    {
                        m_Check_Char_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }

    public void Summoner_Box_DisCount( int count = 0)
    {
        base.StartCoroutine(_Summoner_Box_DisCount( count));
    }

    IEnumerator _Summoner_Box_DisCount( int count = 0)
    {
        string _url = DefineClass.PROJECT_URL + "/InAppShop/Summoner_Box_DisCount";
        // Sends the count for the current user.
        string _param = "user_id=" + userId + "&count=" + count;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_Check_Char_Callback != null)
                    {
                        m_Check_Char_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }

    #endregion

    #region Blacksmith
    public IEnumerator Set_BS_Instant_RankComplete(string _param)
    {
        // Uses the same last-digit inventory_id and raw-appended parameters as the Alter requests.
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        param += _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Set_BS_Instant_RankComplete", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    // On SUCCESS the reply node itself replaces userData.
                    userData = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Set_BS_Before_RankComplete(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        param += _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Set_BS_Before_RankComplete", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    userData = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Set_BS_After_RankComplete(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        param += _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Set_BS_After_RankComplete", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    userData = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Set_BS_Before_Complete(string _param)
    {
        // This request sends no inventory_id, only the user id and the appended parameters.
        string param = "user_id=" + userId;
        param += _param;

        // userData is nulled and the empty handler leaves it that way, so waiting callers see null
        // afterwards.
        userData = null;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Set_BS_Before_Complete", param, (result) => {

        }, "GET"));
    }

    public IEnumerator Set_BS_After_Complete(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        param += _param;

        userData = null;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Set_BS_After_Complete", param, (result) => {
            // An empty object is stored first and then replaced by the reply node on SUCCESS.
            userData = SimpleJSON.JSON.Parse("{}");
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Set_BS_Shorten(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        // The argument is sent as kind.
        param += "&kind=" + _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Set_BS_Shorten", param, (result) => {
            {
                if (result != string.Empty)
                {
                    // A making code puts the reply into bsMaking; any other code puts it into
                    // bsSmelting.
                    if (httpRequest.resultCode.Equals("making"))
                    {
                        bsMaking = null;
                        bsMaking = SimpleJSON.JSON.Parse("{}");
                        bsMaking = httpRequest.resultData;
                    }
                    else
                    {
                        bsSmelting = null;
                        bsSmelting = SimpleJSON.JSON.Parse("{}");
                        bsSmelting = httpRequest.resultData;
                    }
                }
            }
        }, "GET"));
    }

    public IEnumerator Get_BS_InventoryCount(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        param += _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Get_BS_InventoryCount", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    userData = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Get_BS_AllMaking()
    {
        // The all-making table is requested without a user id.
        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Get_BS_AllMaking", string.Empty, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    bsAllMaking = null;
                    bsAllMaking = SimpleJSON.JSON.Parse("{}");
                    bsAllMaking = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Get_BS_RankUp()
    {
        string param = "user_id=" + userId;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Get_BS_RankUp", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    userData = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Get_BS_IsMaking()
    {
        string param = "user_id=" + userId;
        // kind is fixed to making here and to smelting in Get_BS_IsSmelting.
        param += "&kind=making";
        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Get_BS_IsMaking", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    bsMaking = null;
                    bsMaking = SimpleJSON.JSON.Parse("{}");
                    bsMaking = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Get_BS_IsSmelting()
    {
        string param = "user_id=" + userId;
        param += "&kind=smelting";
        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Get_BS_IsSmelting", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    bsSmelting = null;
                    bsSmelting = SimpleJSON.JSON.Parse("{}");
                    bsSmelting = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Set_BS_BlackSmith(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        param += _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Set_BS_BlackSmith", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    // On SUCCESS the reply's own kind field picks the slot: making goes to
                    // bsMaking and smelting to bsSmelting. Any other kind changes neither.
                    if (httpRequest.resultData["kind"].Value.Equals("making"))
                    {
                        bsMaking = null;
                        bsMaking = SimpleJSON.JSON.Parse("{}");
                        bsMaking = httpRequest.resultData;
                    }
                    else if (httpRequest.resultData["kind"].Value.Equals("smelting"))
                    {
                        bsSmelting = null;
                        bsSmelting = SimpleJSON.JSON.Parse("{}");
                        bsSmelting = httpRequest.resultData;
                    }
                }
            }
        }, "GET"));
    }

    public IEnumerator Get_BS_ItemInfo(string _param)
    {
        // Sends only the user id plus the appended parameters, with no inventory_id.
        string param = "user_id=" + userId;
        param += _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Get_BS_ItemInfo", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    userData = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Get_BS_Inventory()
    {
        // Same last-digit inventory_id; on SUCCESS the reply node replaces userData.
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Get_BS_Inventory", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    userData = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Set_BS_Decomposition(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        param += _param;

        // The handler is empty, and nothing in this class records the outcome.
        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Set_BS_Decomposition", param, (result) => {

        }, "GET"));
    }

    public IEnumerator Set_BS_Sell(string _param)
    {
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        param += _param;

        // The handler here is empty as well.
        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/BlackSmith/Set_BS_Sell", param, (result) => {

        }, "GET"));
    }
    #endregion

    #region User 

    public void Set_Ability(string _param)
    {
        // Not a coroutine: the request starts and this method returns at once, so the caller
        // cannot wait on it and must read userAbility later.
        string param = "user_id=" + userId;
        param += _param;

        base.StartCoroutine(httpRequest._SendData(PROJECT_URL + "/User/Set_Ability", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userAbility = null;
                    userAbility = SimpleJSON.JSON.Parse("{}");
                    userAbility = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public void Get_AllAbility()
    {
        base.StartCoroutine(httpRequest._SendData(PROJECT_URL + "/User/Get_AllAbility", string.Empty, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    allAbility = null;
                    allAbility = SimpleJSON.JSON.Parse("{}");
                    // A null entry is added first, and the server rows follow it in reply order.
                    allAbility.Add(null);
                    for (int i=0;i<httpRequest.resultData.Count;i++)
                    {
                        allAbility.Add(httpRequest.resultData[i]);
                    }
                }
            }
        }, "GET"));
    }

    public void Get_Ability(System.Action<bool> complete = null)
    {
        string param = "user_id=" + userId;

        base.StartCoroutine(httpRequest._SendData(PROJECT_URL + "/User/Get_Ability", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userAbility = null;
                    userAbility = SimpleJSON.JSON.Parse("{}");
                    userAbility = httpRequest.resultData;

                    // complete is called with true only on a SUCCESS reply; on any other outcome
                    // it is not called.
                    if (complete != null)
                        complete(true);
                }
            }
        }, "GET"));
    }

    public void Set_leader(string code = "", Action<string> callback = null)
    {
        m_Set_leader_Callback = callback;

        base.StartCoroutine(_Set_leader(code));
    }

    IEnumerator _Set_leader(string code = "")
    {
        string _url = DefineClass.PROJECT_URL + "/user/Set_leader";
        // Sends the chosen leader code for the current user; only success reaches the callback.
        string _param = "user_id=" + userId + "&code=" + code;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_Set_leader_Callback != null)
                    {
                        m_Set_leader_Callback(httpRequest.resultCode);
                    }
                }
            }
        }));
        yield break;
    }

    #endregion

    #region Shop

    public IEnumerator Get_SummonPack()
    {
        // Summon packs use the last-digit inventory_id; on SUCCESS the reply node replaces
        // userData.
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/InAppShop/Get_SummonPack", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    userData = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    public IEnumerator Get_CharacterPack(string _param)
    {
        // Same as the summon pack request, with extra parameters appended raw.
        int inventory_id = int.Parse(userId) % 10;
        string param = "inventory_id=" + inventory_id.ToString();
        param += "&user_id=" + userId;
        param += _param;

        yield return StartCoroutine(httpRequest._SendData(PROJECT_URL + "/InAppShop/Get_CharacterPack", param, (result) => {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("SUCCESS"))
                {
                    userData = null;
                    userData = SimpleJSON.JSON.Parse("{}");
                    userData = httpRequest.resultData;
                }
            }
        }, "GET"));
    }

    #endregion
    #region Decoation

    public void Deco_Weapon(string id, int Item04_count, int Item05_count, int Item06_count, int Item07_count, Action<string> callback = null)
    {
        m_Deco_Weapon_Callback = callback;
        base.StartCoroutine(_Deco_Weapon(id, Item04_count, Item05_count, Item06_count, Item07_count));
    }

    public IEnumerator _Deco_Weapon(string id,int Item04_count, int Item05_count, int Item06_count, int Item07_count)
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/Deco_Weapon";
        // Sends the item id and four counts under the item_m_04 to item_m_07 keys.
        string _param = "user_id=" + userId
        + "&item_id=" + id
        + "&item_m_04=" + Item04_count
        + "&item_m_05=" + Item05_count
            + "&item_m_06=" + Item06_count
            + "&item_m_07=" + Item07_count;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_Deco_Weapon_Callback != null)
                    {
                        // On success the reply data goes to the callback as a string.
                        m_Deco_Weapon_Callback((string)httpRequest.resultData);
                    }

                }
            }
        }));
        yield break;
    }

    public void Deco_Armor(string id, int Item04_count, int Item05_count, int Item06_count, int Item07_count, Action<string> callback = null)
    {
        m_Deco_Armor_Callback = callback;
        base.StartCoroutine(_Deco_Armor(id, Item04_count, Item05_count, Item06_count, Item07_count));
    }

    public IEnumerator _Deco_Armor(string id, int Item04_count, int Item05_count, int Item06_count, int Item07_count)
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/Deco_Armor";
        string _param = "user_id=" + userId
        + "&item_id=" + id
        + "&item_m_04=" + Item04_count
        + "&item_m_05=" + Item05_count
            + "&item_m_06=" + Item06_count
            + "&item_m_07=" + Item07_count;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_Deco_Armor_Callback != null)
                    {
                        m_Deco_Armor_Callback((string)httpRequest.resultData);
                    }

                }
            }
        }));
        yield break;
    }

    public void sale_weapon(string id, int gold, Action<string> callback = null)
    {
        m_sale_weapon_Callback = callback;
        base.StartCoroutine(_sale_weapon(id, gold));
    }

    public IEnumerator _sale_weapon(string id, int gold)
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/sale_weapon";
        // Sends the item id with the gold value for the current user.
        string _param = "user_id=" + userId
            + "&gold=" + gold
            + "&item_id=" + id;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_sale_weapon_Callback != null)
                    {
                        m_sale_weapon_Callback((string)httpRequest.resultData);
                    }

                }
            }
        }));
        yield break;
    }

    public void sale_armor(string id, int gold, Action<string> callback = null)
    {
        m_sale_weapon_Callback = callback;
        base.StartCoroutine(_sale_armor(id, gold));
    }

    public IEnumerator _sale_armor(string id, int gold)
    {
        string _url = DefineClass.PROJECT_URL + "/Inventory/sale_armor";
        string _param = "user_id=" + userId
            + "&gold=" + gold
            + "&item_id=" + id;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_sale_weapon_Callback != null)
                    {
                        m_sale_weapon_Callback((string)httpRequest.resultData);
                    }

                }
            }
        }));
        yield break;
    }

    public void release(string code ,int type, Action<string> callback = null)
    {
        m_release_Callback = callback;
        base.StartCoroutine(_release(code,type));
    }

    public IEnumerator _release(string code ,int type)
    {
        string _url = DefineClass.PROJECT_URL + "/Character/release";
        // Sends the character code and type for the current user.
        string _param = "user_id=" + userId
            + "&code=" + code
            + "&type=" + type;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_release_Callback != null)
                    {
                        m_release_Callback((string)httpRequest.resultData);
                    }

                }
            }
        }));
        yield break;
    }


    public void set_point(int point, Action<string> callback = null)
    {
        m_set_point_Callback = callback;
        base.StartCoroutine(_set_point(point));
    }

    public IEnumerator _set_point(int point)
    {
        string _url = DefineClass.PROJECT_URL + "/user/set_point";
        // The point value goes out under user_point.
        string _param = "user_id=" + userId
            + "&user_point=" + point;
        base.StartCoroutine(httpRequest._SendData(_url, _param, (string result) =>
        {
            if (result != string.Empty)
            {
                if (httpRequest.resultCode.Equals("success"))
                {
                    if (m_set_point_Callback != null)
                    {
                        // On success the callback receives the reply data as a string.
                        m_set_point_Callback((string)httpRequest.resultData);
                    }

                }
            }
        }));
        yield break;
    }
    #endregion
}
