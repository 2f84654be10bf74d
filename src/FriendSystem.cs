/*
 * Builds and maintains an NGUI friends screen with tab panels for the friend list, received
 * requests, sent requests, search results and a suggested-users panel. Server data comes back
 * through callbacks on `user`, and `ImportData` turns each JSON entry into an instantiated
 * `FriendItem` row under the grid of the matching tab. `dicFriend` tracks the rows of each tab,
 * and `iCountFriend` counts the friend-list rows against a cap of 30. Each row's buttons call
 * `btnReject`, `btnOk`, `btnCancel`, `btnDelete` or `btnInvite` by name. Those handlers send the
 * matching request, then move or destroy the row and update both structures.
 */
using System.Collections.Generic;
using UnityEngine;
using SimpleJSON;
public class FriendSystem : Page {

    /// <summary>
    /// Set by `Init` and used only to show popups, so `Init` must run before any handler that can
    /// show one.
    /// </summary>
    private SocialScene socialScene;

    /// <summary>
    /// Tab panels indexed by `(int)TAP`, so their Inspector order must follow the enum: LIST,
    /// RECEIVE, ADD, SEND, EQUALS.
    /// </summary>
    [SerializeField]
    private List<GameObject> goTap = new List<GameObject>();
    /// <summary>
    /// `Init` appends one grid per panel in `goTap` order, so `gridTap[(int)tap]` is that tab's
    /// grid only if this list is empty beforehand.
    /// </summary>
    [SerializeField]
    private List<UIGrid> gridTap = new List<UIGrid>();
    /// <summary>
    /// Its text is the search term read by `btnSearchF` and `changeSearch`.
    /// </summary>
    [SerializeField]
    private UILabel searchFriend;
    [SerializeField]
    private GameObject searchObject;
    /// <summary>
    /// Shows the friend count as "current / 30" and is rewritten whenever `iCountFriend` changes.
    /// </summary>
    [SerializeField]
    private UILabel inviteFriend;

    /// <summary>
    /// Rises when `ImportData` builds a LIST row or `btnOk` accepts a request, and falls in
    /// `btnDelete`. `btnOk` and `btnInvite` check it against the cap of 30.
    /// </summary>
    private int iCountFriend = 0;
    /// <summary>
    /// Last submitted search text, so pressing search again with unchanged text does nothing.
    /// </summary>
    private string strSearchFriend = string.Empty;
    /// <summary>
    /// Rows per tab. A key is added only when its first row appears, which is why every access
    /// checks `ContainsKey` first.
    /// </summary>
    private Dictionary<TAP, List<FriendItem>> dicFriend = new Dictionary<TAP, List<FriendItem>>();
    /// <summary>
    /// Row prefab loaded in `Init` and cloned for every new row by `ImportData`.
    /// </summary>
    private GameObject goFriend;
    

