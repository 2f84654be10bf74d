/*
 * Drives the lobby's world map and the per-episode stage maps, built on NGUI sprites and tweens.
 * On Awake, EpisodeInit finds the episode buttons and the MapEp_ stage maps by name and spaces the
 * maps 1080 units apart. It also marks stages cleared, current or untouched from
 * Constants.MAX_EP_STAGE. Touching an episode button goes through TouchMap and GetButtonCorou,
 * which record the chosen index in NextCnt and slide that episode's map into view. A stage click
 * then uses NextCnt to label the stage window and save the choice to PlayerPrefs, and
 * StageInfoButtons copies those prefs into ServerData before advancing LobbyManager's page.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class MapControl : MonoBehaviour
{
    public GameObject WorldMapRoot;
    public GameObject _MapepisodeRoot;
    /// <summary>
    /// The "Episode" child of WorldMapRoot, whose Episode_i children are the episode buttons.
    /// </summary>
    private GameObject _episodeRoot;
    /// <summary>
    /// Index of the highest open episode, 0-based; EpisodeInit replaces this default, and
    /// GetButtonCorou scans Episode_arr up to and including it.
    /// </summary>
    private int OpenEpisode = 3;
    /// <summary>
    /// Counts the MapEp_ children of _MapepisodeRoot; EpisodeInit leaves MaxEpCnt equal to it.
    /// </summary>
    private int MapEpCnt;
    private int LastMapEpCnt;
    private int MaxEpCnt;
    /// <summary>
    /// 0-based index of the episode last opened from the world map; OnclickedStage adds 1 for the
    /// labels and saved values.
    /// </summary>
    private int NextCnt;
    /// <summary>
    /// Set through SetBatchSave; when true, Next_Button on page 4 asks for confirmation before
    /// leaving.
    /// </summary>
    private bool IsChange;
    private List<GameObject> Episode_arr = new List<GameObject>();
    private List<GameObject> EpisodeMap_arr = new List<GameObject>();
    private GameObject[,] StageObject_arr = new GameObject[4, 35]; //X:에피소드 갯수, Y:스테이지 갯수
    /// <summary>
    /// Number of Stage_ children in each episode map, indexed by episode.
    /// </summary>
    private int[] Stage_arr = new int[35];
    public StageWindows stageInfos;

    private void Awake()
    {
        EpisodeInit();
    }

    public void SetBatchSave(bool save)
    {
        IsChange = save;
    }

    /// <summary>
    /// TouchMapOut sets mouseoverout true, which stops GetButtonCorou from opening the held
    /// episode; TouchMapObj is the button currently held.
    /// </summary>
    private bool mouseoverout;
    private GameObject TouchMapObj;
    private int MapOriginDepth;
    private int MapLineOriginDepth;

    public void TouchMapOut()
    {
        mouseoverout = true;
        if (TouchMapObj != null)
        {
            // From and to are both unit scale, so the held button returns to normal size within
            // 0.1 s.
            var m_TweenScale = TweenScale.Begin(TouchMapObj, 0.1f, new Vector3(1f, 1f, 1f));
            m_TweenScale.from = new Vector3(1f, 1f, 1f);
            m_TweenScale.to = new Vector3(1f, 1f, 1f);
            m_TweenScale.duration = 0.1f;
            m_TweenScale.delay = 0;
            m_TweenScale.method = UITweener.Method.EaseInOut;

            // Hides the highlight line and puts both sprites back at the saved depths before the
            // reference is dropped.
            TouchMapObj.transform.Find("showLine").gameObject.SetActive(false);
            TouchMapObj.GetComponent<UISprite>().depth = MapOriginDepth;
            TouchMapObj.transform.Find("showLine").gameObject.GetComponent<UISprite>().depth = MapLineOriginDepth;
            TouchMapObj = null;
        }
    }

    public void TouchMap(GameObject obj)

    {
        // Only the first touch is kept; a second touch while one is held keeps the earlier object
        // but still starts the coroutine.
        if (TouchMapObj == null)
        {
            TouchMapObj = obj;
            mouseoverout = false;
        }

        // StartCoroutine runs the body up to its first yield at once, so the episode match and the
        // hiding of WorldMapRoot happen within this call.
        StartCoroutine(GetButtonCorou());
    }

    public IEnumerator GetButtonCorou()
    {
        if (TouchMapObj != null)
        {
            if (mouseoverout == false)
            {
                // Matches by name against buttons 0 through OpenEpisode; with OpenEpisode 1, only
                // Episode_0 and Episode_1 can open here.
                for (int i = 0; i < OpenEpisode + 1; i++)
                {
                    if (Episode_arr[i].name.Equals(TouchMapObj.name))
                    {
                        LobbyManager.Instance.NextPage();
                        NextCnt = i;
                        MapEpisodeSetting(TouchMapObj);
                    }
                }
            }
        }
        // Runs whether or not an episode matched, so every call hides the world map.
        WorldMapRoot.SetActive(false);

        // Nothing follows the wait, so it only delays the coroutine's end.
        yield return new WaitForSeconds(0.5f);
    }

    private int staginttemp;

    /// <summary>
    /// Same as TouchMap without recording a touched object; it acts on whatever TouchMapObj and
    /// mouseoverout already hold.
    /// </summary>
    public void GetButton()
    {
        StartCoroutine(GetButtonCorou());
    }

    private void EpisodeInit()
    {
        _episodeRoot = WorldMapRoot.transform.Find("Episode").gameObject;
        for (int i = 0; i < _MapepisodeRoot.transform.childCount; i++)
        {
            // The length check keeps Substring(0, 6) from throwing on shorter names; only children
            // starting with MapEp_ are counted.
            if (_MapepisodeRoot.transform.GetChild(i).name.Length > 5 &&
                _MapepisodeRoot.transform.GetChild(i).name.Substring(0, 6) == "MapEp_")
            {
                MapEpCnt++;
                MaxEpCnt = MapEpCnt;
            }
        }

        for (int i = 0; i < MaxEpCnt; i++)
        {
            // Episode_i and MapEp_i are looked up by index, so both sets must be numbered from 0
            // without gaps; each map shifts right by i * 1080, e.g. MapEp_2 by 2160.
            Episode_arr.Add(_episodeRoot.transform.Find("Episode_" + i).gameObject);
            EpisodeMap_arr.Add(_MapepisodeRoot.transform.Find("MapEp_" + i).gameObject);
            EpisodeMap_arr[i].transform.localPosition = new Vector2(EpisodeMap_arr[i].transform.localPosition.x + i * 1080,
                EpisodeMap_arr[i].transform.localPosition.y);
        }

        for (int i = 0; i < MaxEpCnt; i++)
        {
            for (int j = 0; j < EpisodeMap_arr[i].transform.childCount; j++)
            {
                if (EpisodeMap_arr[i].transform.GetChild(j).name.Length > 5 &&
                    EpisodeMap_arr[i].transform.GetChild(j).name.Substring(0, 6) == "Stage_")
                {
                    Stage_arr[i]++;
                }
            }
        }

        // Caches Stage_0 through Stage_(n-1) per episode, so stage numbering must also be
        // contiguous; the array bounds allow 4 episodes of 35 stages.
        for (int i = 0; i < MapEpCnt; i++)
        {
            for (int j = 0; j < Stage_arr[i]; j++)
            {
                StageObject_arr[i, j] = EpisodeMap_arr[i].transform.Find("Stage_" + j).gameObject;
            }
        }

        // Character 0 is taken as the episode digit and everything from index 2 as the stage,
        // skipping the character at index 1; both are 0-based, since the loops below use them
        // directly as Stage_ indices.
        var strnum = Constants.MAX_EP_STAGE.Substring(0, 1); // 에피소드번호 추출
        var stanum = Constants.MAX_EP_STAGE.Substring(2); // 스테이지 번호 추출
        var intnum = int.Parse(strnum); // 에피소드번호 int 반환
        var intnum2 = int.Parse(stanum); // 스테이지 번호 int 반환
        OpenEpisode = intnum; // 현재 오픈 된 에피소드 번호 설정
        // Episodes after the open one lose their collider and show Lock; an open episode of 2 or
        // more locks nothing here.
        if (OpenEpisode.Equals(0)) // 최대 에피가 첫 번째 에피 이면.
        {
            Episode_arr[1].GetComponent<BoxCollider2D>().enabled = false;
            Episode_arr[1].transform.Find("Lock").gameObject.SetActive(true);
            Episode_arr[2].GetComponent<BoxCollider2D>().enabled = false;
            Episode_arr[2].transform.Find("Lock").gameObject.SetActive(true);
        }
        else if (OpenEpisode.Equals(1)) //e최대 에피가 두번째 에피 이면
        {
            Episode_arr[2].GetComponent<BoxCollider2D>().enabled = false;
            Episode_arr[2].transform.Find("Lock").gameObject.SetActive(true);
        }

        // Each branch first marks all 35 stages of every earlier episode Clear, then walks the
        // open episode's stages 0 through intnum2, clearing stage j-1 and making j current. For
        // intnum2 = 2, Stage_0 and Stage_1 end Clear and Stage_2 Nowstage; later stages keep their
        // scene state.
        if (intnum == 0)
        {
            for (int j = 0; j <= intnum2; j++)
            {
                // When j reaches MAX_EPISODE_1_STAGE, stage j-1 is cleared and no stage is made
                // current.
                if (Constants.MAX_EPISODE_1_STAGE == j)
                {
                    EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Nowstage")
                        .gameObject.SetActive(false);
                    EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Clear")
                        .gameObject.SetActive(true);
                    EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Lock")
                        .gameObject.SetActive(false);
                }
                else
                {
                    // At j = 0 there is no previous stage, so Stage_0 only becomes current.
                    if (j - 1 < 0)
                    {
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Nowstage")
                            .gameObject.SetActive(true);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Clear")
                            .gameObject.SetActive(false);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Lock")
                            .gameObject.SetActive(false);
                    }
                    else
                    {
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Nowstage")
                            .gameObject.SetActive(false);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Clear")
                            .gameObject.SetActive(true);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Lock")
                            .gameObject.SetActive(false);

                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Nowstage")
                            .gameObject.SetActive(true);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Clear")
                            .gameObject.SetActive(false);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Lock")
                            .gameObject.SetActive(false);
                    }
                }
            }
        }
        else if (intnum == 1)
        {
            // Once episode 1 is open, all 35 stages of episode 0 show Clear, so MapEp_0 must have
            // Stage_0 through Stage_34.
            for (int j = 0; j < 35; j++)
            {
                EpisodeMap_arr[0].transform.Find("Stage_" + j).Find("Nowstage")
                    .gameObject.SetActive(false);
                EpisodeMap_arr[0].transform.Find("Stage_" + j).Find("Clear")
                    .gameObject.SetActive(true);
                EpisodeMap_arr[0].transform.Find("Stage_" + j).Find("Lock")
                    .gameObject.SetActive(false);
            }

            for (int j = 0; j <= intnum2; j++)
            {
                if (Constants.MAX_EPISODE_1_STAGE == j)
                {
                    EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Nowstage")
                        .gameObject.SetActive(false);
                    EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Clear")
                        .gameObject.SetActive(true);
                    EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Lock")
                        .gameObject.SetActive(false);
                }
                else
                {
                    if (j - 1 < 0)
                    {
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Nowstage")
                            .gameObject.SetActive(true);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Clear")
                            .gameObject.SetActive(false);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Lock")
                            .gameObject.SetActive(false);
                    }
                    else
                    {
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Nowstage")
                            .gameObject.SetActive(false);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Clear")
                            .gameObject.SetActive(true);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Lock")
                            .gameObject.SetActive(false);

                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Nowstage")
                            .gameObject.SetActive(true);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Clear")
                            .gameObject.SetActive(false);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Lock")
                            .gameObject.SetActive(false);
                    }
                }
            }
        }
        else if (intnum == 2)
        {
            // With episode 2 open, both earlier maps are fully cleared and need 35 Stage_ children
            // each.
            for (int j = 0; j < 35; j++)
            {
                EpisodeMap_arr[0].transform.Find("Stage_" + j).Find("Nowstage")
                    .gameObject.SetActive(false);
                EpisodeMap_arr[0].transform.Find("Stage_" + j).Find("Clear")
                    .gameObject.SetActive(true);
                EpisodeMap_arr[0].transform.Find("Stage_" + j).Find("Lock")
                    .gameObject.SetActive(false);

                EpisodeMap_arr[1].transform.Find("Stage_" + j).Find("Nowstage")
                    .gameObject.SetActive(false);
                EpisodeMap_arr[1].transform.Find("Stage_" + j).Find("Clear")
                    .gameObject.SetActive(true);
                EpisodeMap_arr[1].transform.Find("Stage_" + j).Find("Lock")
                    .gameObject.SetActive(false);
            }

            for (int j = 0; j <= intnum2; j++)
            {
                if (Constants.MAX_EPISODE_1_STAGE == j)
                {
                    EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Nowstage")
                        .gameObject.SetActive(false);
                    EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Clear")
                        .gameObject.SetActive(true);
                    EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Lock")
                        .gameObject.SetActive(false);
                }
                else
                {
                    if (j - 1 < 0)
                    {
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Nowstage")
                            .gameObject.SetActive(true);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Clear")
                            .gameObject.SetActive(false);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Lock")
                            .gameObject.SetActive(false);
                    }
                    else
                    {
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Nowstage")
                            .gameObject.SetActive(false);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Clear")
                            .gameObject.SetActive(true);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + (j - 1)).Find("Lock")
                            .gameObject.SetActive(false);

                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Nowstage")
                            .gameObject.SetActive(true);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Clear")
                            .gameObject.SetActive(false);
                        EpisodeMap_arr[intnum].transform.Find("Stage_" + j).Find("Lock")
                            .gameObject.SetActive(false);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Plays the theme for the EpisodeNum pref, which OnclickedStage writes; values other than 1 to
    /// 3 leave the BGM unchanged. It then lays out all maps relative to the chosen one.
    /// </summary>
    private void MapEpisodeSetting(GameObject ChoiceEpisode)
    {
        int EpisodeNum = PlayerPrefs.GetInt("EpisodeNum");
        //episode BGM 설정.
        if (EpisodeNum == 1)
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlayBGM("sound_ep_01_theme", true);
        else if (EpisodeNum == 2)
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlayBGM("sound_ep_02_theme", true);
        else if (EpisodeNum == 3)
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlayBGM("sound_ep_03_theme", true);

        // Skips the 8 characters of "Episode_", so Episode_2 gives 2. With 2 chosen, MapEp_2 sits
        // at x 0, MapEp_1 at -1080 and MapEp_0 at -2160, replacing the offsets set in EpisodeInit.
        var EpisodeNumber = int.Parse(ChoiceEpisode.name.Substring(8));
        for (int i = 0; i < MaxEpCnt; i++)
        {
            EpisodeMap_arr[i].SetActive(true);
            EpisodeMap_arr[i].transform.localPosition = new Vector2((i - EpisodeNumber) * 1080,
                EpisodeMap_arr[i].transform.localPosition.y);
        }
    }

    public void OnclickedStage(GameObject obj)
    {
        stageInfos.gameObject.SetActive(true);
        // The digits after "Stage_" give the 0-based stage; with NextCnt 0 and Stage_4, the window
        // and prefs show 1-5.
        staginttemp = int.Parse(obj.name.Substring(6));
        var stageStr = string.Format("{0}{1}{2}", NextCnt + 1, "-", staginttemp + 1);
        stageInfos.SetInfos(stageStr, string.Empty);
        stageInfos.gameObject.transform.Find("StageInfo").Find("back").Find("EpStageNum_Label").GetComponent<UILabel>()
            .text = "에피소드" + (NextCnt + 1) + "-" + (staginttemp + 1);

        LobbyManager.Instance.NextPage();
        // Saved 1-based; StageInfoButtons and BatchSkip copy EpisodeNum and StageNum into
        // ServerData, and MapEpisodeSetting picks the BGM from EpisodeNum.
        PlayerPrefs.SetString("EpisodeName", "에피소드" + (NextCnt + 1));
        PlayerPrefs.SetString("StageName", "스테이지" + (staginttemp + 1));
        PlayerPrefs.SetInt("EpisodeNum", (NextCnt + 1));
        PlayerPrefs.SetInt("StageNum", (staginttemp + 1));
    }

    public void StageInfoButtons(GameObject obj)
    {
        // Dispatches by button name; an unknown name, or CharStageNext_Button with fewer than 3
        // selections, ends in the cannot-start popup.
        if (obj.name == "Next_Button")
        {
            if (IsChange)
            {
                // Next stops for confirmation only on page 4 with unsaved changes; otherwise it
                // goes straight on.
                if (LobbyManager.Instance.GetPageCount().Equals(4))
                {
                    PopUpManager.Instance.ShowPopup(PopUp_Type.TW_NO,
                        null,
                        "진영배치가 저장되지 않았습니다. 그래도 진행 하시겠습니까?");
                    // BatchSkip is named as a string, so renaming that method breaks the confirm.
                    PopUpManager.Instance.TwoButOk_envent(this, "BatchSkip");
                    return;
                }
            }
            ServerData.NowMyEpisode = PlayerPrefs.GetInt("EpisodeNum");
            ServerData.NowMyStage = PlayerPrefs.GetInt("StageNum");
            LobbyManager.Instance.NextPage();   
        }
        else if (obj.name == "MainBack_btn")
        {
            LobbyManager.Instance.BackButton();
        }
        else if (obj.name == "Cancle_Button")
        {
            LobbyManager.Instance.BackButton();
        }
        else if (obj.name == "CharStageNext_Button" && IngameSeverManager.Instance.getSelectCnt() >= 3)
        {
            LobbyManager.Instance.NextPage();
        }
        else
        {
            PopUpManager.Instance.ShowPopup(PopUp_Type.OK, null, "게임을 시작할수 없습니다.");
        }
    }

    /// <summary>
    /// Confirm of the unsaved placement prompt: goes on with the saved party, dropping the placement.
    /// </summary>
    private void BatchSkip()
    {
        // Repeats the steps of the Next_Button path in StageInfoButtons, so changes there must be
        // mirrored here.
        ServerData.NowMyEpisode = PlayerPrefs.GetInt("EpisodeNum");
        ServerData.NowMyStage = PlayerPrefs.GetInt("StageNum");
        LobbyManager.Instance.NextPage();
    }
}
