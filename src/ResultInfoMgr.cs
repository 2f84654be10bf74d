/*
 * Runs a battle result screen. While Constants.ResultCheckFlag is set, Update rewrites the clear
 * time and total DPS labels from PlayerPrefs every frame. Tab methods switch between the attack
 * and damage contribution panels and their off-state button overlays. Replay and next-stage write
 * the stage choice into PlayerPrefs, clear the flag and load LoadingScene, which is told the
 * target scene through LoadManager.SceneName and Type. The isNextStage latch lets only one of
 * those two loads start per instance.
 */
using UnityEngine;

public class ResultInfoMgr : MonoBehaviour 
{
    public GameObject _DpsLabel;
    public GameObject _TimeLabel;
    public GameObject _ResultBattleInfo;
    public GameObject _Result;
    public GameObject _ResultItem;
    public GameObject _AttackInfo;
    public GameObject _DamageInfo;
    public GameObject _HealInfo;
    public GameObject _AttackButtonOff;
    public GameObject _DamageButtonOff;
    public GameObject _HealButtonOff;
    GameSceneManager _gameSceneMgr;
    bool isNextStage;
    
    int test = 0;

    public GameObject testchar;

    // Use this for initialization
    void Start () 
    {

    }

    /// <summary>
    /// 매니저 초기화.
    /// </summary>
    /// <param name="mgr"></param>
    public void Init(GameSceneManager mgr)
    {
        _gameSceneMgr = mgr;
    }

    // Update is called once per frame
    void Update () 
    {
        // The flag is set outside this class. Replay and next-stage clear it, so the labels stop
        // refreshing once a load begins.
        if(Constants.ResultCheckFlag == true)
        {
            InitDpsTime();
        }
    }

    /// <summary>
    /// 버튼 비활성화.
    /// </summary>
    void BattleInfoButtonAllfalse()
    {
        // Every off overlay is shown here, and each tab method then hides its own overlay, so only
        // the chosen tab button looks active.
        _AttackButtonOff.SetActive(true);
        _DamageButtonOff.SetActive(true);
        _HealButtonOff.SetActive(true);
    }

    /// <summary>
    /// 아이템 창 활성화.
    /// </summary>
    public void OnResultItem()
    {
        _ResultItem.SetActive(true);
    }

    /// <summary>
    /// 재전투.
    /// </summary>
    public void ReplayStage()
    {
        // isNextStage is only ever set to true in this class, so repeated clicks during the fade
        // cannot start a second load.
        if (!isNextStage)
        {
            isNextStage = true;
            PlayerPrefs.SetInt("EpisodeNum", GameData.NowEpisode);
            PlayerPrefs.SetInt("StageNum", GameData.NowStage);
            PlayerPrefs.SetString("EpisodeName", "에피소드" + GameData.NowEpisode);
            PlayerPrefs.SetString("StageName", "스테이지" + GameData.NowStage);
            Constants.ResultCheckFlag = false;
            LoadManager.SceneName = "GameScene";
            LoadManager.Type = 1;
            Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
        }
    }

    /// <summary>
    /// 다음 스테이지.
    /// </summary>
    public void NextStage()
    {
        if(!isNextStage)
        {
            isNextStage = true;
            int EpisodeNum = PlayerPrefs.GetInt("EpisodeNum");
            int StageNum = PlayerPrefs.GetInt("StageNum");
            // The new stage is based on the stored StageNum, not GameData. For example, a stored 3
            // becomes 4, and the episode keys stay unchanged.
            StageNum++;
            PlayerPrefs.SetInt("StageNum", StageNum);
            PlayerPrefs.SetString("StageName", "스테이지" + StageNum);

            Constants.ResultCheckFlag = false;

            LoadManager.SceneName = "GameScene";
            LoadManager.Type = 1;
            Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
        }
        
    }

    /// <summary>
    /// 로비로 간다.
    /// </summary>
    public void GoToLobby()
    {
        LoadManager.SceneName = "LobbyScene";
        LoadManager.Type = 1;
        // GoToLobby does not check isNextStage, so it can run even after a replay or next-stage
        // load has begun.
        Singleton<SceneManager>.Instance.LoadLevel("LoadingScene", null, SceneManager.Transition.FadeInOutBlack);
    }

    /// <summary>
    /// 클리어 시간과 데미지 초기화.
    /// </summary>
    public void InitDpsTime()
    {
        // BattleTime is split into minutes and seconds. For example, 135 gives min 2 and sec 15,
        // which is shown as "02 : 15".
        int min = PlayerPrefs.GetInt("BattleTime") / 60;
        int sec = PlayerPrefs.GetInt("BattleTime") % 60;
        _DpsLabel.GetComponent<UILabel>().text = PlayerPrefs.GetInt("TotalDPS").ToString();

        _TimeLabel.GetComponent<UILabel>().text = min.ToString("00") + " : " + sec.ToString("00");
    }

    /// <summary>
    /// 공격 공헌도 활성화
    /// </summary>
    public void BattleInfoOn()
    {
        AttackInfoOn();
        // The attack tab is selected before the panel is shown, so the panel always opens on
        // attack contribution.
        _ResultBattleInfo.SetActive(true);
    }

    /// <summary>
    /// 공헌도 비활성화
    /// </summary>
    public void BattleInfoOff()
    {
        _ResultBattleInfo.SetActive(false);
        // Closing the contribution panel brings back the main _Result view.
        _Result.SetActive(true);
    }

    /// <summary>
    /// 공격 공헌도 보기
    /// </summary>
    public void AttackInfoOn()
    {
        BattleInfoButtonAllfalse();

        _AttackButtonOff.SetActive(false);
        _AttackInfo.SetActive(true);
        _DamageInfo.SetActive(false);
        _HealInfo.SetActive(false);
    }

    /// <summary>
    /// 탱킹 공헌도 보기
    /// </summary>
    public void TankingInfoOn()
    {
        BattleInfoButtonAllfalse();

        _DamageButtonOff.SetActive(false);
        _AttackInfo.SetActive(false);
        _DamageInfo.SetActive(true);
        _HealInfo.SetActive(false);
    }

    #region 전투 결과 영웅 상태 
    public void conditest()
    {
        conditionMgr condition = testchar.GetComponent<conditionMgr>();
        condition.CharCondiAdd(0);

        test++;

        // The counter caps at 5, so a sixth call passes 5 again to CondiCnt.
        if(test > 5)
        {
            test = 5;
        }

        condition.CondiCnt(0, test);
    }

    public void conditest2()
    {
        conditionMgr condition = testchar.GetComponent<conditionMgr>();
        // CharCondiEnd gets the current counter value, and only afterwards is the counter
        // decremented.
        condition.CharCondiEnd(test);

        test--;
    }
    #endregion
}