    /// <summary>
    /// Must run before any other method here, because it fills `gridTap`, loads the prefab and sets
    /// `socialScene`, and the two server requests it starts use all three.
    /// </summary>
    public void Init(SocialScene _socialScene)
    {
        base.Init();
        socialScene = _socialScene;
        for(int i = 0; i < goTap.Count; i++)
        {
            // Each panel's grid is found by the child name "Grid" under that panel.
            gridTap.Add(DefineClass.FindChildOfName(goTap[i].transform, "Grid").GetComponent<UIGrid>());
        }
        goFriend = Resources.Load("Prefabs/Friend_Item") as GameObject;
        searchObject.SetActive(false);
        // Starts the label at zero; `ImportData` raises it as friend-list rows arrive from
        // `RefreshData`.
        inviteFriend.text = "등록된 친구 : 0 / 30";
        RefreshData();
        AddEqualsUI();
    }
    /// <summary>
    /// Clones the prefab, fills its sprites and labels from `data`, and wires all five buttons to
    /// this component with the row as the argument. It then shows the buttons for `tapType`,
    /// parents the row under that tab's grid and returns it. The caller must store the result in
    /// `dicFriend`.
    /// </summary>
    private FriendItem ImportData(JSONNode data, TAP tapType)
    {
        string date = string.Empty;
        string face = string.Empty;
        string rate = string.Empty;
        string type = string.Empty;

        // Fields missing from `data` leave these strings empty, and the sprites and labels then
        // get empty text.
        DataParserFriend(data, ref date, ref face, ref rate, ref type);

        GameObject FriendObject = Instantiate(goFriend, Vector3.zero, Quaternion.identity) as GameObject;
        FriendItem friend = FriendObject.GetComponent<FriendItem>();
        // For entries from `RefreshData`, `user_id` is this player's id and `friend_id` is the
        // other user. `RefreshData` and `UpdateData` match rows by `friend_id`.
        friend.user_id = data["user_id"].Value;
        friend.friend_id = data["friend_id"].Value;
        friend.tapType = tapType;
        friend.FaceImage = DefineClass.FindChildOfName(FriendObject.transform, "Face").GetComponent<UISprite>();
        friend.FaceImage.spriteName = face;
        friend.RateImage = DefineClass.FindChildOfName(FriendObject.transform, "Back_OutLine").GetComponent<UISprite>();
        friend.RateImage.spriteName = rate;
        friend.TypeImage = DefineClass.FindChildOfName(FriendObject.transform, "Type").GetComponent<UISprite>();
        friend.TypeImage.spriteName = type;

        friend.level = DefineClass.FindChildOfName(FriendObject.transform, "Level").GetComponent<UILabel>();
        friend.level.text = data["user_character_lv"].Value;
        friend.date = DefineClass.FindChildOfName(FriendObject.transform, "Date").GetComponent<UILabel>();
        friend.date.text = date;

        friend.name = DefineClass.FindChildOfName(FriendObject.transform, "Name").GetComponent<UILabel>();
        // For example, a `user_lv` of 12 gives "Lv12 " followed by the nickname.
        friend.name.text = "Lv" + data["user_lv"].Value + " " + data["user_nickname"].Value;

        // All five buttons start hidden; the tab branch below turns on only the ones that tab
        // uses.
        friend.goReject = DefineClass.FindChildOfName(FriendObject.transform, "reject").gameObject; 
        friend.goReject.SetActive(false);
        friend.goOK = DefineClass.FindChildOfName(FriendObject.transform, "ok").gameObject;
        friend.goOK.SetActive(false);
        friend.goCancel = DefineClass.FindChildOfName(FriendObject.transform, "cancel").gameObject;
        friend.goCancel.SetActive(false);
        friend.goDel = DefineClass.FindChildOfName(FriendObject.transform, "del").gameObject;
        friend.goDel.SetActive(false);
        friend.goInvite = DefineClass.FindChildOfName(FriendObject.transform, "invite").gameObject;
        friend.goInvite.SetActive(false);

        //Reject Click
        EventDelegate ed1 = new EventDelegate(this, "btnReject");
        // NGUI's `EventDelegate` finds the handler by its method name as a string, so renaming a
        // `btn...` method silently breaks the binding. `parameters[0]` carries this row, so the
        // handler knows which row was clicked. The same five bindings stay on the row when it
        // later moves between tabs.
        EventDelegate.Parameter ep1 = new EventDelegate.Parameter();
        ep1.obj = friend;
        ed1.parameters[0] = ep1;
        EventDelegate.Add(friend.goReject.GetComponent<SubEventTrigger>().onButtonDelegate, ed1);
        //OK Click
        ed1 = new EventDelegate(this, "btnOk");
        ep1 = new EventDelegate.Parameter();
        ep1.obj = friend;
        ed1.parameters[0] = ep1;
        EventDelegate.Add(friend.goOK.GetComponent<SubEventTrigger>().onButtonDelegate, ed1);
        //Cancel Click
        ed1 = new EventDelegate(this, "btnCancel");
        ep1 = new EventDelegate.Parameter();
        ep1.obj = friend;
        ed1.parameters[0] = ep1;
        EventDelegate.Add(friend.goCancel.GetComponent<SubEventTrigger>().onButtonDelegate, ed1);
        //Delete Click
        ed1 = new EventDelegate(this, "btnDelete");
        ep1 = new EventDelegate.Parameter();
        ep1.obj = friend;
        ed1.parameters[0] = ep1;
        EventDelegate.Add(friend.goDel.GetComponent<SubEventTrigger>().onButtonDelegate, ed1);
        //Invite Click
        ed1 = new EventDelegate(this, "btnInvite");
        ep1 = new EventDelegate.Parameter();
        ep1.obj = friend;
        ed1.parameters[0] = ep1;
        EventDelegate.Add(friend.goInvite.GetComponent<SubEventTrigger>().onButtonDelegate, ed1);

        // Only the LIST branch changes the friend count. ADD and EQUALS rows both show the invite
        // button, and a `tapType` outside the enum leaves the row unparented with every button
        // hidden.
        if (tapType.Equals(TAP.LIST))
        {
            friend.goDel.SetActive(true);
            DefineClass.ParentChildObj(gridTap[(int)TAP.LIST].gameObject, FriendObject);
            gridTap[(int)TAP.LIST].enabled = true;
            // Counts every LIST row built here, including rows loaded at startup by `RefreshData`.
            iCountFriend++;
            inviteFriend.text = "등록된 친구 : " + iCountFriend.ToString() + " / 30";
        }
        else if (tapType.Equals(TAP.RECEIVE))
        {
            friend.goReject.SetActive(true);
            friend.goOK.SetActive(true);
            DefineClass.ParentChildObj(gridTap[(int)TAP.RECEIVE].gameObject, FriendObject);
            gridTap[(int)TAP.RECEIVE].enabled = true;
        }
        else if (tapType.Equals(TAP.ADD))
        {
            friend.goInvite.SetActive(true);
            DefineClass.ParentChildObj(gridTap[(int)TAP.ADD].gameObject, FriendObject);
            gridTap[(int)TAP.ADD].enabled = true;
        }
        else if (tapType.Equals(TAP.SEND))
        {
            friend.goCancel.SetActive(true);
            DefineClass.ParentChildObj(gridTap[(int)TAP.SEND].gameObject, FriendObject);
            gridTap[(int)TAP.SEND].enabled = true;
        }
        else if (tapType.Equals(TAP.EQUALS))
        {
            friend.goInvite.SetActive(true);
            DefineClass.ParentChildObj(gridTap[(int)TAP.EQUALS].gameObject, FriendObject);
            gridTap[(int)TAP.EQUALS].enabled = true;
        }

        return friend;
    }

