/*
 * Drives the lobby scene with a page stack tracked by the integer PageCount, whose values follow
 * the Pages enum and decide which referenced panels are active. NextPage acts on the current page
 * and then increments the count. BackButton, BackStage and the Escape handler in Update decrement
 * it, and BackButton and Escape then rebuild the panels for the new value. Awake loads the user's
 * ability levels into GameData and finds CharStageinfoMgr on the MapControl object, which later
 * page changes rely on. Every scene button sets LoadManager.SceneName, usually also Type, and
 * loads LoadingScene with a black fade.
 */
using UnityEngine;
using System;

using LitJson;

public class LobbyManager : SceneClass
{
    //For Page Manage
    public int PageCount = 0;

    ////////////////////////////////
    // UI Components 알맞게 참조해주세요!
    public GameObject LobbyMenu;
    /// <summary>
    /// Panels shown and hidden by NextPage, PrevPage, the Escape handler and the page buttons; each
    /// must be assigned in the scene.
    /// </summary>
    public GameObject WorldMap;
    public GameObject _Episode;
    public GameObject _MapEpisode;
    public GameObject _StageWindow;
    public GameObject _StageInfo;
    public GameObject _CharStageInfo;
    public GameObject _CharItemChoiceinfo;
    ////////////////////////////////

    //For Singleton
    public static LobbyManager Instance;

    /// <summary>
    /// Initialised in Awake; the Escape handler uses it for the quit confirmation when backing out
    /// past the lobby page.
    /// </summary>
    public ShowPopup popup;

    private bool isClick;//중복처리를 위한 변수추가

    /// <summary>
    /// Looked up in Awake and used when returning to the StageInfo page and after the character
    /// inventory refresh.
    /// </summary>
    private CharStageinfoMgr charStageinfoMgr;

    public AbilityPopup ability;

    public tuto_Mgr _tutomgr;
    public GameObject help;

    public override void Awake()
    {
        base.Awake();

        Singleton<GameManager>.Instance.skelCutScene.Clear();
        ability.InitPopup();//특성POP InitButton 완료
        popup.InitPopup();

		// The Get_Ability callback below indexes user.allAbility, which Get_AllAbility is asked to
		// load first.
		user.Get_AllAbility ();
		user.Get_Ability (delegate(bool ok) {
			if (ok) {		
				// Every stat follows one pattern. A level above 0 selects that row's value: power
				// level 3 sets ability_power to allAbility[3]["power"]. A level of 0 or less gives
				// 0. Nothing is assigned when ok is false, so GameData keeps its earlier values.
				if (user.userAbility ["power"].AsInt > 0) {
					GameData.ability_power = user.allAbility [(int)user.userAbility ["power"].AsInt] ["power"].AsInt;
				} else {
					GameData.ability_power = 0;
				}
				if (user.userAbility ["agility"].AsInt > 0) {
					GameData.ability_agility = user.allAbility [(int)user.userAbility ["agility"].AsInt] ["agility"].AsInt;
				} else {
					GameData.ability_agility = 0;
				}
				if (user.userAbility ["intellect"].AsInt > 0) {
					GameData.ability_intellect = user.allAbility [(int)user.userAbility ["intellect"].AsInt] ["intellect"].AsInt;
				} else {
					GameData.ability_intellect = 0;
				}
				if (user.userAbility ["percent"].AsInt > 0) {
					GameData.ability_percent = user.allAbility [(int)user.userAbility ["percent"].AsInt] ["percent"].AsInt;
				} else {
					GameData.ability_percent = 0;
				}
				if (user.userAbility ["damage"].AsInt > 0) {
					GameData.ability_damage = user.allAbility [(int)user.userAbility ["damage"].AsInt] ["damage"].AsInt;
				} else {
					GameData.ability_damage = 0;
				}
				if (user.userAbility ["health"].AsInt > 0) {
					GameData.ability_health = user.allAbility [(int)user.userAbility ["health"].AsInt] ["health"].AsInt;
				} else {
					GameData.ability_health = 0;
				}
				if (user.userAbility ["defense"].AsInt > 0) {
					GameData.ability_defense = user.allAbility [(int)user.userAbility ["defense"].AsInt] ["defense"].AsInt;
				} else {
					GameData.ability_defense = 0;
				}
			}
		});
        // Any saved MaxEpStKey is removed every time the lobby awakes.
        if (PlayerPrefs.HasKey("MaxEpStKey"))
        {
            PlayerPrefs.DeleteKey("MaxEpStKey");
        }

        //싱글톤: 자주쓰는 API는 메모리에올려니에요~
        Instance = this;

        // GameObject.Find returns null if no active object is named MapControl, so the scene needs
        // one for this lookup to succeed.
        charStageinfoMgr = GameObject.Find("MapControl").GetComponent<CharStageinfoMgr>();

        //네이버 카페에서 들어왔다면
        if (PlayerPrefs.GetInt("NaverCafe") == 1)
        {
            // A NaverCafe flag of 1 opens the cafe home once; deleting the key stops it from
            // reopening on the next lobby load.
            GLink.sharedInstance().executeHome();
            PlayerPrefs.DeleteKey("NaverCafe");
        }

		// A missing Tuto key reads as "startTuto", so the help panel is shown on each lobby load
		// until some other value is saved under it.
		string isTuto = PlayerPrefs.GetString("Tuto", "startTuto");

	    if (isTuto.Equals("startTuto"))
	    {
	        bdFramework.coinDataManager.Help();
	    }
    }

