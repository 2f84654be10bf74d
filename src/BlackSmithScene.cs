/*
 * Runs the blacksmith scene. On Awake it starts two independent loads: a callback chain that fills
 * the material count fields from the inventory, and a coroutine that sets up the panels and popups
 * and pulls the blacksmith data from the server. Child panels receive this scene in their Init
 * calls; its public fields hold the material counts and the isClick flag that the delayed popup
 * clears. Escape closes the top popup, then the info panel, and otherwise returns to the lobby
 * through the loading scene, as BtnBack does.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BlackSmithScene : SceneClass
{
    [SerializeField] UICamera camera;
    public BlackSmith main;
    public BlackSmith_Making making;
    public ShowPopup showPopup;
    public BlackSmith_Info info;

    public RankupPopup rank;
    public Rank_LevelUpPopup rank_Level;
    [HideInInspector] public bool isClick;

    string text;

    /// <summary>
    /// Material counts copied by GetMyItem; each stays 0 until its named item is found in the
    /// inventory, and mat_summonStone comes from ServerData instead.
    /// </summary>
    public int mat_summonStone, mat_1, mat_2, mat_3, mat_4, mat_5, mat_6, mat_7, mat_8, mat_9, mat_10, mat_11, mat_12, mat_13, mat_makingShorten, mat_smeltingShorten;

    public override void Awake()
    {
        base.Awake();
        
        // Runs alongside the coroutine below, so the material fields may be filled before or after
        // the panels finish their setup.
        Refresh();
        StartCoroutine(BasicSetting());
    }
    void Refresh()
    {
        // Weapon, armor and item inventories load one after another; each next request starts only
        // when the previous callback reports "success", and any other result ends the chain
        // without calling GetMyItem.
        user.Get_inventory_weapon((string weapon) =>
        {
            if (weapon.Equals("success"))
            {
                user.Get_inventory_armor((string armor) =>
                {
                    if (armor.Equals("success"))
                    {
                        user.Get_inventory_item((string item) =>{
                            if (item.Equals("success"))
                            {
                                GetMyItem();
                            }
                        });
                    }
                });
            }
        });
    }

    IEnumerator BasicSetting()
    {
        // The UI camera stays inactive until every panel has loaded its data, then is turned back
        // on as the last step.
        camera.gameObject.SetActive(false);
        
        showPopup.InitPopup();
        info.Init(this, user);
       
        rank.InitPopup(this);
        rank_Level.InitPopup(this);

        main.Init(this, user);
        making.Init(this, user);
        
        // Each yield waits for the whole request coroutine, so the four requests run strictly in
        // order before main.BasicSetting.
        yield return StartCoroutine(user.Get_BS_AllMaking());
        yield return StartCoroutine(user.Get_BS_RankUp());
        yield return StartCoroutine(user.Get_BS_IsMaking());
        yield return StartCoroutine(user.Get_BS_IsSmelting());
        
        main.BasicSetting();
        yield return StartCoroutine(user.Get_BS_Inventory());
        making.BasicSetting();
        info.BasicSetting();
        camera.gameObject.SetActive(true);
    }

    public void Delay_ShowPopup(string _text)
    {
        // Text is kept in a field because Invoke cannot pass arguments; a second call within 0.5
        // seconds replaces it, so both delayed popups show the later text.
        text = _text;
        Invoke("_Delay_ShowPopup", 0.5f);
    }
    void _Delay_ShowPopup()
    {
        showPopup.Show(text, (ok) =>
        {
            // isClick is cleared whichever way the popup is closed, since the callback ignores its
            // argument.
            isClick = false;
        }, null);
    }
    
    /// <summary>
    /// Converts a duration in seconds into the _useDia count in four bands, truncating to int: up
    /// to 60 gives 1, 1000 gives (int)(0.0053672316*940+1)=6, 7200 gives
    /// (int)(0.0028985508*3600+20)=30, and 90000 gives 265; zero or negative gives 0. Each band
    /// starts near where the previous one ends (1, 20, 260).
    /// </summary>
    public int GetUseDia(int _time)
    {
        int _useDia = 0;
        if (0 < _time && _time <= 60)
        {
            _useDia = 1;
        }
        else if (60 < _time && _time <= 3600)
        {
            _useDia = (int)(0.0053672316f * (_time - 60f) + 1f);
        }
        else if (3600 < _time && _time <= 86400)
        {
            _useDia = (int)(0.0028985508f * (_time - 3600f) + 20f);
        }
        else if (86400 < _time)
        {
            _useDia = (int)(0.0014274692f * (_time - 86400f) + 260f);
        }
        return _useDia;
    }
    private void GetMyItem()
    {
        mat_summonStone = ServerData.summoner;
        for (int i = 0; i < BeginsData.Instance._inventorData._item.Count; i++) {
            if (BeginsData.Instance._inventorData._item[i].name.Equals("철 광석"))
            {
                mat_1 = BeginsData.Instance._inventorData._item[i].count;
            }
            else if (BeginsData.Instance._inventorData._item[i].name.Equals("마법 가루"))
            {
                mat_2 = BeginsData.Instance._inventorData._item[i].count;
            }
            else if (BeginsData.Instance._inventorData._item[i].name.Equals("미스릴 광석"))
            {
                mat_3 = BeginsData.Instance._inventorData._item[i].count;
            }
            else if (BeginsData.Instance._inventorData._item[i].name.Equals("영혼의 파편"))
            {
                mat_4 = BeginsData.Instance._inventorData._item[i].count;
            }
            else if (BeginsData.Instance._inventorData._item[i].name.Equals("생명의 씨앗"))
            {
                mat_5 = BeginsData.Instance._inventorData._item[i].count;
            }else if (BeginsData.Instance._inventorData._item[i].name.Equals("화룡의 발톱"))
            {
                mat_6 = BeginsData.Instance._inventorData._item[i].count;
            }else if (BeginsData.Instance._inventorData._item[i].name.Equals("전류 방출 장치"))
            {
                mat_7 = BeginsData.Instance._inventorData._item[i].count;
            }else if (BeginsData.Instance._inventorData._item[i].name.Equals("생명의 꽃"))
            {
                mat_8 = BeginsData.Instance._inventorData._item[i].count;
            }else if (BeginsData.Instance._inventorData._item[i].name.Equals("화룡의 뿔"))
            {
                mat_9 = BeginsData.Instance._inventorData._item[i].count;
            }else if (BeginsData.Instance._inventorData._item[i].name.Equals("마법공학 코어"))
            {
                mat_10 = BeginsData.Instance._inventorData._item[i].count;
            }else if (BeginsData.Instance._inventorData._item[i].name.Equals("숲의 정수"))
            {
                mat_11 = BeginsData.Instance._inventorData._item[i].count;
            }else if (BeginsData.Instance._inventorData._item[i].name.Equals("불의 정수"))
            {
                mat_12 = BeginsData.Instance._inventorData._item[i].count;
            }else if (BeginsData.Instance._inventorData._item[i].name.Equals("번개의 정수"))
            {
                mat_13 = BeginsData.Instance._inventorData._item[i].count;
            }
            else if (BeginsData.Instance._inventorData._item[i].name.Equals("숫돌"))
            {
                mat_makingShorten = BeginsData.Instance._inventorData._item[i].count;
            }
            else if (BeginsData.Instance._inventorData._item[i].name.Equals("코크스"))
            {
                mat_smeltingShorten = BeginsData.Instance._inventorData._item[i].count;
            }
        }
    }
    
    public void BtnBack()
    {
        LoadManager.SceneName = "LobbyScene";
        LoadManager.Type = 1;
        SceneManager.Instance.LoadLevel("LoadingScene", null , SceneManager.Transition.FadeInOutBlack);
    }

    void Update()
    {
        if(Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameManager.bdFramework.popupList.Count > 0)
            {
                ClosePopup(true);
                isClick = false;
            }
            else if(info.gameObject.activeSelf)
            {
                info.Close();
            }
            else
            {
                LoadManager.SceneName = "LobbyScene";
                LoadManager.Type = 1;
                SceneManager.Instance.LoadLevel("LoadingScene", null , SceneManager.Transition.FadeInOutBlack);
            }
        }
    }
}