    /// <summary>
    /// Reuses an existing row for fresh data. It rewrites the ids, sprites and labels, then resets
    /// the buttons for `tapType`, but it neither reparents the row nor changes its stored
    /// `tapType`.
    /// </summary>
    private FriendItem UpdateData(FriendItem friendObject, JSONNode data, TAP tapType)
    {
        string date = string.Empty;
        string face = string.Empty;
        string rate = string.Empty;
        string type = string.Empty;

        DataParserFriend(data, ref date, ref face, ref rate, ref type);

        friendObject.user_id = data["user_id"].Value;
        friendObject.friend_id = data["friend_id"].Value;
        friendObject.FaceImage.spriteName = face;
        friendObject.RateImage.spriteName = rate;
        friendObject.TypeImage.spriteName = type;
        friendObject.level.text = data["user_character_lv"].Value;
        friendObject.date.text = date;
        friendObject.name.text = "Lv" + data["user_lv"].Value + " " + data["user_nickname"].Value;
        // Also re-enables the grid for the LIST, RECEIVE and SEND tabs.
        btnChangeObject(friendObject, tapType);
        return friendObject;
    }

    /// <summary>
    /// Fills the EQUALS tab with at most six suggested users from `Get_Equals_Friend`. Unlike
    /// `RefreshData`, it does no duplicate check.
    /// </summary>
    private void AddEqualsUI()
    {
        // Counts the entries looked at. For a reply of 10 entries, entries 1 to 6 are imported and
        // the seventh hits the `count > 6` break.
        int count = 0;
        
        user.Get_Equals_Friend((data) => {
           if(data != null)
           {
               for (int i = 0; i < data.Count; i++)
               {
                   count++;
                   if(count > 6)
                   {
                       break;
                   }
                   if(dicFriend.ContainsKey(TAP.EQUALS))
                   {
                       // Stops early if the tab already holds six rows, for example when this
                       // method runs a second time.
                       if (dicFriend[TAP.EQUALS].Count < 6)
                       {
                           dicFriend[TAP.EQUALS].Add(ImportData(data[i], TAP.EQUALS));
                       }
                       else
                       {
                           break;
                       }
                   }
                   else
                   {
                       List <FriendItem> friendData = new List<FriendItem>();
                       friendData.Add(ImportData(data[i], TAP.EQUALS));
                       // The first entry creates the EQUALS list; later entries go through the
                       // `ContainsKey` branch.
                       dicFriend.Add(TAP.EQUALS, new List<FriendItem>(friendData));
                   }
               }
           }
        });
    }
    //친구추천과 정보동기화 부분!
    private void RefreshData()
    {
        // Syncs the LIST, RECEIVE and SEND tabs from `Get_Refresh_Friend`. For each entry whose
        // type is "Send", "Receive" or "Friend" and whose `user_id` is this player, it updates the
        // existing row with the same `friend_id` or else builds a new one. `isNew` is set to true
        // when such a row is found, and it is reset before each search.
        bool isNew = false;
        user.Get_Refresh_Friend((data) =>
        {
            if(data != null)
            {
                for (int i = 0; i < data.Count; i++)
                {
                    // The type string picks the tab: "Send" goes to SEND, "Receive" to RECEIVE and
                    // "Friend" to LIST. Entries with any other type are skipped.
                    if (data[i]["type"].Value.Equals("Send"))
                    {
                        // Entries whose `user_id` is not this player's id are ignored.
                        if (data[i]["user_id"].Value.Equals(user.userId))
                        {
                            if (dicFriend.ContainsKey(TAP.SEND))
                            {
                                isNew = false;
                                // A linear search by `friend_id`, so calling this again refreshes
                                // rows in place instead of adding duplicates.
                                for (int j = 0; j < dicFriend[TAP.SEND].Count; j++)
                                {
                                    if (dicFriend[TAP.SEND][j].friend_id.Equals(data[i]["friend_id"].Value))
                                    {
                                        isNew = true;
                                        UpdateData(dicFriend[TAP.SEND][j], data[i], TAP.SEND);
                                        break;
                                    }
                                }
                                if (!isNew)
                                {
                                    dicFriend[TAP.SEND].Add(ImportData(data[i], TAP.SEND));
                                }
                            }
                            else
                            {
                                List<FriendItem> friendData = new List<FriendItem>();
                                friendData.Add(ImportData(data[i], TAP.SEND));
                                dicFriend.Add(TAP.SEND, new List<FriendItem>(friendData));
                            }
                        }
                    }
                    else if (data[i]["type"].Value.Equals("Receive"))
                    {
                        // Same lookup-or-create steps as the "Send" branch, applied to the RECEIVE
                        // tab.
                        if (data[i]["user_id"].Value.Equals(user.userId))
                        {
                            if (dicFriend.ContainsKey(TAP.RECEIVE))
                            {
                                isNew = false;
                                for (int j = 0; j < dicFriend[TAP.RECEIVE].Count; j++)
                                {
                                    if (dicFriend[TAP.RECEIVE][j].friend_id.Equals(data[i]["friend_id"].Value))
                                    {
                                        isNew = true;
                                        UpdateData(dicFriend[TAP.RECEIVE][j], data[i], TAP.RECEIVE);
                                        break;
                                    }
                                }
                                if (!isNew)
                                {
                                    dicFriend[TAP.RECEIVE].Add(ImportData(data[i], TAP.RECEIVE));
                                }
                            }
                            else
                            {
                                List<FriendItem> friendData = new List<FriendItem>();
                                friendData.Add(ImportData(data[i], TAP.RECEIVE));
                                dicFriend.Add(TAP.RECEIVE, new List<FriendItem>(friendData));
                            }
                        }
                    }
                    else if (data[i]["type"].Value.Equals("Friend"))
                    {
                        // Same steps for the LIST tab. New rows built here also raise
                        // `iCountFriend` through `ImportData`.
                        if (data[i]["user_id"].Value.Equals(user.userId))
                        {
                            if (dicFriend.ContainsKey(TAP.LIST))
                            {
                                isNew = false;
                                for (int j = 0; j < dicFriend[TAP.LIST].Count; j++)
                                {
                                    if (dicFriend[TAP.LIST][j].friend_id.Equals(data[i]["friend_id"].Value))
                                    {
                                        isNew = true;
                                        UpdateData(dicFriend[TAP.LIST][j], data[i], TAP.LIST);
                                        break;
                                    }
                                }
                                if (!isNew)
                                {
                                    dicFriend[TAP.LIST].Add(ImportData(data[i], TAP.LIST));
                                }
                            }
                            else
                            {
                                List<FriendItem> friendData = new List<FriendItem>();
                                friendData.Add(ImportData(data[i], TAP.LIST));
                                dicFriend.Add(TAP.LIST, new List<FriendItem>(friendData));
                            }
                        }
                    }
                }
            }
        });
    }
    //버튼 클릭시 왼쪽 친구요청 거절
    public void btnReject(FriendItem friend)
    {
        // Rejects a received request. It sends the delete with no callback, then drops and
        // destroys the row at once, without waiting for the server.
        user.Set_Delete_Friend(friend.friend_id, null);
        if(dicFriend.ContainsKey(TAP.RECEIVE))
        {
            dicFriend[TAP.RECEIVE].Remove(friend);
        }
        Destroy(friend.gameObject);
        gridTap[(int)TAP.RECEIVE].enabled = true;
    }
    //버튼 클릭시 왼쪽 친구요청 승낙
    public void btnOk(FriendItem friend)
    {
        // At the cap of 30, it forces the counter to 30 and sends nothing to the server. If the
        // player confirms the popup, the request row is only removed locally.
        if (iCountFriend + 1 > 30)
        {
            iCountFriend = 30;
            socialScene.showPopup.Show("더 이상 친구를 등록할 수 없습니다",
                   delegate (bool ok) 
                   {
                       if(ok)
                       {
                           if (dicFriend.ContainsKey(TAP.RECEIVE))
                           {
                               dicFriend[TAP.RECEIVE].Remove(friend);
                           }
                           Destroy(friend.gameObject);
                       }
                   }, 
                   delegate (bool canel)
                   {
                   });
            return;
        }
        // The accept is sent with no callback. The row is then reparented from the RECEIVE grid to
        // the LIST grid, so both grids are re-enabled.
        user.Set_Active_Friend(friend.friend_id, null);
        DefineClass.ParentChildObj(gridTap[(int)TAP.LIST].gameObject, friend.gameObject);
        gridTap[(int)TAP.RECEIVE].enabled = true;
        gridTap[(int)TAP.LIST].enabled = true;
        // Gives the accepted row the same `user_id` shape as LIST rows loaded by `RefreshData`.
        friend.user_id = user.userId;
        if (dicFriend.ContainsKey(TAP.RECEIVE))
        {
            dicFriend[TAP.RECEIVE].Remove(friend);
        }
        if (dicFriend.ContainsKey(TAP.LIST))
        {
            dicFriend[TAP.LIST].Add(friend);
        }
        else
        {
            List<FriendItem> friendData = new List<FriendItem>();
            friendData.Add(friend);
            dicFriend.Add(TAP.LIST, new List<FriendItem>(friendData));
        }
        // Swaps the reject and accept buttons for the delete button.
        btnChangeObject(friend, TAP.LIST);
        iCountFriend++;
        inviteFriend.text = "등록된 친구 : " + iCountFriend.ToString() + " / 30";
    }
    //버튼 클릭시 오른쪽 친구요청 취소
    public void btnCancel(FriendItem friend)
    {
        // Cancels a sent request. Like `btnReject`, it removes the row locally right after
        // sending, with no callback.
        user.Set_Delete_Friend(friend.friend_id , null);
        if (dicFriend.ContainsKey(TAP.SEND))
        {
            dicFriend[TAP.SEND].Remove(friend);
        }
        Destroy(friend.gameObject);
        gridTap[(int)TAP.SEND].enabled = true;
    }
    //버튼 클릭시 왼쪽 친구 삭제
    public void btnDelete(FriendItem friend)
    {
         // Nothing is sent or removed until the player confirms the popup. The cancel callback is
         // empty.
         socialScene.showPopup.Show("친구 목록에서 삭제 하시겠습니까?.", 
         delegate (bool ok) 
         {
                if (ok)
                {
                    user.Set_Delete_Friend(friend.friend_id, null);
                    if (dicFriend.ContainsKey(TAP.LIST))
                    {
                        dicFriend[TAP.LIST].Remove(friend);
                    }
                    Destroy(friend.gameObject);
                    gridTap[(int)TAP.LIST].enabled = true;
                    // Undoes the increment made when this row joined LIST.
                    iCountFriend--;
                    inviteFriend.text = "등록된 친구 : " + iCountFriend.ToString() + " / 30";
                }
         }, 
         delegate (bool cancel) 
         {
         });
    }
    //버튼 클릭시 친구요청
    public void btnInvite(FriendItem friend)
    {
        // Sends a request from an ADD or EQUALS row. The same cap of 30 applies here even though
        // it counts current friends, not pending requests.
        if (iCountFriend + 1 > 30)
        {
            iCountFriend = 30;
            socialScene.showPopup.Show("더 이상 친구를 등록할 수 없습니다.", delegate (bool ok) 
            {
                if (ok)
                {
                    if (dicFriend.ContainsKey(TAP.ADD))
                    {
                        dicFriend[TAP.ADD].Remove(friend);
                    }
                    Destroy(friend.gameObject);
                }
            }, null);
            return;
        }
        // First asks the server about the relation with this user. Only "success" goes on to send
        // the request, and any reply not handled below does nothing.
        user.Get_Check_Friend(friend.user_id, 
            delegate (string Check) 
            {
                if (Check.Equals("success"))
                {
                    // Only a second "success" moves the row to SEND. A "full" reply shows a popup
                    // and leaves the row where it is.
                    user.Set_Send_Friend(friend.user_id,
                        delegate(string check) 
                        {
                            if (check.Equals("success"))
                            {
                                DefineClass.ParentChildObj(gridTap[(int)TAP.SEND].gameObject, friend.gameObject);
                                // The searched user's id moves into `friend_id` and this player's
                                // id into `user_id`. That is the same shape `RefreshData` gives
                                // SEND rows, so a later refresh finds this row by `friend_id`.
                                friend.friend_id = friend.user_id;
                                friend.user_id = user.userId;
                                // `tapType` still holds the row's origin, so it tells which list
                                // and grid the row came from.
                                if (friend.tapType.Equals(TAP.ADD))
                                {
                                    if (dicFriend.ContainsKey(TAP.ADD))
                                    {
                                        dicFriend[TAP.ADD].Remove(friend);
                                    }
                                    gridTap[(int)TAP.ADD].enabled = true;
                                }
                                else if(friend.tapType.Equals(TAP.EQUALS))
                                {
                                    if (dicFriend.ContainsKey(TAP.EQUALS))
                                    {
                                        dicFriend[TAP.EQUALS].Remove(friend);
                                    }
                                    gridTap[(int)TAP.EQUALS].enabled = true;
                                }
                                gridTap[(int)TAP.SEND].enabled = true;
                                
                                if (dicFriend.ContainsKey(TAP.SEND))
                                {
                                    dicFriend[TAP.SEND].Add(friend);
                                }
                                else
                                {
                                    List<FriendItem> friendData = new List<FriendItem>();
                                    friendData.Add(friend);
                                    dicFriend.Add(TAP.SEND, new List<FriendItem>(friendData));
                                }
                                // Swaps the invite button for the cancel button and re-enables the
                                // SEND grid.
                                btnChangeObject(friend, TAP.SEND);
                            }
                            else if(check.Equals("full"))
                            {
                                socialScene.showPopup.Show("상대방 친구목록이 꽉찼습니다.", delegate (bool ok) 
                                {
                                }, null);
                            }
                        });
                }
                else if (Check.Equals("Friend"))
                {
                    // The other known replies each show a popup for an existing relation or a bad
                    // id, and leave the row unchanged.
                    socialScene.showPopup.Show("이미 친구목록에 있습니다.", delegate (bool ok) 
                    {
                    }, null);
                }
                else if (Check.Equals("Send"))
                {
                    socialScene.showPopup.Show("이미 요청 목록에 있습니다.", delegate (bool ok) 
                    {
                    }, null);
                }
                else if (Check.Equals("Receive"))
                {
                    socialScene.showPopup.Show("이미 요청 받은 목록에 있습니다.", delegate (bool ok) 
                    {
                    }, null);
                }
                else if (Check.Equals("fail not friend_id"))
                {
                    socialScene.showPopup.Show("친구 ID 정보 오류.", delegate (bool ok)
                    {
                    }, null);
                }
            });
    }
    //버튼 클릭시 친구검색
    public void btnSearchF()
    {
        // The text is stored before the empty check. An empty search is remembered too, so
        // pressing search again with the same empty text returns at this first check, without the
        // popup.
        if(strSearchFriend.Equals(searchFriend.text))
        {
            return;
        }
        else
        {
            strSearchFriend = searchFriend.text;
        }
        
        if(searchFriend.text.Equals(string.Empty))
        {
            socialScene.showPopup.Show("검색어를 입력해 주세요.",
                   delegate (bool ok)
                   {
                   }, null);
            return;
        }
        // Old results are destroyed and cleared before the new request, so the ADD tab only ever
        // shows the latest result.
        if(dicFriend.ContainsKey(TAP.ADD))
        {
            for(int i = 0; i < dicFriend[TAP.ADD].Count; i++)
            {
                Destroy(dicFriend[TAP.ADD][i].gameObject);
            }
            dicFriend[TAP.ADD].Clear();
        }
       
        // A non-null reply is treated as one user node and becomes one ADD row. A null reply shows
        // a "no match" popup.
        user.Get_Find_Friend(searchFriend.text, delegate (JSONNode data) 
        {
            if(data != null)
            {
                if (dicFriend.ContainsKey(TAP.ADD))
                {
                    dicFriend[TAP.ADD].Add(ImportData(data, TAP.ADD));
                }
                else
                {
                    List<FriendItem> friendData = new List<FriendItem>();
                    friendData.Add(ImportData(data, TAP.ADD));
                    dicFriend.Add(TAP.ADD, new List<FriendItem>(friendData));
                }
            }
            else
            {
                socialScene.showPopup.Show("해당 검색어와 일치하는 유저가 없습니다.",
                    delegate (bool ok)
                    {
                    }, null);
            }
            
        });
        // The switch to the ADD panel happens right after the request is sent, not inside the
        // callback.
        goTap[(int)TAP.EQUALS].SetActive(false);
        goTap[(int)TAP.ADD].SetActive(true);
        gridTap[(int)TAP.ADD].enabled = true;
    }