    public int GetPageCount()//제일 초기 페이지 카운트는 0
    {
        return PageCount;
    }

    // Use this for initialization
    void Start()
    {
        soundManager.PlayBGM("sound_main_theme", true);
    }

    public void gotoAbility()
    {
        soundManager.PlaySFX("sound_button_01", false);
        PopUpManager.Instance.ShowPopup(2,null,"전투특성\n\n아직 준비중 입니다.",null,null,null,null);
    }

    public void BtnLeaderboard()
    {
        PopUpManager.Instance.ShowPopup(2,null,"리더보드\n아직 준비중 입니다.",null,null,null,null);
    }
    public void BtnPvP()
    {
        PopUpManager.Instance.ShowPopup(2,null,"PVP\n아직 준비중 입니다.",null,null,null,null);
    }
    public void BtnBlackSmith()
    {
        // Unlike BlackSmithButton, this leaves LoadManager.Type and
        // Constants.BlackSmithButtonsFlag at whatever they already hold; BtnAltar likewise leaves
        // Type untouched.
        bdFramework.coinDataManager.BoostOff();
        soundManager.PlaySFX("sound_button_01", false);
        LoadManager.SceneName = "Blacksmith";

        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }
    public void BtnAltar()
    {
        bdFramework.coinDataManager.BoostOff();
        soundManager.PlaySFX("sound_button_01", false);
        LoadManager.SceneName = "Altar";

        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }
    public void GotoPvP()
    {
        bdFramework.coinDataManager.BoostOff();
        soundManager.PlaySFX("sound_button_01", false);
        LoadManager.SceneName = "pvpScene";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    public void GotoWorldBoss()
    {
        bdFramework.coinDataManager.BoostOff();
        soundManager.PlaySFX("sound_button_01", false);
        LoadManager.SceneName = "worldboss";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    public void GotoLoby() {
        LoadManager.SceneName = "LobbyScene";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    /// <summary>
    /// Acts on the page being left, then increments PageCount. From Lobby (0) it refreshes the
    /// character inventory, swaps LobbyMenu for WorldMap and leaves the count at 1. From StageInfo
    /// (4) it loads GameScene.
    /// </summary>
    public void NextPage()//For next page button
    {
        soundManager.PlaySFX("sound_button_01", false);

        switch (PageCount)
        {
            case (int)Pages.Lobby:
                UserCharacterUpdate();
                LobbyMenu.SetActive(false);
                WorldMap.SetActive(true);
                bdFramework.coinDataManager.BoostOff();
                bdFramework.coinDataManager.OffObject();
                bdFramework.coinDataManager.OnObject(false);
                break;

            case (int)Pages.WorldMap:
                _Episode.SetActive(false);
                _MapEpisode.SetActive(true);
                break;

            case (int)Pages.Episode:
                _StageWindow.SetActive(true);
                _MapEpisode.SetActive(false);
                _StageInfo.SetActive(true);
                break;

            case (int)Pages.Stage:
                _StageInfo.SetActive(false);
                _CharStageInfo.SetActive(true);
                break;

            case (int)Pages.StageInfo:
                LoadManager.SceneName = "GameScene";
                LoadManager.Type = 1;
                Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
                break;

            // CharItem changes no panels, yet the count still rises; any value above CharItem
            // matches no case and only increments.
            case (int)Pages.CharItem:
                break;

            
        }

        PageCount += 1;
    }

    /// <summary>
    /// Lays out the page that PageCount now names, so it expects the count to be decremented first,
    /// as BackButton does.
    /// </summary>
    public void PrevPage()
    {
        switch (PageCount)
        {
            case (int)Pages.Lobby:
                LobbyMenu.SetActive(true);
                WorldMap.SetActive(false);

                break;

            case (int)Pages.WorldMap:
                LobbyMenu.SetActive(false);
                WorldMap.SetActive(true);
                _Episode.SetActive(true);
                _MapEpisode.SetActive(false);
                _StageWindow.SetActive(false);

                break;

            // _MapEpisode is turned off and then on again, so it ends up active.
            case (int)Pages.Episode:
                _StageWindow.SetActive(false);
                _MapEpisode.SetActive(false);
                _StageInfo.SetActive(false);
                _MapEpisode.SetActive(true);

            break;

            case (int)Pages.Stage:
                _StageInfo.SetActive(true);
                _CharStageInfo.SetActive(false);
            break;

            // charStageinfoMgr is reinitialised before its panel is shown again.
            case (int)Pages.StageInfo:
                charStageinfoMgr.Init();
                _CharStageInfo.SetActive(true);
                _CharItemChoiceinfo.SetActive(false);
                break;

            default: 
                break;
        }
    }

    /// <summary>
    /// The inventory request answers through a callback; the stage character list is refreshed only
    /// when the reply is "success", and any other reply is ignored.
    /// </summary>
    private void UserCharacterUpdate()
    {
        user.Get_inventory_character(delegate (string data) 
        {
            if (data.Equals("success"))
            {
                charStageinfoMgr.UserCharacterRefresh();
            }
        }
        );
    }

    /// <summary>
    /// Clamps at 0 before rebuilding, so pressing it on the lobby page just re-shows the lobby
    /// layout.
    /// </summary>
    public void BackButton()//For Back Button
    {
        soundManager.PlaySFX("sound_button_01", false);
        PageCount -= 1;
        if(PageCount < 0)
        {
            PageCount = 0;
        }

        PrevPage();
    }

    //메뉴 바 각 기능 함수구현 (해당 씬 넘어가기)
    public void CharButton()
    {
        soundManager.PlaySFX("sound_button_01", false);
        // Sets AltarButtonsFlag to 1, where AltarButton and InventoryButton set 0, before loading
        // the Character scene.
        Constants.AltarButtonsFlag = 1;//강제 캐릭터 구현
        LoadManager.SceneName = "Character";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    public void CharExitButton()
    {
        soundManager.PlaySFX("sound_button_01", false);
        LobbyMenu.SetActive(true);
    }

    public void PlayerInfoButton()
    {
        LobbyMenu.SetActive(false);
    }

    public void InAppButton()
    {
        soundManager.PlaySFX("sound_button_01", false);
        LoadManager.SceneName = "InApp";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    public void ItemButton()
    {

    }

    public void BlackSmithButton()
    {
        soundManager.PlaySFX("sound_button_01", false);

        Constants.BlackSmithButtonsFlag = 0;
        LoadManager.SceneName = "Blacksmith";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    public void AltarButton()
    {
        soundManager.PlaySFX("sound_button_01", false);
        Constants.AltarButtonsFlag = 0;
        LoadManager.SceneName = "Altar";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);

    }

    public void InventoryButton()
    {
        bdFramework.coinDataManager.BoostOff();
        soundManager.PlaySFX("sound_button_01", false);
        Constants.AltarButtonsFlag = 0;
        LoadManager.SceneName = "Inventory";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    public void PlayerInfoExitButton()
    {
        LobbyMenu.SetActive(true);
    }

    //월드맵과 맵 에피소드, 특정 에피소드의 스테이지 버튼

    public void WorldMapgetbutton()
    {
        // PageCount goes up by 2, so from the lobby (0) it lands on Episode (2). That is the same
        // value NextPage reaches after showing _MapEpisode, but this path skips the WorldMap page.
        soundManager.PlaySFX("sound_button_01", false);
        _Episode.SetActive(false);
        LobbyMenu.SetActive(false);
        _MapEpisode.SetActive(true);
        PageCount += 2;
    }

    /// <summary>
    /// Decrements once and sets the panels itself instead of calling PrevPage.
    /// </summary>
    public void BackStage()
    {
        soundManager.PlaySFX("sound_button_01", false);
        _StageWindow.SetActive(false);
        _MapEpisode.SetActive(true);
        PageCount--;


    }

    public void GotoGameScene()
    {
        soundManager.PlaySFX("sound_button_01", false);
        LoadManager.SceneName = "GameScene";
        LoadManager.Type = 1;
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }


    /// <summary>
    /// Escape is handled in priority order: open popups close first, then an active help panel, and
    /// only otherwise does the page go back one step.
    /// </summary>
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            if (gameManager.bdFramework.popupList.Count > 0)
            {
                ClosePopup(true);
            }
            else if(bdFramework.coinDataManager.help.activeSelf)
            {
                bdFramework.coinDataManager.help.SetActive(false);
                return;
            }
            else 
            {
                // The decrement happens before the check, so at Lobby (0) the count reaches -1 and
                // the quit prompt is shown instead of a page layout.
                PageCount -= 1;
                if (PageCount < (int)Pages.Lobby)
                {
                    // Confirming quits the application; declining resets PageCount from -1 back to
                    // 0.
                    popup.Show
                    ("게임을 종료하시겠습니까?", 
                        delegate (bool ok){Application.Quit();}, 
                        delegate (bool no){PageCount = 0;}
                    );
                    return;
                    
                }
                // These cases apply the same layouts as PrevPage for the same page values.
                switch (PageCount)
                {
                    case (int)Pages.Lobby:
                        Debug.Log("Lobby");
                        WorldMap.SetActive(false);
                        LobbyMenu.SetActive(true);
                        break;

                    case (int)Pages.WorldMap:
                        Debug.Log("WorldMap");
                        LobbyMenu.SetActive(false);
                        _MapEpisode.SetActive(false);
                        _StageWindow.SetActive(false);
                        WorldMap.SetActive(true);
                        _Episode.SetActive(true);
                        break;

                    case (int)Pages.Episode:
                        Debug.Log("Episode");
                        _StageWindow.SetActive(false);
                        _MapEpisode.SetActive(false);
                        _StageInfo.SetActive(false);
                        _MapEpisode.SetActive(true);
                        break;

                    case (int)Pages.Stage:
                        Debug.Log("Stage");
                        _CharStageInfo.SetActive(false);
                        _StageInfo.SetActive(true);
                        break;

                    case (int)Pages.StageInfo:
                        Debug.Log("StageInfo");
                        charStageinfoMgr.Init();
                        _CharItemChoiceinfo.SetActive(false);
                        _CharStageInfo.SetActive(true);
                        break;
                }
            }

        }
    }

    //나중에 추가들어갈시 Page번호 밀림을 대비하여 enum을 만듬 
    private enum Pages
    {
        /// <summary>
        /// Values run from 0 to 5 in declaration order, and PageCount is compared with them through
        /// int casts, so inserting a member renumbers every page after it.
        /// </summary>
        Lobby = 0,
        WorldMap,
        Episode,
        Stage,
        StageInfo,
        CharItem
    }
    ////////////////////////////////////////////////////////////////////////////////////
}
