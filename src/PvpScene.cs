/*
 * Builds the PvP lobby: on wake it requests every user's PvP record from the server, turns each
 * JSON entry into a UserInfo, and fills a grid with one UserPvpItem per other player. The player's
 * gold and dia labels are set right away, while the grid fills only once the asynchronous reply
 * succeeds. Each list item keeps a reference back to this scene so it can open the shared
 * PvpUserPopup. Button handlers return to the lobby through the loading scene or show a notice
 * popup.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using SimpleJSON;

public class PvpScene : SceneClass
{
    [SerializeField] private PvpUserPopup userPopup;
    [SerializeField] private UILabel[] UserCash;
    [SerializeField] private GameObject PvpItemPrefab;
    [SerializeField] private UISprite MyRankImg;
    [SerializeField] private UILabel[] MyInfo_Mid;
    [SerializeField] private UILabel[] TotalGrade;
    [SerializeField] private UILabel[] MyInfo_Bottom;
    [SerializeField] private GameObject[] CharacterObj;
    [SerializeField] private UISprite[] BigChar;
     
    [SerializeField] private UIGrid UserGrid;

    Color Yellowcol = new Color(1.0f, 0.768627f, 0.2705882f);

    public struct UserInfo
    {
        public string userNicname;
        public int userRank;
        public int userRankScore;
        public string userTotalRank;
        public int userPvpTicket;

        public string MainCharName;
        public string MainCharLv;
        public string SubCharName_1;
        public string SubChar_1_Lv;
        public string SubCharName_2;
        public string SubChar_2_Lv;
    }


    /// <summary>
    /// Filled by the server reply and read by CreateItems; entries are appended and never cleared.
    /// </summary>
    List<UserInfo> UserList = new List<UserInfo>();

    public override void Awake()
    {      
       base.Awake();
        // The popup is initialised before any item exists, because items are created only after
        // the server reply arrives.
        userPopup.Init();
        GetAllUser_To_Server();
        MyDataSet();

        Singleton<GameManager>.Instance.bdFramework.soundManager.PlayBGM("sound_pvp", true);
    }
    /// <summary>
    /// On a non-null reply, copies each array element's fields into a UserInfo and then builds the
    /// items; rank and ticket are parsed as ints, and the other fields stay strings.
    /// </summary>
    void GetAllUser_To_Server()
    {
        GetAllUserInfo((data) => { 

            if(data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    var stru = new UserInfo();
                    stru.userNicname = data[i]["user_nickname"];
                    stru.userRank = data[i]["user_rank"].AsInt;
                    stru.userTotalRank = data[i]["user_totalRank"];
                    stru.MainCharName = data[i]["user_character"];
                    stru.userPvpTicket = data[i]["user_pvpticket"].AsInt;


                    stru.MainCharName = data[i]["user_mainChar"];
                    stru.MainCharLv = data[i]["user_mainCharLv"];
                    stru.SubCharName_1 = data[i]["user_subChar_1"];
                    stru.SubChar_1_Lv = data[i]["user_subChar_1_Lv"];
                    stru.SubCharName_2 = data[i]["user_subChar_2"];
                    stru.SubChar_2_Lv = data[i]["user_subChar_2_Lv"];

                    UserList.Add(stru);
                }

                CreateItems();
            }
        });
    }

    /// <summary>
    /// Skips the entry whose nickname equals the logged-in player's, so a reply of 5 entries that
    /// includes the player yields 4 items.
    /// </summary>
    void CreateItems()
    {
        for (int i = 0; i < UserList.Count; i++)
        {
            if (UserList[i].userNicname.Equals(ServerData.nickname))
                continue;

            GameObject obj = Instantiate(PvpItemPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            UserPvpItem item = obj.GetComponent<UserPvpItem>();
            var userinfo = UserList[i];
            item.Init(userinfo.userRank.ToString(), UserList[i].userNicname, UserList[i].userTotalRank, UserList[i].MainCharName, UserList[i].MainCharLv,
                UserList[i].SubCharName_1, UserList[i].SubChar_1_Lv, UserList[i].SubCharName_2, UserList[i].SubChar_2_Lv);

            obj.GetComponent<UserPvpItem>().SetpvpScene(this);
            UserGrid.AddChild(obj.transform);
            // Scale and position are reset after parenting so each item sits at unit scale at the
            // grid origin until Reposition lays them out.
            obj.transform.localScale = Vector3.one;
            obj.transform.localPosition = Vector3.zero;
        }

        // Called once after all children are added, so the grid arranges them in a single pass.
        UserGrid.Reposition();
    }

    void MyDataSet()
    {
        // Index 0 shows gold and index 1 dia, so UserCash needs at least two labels.
        UserCash[0].text = ServerData.gold.ToString();
        UserCash[1].text = ServerData.dia.ToString();
    }

    public void CutString(string str1 = "", string str2 = "", string str3 = "")
    {
    }

    public PvpUserPopup GetUesrInfoPopup()
    {
        return userPopup;
    }

    /// <summary>
    /// Passes httpRequest.resultData to the callback, not the status string, and only when the
    /// status is "success"; on any other status the callback never runs and the grid stays empty.
    /// </summary>
    void GetAllUserInfo(System.Action<JSONNode> callback)
    {
        user.Get_UserInfo_PVP((data) => {
            if (data.Equals("success"))
            {
                if (callback != null)
                    callback(httpRequest.resultData);
            }
        });
    }

    void GetUserParty_To_Server()
    {

    }

    #region Button Event

    public void OnClickHomeBtn()
    {
        // The target scene and type are stored on LoadManager before LoadingScene is loaded with a
        // black fade.
        LoadManager.SceneName = "LobbyScene";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    public void OnClickGoldPlusBtn()
    {

    }

    public void OnClickDiaPlusBtn()
    {

    }

    public void OnClickOptionBtn()
    {
        // Shows a GOLD-type notice popup with a fixed message; the SNS button does the same.
        PopUpManager.Instance.ShowPopup(PopUpManager.PopupType.GOLD, null, "아직 준비중 입니다.");
    }

    public void OnClickSNSBtn()
    {
        PopUpManager.Instance.ShowPopup(PopUpManager.PopupType.GOLD, null, "아직 준비중 입니다.");
    }

  
    #endregion

    public void OnClickReadyBtn()
    {
    }
}