    public void changeSearch()
    {
        // When the search box is cleared, this switches back to the suggestions panel. It leaves
        // `strSearchFriend` unchanged, so searching the same text again still returns early in
        // `btnSearchF`.
        if (searchFriend.text.Equals(string.Empty))
        {
            goTap[(int)TAP.EQUALS].SetActive(true);
            goTap[(int)TAP.ADD].SetActive(false);
            gridTap[(int)TAP.EQUALS].enabled = true;
        }
    }

    /// <summary>
    /// Turns `login_date` and `user_character` into the date text and the three sprite names. An
    /// empty field leaves its outputs untouched, so they stay as the caller's empty strings.
    /// </summary>
    private void DataParserFriend(JSONNode data, ref string date, ref string face, ref string rate, ref string type)
    {
        if (!data["login_date"].Value.Equals(string.Empty))
        {
            // Only two texts are possible: values of 1801 or more give one label, and anything
            // lower gives the other.
            if (data["login_date"].AsInt >= 1801)
            {
                date = "30일 전";
            }
            else
            {
                date = "1시간 전";
            }

        }
        if(!data["user_character"].Value.Equals(string.Empty))
        {  
            // Needs at least four parts separated by '_', or the indexing below throws. For
            // example, "x_7_D_R" gives the face "box_character_7b", the frame "rare_line" and the
            // type "tank_".
            string[] character = data["user_character"].Value.Split('_');
            face = "box_character_" + character[1];
            rate = "normel_line";
            // The fourth part adds a letter to the face and picks the frame. An unknown code
            // leaves the face without a suffix and keeps "normel_line".
            switch (character[3])
            {
                case "N":
                    face += "a";
                    rate = "normel_line";
                    break;
                case "R":
                    face += "b";
                    rate = "rare_line";
                    break;
                case "U":
                    face += "c";
                    rate = "hero_line";
                    break;
                case "L":
                    face += "d";
                    rate = "legend_line";
                    break;
            }
            // The third part picks the type sprite prefix. Any code other than D or S ends as
            // "dps_".
            type = "dps_";
            switch (character[2])
            {
                case "D":
                    type = "tank_";
                    break;
                case "S":
                    type = "healer_";
                    break;
                case "A":
                    type = "dps_";
                    break;
            }
        }
    }

    /// <summary>
    /// Values index `goTap` and `gridTap`, and they tag each row with the tab it was built for.
    /// </summary>
    public enum TAP : int
    {
        LIST = 0,
        RECEIVE,
        ADD,
        SEND,
        EQUALS,
    }

    /// <summary>
    /// Hides all five buttons, then shows the ones for `tapType`. The grid is re-enabled for LIST,
    /// RECEIVE and SEND, but not for ADD or EQUALS.
    /// </summary>
    private void btnChangeObject(FriendItem friend, TAP tapType)
    {
        friend.goDel.SetActive(false);
        friend.goReject.SetActive(false);
        friend.goOK.SetActive(false);
        friend.goCancel.SetActive(false);
        friend.goInvite.SetActive(false);

        if (tapType.Equals(TAP.LIST))
        {
            friend.goDel.SetActive(true);
            gridTap[(int)TAP.LIST].enabled = true;
        }
        else if (tapType.Equals(TAP.RECEIVE))
        {
            friend.goReject.SetActive(true);
            friend.goOK.SetActive(true);
            gridTap[(int)TAP.RECEIVE].enabled = true;
        }
        else if (tapType.Equals(TAP.ADD) || tapType.Equals(TAP.EQUALS))
        {
            // ADD and EQUALS rows share the invite button, so `btnInvite` serves both tabs.
            friend.goInvite.SetActive(true);
        }
        else if (tapType.Equals(TAP.SEND))
        {
            friend.goCancel.SetActive(true);
            gridTap[(int)TAP.SEND].enabled = true;
        }
    }

    /// <summary>
    /// 탭 버튼 누를시 해당 탭 오브젝트만 활성화 비활성화 시킴
    /// </summary>
    public void btnTap(Transform tapType)
    {
        // Hides every panel and the search box, then shows one panel chosen by the clicked
        // button's GameObject name.
        for(int i = 0; i < goTap.Count; i ++)
        {
            goTap[i].SetActive(false);
        }
        searchObject.SetActive(false);
        TAP getTap = TAP.LIST;

        if (tapType.name.Equals("LIST"))
        {
            getTap = TAP.LIST;
        }
        else if (tapType.name.Equals("RECEIVE"))
        {
            getTap = TAP.RECEIVE;
        }
        else if (tapType.name.Equals("SEND"))
        {
            getTap = TAP.SEND;
        }
        else if (tapType.name.Equals("ADD"))
        {
            // The "ADD" button opens the EQUALS suggestions panel together with the search box.
            // The ADD panel itself only opens through `btnSearchF`.
            getTap = TAP.EQUALS;
            searchObject.SetActive(true);
        }
        // A button name that matches none of the checks falls back to the LIST panel.
        goTap[(int)getTap].SetActive(true);
    }
    
}
