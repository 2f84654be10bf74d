/*
 * Runs a single battle stage in which three character lanes fight waves of enemies while notes
 * fall per lane. Awake reads the episode and stage from PlayerPrefs, builds the enemy, character,
 * battle and skill managers, and schedules a start popup. Three seconds later the popup closes,
 * one note coroutine starts per filled party slot, skill cooldowns are scheduled, and a
 * once-per-second DPS tally begins. Update checks the six character and six enemy objects every
 * frame: it advances waves up to Constants.MAX_WAVE, or records a win or loss and calls GotoResult
 * once. GotoResult grants experience, gold and rolled item rewards, records progress, and opens a
 * chain of result screens; timed coroutines restore buffed stats and the stun methods toggle note
 * colliders.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;

/// <summary>
/// Exposes a static instance so other scripts in the scene can reach its managers and call its
/// public touch, skill, buff, stun and result methods.
/// </summary>
public class NewGameSceneMgr : SceneClass
{

    public Transform _CharSplashtras;
    public Transform _EnemySplashtras;

    public GameObject Enemy_ParentsObj;
    public GameObject Character_ParentsObj;

    /// <summary>
    /// Turned on by UseFeverButton when a lane's fever is ready, together with the cutscene below.
    /// </summary>
    public GameObject _CharCutobj;
    /// <summary>
    /// Receives the three party character codes in set_Character, then the scene and fever
    /// character in UseFeverButton.
    /// </summary>
    public FeverCutScene _fevercutscene;
    /// <summary>
    /// The three objects below are switched on and off on the result screens: the home button is
    /// shown after a loss or after the final stage, and next-stage and earned-item displays are
    /// hidden after a loss.
    /// </summary>
    public GameObject _HomeButton;
    public GameObject _EarnItemShow;
    public GameObject _NextStage;
    

    // 새로운 패턴에 따른 음표 위치 수정에 따른 변수 수정.
    [HideInInspector]
    public int _Wave = 1;
    public Transform left_NoteStart_Pos;
    public Transform center_NoteStart_Pos;
    public Transform right_NoteStart_Pos;
    /// <summary>
    /// Five note slots per lane. The stun methods walk these arrays, skip null or inactive entries,
    /// and toggle the BoxCollider2D on each remaining note.
    /// </summary>
    [HideInInspector]
    public GameObject[] left_Note_location = new GameObject[5];
    [HideInInspector]
    public GameObject[] center_Note_location = new GameObject[5];
    [HideInInspector]
    public GameObject[] right_Note_location = new GameObject[5];
    
    /// <summary>
    /// Set by the first Awake. A second manager in the scene destroys its own GameObject instead of
    /// replacing this one.
    /// </summary>
    public static NewGameSceneMgr instance = null;

    /// <summary>
    /// Six enemy slots indexed by Constants.EnemyPos_0..2. When all six are inactive, Update treats
    /// the wave as cleared.
    /// </summary>
    public GameObject[] _Enemy;
    /// <summary>
    /// Parallel to _Enemy: setEnemyImg writes the atlas and sprite of the slot at each active enemy
    /// position here.
    /// </summary>
    public UISprite[] _Enemy_sprite;
    /// <summary>
    /// Seven atlases chosen by ChangeAtlas from the monster number: ten numbers per atlas, and the
    /// seventh covers 61 to 66.
    /// </summary>
    public UIAtlas[] Monster_Atlas;
    /// <summary>
    /// Six character slots. StartGame and UseFeverButton pair slot 0 or 3 with the left lane, 1 or
    /// 4 with the center, and 2 or 5 with the right. The loss check in Update fires when all six
    /// are inactive.
    /// </summary>
    public GameObject[] _Character;
    public UISprite[] _Character_sprite;
    public UIAtlas[] _Character_Atlas;

    public GameObject _WaveLabel;

    /// <summary>
    /// The four managers below are created with new in Init and each receives this scene through
    /// its Init call.
    /// </summary>
    [HideInInspector]
    public NewEnemyMgr enemyMgr;
    [HideInInspector]
    public NewCharacterMgr characterMgr;
    [HideInInspector]
    public BattleManager battleMgr;
    [HideInInspector]
    public SkillManager skillMgr;

    /// <summary>
    /// Serialized reference that Init hands this scene to. Note coroutines call its Note_Down, and
    /// dead lanes hide its Start_Pos_* objects.
    /// </summary>
    [SerializeField]
    private NewNotManager noteMgr;
    [HideInInspector]
    public TouchManager touchMgr;

    public CameraShakeManager cameraShake;

    /// <summary>
    /// Cached EnemyBattleManager components for the enemies at Constants.EnemyPos_0..2, refreshed
    /// on every setEnemyImg call and therefore on every new wave.
    /// </summary>
    [HideInInspector]
    public EnemyBattleManager EnemyScript_0;
    [HideInInspector]
    public EnemyBattleManager EnemyScript_1;
    [HideInInspector]
    public EnemyBattleManager EnemyScript_2;


    /// <summary>
    /// -1 while the battle runs, 1 on a win, 2 on a loss. GotoResult resets it to 0, and Update
    /// returns early on 0, so the result sequence runs only once.
    /// </summary>
    int ResultState = -1;


    /// <summary>
    /// The three flags below are set to true by _LNoteDown, _CNoteDown and _RNoteDown respectively.
    /// </summary>
    [HideInInspector]
    public bool b_LeftDown = false;
    [HideInInspector]
    public bool b_CenterDown = false;
    [HideInInspector]
    public bool b_RightDown = false;


    // 새게임 팝업
    public GameObject _StartPopup;

    private bool b_pause = false;

    public GameObject _PauseObject;

    //Episode,Stage 번호
    public int _iEpisodenum;
    /// <summary>
    /// Both numbers come from PlayerPrefs in Awake. They pick the BGM, the stage_rewards table and
    /// row, reward conditions, saved progress, and the episode rollover in RewardShowClick.
    /// </summary>
    public int _iStagenum;

    //스킬 on/off bool값
    bool L_SkillOnOff_0 = false;
    /// <summary>
    /// Each flag is set by the cooldown Invoke of the matching SkillSet method. The lane's note
    /// coroutine consumes at most one flag per tick, emits a skill or casting note, and clears it.
    /// </summary>
    bool L_SkillOnOff_1 = false;
    bool C_SkillOnOff_0 = false;
    bool C_SkillOnOff_1 = false;
    bool R_SkillOnOff_0 = false;
    bool R_SkillOnOff_1 = false;


    // DPS
    public float L_DPS;
    /// <summary>
    /// Lane damage per second, recomputed by DPSCalcul as accumulated damage divided by BattleTime.
    /// GotoResult saves the sum of the three as TotalDPS.
    /// </summary>
    public float C_DPS;
    public float R_DPS;
    /// <summary>
    /// Whole seconds counted by DPSCalcul since StartGame. GotoResult saves it to PlayerPrefs as an
    /// int.
    /// </summary>
    public float BattleTime;


    //--------------
    public GameObject _ResultWinLose;
    /// <summary>
    /// Result UI references. _ResultWinLose shows first, then _ResultItem with the rewards, and
    /// finally _ResultPopup.
    /// </summary>
    public GameObject _ResultPopup;
    public GameObject _ResultItem;
    /// <summary>
    /// Per-slot result cards. SetCharacterInfo hides a card whose party code is empty, and moves
    /// the visible cards to the first CharPos entries.
    /// </summary>
    public CharacterInfoCtrl _FirstChar,_SecondChar,_ThirdChar;
    public GameObject _userInfos;
    public UISprite UserExpBar;
    /// <summary>
    /// Indices as used by SetCharacterInfo: 0 nickname, 1 level, 2 exp over need, 3 exp gained, 4
    /// gold gained, 5 exp boost bonus, 6 gold boost bonus.
    /// </summary>
    public UILabel[] UserDataText;
    /// <summary>
    /// Reward layouts. ItemPos_1 is a single slot, and ItemPos_N holds N slots used when exactly N
    /// rewards are shown, up to eleven.
    /// </summary>
    public Transform ItemPos_1;
    public Transform[] ItemPos_2;
    public Transform[] ItemPos_3;
    public Transform[] ItemPos_4;
    public Transform[] ItemPos_5;
    public Transform[] ItemPos_6;
    public Transform[] ItemPos_7;
    public Transform[] ItemPos_8;
    public Transform[] ItemPos_9;
    public Transform[] ItemPos_10;
    public Transform[] ItemPos_11;
    /// <summary>
    /// Pool parent of result item objects. CreateRewardItems takes its first child once per reward,
    /// so it must hold at least as many children as there are rewards. ItemRewardSet first returns
    /// the previous layout's items here.
    /// </summary>
    public Transform Locker;
    /// <summary>
    /// Besides the visual, RewardShowClick reads its spriteName: the value "STAGE FAIL" stops
    /// episode progression.
    /// </summary>
    public UISprite StageClearImg;

    /// <summary>
    /// Packed slot positions. Visible cards fill them left to right, so with an empty first party
    /// slot the second card takes CharPos[0] and the third takes CharPos[1].
    /// </summary>
    public Vector3[] CharPos;

    /// <summary>
    /// Number of rewards placed last time, so ItemRewardSet knows which layout to empty back into
    /// Locker before placing new items.
    /// </summary>
    private int ItemNum;
	/// <summary>
	/// Stone count and message stored by SetMessage and passed to stonrcheckPopup.Show when
	/// IsShowPopup is set.
	/// </summary>
	private int StoneCount;
	/// <summary>
	/// Gold granted by this result, boost included. It is sent through Set_MyGold and shown as the
	/// "Gold" reward entry.
	/// </summary>
	private int AddGold;
    /// <summary>
    /// Set through SetPopupCheck. When true, ResultItemDisable shows the stone popup first and
    /// clears the flag, instead of opening the result popup directly.
    /// </summary>
    private bool IsShowPopup;

    /// <summary>
    /// Initialised with this scene in Awake, only by the instance that becomes the singleton.
    /// </summary>
    public StoneResultPopup stonrcheckPopup;

    /// <summary>
    /// [0] marks the experience boost and [1] the gold boost. Each is disabled when its boost is
    /// inactive for this user.
    /// </summary>
    public UISprite[] BoostImg;

    string PopupMessage = string.Empty;
    
    // 애니메이션
    public float duration = 0.2f;
    /// <summary>
    /// duration and startDelay feed the TweenScale that pops _ResultPopup to scaleTo in
    /// RewardShowClick.
    /// </summary>
    public float startDelay = 0.2f;
    Vector3 scaleTo = new Vector3(1, 1, 1);
    /// <summary>
    /// Rises from 0 to 1.2 at 70% of the tween, then settles to 1, so the popup overshoots slightly
    /// before resting at full size.
    /// </summary>
    AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), 
                                                       new Keyframe(0.7f, 1.2f, 1f, 1f), 
                                                       new Keyframe(1f, 1f, 1f, 0f));

    //# 블럭
    private int L_BlockType;
    private int C_BlockType;
    private int R_BlockType;

    private bool L_BlockFull;
    private bool C_BlockFull;
    private bool R_BlockFull;

    /// <summary>
    /// When a lane's flag is true, its note coroutine hides that lane's start marker and ends at
    /// its next tick.
    /// </summary>
    public bool L_Die;
    public bool C_Die;
    public bool R_Die;

    #region 2018. 07. 20 Table & 회피 30% 관련

    /// <summary>
    /// Set by the *_SetBlockType methods. On the lane's next tick, a TAP note with attack type NONE
    /// replaces the skill or normal note, and the flag is cleared. Pending skill flags wait for a
    /// later tick.
    /// </summary>
    bool b_LDissBlock = false;
    bool b_CDissBlock = false;
    bool b_RDissBlock = false;

    #endregion


    /// <summary>
    /// Runs before Start. Init needs _iEpisodenum and _iStagenum, so the PlayerPrefs reads come
    /// first. Missing keys read as 0.
    /// </summary>
    private void Awake()
    {
        // Lets SceneClass do its own setup before this scene sets the singleton.
        base.Awake();

        if (instance == null)
        {
            instance = this;
            stonrcheckPopup.Init(this);
        }
        else if (instance != this)
        {
            GameObject.Destroy(gameObject);
        }

        // The episode and stage are copied into GameData too, so the current stage is available
        // outside this scene.
        _iEpisodenum = PlayerPrefs.GetInt("EpisodeNum");
        GameData.NowEpisode = PlayerPrefs.GetInt("EpisodeNum");
        _iStagenum = PlayerPrefs.GetInt("StageNum");
        GameData.NowStage = PlayerPrefs.GetInt("StageNum");

        Init();
    }

    // Use this for initialization
    void Start()
    {
        // Picks the in-game BGM for episodes 1 to 3. Any other episode number starts no new track
        // here.
        if (_iEpisodenum == 1)
        {
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlayBGM("sound_ep_01_ingame", true);
        }
        else if (_iEpisodenum == 2)
        {
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlayBGM("sound_ep_02_ingame", true);
        }
        else if (_iEpisodenum == 3)
        {
            Singleton<GameManager>.Instance.bdFramework.soundManager.PlayBGM("sound_ep_03_ingame", true);
        }
    }

    /// <summary>
    /// The enemy and character managers must exist before set_Enemy and set_Character call their
    /// Init. The battle and skill managers are initialised only after both sides are set up.
    /// </summary>
    void Init()
    {
        // Managers are plain objects created with new, not components, so they live only as long
        // as this scene holds them.
        enemyMgr = new NewEnemyMgr();
        characterMgr = new NewCharacterMgr();

        battleMgr = new BattleManager();
        skillMgr = new SkillManager();

        set_Enemy();
        set_Character();
        battleMgr.Init(this);
        skillMgr.Init(this);
        _StartPopup.SetActive(true);
        // The start popup shows the episode and stage names saved in PlayerPrefs, looked up by
        // child path under "EpStageInfoback".
        _StartPopup.transform.Find("EpStageInfoback").Find("Episode").GetComponent<UILabel>().text = PlayerPrefs.GetString("EpisodeName");
        _StartPopup.transform.Find("EpStageInfoback").Find("Stage").GetComponent<UILabel>().text = PlayerPrefs.GetString("StageName");
        // After three seconds StartPopup hides the popup and calls StartGame. Notes, skills and
        // DPS do not begin before then.
        Invoke("StartPopup", 3f);
        noteMgr.Init(this);
        // Scans the episode's reward table for the current stage and copies its max_wave. The last
        // matching row wins. With no match, Constants.MAX_WAVE keeps whatever value it already
        // had.
        if (_iEpisodenum == 1)
        {
            for(int i = 0; i < EpisodeData.Instance._stage_rewards_1.Count; i++)
            {
                if(_iStagenum == EpisodeData.Instance._stage_rewards_1[i].stage)
                {
                    Constants.MAX_WAVE = EpisodeData.Instance._stage_rewards_1[i].max_wave;
                } 
            }
        }
        else if (_iEpisodenum == 2)
        {
            for (int i = 0; i < EpisodeData.Instance._stage_rewards_2.Count; i++)
            {
                if (_iStagenum == EpisodeData.Instance._stage_rewards_2[i].stage)
                {
                    Constants.MAX_WAVE = EpisodeData.Instance._stage_rewards_2[i].max_wave;
                }
            }
        }
        else if (_iEpisodenum == 3)
        {
            for (int i = 0; i < EpisodeData.Instance._stage_rewards_3.Count; i++)
            {
                if (_iStagenum == EpisodeData.Instance._stage_rewards_3[i].stage)
                {
                    Constants.MAX_WAVE = EpisodeData.Instance._stage_rewards_3[i].max_wave;
                }
            }
        }

        // Shows the wave counter as "current / max", for example "1 / 5" at the start of a
        // five-wave stage.
        _WaveLabel.GetComponent<UILabel>().text = _Wave.ToString() + " / " + Constants.MAX_WAVE;
    }

    #region 아이템 선정 및 UI연출
    /// <summary>
    /// Result helpers used around the stone popup: one returns the popup, the other sets whether
    /// ResultItemDisable should show it.
    /// </summary>
    public StoneResultPopup GetStoneResultPopup() { return stonrcheckPopup; }
    public void SetPopupCheck(bool IsActive) { IsShowPopup = IsActive; }
    #endregion

    #region 캐릭터 정보 셋팅
    /// <summary>
    /// Fills the result screen for a win (clear true) or a loss (clear false). On a win it also
    /// adds the stage's experience and gold, applies boosts, sends level, experience and gold to
    /// the server, and rolls item rewards. Level-up is handled once, except at the top level.
    /// </summary>
    public void SetCharacterInfo(bool clear)
    {
        // Records which party cards stay visible, so the loop below can pack them into CharPos
        // order.
        bool[] IsObjActives = new bool[3] { false, false, false };
        /// 일반 유저 정보 셋팅 ///
        if (!ServerData.party1.Equals(string.Empty) && ServerData.party1 != null)
        {
            _FirstChar.SetImgs(ServerData.party1);
            IsObjActives[0] = true;
        }
        else
        {
            _FirstChar.gameObject.SetActive(false);
        }
        if (!ServerData.party2.Equals(string.Empty) && ServerData.party2 != null)
        {
            _SecondChar.SetImgs(ServerData.party2);
            IsObjActives[1] = true;
        }
        else
        {
            _SecondChar.gameObject.SetActive(false);
        }
        if (!ServerData.party3.Equals(string.Empty) && ServerData.party3 != null)
        {
            _ThirdChar.SetImgs(ServerData.party3);
            IsObjActives[2] = true;
        }
        else
        {
            _ThirdChar.gameObject.SetActive(false);
        }

        // j counts visible cards only. Parties {set, empty, set} put the first card at CharPos[0]
        // and the third at CharPos[1].
        int j = 0;
        for (int i = 0; i < IsObjActives.Length; i++)
        {
            if (IsObjActives[i])
            {
                switch (i)
                {
                    case 0: _FirstChar.gameObject.transform.localPosition = CharPos[j]; break;
                    case 1: _SecondChar.gameObject.transform.localPosition = CharPos[j]; break;
                    case 2: _ThirdChar.gameObject.transform.localPosition = CharPos[j]; break;
                }
                j++;
            }
        }

        /// 보상 데이터 정보들 셋팅 ///
        EpisodeData.stage_rewards Stage_Reward_Data = new EpisodeData.stage_rewards();

        // Chooses the reward row for the current stage from the episode's table. Episode numbers
        // other than 1 to 3 keep the newly created default row.
        switch (_iEpisodenum)
        {
            case 1:
                Stage_Reward_Data = EpisodeData.Instance._stage_rewards_1.Find(item => item.stage.Equals(_iStagenum));
                break;
            case 2:
                Stage_Reward_Data = EpisodeData.Instance._stage_rewards_2.Find(item => item.stage.Equals(_iStagenum));
                break;
            case 3:
                Stage_Reward_Data = EpisodeData.Instance._stage_rewards_3.Find(item => item.stage.Equals(_iStagenum));
                break;
        }

        /// 장착하고 있는 캐릭터의 현 경험치 UI에 세팅 ///
        if (!ServerData.party1.Equals(string.Empty) && ServerData.party1 != null)
        {
            // Each visible card shows the stage's char_exp on a win and 0 on a loss.
            Debug.Log("Stage_Reward_data.char_exp = " + Stage_Reward_Data.char_exp);
            if (clear)
            {
                _FirstChar.SetExp(Stage_Reward_Data.char_exp);
            }
            else
            {
                _FirstChar.SetExp(0);
            }
        }
        if (!ServerData.party2.Equals(string.Empty) && ServerData.party2 != null)
        {
            if (clear)
            {
                _SecondChar.SetExp(Stage_Reward_Data.char_exp);
            }
            else
            {
                _SecondChar.SetExp(0);
            }
        }
        if (!ServerData.party3.Equals(string.Empty) && ServerData.party3 != null)
        {
            if (clear)
            {
                _ThirdChar.SetExp(Stage_Reward_Data.char_exp);
            }
            else
            {
                _ThirdChar.SetExp(0);
            }
        }

        // The three character records below are looked up only on the win paths, to report each
        // party member's current level and experience.
        var User_Level_Exp = new Exp_class.user_exp();
        Inventory_class.character MyCharacter_Data = null;
        Inventory_class.character MyCharacter_Data2 = null;
        Inventory_class.character MyCharacter_Data3 = null;
        // A user whose level equals the number of rows in the experience table is at the top
        // level. The bar is shown full, experience is capped at that level's need_exp, and no
        // level-up happens.
        if (ServerData.user_lv.Equals(BeginsData.Instance._expData._user_exp.Count))
        {
            UserExpBar.fillAmount = 1;
            User_Level_Exp = BeginsData.Instance._expData._user_exp.Find(item => item.account_user_level.Equals(ServerData.user_lv));
            if (clear)
            {
                // Base rewards are added before the boosts, so AddGold ends up holding the base
                // gold plus any boost share.
                ServerData.user_exp += Stage_Reward_Data.user_exp;
                ServerData.gold += Stage_Reward_Data.gold;
                AddGold += Stage_Reward_Data.gold;


                // 캠파인 경험치 2배적용.
                if (Singleton<GameManager>.Instance.user_isExBoost)
                {
                    // With the experience boost active, the stage experience is added a second
                    // time, doubling it. The bonus line shows the same amount.
                    UserDataText[5].text = "[ffc445]+ " + Stage_Reward_Data.user_exp + "[-] " + "EXP";
                    ServerData.user_exp += Stage_Reward_Data.user_exp;
                }
                else
                {
                    BoostImg[0].enabled = false;
                    UserDataText[5].enabled = false;
                }

                if (Singleton<GameManager>.Instance.user_isGoldBoost)
                {
                    // The gold boost adds half the base gold, truncated. A base of 75 gives 37.5,
                    // so 37 is added and shown.
                    float TmpGold = ((float)Stage_Reward_Data.gold) * 0.5f;

                    ServerData.gold += (int)TmpGold;
                    AddGold += (int)TmpGold;
                    UserDataText[6].text = "[ffc445]+ " + ((int)TmpGold) + "[-] " + "Gold";
                }
                else
                {
                    BoostImg[1].enabled = false;
                    UserDataText[6].enabled = false;
                }

                // Max Level
                // 경함치 유저 경험치가 넘어선 경우.
                if (ServerData.user_exp >= User_Level_Exp.need_exp)
                {
                    // Caps experience at the top level's requirement, so the stored value never
                    // exceeds need_exp at the top level.
                    ServerData.user_exp = User_Level_Exp.need_exp;
                }

                // Finds each party member's inventory record by code. A code that is not found
                // leaves the record null, and null is sent for its level and experience.
                MyCharacter_Data = BeginsData.Instance._inventorData._character.Find(item => item.code.Equals(ServerData.party1));
                MyCharacter_Data2 = BeginsData.Instance._inventorData._character.Find(item => item.code.Equals(ServerData.party2));
                MyCharacter_Data3 = BeginsData.Instance._inventorData._character.Find(item => item.code.Equals(ServerData.party3));

                // Reports the three party members' current level and experience to the server,
                // with no profile number and no callback.
                user.Set_Lv_Exp_Update(ServerData.party1, MyCharacter_Data == null ? null : MyCharacter_Data.lv.ToString(), MyCharacter_Data == null ? null : MyCharacter_Data.exp.ToString(), //1
                                       ServerData.party2, MyCharacter_Data2 == null ? null : MyCharacter_Data2.lv.ToString(), MyCharacter_Data2 == null ? null : MyCharacter_Data2.exp.ToString(), //2
                                       ServerData.party3, MyCharacter_Data3 == null ? null : MyCharacter_Data3.lv.ToString(), MyCharacter_Data3 == null ? null : MyCharacter_Data3.exp.ToString(), //3
                                       null//profile_no
                                      );                        

                // Sends only the gold gained. Send_StoneCnt uses the third argument of the same
                // call for stones.
                user.Set_MyGold(AddGold, 0, 0, null);

                UserDataText[0].text = ServerData.nickname;
                UserDataText[1].text = "Lv." + ServerData.user_lv;
                UserDataText[2].text = ServerData.user_exp + "/" + User_Level_Exp.need_exp;
                UserDataText[3].text = "[ffc445]+ " + Stage_Reward_Data.user_exp + "[-] " + "EXP";
                UserDataText[4].text = "[ffc445]+ " + Stage_Reward_Data.gold + "[-] " + "Gold";

                // Item rewards are rolled and laid out only on a win.
                ItemRewardSet(Stage_Reward_Data);
            }
            else
            {
                UserDataText[0].text = ServerData.nickname;
                UserDataText[1].text = "Lv." + ServerData.user_lv;
                UserDataText[2].text = ServerData.user_exp + "/" + User_Level_Exp.need_exp;
                UserDataText[3].text = "[ffc445]+ 0" + "[-] " + "EXP";
                UserDataText[4].text = "[ffc445]+ 0" + "[-] " + "Gold";

                if (Singleton<GameManager>.Instance.user_isExBoost)
                {
                    UserDataText[5].text = "[ffc445]+ 0" + "[-] " + "EXP";
                }
                else
                {
                    BoostImg[0].enabled = false;
                    UserDataText[5].enabled = false;
                }

                if (Singleton<GameManager>.Instance.user_isGoldBoost)
                {
                    UserDataText[6].text = "[ffc445]+ 0" + "[-] " + "Gold";
                }
                else
                {
                    BoostImg[1].enabled = false;
                    UserDataText[6].enabled = false;
                }
            }
            // The top-level path ends here, so the bar fill computed at the end of the method is
            // skipped and the bar stays full.
            return;
        }

        //레벨바 증가수치 지정.


        if (clear)
        {
            // Below the top level, the base stage experience is added before the level check.
            ServerData.user_exp += Stage_Reward_Data.user_exp;
        }


        // Snapshot of experience compared against this level's requirement.
        int TemoUserExp = ServerData.user_exp;

        // Row of the experience table for the user's current level. Its need_exp is the threshold
        // for the next level.
        User_Level_Exp = BeginsData.Instance._expData._user_exp.Find(item => item.account_user_level.Equals(ServerData.user_lv));

        // At most one level-up per result. At level 5 with need 100, holding 90 and gaining 30
        // gives 120, so the user moves to level 6 with 20 left over.
        if (TemoUserExp >= User_Level_Exp.need_exp)
        {
            // After leveling, User_Level_Exp is switched to the new level's row, so the text and
            // the bar use the new requirement.
            ServerData.user_lv++;
            ServerData.user_exp = TemoUserExp - User_Level_Exp.need_exp;

            User_Level_Exp = BeginsData.Instance._expData._user_exp.Find(item => item.account_user_level.Equals(ServerData.user_lv));
            TemoUserExp = User_Level_Exp.need_exp;
        }

        if (clear)
        {
            UserDataText[0].text = ServerData.nickname;
            UserDataText[1].text = "Lv." + ServerData.user_lv;
            UserDataText[2].text = ServerData.user_exp + "/" + User_Level_Exp.need_exp;
            UserDataText[3].text = "[ffc445]+ " + Stage_Reward_Data.user_exp + "[-] " + "EXP";
            UserDataText[4].text = "[ffc445]+ " + Stage_Reward_Data.gold + "[-] " + "Gold";
            // On this path gold is added after the labels are filled, and the label shows only the
            // base amount.
            ServerData.gold += Stage_Reward_Data.gold;
            AddGold += Stage_Reward_Data.gold;

            MyCharacter_Data = BeginsData.Instance._inventorData._character.Find(item => item.code.Equals(ServerData.party1));
            MyCharacter_Data2 = BeginsData.Instance._inventorData._character.Find(item => item.code.Equals(ServerData.party2));
            MyCharacter_Data3 = BeginsData.Instance._inventorData._character.Find(item => item.code.Equals(ServerData.party3));


            // 캠파인 경험치 2배적용.
            if(Singleton<GameManager>.Instance.user_isExBoost)
            {
                // The boost's extra experience is added after the level-up check above. It counts
                // toward the requirement shown, but not toward this result's level-up.
                UserDataText[5].text = "[ffc445]+ " + Stage_Reward_Data.user_exp + "[-] " + "EXP";
                ServerData.user_exp += Stage_Reward_Data.user_exp;
            }
            else
            {
                BoostImg[0].enabled = false;
                UserDataText[5].enabled = false;
            }

            if(Singleton<GameManager>.Instance.user_isGoldBoost)
            {
                float TmpGold = ((float)Stage_Reward_Data.gold) * 0.5f;
                ServerData.gold += (int)TmpGold;
                AddGold += (int)TmpGold;
                UserDataText[6].text = "[ffc445]+ " + ((int)TmpGold) + "[-] " + "Gold";
            }
            else
            {
                BoostImg[1].enabled = false;
                UserDataText[6].enabled = false;
            }
            


            user.Set_Lv_Exp_Update(ServerData.party1, MyCharacter_Data == null ? null : MyCharacter_Data.lv.ToString(), MyCharacter_Data == null ? null : MyCharacter_Data.exp.ToString(), //1
                                  ServerData.party2, MyCharacter_Data2 == null? null: MyCharacter_Data2.lv.ToString(), MyCharacter_Data2 == null ? null : MyCharacter_Data2.exp.ToString(), //2
                                  ServerData.party3, MyCharacter_Data3 == null? null: MyCharacter_Data3.lv.ToString(), MyCharacter_Data3 == null ? null : MyCharacter_Data3.exp.ToString(), //3
                                  null//profile_no
                                 );

            user.Set_MyGold(AddGold, 0, 0, null);

            ItemRewardSet(Stage_Reward_Data);
        }
        else
        {

            UserDataText[0].text = ServerData.nickname;
            UserDataText[1].text = "Lv." + ServerData.user_lv;
            UserDataText[2].text = ServerData.user_exp + "/" + User_Level_Exp.need_exp;
            UserDataText[3].text = "[ffc445]+ 0" + "[-] " + "EXP";
            UserDataText[4].text = "[ffc445]+ 0" + "[-] " + "Gold";

            if(Singleton<GameManager>.Instance.user_isExBoost)
            {
                UserDataText[5].text = "[ffc445]+ 0" + "[-] " + "EXP";
            }
            else
            {
                BoostImg[0].enabled = false;
                UserDataText[5].enabled = false;
            }

            if (Singleton<GameManager>.Instance.user_isGoldBoost)
            {
                UserDataText[6].text = "[ffc445]+ 0" + "[-] " + "Gold";
            }
            else
            {
                BoostImg[1].enabled = false;
                UserDataText[6].enabled = false;
            }
        }

        // Bar fill is experience divided by the current requirement. Holding 20 against a
        // requirement of 150 gives about 0.13.
        UserExpBar.fillAmount = (float)ServerData.user_exp / (float)User_Level_Exp.need_exp;
    }

    /// <summary>
    /// One reward entry: an item code or "Gold", a count, and charType. charType is true only for
    /// the guaranteed character reward, and is passed through to ResultItemCtrl.Init.
    /// </summary>
    private struct RewardInfo
    {
        public string name;
        public int count;
        public bool charType;
    }
    #endregion

    #region 아이템보상

    /// <summary>
    /// Rolls this result's rewards from a stage_rewards row, then places one pooled item object per
    /// reward. Gold is always added last, so at least one item is shown.
    /// </summary>
    void ItemRewardSet(EpisodeData.stage_rewards data)
    {
        // Returns the items from the previous layout back to Locker first, so the pool holds
        // enough children for CreateRewardItems. ItemNum 0 means nothing was shown yet.
        if (!ItemNum.Equals(0))
        {
            switch (ItemNum)
            {
                case 1:
                    if (!ItemPos_1.childCount.Equals(0))
                    {
                        ItemPos_1.GetChild(0).SetParent(Locker);
                    }
                    break;
                case 2:
                    for (int i = 0; i < ItemPos_2.Length; i++)
                    {
                        if (!ItemPos_2[i].childCount.Equals(0))
                        {
                            ItemPos_2[i].GetChild(0).SetParent(Locker);
                        }
                    }
                    break;
                case 3:
                    for (int i = 0; i < ItemPos_3.Length; i++)
                    {
                        if (!ItemPos_3[i].childCount.Equals(0))
                        {
                            ItemPos_3[i].GetChild(0).SetParent(Locker);
                        }
                    }
                    break;
                case 4:
                    for (int i = 0; i < ItemPos_4.Length; i++)
                    {
                        if (!ItemPos_4[i].childCount.Equals(0))
                        {
                            ItemPos_4[i].GetChild(0).SetParent(Locker);
                        }
                    }
                    break;
                case 5:
                    for (int i = 0; i < ItemPos_5.Length; i++)
                    {
                        if (!ItemPos_5[i].childCount.Equals(0))
                        {
                            ItemPos_5[i].GetChild(0).SetParent(Locker);
                        }
                    }
                    break;
                case 6:
                    for (int i = 0; i < ItemPos_6.Length; i++)
                    {
                        if (!ItemPos_6[i].childCount.Equals(0))
                        {
                            ItemPos_6[i].GetChild(0).SetParent(Locker);
                        }
                    }
                    break;
                case 7:
                    for (int i = 0; i < ItemPos_7.Length; i++)
                    {
                        if (!ItemPos_7[i].childCount.Equals(0))
                        {
                            ItemPos_7[i].GetChild(0).SetParent(Locker);
                        }
                    }
                    break;
                case 8:
                    for (int i = 0; i < ItemPos_8.Length; i++)
                    {
                        if (!ItemPos_8[i].childCount.Equals(0))
                        {
                            ItemPos_8[i].GetChild(0).SetParent(Locker);
                        }
                    }
                    break;
                case 9:
                    for (int i = 0; i < ItemPos_9.Length; i++)
                    {
                        if (!ItemPos_9[i].childCount.Equals(0))
                        {
                            ItemPos_9[i].GetChild(0).SetParent(Locker);
                        }
                    }
                    break;
                case 10:
                    for (int i = 0; i < ItemPos_10.Length; i++)
                    {
                        if (!ItemPos_10[i].childCount.Equals(0))
                        {
                            ItemPos_10[i].GetChild(0).SetParent(Locker);
                        }
                    }
                    break;
                case 11:
                    for (int i = 0; i < ItemPos_11.Length; i++)
                    {
                        if (!ItemPos_11[i].childCount.Equals(0))
                        {
                            ItemPos_11[i].GetChild(0).SetParent(Locker);
                        }
                    }
                    break;
            }
        }


        // Rewards are collected in order: gems, weapons, armor, character, then gold. This order
        // decides which layout slot each one takes.
        List<RewardInfo> _Rewards = new List<RewardInfo>();

        // The roll assigned to this variable in the gem blocks does not affect gem rewards. The
        // weapon and armor blocks use it for their chance tests.
        float FirstRandomNumber = 0;

        // 일반 보석
        if (!data.normal_count.Equals(0))
        {
            // Gem blocks share one pattern. They roll an integer from 0 to 100 (Range's upper
            // bound is exclusive), and the gem is granted when the roll is at most the percent.
            FirstRandomNumber = UnityEngine.Random.Range(1f, 11f);
            int SecRandomNumber = UnityEngine.Random.RandomRange(0, 101);
            // A percent of 30 passes for 31 of the 101 possible rolls.
            if (SecRandomNumber <= data.normal_percent)
            {
                // The gem is granted only if the whole count fits in the material inventory.
                // Otherwise nothing is granted.
                if (ServerData.inventory_material_max_count >= data.normal_count + ServerData.inventory_material_count)
                {
                    RewardInfo tmpReward;
                    tmpReward = new RewardInfo();
                    tmpReward.name = "item_m_04";
                    tmpReward.count = data.normal_count;
                    tmpReward.charType = false;
                    _Rewards.Add(tmpReward);
                }
            }
        }

        // 희귀 보석
        if (!data.rare_count.Equals(0))
        {
            // Rare gems use the same roll and space test with their own count and percent.
            FirstRandomNumber = UnityEngine.Random.Range(1f, 11f);
            int SecRandomNumber = UnityEngine.Random.RandomRange(0, 101);
            if (SecRandomNumber <= data.rare_percent)
            {
                if (ServerData.inventory_material_max_count >= data.rare_count + ServerData.inventory_material_count)
                {
                    RewardInfo tmpReward;
                    tmpReward = new RewardInfo();
                    tmpReward.name = "item_m_05";
                    tmpReward.count = data.rare_count;
                    tmpReward.charType = false;
                    _Rewards.Add(tmpReward);
                }
            }
        }

        // 영웅 보석
        if (!data.hero_count.Equals(0))
        {
            FirstRandomNumber = UnityEngine.Random.Range(1f, 11f);
            int SecRandomNumber = UnityEngine.Random.RandomRange(0, 101);
            if (SecRandomNumber <= data.hero_percent)
            {
                if (ServerData.inventory_material_max_count >= data.hero_count + ServerData.inventory_material_count)
                {
                    RewardInfo tmpReward;
                    tmpReward = new RewardInfo();
                    tmpReward.name = "item_m_06";
                    tmpReward.count = data.hero_count;
                    tmpReward.charType = false;
                    _Rewards.Add(tmpReward);
                }
            }
        }

        // 전설 보석  
        if (!data.legend_count.Equals(0))
        {
            // Legend gems use the same roll. At stage 35 the item code depends on the episode
            // instead of the usual legend code.
            FirstRandomNumber = UnityEngine.Random.Range(1f, 11f);
            int SecRandomNumber = UnityEngine.Random.RandomRange(0, 101);
            if (SecRandomNumber <= data.legend_percent)
            {
                if (ServerData.inventory_material_max_count >= data.legend_count + ServerData.inventory_material_count)
                {
                    RewardInfo tmpReward;
                    tmpReward = new RewardInfo();
                    // On stage 35 of an episode other than 1 to 3, the switch sets nothing, and
                    // the entry is added with a null name and a count of 0.
                    if (_iStagenum.Equals(35))
                    {
                        switch (_iEpisodenum)
                        {
                            case 1:
                                tmpReward.name = "item_m_08";
                                tmpReward.count = data.legend_count;
                                tmpReward.charType = false;
                                break;
                            case 2:
                                tmpReward.name = "item_m_09";
                                tmpReward.count = data.legend_count;
                                tmpReward.charType = false;
                                break;
                            case 3:
                                tmpReward.name = "item_m_10";
                                tmpReward.count = data.legend_count;
                                tmpReward.charType = false;
                                break;
                        }
                    }
                    else
                    {
                        tmpReward.name = "item_m_07";
                        tmpReward.count = data.legend_count;
                        tmpReward.charType = false;
                    }
                    _Rewards.Add(tmpReward);
                }
            }
        }

        // 무기
        string[] WeaponArray = data.weapon_percent.Split('_');
        // Progress is stored as "episodeIndex_stage", with the episode index being the episode
        // number minus one. GotoResult rolls rewards before it updates this value, so the check
        // sees the record from before this clear.
        string[] CurrentArrary = Constants.MAX_EP_STAGE.Split('_');
        // A guaranteed weapon needs the percent text to be exactly "100" and the record to be the
        // stage just before this one. For episode 2 stage 10 that record is "1_9".
        if (WeaponArray.Length.Equals(1) && data.weapon_percent.Equals("100"))
        {
            if (CurrentArrary[0].Equals((_iEpisodenum - 1).ToString()))
            {
                if (CurrentArrary[1].Equals((_iStagenum - 1).ToString()))
                {
                    Debug.Log("Weapon IN : ");
                    // Fixed rewards still need one free weapon inventory slot, otherwise they are
                    // skipped.
                    if (ServerData.inventory_weapon_max_count >= ServerData.inventory_weapon_count + 1)
                    {
                        RewardInfo tmpReward;
                        tmpReward = new RewardInfo();
                        tmpReward.name = data.weapon_name;
                        tmpReward.count = 1;
                        tmpReward.charType = false;
                        _Rewards.Add(tmpReward);
                    }
                }
            }
        }
        // Random weapon names split on '_'. The grade for the first roll sits at index 1, and an
        // optional second grade at index 2, each matched against item_weapon.Grade.
        if (data.weapon_name.Contains("random"))
        {
            // The chance test compares a float in [0, 10] with percent / 10. With weapon_percent
            // "30_5", the first grade passes when the roll is at most 3.0 (about 30%), the second
            // when it is at most 0.5.
            FirstRandomNumber = UnityEngine.Random.Range(0f, 10f);
            string[] WeaponNames = data.weapon_name.Split('_');
            int SecRamdomNumber = 0;
            List<ItemData.item_weapon> TempWeapon = new List<ItemData.item_weapon>();
            // float.Parse needs weapon_percent to begin with a number here. A second number is
            // read only when the name has a second grade.
            if (FirstRandomNumber <= float.Parse(WeaponArray[0]) / 10f)
            {
                if (ServerData.inventory_weapon_max_count >= ServerData.inventory_weapon_count + 1)
                {
                    TempWeapon = ItemData.Instance._item_weapon.FindAll(item => item.Grade.Equals(WeaponNames[1]));
                    // Picks uniformly among all weapons of the grade. An empty grade list gives
                    // index 0 and fails when indexing TempWeapon.
                    SecRamdomNumber = UnityEngine.Random.Range(0, TempWeapon.Count);
                    RewardInfo tmpReward;
                    tmpReward = new RewardInfo();
                    tmpReward.name = TempWeapon[SecRamdomNumber].Code;
                    tmpReward.count = 1;
                    tmpReward.charType = false;
                    _Rewards.Add(tmpReward);
                }
            }
            // The second grade gets its own independent roll. Both grades can pay out in the same
            // result.
            if (WeaponNames.Length.Equals(3))
            {
                FirstRandomNumber = UnityEngine.Random.Range(0f, 10f);
                if (FirstRandomNumber <= float.Parse(WeaponArray[1]) / 10f)
                {
                    if (ServerData.inventory_weapon_max_count >= ServerData.inventory_weapon_count + 1)
                    {
                        TempWeapon = ItemData.Instance._item_weapon.FindAll(item => item.Grade.Equals(WeaponNames[2]));
                        SecRamdomNumber = UnityEngine.Random.Range(0, TempWeapon.Count);
                        RewardInfo tmpReward;
                        tmpReward = new RewardInfo();
                        tmpReward.name = TempWeapon[SecRamdomNumber].Code;
                        tmpReward.count = 1;
                        tmpReward.charType = false;
                        _Rewards.Add(tmpReward);
                    }
                }
            }
        }

        //갑옷
        string[] ArmorArray = data.armor_percent.Split('_');

        // Armor mirrors the weapon rules, using armor_percent, armor_name and item_armor.rating,
        // and checks the armor inventory space instead.
        if (ArmorArray.Length.Equals(1) && data.armor_percent.Equals("100"))
        {
            if (CurrentArrary[0].Equals((_iEpisodenum - 1).ToString()))
            {
                if (CurrentArrary[1].Equals((_iStagenum - 1).ToString()))
                {
                    Debug.Log("Armor IN : ");
                    if (ServerData.inventory_armor_max_count >= ServerData.inventory_armor_count + 1)
                    {
                        RewardInfo tmpReward;
                        tmpReward = new RewardInfo();
                        tmpReward.name = data.armor_name;
                        tmpReward.count = 1;
                        tmpReward.charType = false;
                        _Rewards.Add(tmpReward);
                    }
                }
            }
        }
        if (data.armor_name.Contains("random"))
        {
            FirstRandomNumber = UnityEngine.Random.Range(0f, 10f);
            string[] ArmorNames = data.armor_name.Split('_');
            int SecRamdomNumber = 0;
            List<ItemData.item_armor> TempArmor = new List<ItemData.item_armor>();
            // Same chance test as for weapons: a float in [0, 10] against percent / 10.
            if (FirstRandomNumber <= float.Parse(ArmorArray[0]) / 10f)
            {
                if (ServerData.inventory_armor_max_count >= ServerData.inventory_armor_count + 1)
                {
                    TempArmor = ItemData.Instance._item_armor.FindAll(item => item.rating.Equals(ArmorNames[1]));
                    SecRamdomNumber = UnityEngine.Random.Range(0, TempArmor.Count);
                    RewardInfo tmpReward;
                    tmpReward = new RewardInfo();
                    tmpReward.name = TempArmor[SecRamdomNumber].code;
                    tmpReward.count = 1;
                    tmpReward.charType = false;
                    _Rewards.Add(tmpReward);
                }
            }
            if (ArmorNames.Length.Equals(3))
            {
                FirstRandomNumber = UnityEngine.Random.Range(0f, 10f);
                if (FirstRandomNumber <= float.Parse(ArmorArray[1]) / 10f)
                {
                    if (ServerData.inventory_armor_max_count >= ServerData.inventory_armor_count + 1)
                    {
                        TempArmor = ItemData.Instance._item_armor.FindAll(item => item.rating.Equals(ArmorNames[2]));
                        SecRamdomNumber = UnityEngine.Random.Range(0, TempArmor.Count);
                        RewardInfo tmpReward;
                        tmpReward = new RewardInfo();
                        tmpReward.name = TempArmor[SecRamdomNumber].code;
                        tmpReward.count = 1;
                        tmpReward.charType = false;
                        _Rewards.Add(tmpReward);
                    }
                }
            }
        }

        // 캐릭터 조각 [100]
        if (data.char_percent.Equals(100))
        {
            // A char_percent of 100 grants the stage's character only under the same "previous
            // stage is the record" condition as the fixed weapon. That entry alone is flagged
            // charType true.
            if (CurrentArrary[0].Equals((_iEpisodenum - 1).ToString()))
            {
                if (CurrentArrary[1].Equals((_iStagenum - 1).ToString()))
                {
                    Debug.Log("Caracter IN : ");
                    RewardInfo tmpReward;
                    tmpReward = new RewardInfo();
                    tmpReward.name = data.char_name;
                    tmpReward.count = 1;
                    tmpReward.charType = true;
                    _Rewards.Add(tmpReward);
                }
            }
        }
        else if (data.char_percent.Equals(99))
        {
            // A char_percent of 99 grants char_name on every win, with charType false.
            RewardInfo tmpReward;
            tmpReward = new RewardInfo();
            tmpReward.name = data.char_name;
            tmpReward.count = 1;
            tmpReward.charType = false;
            _Rewards.Add(tmpReward);
        }

        //골드
        RewardInfo gold;
        // Gold is always the last entry, with the amount accumulated in AddGold by
        // SetCharacterInfo.
        gold = new RewardInfo();
        gold.name = "Gold";
        gold.count = AddGold;
        gold.charType = false;
        _Rewards.Add(gold);

        // Remembers the layout size so the next call can return these items to Locker.
        ItemNum = _Rewards.Count;

        CreateRewardItems(_Rewards);
    }

    /// <summary>
    /// Takes one pooled child from Locker per reward, initialises it, and moves it into the layout
    /// slot for this reward count. Counts outside 1 to 11 place nothing.
    /// </summary>
    void CreateRewardItems(List<RewardInfo> _Rewards)
    {
        // SetParent moves the child out of Locker, so GetChild(0) returns the next unused pooled
        // item on each pass.
        Transform tmpItem = null;
        switch (_Rewards.Count)
        {
            case 1:
                tmpItem = Locker.GetChild(0);
                tmpItem.GetComponent<ResultItemCtrl>().Init(this, _Rewards[0].name, _Rewards[0].count, _Rewards[0].charType);
                // Local position and scale are reset after reparenting, so each item sits centred
                // and unscaled in its slot.
                tmpItem.SetParent(ItemPos_1);
                tmpItem.localPosition = Vector3.zero;
                tmpItem.localScale = Vector3.one;
                break;
            case 2:
                for (int i = 0; i < _Rewards.Count; i++)
                {
                    tmpItem = Locker.GetChild(0);
                    tmpItem.GetComponent<ResultItemCtrl>().Init(this, _Rewards[i].name, _Rewards[i].count, _Rewards[i].charType);
                    tmpItem.SetParent(ItemPos_2[i]);
                    tmpItem.localPosition = Vector3.zero;
                    tmpItem.localScale = Vector3.one;
                }
                break;
            case 3:
                for (int i = 0; i < _Rewards.Count; i++)
                {
                    tmpItem = Locker.GetChild(0);
                    tmpItem.GetComponent<ResultItemCtrl>().Init(this, _Rewards[i].name, _Rewards[i].count, _Rewards[i].charType);
                    tmpItem.SetParent(ItemPos_3[i]);
                    tmpItem.localPosition = Vector3.zero;
                    tmpItem.localScale = Vector3.one;
                }
                break;
            case 4:
                for (int i = 0; i < _Rewards.Count; i++)
                {
                    tmpItem = Locker.GetChild(0);
                    tmpItem.GetComponent<ResultItemCtrl>().Init(this, _Rewards[i].name, _Rewards[i].count, _Rewards[i].charType);
                    tmpItem.SetParent(ItemPos_4[i]);
                    tmpItem.localPosition = Vector3.zero;
                    tmpItem.localScale = Vector3.one;
                }
                break;
            case 5:
                for (int i = 0; i < _Rewards.Count; i++)
                {
                    tmpItem = Locker.GetChild(0);
                    tmpItem.GetComponent<ResultItemCtrl>().Init(this, _Rewards[i].name, _Rewards[i].count, _Rewards[i].charType);
                    tmpItem.SetParent(ItemPos_5[i]);
                    tmpItem.localPosition = Vector3.zero;
                    tmpItem.localScale = Vector3.one;
                }
                break;
            case 6:
                for (int i = 0; i < _Rewards.Count; i++)
                {
                    tmpItem = Locker.GetChild(0);
                    tmpItem.GetComponent<ResultItemCtrl>().Init(this, _Rewards[i].name, _Rewards[i].count, _Rewards[i].charType);
                    tmpItem.SetParent(ItemPos_6[i]);
                    tmpItem.localPosition = Vector3.zero;
                    tmpItem.localScale = Vector3.one;
                }
                break;
            case 7:
                for (int i = 0; i < _Rewards.Count; i++)
                {
                    tmpItem = Locker.GetChild(0);
                    tmpItem.GetComponent<ResultItemCtrl>().Init(this, _Rewards[i].name, _Rewards[i].count, _Rewards[i].charType);
                    tmpItem.SetParent(ItemPos_7[i]);
                    tmpItem.localPosition = Vector3.zero;
                    tmpItem.localScale = Vector3.one;
                }
                break;
            case 8:
                for (int i = 0; i < _Rewards.Count; i++)
                {
                    tmpItem = Locker.GetChild(0);
                    tmpItem.GetComponent<ResultItemCtrl>().Init(this, _Rewards[i].name, _Rewards[i].count, _Rewards[i].charType);
                    tmpItem.SetParent(ItemPos_8[i]);
                    tmpItem.localPosition = Vector3.zero;
                    tmpItem.localScale = Vector3.one;
                }
                break;
            case 9:
                for (int i = 0; i < _Rewards.Count; i++)
                {
                    tmpItem = Locker.GetChild(0);
                    tmpItem.GetComponent<ResultItemCtrl>().Init(this, _Rewards[i].name, _Rewards[i].count, _Rewards[i].charType);
                    tmpItem.SetParent(ItemPos_9[i]);
                    tmpItem.localPosition = Vector3.zero;
                    tmpItem.localScale = Vector3.one;
                }
                break;
            case 10:
                for (int i = 0; i < _Rewards.Count; i++)
                {
                    tmpItem = Locker.GetChild(0);
                    tmpItem.GetComponent<ResultItemCtrl>().Init(this, _Rewards[i].name, _Rewards[i].count, _Rewards[i].charType);
                    tmpItem.SetParent(ItemPos_10[i]);
                    tmpItem.localPosition = Vector3.zero;
                    tmpItem.localScale = Vector3.one;
                }
                break;
            case 11:
                for (int i = 0; i < _Rewards.Count; i++)
                {
                    tmpItem = Locker.GetChild(0);
                    tmpItem.GetComponent<ResultItemCtrl>().Init(this, _Rewards[i].name, _Rewards[i].count, _Rewards[i].charType);
                    tmpItem.SetParent(ItemPos_11[i]);
                    tmpItem.localPosition = Vector3.zero;
                    tmpItem.localScale = Vector3.one;
                }
                break;
        }
    }
    #endregion

    // 게임 오버
    private void AllDisable()
    {
        // Hides all six slots on both sides. The StopAllCoroutines call below also ends the lane
        // note loops and any pending buff-end timers.
        for (int i = 0; i < 6; ++i)
        {
            _Character[i].SetActive(false);
            _Enemy[i].SetActive(false);
        }
        StopAllCoroutines();
    }
    /// <summary>
    /// Entered once from Update with ResultState 1 (win) or 2 (loss). It tears down the battle,
    /// fills the result screen, saves timing and DPS, and schedules the next screen one second
    /// later.
    /// </summary>
    void GotoResult()
    {
        // Effects are reset before the characters are disabled, and DPSCalcul is cancelled, so
        // BattleTime stops at its final count.
        Singleton<EffectManager>.Instance.EffectReset();
        AllDisable();
        Constants.ResultCheckFlag = true;

        CancelInvoke("DPSCalcul");
        _ResultWinLose.SetActive(true);
        if (ResultState == 1)
        {
            // On a win, rewards are granted before the progress record changes, so their "previous
            // stage" checks see the old record.
            SetCharacterInfo(true);
            // The old record is split into its episode-index part [0] and stage part [1], and both
            // are reused below.
            string TempStage = Constants.MAX_EP_STAGE;
            string[] TempStage_Spl = TempStage.Split('_');
            // With no saved progress keys, both keys are written from the current episode and
            // stage.
            if (!PlayerPrefs.HasKey("MaxEpKey"))
            {
                PlayerPrefs.SetInt("MaxEpKey", (_iEpisodenum - 1));
                Constants.MAX_EP_STAGE = PlayerPrefs.GetInt("MaxEpKey").ToString() + "_" + TempStage_Spl[1];

                PlayerPrefs.SetInt("MaxStKey", _iStagenum);
                Constants.MAX_EP_STAGE = TempStage_Spl[0] + "_" + PlayerPrefs.GetInt("MaxStKey").ToString();
            }
            else
            {
                // The record is updated only when the current episode is at or past the recorded
                // one. The stage part is updated only when it is at or before the current stage.
                int _iMaxEp = int.Parse(TempStage_Spl[0]);
                //Ep값이 다음플레이 Episode값보다 작을 경우 int값을 넣어준다.

                if (_iMaxEp + 1 <= _iEpisodenum)
                {
                    // The episode part is rewritten first. If the stage test below fails, the
                    // record keeps its old stage with the current episode index.
                    PlayerPrefs.SetInt("MaxEpKey", (_iEpisodenum - 1));
                    Constants.MAX_EP_STAGE = PlayerPrefs.GetInt("MaxEpKey").ToString() + "_" + TempStage_Spl[1];

                    //st값이 다음 플레이 Stage 값보다 작을 경우 int값을 넣어준다.

                    if (int.Parse(TempStage_Spl[1]) <= _iStagenum)
                    {
                        // A record of "0_4" with episode 1 stage 5 passes both tests and becomes
                        // "0_5". Replaying stage 3 keeps "0_4".
                        PlayerPrefs.SetInt("MaxStKey", _iStagenum);
                        Constants.MAX_EP_STAGE = PlayerPrefs.GetInt("MaxEpKey").ToString() + "_" + PlayerPrefs.GetInt("MaxStKey").ToString();
                    }
                }
            }
            // RewardShowClick checks this sprite name to decide whether to move on to the next
            // episode.
            StageClearImg.spriteName = "STAGE CLEAR";

            Debug.Log("최대 스테이지 저장전 Constants.MAX_EP_STAGE = " + Constants.MAX_EP_STAGE);
            Debug.Log("_iEpisodenum == " + _iEpisodenum);
            Debug.Log("_iStagenum == " + _iStagenum);
            _ResultWinLose.transform.Find("Win").gameObject.SetActive(true);
            _ResultWinLose.transform.Find("Lose").gameObject.SetActive(false);
            // After one second, OnResultItem swaps the win/lose banner for the reward display.
            Invoke("OnResultItem", 1f);

            // Stage 35 is the last stage of an episode. A record of "0_35" rolls to "1_0" and
            // "1_35" to "2_0", and "2_35" stays as it is.
            if (Constants.MAX_EP_STAGE.Equals("0_35"))
                Constants.MAX_EP_STAGE = "1_0";
            else if (Constants.MAX_EP_STAGE.Equals("1_35"))
                Constants.MAX_EP_STAGE = "2_0";
            else if (Constants.MAX_EP_STAGE.Equals("2_35"))
                Constants.MAX_EP_STAGE = "2_35";

            Debug.Log("MMax Stage? : " + Constants.MAX_EP_STAGE);
            // Sends the record to the server. The callback only logs on "success", and the local
            // value is already updated either way.
            user.Set_Max_ep_stage_Info(Constants.MAX_EP_STAGE, ok => {
                if (ok.Equals("success"))
                {
                    Debug.Log("최대 스테이지 저장후 Constants.MAX_EP_STAGE = " + Constants.MAX_EP_STAGE);
                }
            });
        }
        else if (ResultState == 2)
        {
            // A loss shows zero gains, and OnResultLose follows one second later.
            SetCharacterInfo(false);
            _ResultWinLose.transform.Find("Win").gameObject.SetActive(false);
            _ResultWinLose.transform.Find("Lose").gameObject.SetActive(true);
            StageClearImg.spriteName = "STAGE FAIL";
            Invoke("OnResultLose", 1f);
        }
        // Setting 0 makes both branches of Update return early from now on, so this method is not
        // re-entered.
        ResultState = 0;

        // Both values are truncated to int. Lane DPS of 120.7, 80.2 and 0 are saved as 200.
        PlayerPrefs.SetInt("BattleTime", (int)BattleTime);
        PlayerPrefs.SetInt("TotalDPS", (int)(L_DPS + C_DPS + R_DPS));
    }

    /// <summary>
    /// Sends a stone count through the same gold call, using its third argument.
    /// </summary>
    public void Send_StoneCnt(int stoneCount)
    {
        user.Set_MyGold(0, 0, stoneCount, null);
    }

    /// <summary>
    /// Stores the text and count shown by the stone popup in ResultItemDisable.
    /// </summary>
    public void SetMessage(string message, int count)
    {
        PopupMessage = message;
        StoneCount = count;
    }

    #region 스킬 적용 On

    // L_SkillOnOff_0 는 스킬 순번이 0일때 
    // L_SkillOnOff_1 는 스킬 순번이 1일때 

    public void L_SkillCoolTimeSet_0()
    {
        // The six *_SkillCoolTimeSet_* methods are Invoke targets only: each raises one flag,
        // which the lane's note coroutine reads on its next tick.
        L_SkillOnOff_0 = true;
    }
    public void L_SkillCoolTimeSet_1()
    {
        L_SkillOnOff_1 = true;
    }
    public void C_SkillCoolTimeSet_0()
    {
        C_SkillOnOff_0 = true;
    }
    public void C_SkillCoolTimeSet_1()
    {
        C_SkillOnOff_1 = true;
    }
    public void R_SkillCoolTimeSet_0()
    {
        R_SkillOnOff_0 = true;
    }
    public void R_SkillCoolTimeSet_1()
    {
        R_SkillOnOff_1 = true;
    }

    /// <summary>
    /// Schedules the left lane's first skill after its cooldown. This skips when there is no left
    /// character (negative position) or no positive cooldown. Each call schedules a single flag set
    /// and does not repeat.
    /// </summary>
    public void L_SkillSet_0()
    {
        if (Constants.CharPos_0 >= 0 && characterMgr.c_Character[Constants.CharPos_0].SkillCollTime_0 > 0)
        {
            Invoke("L_SkillCoolTimeSet_0", characterMgr.c_Character[Constants.CharPos_0].SkillCollTime_0);
        }
    }
    public void L_SkillSet_1()
    {
        if (Constants.CharPos_0 >= 0 && characterMgr.c_Character[Constants.CharPos_0].SkillCollTime_1 > 0)
        {
            Invoke("L_SkillCoolTimeSet_1", characterMgr.c_Character[Constants.CharPos_0].SkillCollTime_1);
        }
    }
    public void C_SkillSet_0()
    {
        if (Constants.CharPos_1 >= 0 && characterMgr.c_Character[Constants.CharPos_1].SkillCollTime_0 > 0)
        {
            Invoke("C_SkillCoolTimeSet_0", characterMgr.c_Character[Constants.CharPos_1].SkillCollTime_0);
        }
    }
    public void C_SkillSet_1()
    {
        if (Constants.CharPos_1 >= 0 && characterMgr.c_Character[Constants.CharPos_1].SkillCollTime_1 > 0)
        {
            Invoke("C_SkillCoolTimeSet_1", characterMgr.c_Character[Constants.CharPos_1].SkillCollTime_1);
        }
    }
    public void R_SkillSet_0()
    {
        if (Constants.CharPos_2 >= 0 && characterMgr.c_Character[Constants.CharPos_2].SkillCollTime_0 > 0)
        {
            Invoke("R_SkillCoolTimeSet_0", characterMgr.c_Character[Constants.CharPos_2].SkillCollTime_0);
        }
    }
    public void R_SkillSet_1()
    {
        if (Constants.CharPos_2 >= 0 && characterMgr.c_Character[Constants.CharPos_2].SkillCollTime_1 > 0)
        {
            Invoke("R_SkillCoolTimeSet_1", characterMgr.c_Character[Constants.CharPos_2].SkillCollTime_1);
        }
    }
    #endregion

    /// <summary>
    /// Checks each frame. The character wipe is tested first, so if both sides are empty in the
    /// same frame the result is a loss.
    /// </summary>
    private void Update()
    {
        if (!_Character[0].activeSelf && !_Character[1].activeSelf && !_Character[2].activeSelf && !_Character[3].activeSelf && !_Character[4].activeSelf && !_Character[5].activeSelf)
        {
            // ResultState 0 means GotoResult already ran. Since it disables every character, this
            // branch is taken on every later frame and returns here.
            if (ResultState == 0)
                return;

            // Enemies are hidden before the loss result, so the enemy check below cannot also
            // fire.
            for (int i = 0; i < 6; ++i)
            {
                _Enemy[i].SetActive(false);
            }
            ResultState = 2;
            GotoResult();
            return;
        }
        // All enemies gone: if waves remain, _Wave is incremented and a new wave is spawned.
        // Otherwise the stage is won.
        if (!_Enemy[0].activeSelf && !_Enemy[1].activeSelf && !_Enemy[2].activeSelf && !_Enemy[3].activeSelf && !_Enemy[4].activeSelf && !_Enemy[5].activeSelf)
        {
            if (_Wave < Constants.MAX_WAVE)
            {
                DefineClass.Log("다음 웨이브로 간다");
                _Wave++;
                // Order matters: enemy data is rebuilt, the battle manager re-reads it, and then
                // sprites and cached EnemyScript_* are refreshed for the new positions.
                enemyMgr.StartEpisode();
                battleMgr.EnemySetting();
                setEnemyImg();
                _WaveLabel.GetComponent<UILabel>().text = _Wave.ToString() + " / " + Constants.MAX_WAVE;
            }
            else
            {
                // Guards against a second win result after GotoResult has already run.
                if (ResultState == 0)
                    return;
                ResultState = 1;
                GotoResult();
            }
        }
    }

    #region 기본블럭 이미지 셋팅
    /// <summary>
    /// Builds the normal block sprite name from characters 10 to 12 of the character code. A code
    /// whose characters there are 012 gives "skill_cha012_n". Codes shorter than 13 characters make
    /// Substring throw.
    /// </summary>
    public string normalBlock(string CharCode)
    {
        string str = null;

        // 2017 12 05 고정된 기본 블록 이미지를 사용합니다. 음표 부분의 색상을 바꾸지 않습니다.
        str = "skill_cha" + CharCode.Substring(10, 3) + "_n"; // 영웅일때

        return str;
    }
    #endregion

    #region 노트 생성
    /// <summary>
    /// Left lane note loop, started once per battle by NoteDown. Each tick emits exactly one note,
    /// in priority order: dissolve TAP, then skill 0, then skill 1, then a normal note.
    /// </summary>
    public IEnumerator L_Note_Down(NewNote.ATTACKTYPE _type)
    {
        while (true)
        {
            // The cooldown is read again on every pass, so a change to GameData.L_CoolTime takes
            // effect from the next wait.
            yield return new WaitForSeconds(GameData.L_CoolTime);
            // Death is checked only after the wait, so a dead lane can still lose up to one
            // cooldown before its marker hides and the loop ends.
            if (L_Die)
            {
                noteMgr.Start_Pos_Left.gameObject.SetActive(false);
                yield break;
            }

            #region 방해석 해제
            // 2017 12 08 방해석 해제 조건은 서브 슬롯만 해제 할 수 있으며, 해제 여부는 전적으로 캐릭터 개인 판단여부이기에 준비 시간에 체크되는 사항입니다.
            // 2017 12 08 무조건 화살표 뿐만 아니라 최대 6개까지 블록을 해제 할 수 있어야 합니다.
            if (b_LDissBlock.Equals(true))
            {
                // The dissolve TAP note carries no attack type and no sprite name.
                noteMgr.Note_Down(NewNote.NOTETYPE.TAP, NewNote.POSITION.LEFT, NewNote.ATTACKTYPE.NONE, string.Empty);
                b_LDissBlock = false;
            }
            #endregion

            #region 스킬블록
            else if (L_SkillOnOff_0)
            {
                // A skill whose type string matches the casting label is sent as a CASTING note,
                // otherwise as a SKILL note, with the skill's name.
                if (characterMgr.c_Character[ServerData.party1_pos].Skill_0_Type.Equals("캐스팅"))
                {
                    noteMgr.Note_Down(NewNote.NOTETYPE.CASTING_0, NewNote.POSITION.LEFT, _type, characterMgr.c_Character[ServerData.party1_pos].Skill_0);
                }
                else
                {
                    noteMgr.Note_Down(NewNote.NOTETYPE.SKILL_0, NewNote.POSITION.LEFT, _type, characterMgr.c_Character[ServerData.party1_pos].Skill_0);
                }
                L_SkillOnOff_0 = false;
            }
            else if (L_SkillOnOff_1)
            {
                if (characterMgr.c_Character[ServerData.party1_pos].Skill_1_Type.Equals("캐스팅"))
                {
                    noteMgr.Note_Down(NewNote.NOTETYPE.CASTING_1, NewNote.POSITION.LEFT, _type, characterMgr.c_Character[ServerData.party1_pos].Skill_1);
                }
                else
                {
                    noteMgr.Note_Down(NewNote.NOTETYPE.SKILL_1, NewNote.POSITION.LEFT, _type, characterMgr.c_Character[ServerData.party1_pos].Skill_1);
                }
                L_SkillOnOff_1 = false;
            }
            #endregion

            #region 기본블록
            else
            {
                // Normal notes carry the lane's attack type and the fixed sprite name built by
                // normalBlock.
                noteMgr.Note_Down(NewNote.NOTETYPE.NORMAL, NewNote.POSITION.LEFT, _type, normalBlock(characterMgr.c_Character[ServerData.party1_pos].code));
            }
            #endregion
        }
    }
    /// <summary>
    /// Center lane copy of L_Note_Down, using C_CoolTime, C_Die, b_CDissBlock, the C_* skill flags
    /// and party2_pos.
    /// </summary>
    public IEnumerator C_Note_Down(NewNote.ATTACKTYPE _type)
    {
        while (true)
        {
            yield return new WaitForSeconds(GameData.C_CoolTime);
            if (C_Die)
            {
                noteMgr.Start_Pos_Center.gameObject.SetActive(false);
                yield break;
            }
            #region 방해석 해제
            // 2017 12 08 방해석 해제 조건은 서브 슬롯만 해제 할 수 있으며, 해제 여부는 전적으로 캐릭터 개인 판단여부이기에 준비 시간에 체크되는 사항입니다.
            // 2017 12 08 무조건 화살표 뿐만 아니라 최대 6개까지 블록을 해제 할 수 있어야 합니다.
            if (b_CDissBlock.Equals(true))
            {
                noteMgr.Note_Down(NewNote.NOTETYPE.TAP, NewNote.POSITION.CENTER, NewNote.ATTACKTYPE.NONE, string.Empty);
                b_CDissBlock = false;
            }
            #endregion
            #region 스킬블록
            else if (C_SkillOnOff_0)
            {
                if (characterMgr.c_Character[ServerData.party2_pos].Skill_0_Type.Equals("캐스팅"))
                {
                    noteMgr.Note_Down(NewNote.NOTETYPE.CASTING_0, NewNote.POSITION.CENTER, _type, characterMgr.c_Character[ServerData.party2_pos].Skill_0);
                }
                else
                {
                    noteMgr.Note_Down(NewNote.NOTETYPE.SKILL_0, NewNote.POSITION.CENTER, _type, characterMgr.c_Character[ServerData.party2_pos].Skill_0);
                }
                C_SkillOnOff_0 = false;
            }
            else if (C_SkillOnOff_1)
            {
                if (characterMgr.c_Character[ServerData.party2_pos].Skill_1_Type.Equals("캐스팅"))
                {
                    noteMgr.Note_Down(NewNote.NOTETYPE.CASTING_1, NewNote.POSITION.CENTER, _type, characterMgr.c_Character[ServerData.party2_pos].Skill_1);
                }
                else
                {
                    noteMgr.Note_Down(NewNote.NOTETYPE.SKILL_1, NewNote.POSITION.CENTER, _type, characterMgr.c_Character[ServerData.party2_pos].Skill_1);
                }
                C_SkillOnOff_1 = false;
            }
            #endregion
            #region 기본블록
            else
            {
                noteMgr.Note_Down(NewNote.NOTETYPE.NORMAL, NewNote.POSITION.CENTER, _type, normalBlock(characterMgr.c_Character[ServerData.party2_pos].code));

            }
            #endregion
        }
    }
    /// <summary>
    /// Right lane copy of L_Note_Down, using R_CoolTime, R_Die, b_RDissBlock, the R_* skill flags
    /// and party3_pos.
    /// </summary>
    public IEnumerator R_Note_Down(NewNote.ATTACKTYPE _type)
    {
        while (true)
        {
            yield return new WaitForSeconds(GameData.R_CoolTime);
            if (R_Die)
            {
                noteMgr.Start_Pos_Right.gameObject.SetActive(false);
                yield break;
            }

            #region 방해석 해제
            // 2017 12 08 방해석 해제 조건은 서브 슬롯만 해제 할 수 있으며, 해제 여부는 전적으로 캐릭터 개인 판단여부이기에 준비 시간에 체크되는 사항입니다.
            // 2017 12 08 무조건 화살표 뿐만 아니라 최대 6개까지 블록을 해제 할 수 있어야 합니다.
            if (b_RDissBlock.Equals(true))
            {
                noteMgr.Note_Down(NewNote.NOTETYPE.TAP, NewNote.POSITION.RIGHT, NewNote.ATTACKTYPE.NONE, string.Empty);
                b_RDissBlock = false;
            }
            #endregion

            #region 스킬블록
            else if (R_SkillOnOff_0)
            {
                if (characterMgr.c_Character[ServerData.party3_pos].Skill_0_Type.Equals("캐스팅"))
                {
                    noteMgr.Note_Down(NewNote.NOTETYPE.CASTING_0, NewNote.POSITION.RIGHT, _type, characterMgr.c_Character[ServerData.party3_pos].Skill_0);
                }
                else
                {
                    noteMgr.Note_Down(NewNote.NOTETYPE.SKILL_0, NewNote.POSITION.RIGHT, _type, characterMgr.c_Character[ServerData.party3_pos].Skill_0);
                }
                R_SkillOnOff_0 = false;
            }
            else if (R_SkillOnOff_1)
            {
                if (characterMgr.c_Character[ServerData.party3_pos].Skill_1_Type.Equals("캐스팅"))
                {
                    noteMgr.Note_Down(NewNote.NOTETYPE.CASTING_1, NewNote.POSITION.RIGHT, _type, characterMgr.c_Character[ServerData.party3_pos].Skill_1);
                }
                else
                {
                    noteMgr.Note_Down(NewNote.NOTETYPE.SKILL_1, NewNote.POSITION.RIGHT, _type, characterMgr.c_Character[ServerData.party3_pos].Skill_1);
                }
                R_SkillOnOff_1 = false;
            }
            #endregion

            #region 기본블록
            else
            {
                noteMgr.Note_Down(NewNote.NOTETYPE.NORMAL, NewNote.POSITION.RIGHT, _type, normalBlock(characterMgr.c_Character[ServerData.party3_pos].code));
            }
            #endregion
        }
    }
    #endregion


    #region 두번 클릭 방지 

    /// <summary>
    /// The touch methods below forward block touches to touchMgr. Only the normal block touch is
    /// delayed.
    /// </summary>
    public void NomalblockEffect(GameObject obj)
    {
        touchMgr._NomalblockEffect(obj);
    }

    /// <summary>
    /// Waits time seconds (0.3 by default) before passing the normal block touch to touchMgr.
    /// </summary>
    public IEnumerator StartNomalBlockTouch(GameObject obj, float time = 0.3f)
    {
        yield return new WaitForSeconds(time);
        touchMgr._NomalblockTouch(obj);
    }

    public void NomalBlockTouch(GameObject obj, float time = 0.3f)
    {
        StartCoroutine(StartNomalBlockTouch(obj, time));
    }
    public void TapBlockTouch(GameObject obj)
    {
        touchMgr._TapblockTouch(obj);
    }
    public void LongBlockTouchOn(GameObject obj)
    {
        touchMgr._LongblockTouchOn(obj);
    }
    public void LongBlockTouchOff(GameObject obj)
    {
        touchMgr._LongblockTouchOff(obj);
    }
    #endregion

    #region 롱블록 터치 지연
    /// <summary>
    /// Cancels the lane's Off loop, then schedules itself again every 0.05 seconds until cancelled.
    /// At most one of the lane's two loops runs at a time.
    /// </summary>
    public void L_LongBlockInvokeOn()
    {
        CancelInvoke("L_LongBlockInvokeOff");
        Invoke("L_LongBlockInvokeOn", 0.05f);

    }
    public void LeftNoteStop()
    {
    }
    public void CenterNoteStop()
    {
    }
    public void RightNoteStop()
    {
    }

    /// <summary>
    /// Mirror of the On loop: it cancels On and repeats itself every 0.02 seconds.
    /// </summary>
    public void L_LongBlockInvokeOff()
    {
        CancelInvoke("L_LongBlockInvokeOn");
        Invoke("L_LongBlockInvokeOff", 0.02f);
    }

    /// <summary>
    /// Stops both self-repeating loops of the left lane.
    /// </summary>
    public void L_InvokeCancle()
    {
        CancelInvoke("L_LongBlockInvokeOn");
        CancelInvoke("L_LongBlockInvokeOff");
    }

    /// <summary>
    /// The center and right lanes below use the same On/Off/Cancel pattern under their own method
    /// names.
    /// </summary>
    public void C_LongBlockInvokeOn()
    {
        CancelInvoke("C_LongBlockInvokeOff");
        Invoke("C_LongBlockInvokeOn", 0.05f);
    }

    public void C_LongBlockInvokeOff()
    {
        CancelInvoke("C_LongBlockInvokeOn");
        Invoke("C_LongBlockInvokeOff", 0.02f);
    }

    public void C_InvokeCancle()
    {
        CancelInvoke("C_LongBlockInvokeOn");
        CancelInvoke("C_LongBlockInvokeOff");
    }

    public void R_LongBlockInvokeOn()
    {
        CancelInvoke("R_LongBlockInvokeOff");
        Invoke("R_LongBlockInvokeOn", 0.05f);
    }

    public void R_LongBlockInvokeOff()
    {
        CancelInvoke("R_LongBlockInvokeOn");
        Invoke("R_LongBlockInvokeOff", 0.02f);
    }

    public void R_InvokeCancle()
    {
        CancelInvoke("R_LongBlockInvokeOn");
        CancelInvoke("R_LongBlockInvokeOff");
    }
    #endregion

    /// <summary>
    /// Forwards a lane position and block count to the battle manager's short attack.
    /// </summary>
    public void AttackEnemy(int Pos, int blockCnt)
    {
        battleMgr.shortCharAttack(Pos, blockCnt);
    }

    #region 몬스터 셋팅

    /// <summary>
    /// Initialises the enemy data before the sprites are set, because setEnemyImg reads
    /// enemyMgr.c_enemy.
    /// </summary>
    void set_Enemy()
    {
        enemyMgr.Init(this);
        setEnemyImg();
    }
    /// <summary>
    /// Refreshes the cached enemy scripts and sprites for Constants.EnemyPos_0..2. A negative
    /// position means no enemy there and is skipped.
    /// </summary>
    public void setEnemyImg()
    {
        // Scripts are cached only if at least one of the six enemy objects is active. Otherwise
        // the previous references are kept.
        for (int i = 0; i < 6; i++)
        {
            if (_Enemy[i].activeSelf)
            {
                if (Constants.EnemyPos_0 >= 0)
                {
                    EnemyScript_0 = _Enemy[Constants.EnemyPos_0].GetComponent<EnemyBattleManager>();
                }
                if (Constants.EnemyPos_1 >= 0)
                {
                    EnemyScript_1 = _Enemy[Constants.EnemyPos_1].GetComponent<EnemyBattleManager>();
                }
                if (Constants.EnemyPos_2 >= 0)
                {

                    EnemyScript_2 = _Enemy[Constants.EnemyPos_2].GetComponent<EnemyBattleManager>();

                }
            }
        }

        // The sprite at each enemy position gets an atlas matching that enemy's name.
        if (Constants.EnemyPos_0 >= 0)
        {
            ChangeAtlas(enemyMgr.c_enemy[Constants.EnemyPos_0].name, _Enemy_sprite[Constants.EnemyPos_0]);
        }
        if (Constants.EnemyPos_1 >= 0)
        {
            ChangeAtlas(enemyMgr.c_enemy[Constants.EnemyPos_1].name, _Enemy_sprite[Constants.EnemyPos_1]);
        }
        if (Constants.EnemyPos_2 >= 0)
        {
            ChangeAtlas(enemyMgr.c_enemy[Constants.EnemyPos_2].name, _Enemy_sprite[Constants.EnemyPos_2]);
        }
    }
    /// <summary>
    /// Chooses the atlas from the number after the first character of the name. Numbers 21 to 30
    /// use Monster_Atlas[2], and above 66 the sprite is left unchanged.
    /// </summary>
    void ChangeAtlas(string e_name, UISprite sp)
    {
        // The remainder of the name must be all digits, otherwise Int32.Parse throws a
        // FormatException.
        int mon_Num = Int32.Parse(e_name.Substring(1));  //몬스터 이름에서 숫자만 추출.
        if (mon_Num <= 10)
        {
            sp.atlas = Monster_Atlas[0];
            sp.spriteName = e_name;
        }
        else if (mon_Num <= 20)
        {
            sp.atlas = Monster_Atlas[1];
            sp.spriteName = e_name;
        }
        else if (mon_Num <= 30)
        {
            sp.atlas = Monster_Atlas[2];
            sp.spriteName = e_name;
        }
        else if (mon_Num <= 40)
        {
            sp.atlas = Monster_Atlas[3];
            sp.spriteName = e_name;
        }
        else if (mon_Num <= 50)
        {
            sp.atlas = Monster_Atlas[4];
            sp.spriteName = e_name;
        }
        else if (mon_Num <= 60)
        {
            sp.atlas = Monster_Atlas[5];
            sp.spriteName = e_name;
        }
        else if (mon_Num <= 66)
        {
            sp.atlas = Monster_Atlas[6];
            sp.spriteName = e_name;
        }
    }

    #endregion

    #region 캐릭터 셋팅
    /// <summary>
    /// Collects the codes of the three party characters for the fever cutscene. A negative party
    /// position leaves that code null.
    /// </summary>
    void set_Character()
    {
        characterMgr.Init(this);
        string myChar1Pos = null; //캐릭터 1의 코드
        string myChar2Pos = null;
        string myChar3Pos = null;

        if (ServerData.party1_pos >= 0)
        {
            myChar1Pos = characterMgr.c_Character[ServerData.party1_pos].code;
        }
        if (ServerData.party2_pos >= 0)
        {
            myChar2Pos = characterMgr.c_Character[ServerData.party2_pos].code;
        }
        if (ServerData.party3_pos >= 0)
        {
            myChar3Pos = characterMgr.c_Character[ServerData.party3_pos].code;
        }

        // The cutscene gets all three codes in left, center, right order.
        _fevercutscene.setCutSceneChar(myChar1Pos, myChar2Pos, myChar3Pos);
    }
    #endregion



    /// <summary>
    /// Invoke target from Init: it hides the start popup and starts the battle.
    /// </summary>
    private void StartPopup()
    {
        _StartPopup.SetActive(false);
        StartGame();
    }

    /// <summary>
    /// Begins note drops, schedules the first skill cooldown for each lane with a character in its
    /// front or back slot, and starts DPSCalcul.
    /// </summary>
    private void StartGame()
    {
        NoteDown();
        if (_Character[0].activeSelf || _Character[3].activeSelf)
        {
            L_SkillSet_0();
            L_SkillSet_1();
        }
        if (_Character[1].activeSelf || _Character[4].activeSelf)
        {
            C_SkillSet_0();
            C_SkillSet_1();
        }
        if (_Character[2].activeSelf || _Character[5].activeSelf)
        {
            R_SkillSet_0();
            R_SkillSet_1();
        }
        // A delay of 0 with a repeat of 1 calls DPSCalcul at once and then every second, so
        // BattleTime is 1 after the first call.
        InvokeRepeating("DPSCalcul", 0, 1);
    }
    /// <summary>
    /// Starts one note coroutine per non-empty party code. A lane with no code never drops notes.
    /// </summary>
    public void NoteDown()
    {
        // _type carries over between lanes. An unmatched CharType keeps the previous lane's value,
        // or NONE for the left lane.
        NewNote.ATTACKTYPE _type = NewNote.ATTACKTYPE.NONE;
        if (!ServerData.party1.Equals(string.Empty))
        {
            switch (characterMgr.c_Character[ServerData.party1_pos].CharType)
            {
                case "ATK":
                    _type = NewNote.ATTACKTYPE.ATK;
                    break;
                case "DEF":
                    _type = NewNote.ATTACKTYPE.DEF;
                    break;
                case "SUP":
                    _type = NewNote.ATTACKTYPE.SUP;
                    break;
            }

            StartCoroutine(L_Note_Down(_type));
        }
        if (!ServerData.party2.Equals(string.Empty))
        {
            switch (characterMgr.c_Character[ServerData.party2_pos].CharType)
            {
                case "ATK":
                    _type = NewNote.ATTACKTYPE.ATK;
                    break;
                case "DEF":
                    _type = NewNote.ATTACKTYPE.DEF;
                    break;
                case "SUP":
                    _type = NewNote.ATTACKTYPE.SUP;
                    break;
            }
            StartCoroutine(C_Note_Down(_type));
        }
        if (!ServerData.party3.Equals(string.Empty))
        {
            switch (characterMgr.c_Character[ServerData.party3_pos].CharType)
            {
                case "ATK":
                    _type = NewNote.ATTACKTYPE.ATK;
                    break;
                case "DEF":
                    _type = NewNote.ATTACKTYPE.DEF;
                    break;
                case "SUP":
                    _type = NewNote.ATTACKTYPE.SUP;
                    break;
            }
            StartCoroutine(R_Note_Down(_type));
        }
    }

    #region 노트 TouchBool값.

    /// <summary>
    /// Each method only raises its lane's flag.
    /// </summary>
    public void _LNoteDown()
    {
        b_LeftDown = true;
    }
    public void _CNoteDown()
    {
        b_CenterDown = true;
    }
    public void _RNoteDown()
    {
        b_RightDown = true;
    }

    #endregion

    #region 2018. 07. 20 Table & 회피 30% 관련

    /// <summary>
    /// Each method queues one dissolve TAP note for its lane's next note tick.
    /// </summary>
    public void L_SetBlockType()
    {
        b_LDissBlock = true;
    }

    public void C_SetBlockType()
    {
        b_CDissBlock = true;
    }

    public void R_SetBlockType()
    {
        b_RDissBlock = true;
    }
    #endregion


    #region UI Server Sender

    /// <summary>
    /// The methods below forward inventory changes to the server with no callback.
    /// </summary>
    public void Server_Send_Weapon(string code, int min, int max, int type)
    {
        user.Set_Inven_Weapon(code, min, max, type, null);
    }

    public void Server_Send_Armor(string code, int info)
    {
        user.Set_Inven_Armor(code, info, null);
    }

    public void Server_Send_Character(string code)
    {
        user.Set_Inven_Character(code, null);
    }

    public void Server_Send_Material(string code, int Allcount)
    {
        user.Set_Inven_Material(code, Allcount, null);
    }

    public void Server_Send_Puzzle(string code)
    {
        user.Set_Inven_CharPuzzle(code, null);
    }
    #endregion

    #region 대미지표기 비활성화
    /// <summary>
    /// After 0.5 seconds, enemy deaths are checked before the damage numbers are hidden.
    /// </summary>
    public void DamageLabel()
    {
        StartCoroutine(DamageLabelDisable());
    }

    public IEnumerator DamageLabelDisable()
    {
        yield return new WaitForSeconds(0.5f);
        battleMgr.EnemyDieCheck();
        battleMgr.HideDamage();
    }
    #endregion

    #region 스트버프 제거
    /// <summary>
    /// Starts a timer that restores a lane's strength and attack after buffTime seconds. Each call
    /// has its own timer, so the first to finish restores the base values even if another buff is
    /// still running.
    /// </summary>
    public void strbuffEnd(int charIndex, int buffTime)
    {
        StartCoroutine(strbuffEndCorou(charIndex, buffTime));
    }

    /// <summary>
    /// charIndex 0, 1 and 2 map to the left, center and right lanes. Any other value restores
    /// nothing.
    /// </summary>
    public IEnumerator strbuffEndCorou(int charIndex, int buffTime)
    {
        yield return new WaitForSeconds(buffTime);
        // Base values come from characterMgr at the lane's Constants.CharPos_* and are copied over
        // the battle copy at charIndex.
        if (charIndex == 0)
        {
            battleMgr.c_BattleCharacter[charIndex].str = characterMgr.c_Character[Constants.CharPos_0].str;
            battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_0].atk;
        }
        else if (charIndex == 1)
        {
            battleMgr.c_BattleCharacter[charIndex].str = characterMgr.c_Character[Constants.CharPos_1].str;
            battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_1].atk;
        }
        else if (charIndex == 2)
        {
            battleMgr.c_BattleCharacter[charIndex].str = characterMgr.c_Character[Constants.CharPos_2].str;
            battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_2].atk;
        }
    }
    #endregion

    #region 덱스버프 제거
    public void dexbuffEnd(int charIndex, int buffTime)
    {
        StartCoroutine(dexbuffEndCorou(charIndex, buffTime));
    }

    public IEnumerator dexbuffEndCorou(int charIndex, int buffTime)
    {
        yield return new WaitForSeconds(buffTime);
        if (charIndex == 0)
        {
            battleMgr.c_BattleCharacter[charIndex].dex = characterMgr.c_Character[Constants.CharPos_0].dex;
            battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_0].atk;
        }
        else if (charIndex == 1)
        {
            battleMgr.c_BattleCharacter[charIndex].dex = characterMgr.c_Character[Constants.CharPos_1].dex;
            battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_1].atk;
        }
        else if (charIndex == 2)
        {
            battleMgr.c_BattleCharacter[charIndex].dex = characterMgr.c_Character[Constants.CharPos_2].dex;
            battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_2].atk;
        }
    }
    #endregion

    #region 인텔버프 제거
    public void intelbuffEnd(int charIndex, int buffTime)
    {
        StartCoroutine(intelbuffEndCorou(charIndex, buffTime));
    }

    public IEnumerator intelbuffEndCorou(int charIndex, int buffTime)
    {
        yield return new WaitForSeconds(buffTime);
        if (charIndex == 0)
        {
            battleMgr.c_BattleCharacter[charIndex].intel = characterMgr.c_Character[Constants.CharPos_0].intel;
            battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_0].atk;
        }
        else if (charIndex == 1)
        {
            battleMgr.c_BattleCharacter[charIndex].intel = characterMgr.c_Character[Constants.CharPos_1].intel;
            battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_1].atk;
        }
        else if (charIndex == 2)
        {
            battleMgr.c_BattleCharacter[charIndex].intel = characterMgr.c_Character[Constants.CharPos_2].intel;
            battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_2].atk;
        }
    }
    #endregion

    #region 최대체력(HP) 버프 제거
    /// <summary>
    /// Unlike the other buffs, this one writes the passed Maxhp into characterMgr's hp for the
    /// lane, not into the battle copy.
    /// </summary>
    public void hpbuffEnd(int charIndex, int buffTime, float Maxhp)
    {
        StartCoroutine(hpbuffEndCorou(charIndex, buffTime, Maxhp));
    }

    public IEnumerator hpbuffEndCorou(int charIndex, int buffTime, float Maxhp)
    {
        yield return new WaitForSeconds(buffTime);
        if (charIndex == 0)
        {
            characterMgr.c_Character[Constants.CharPos_0].hp = Maxhp;
        }
        else if (charIndex == 1)
        {
            characterMgr.c_Character[Constants.CharPos_1].hp = Maxhp;
        }
        else if (charIndex == 2)
        {
            characterMgr.c_Character[Constants.CharPos_2].hp = Maxhp;
        }
    }

    /// <summary>
    /// Restores all three lanes at once through the four-argument overload of hpbuffEndCorou.
    /// </summary>
    public void AllhpbuffEnd(int buffTime, float Maxhp_l, float Maxhp_c, float Maxhp_r)
    {
        StartCoroutine(hpbuffEndCorou(buffTime, Maxhp_l, Maxhp_c, Maxhp_r));
    }

    /// <summary>
    /// Writes each lane's value without checking its position, so it assumes all three lanes are
    /// filled.
    /// </summary>
    public IEnumerator hpbuffEndCorou(int buffTime, float Maxhp_l, float Maxhp_c, float Maxhp_r)
    {
        yield return new WaitForSeconds(buffTime);
        characterMgr.c_Character[Constants.CharPos_0].hp = Maxhp_l;
        characterMgr.c_Character[Constants.CharPos_1].hp = Maxhp_c;
        characterMgr.c_Character[Constants.CharPos_2].hp = Maxhp_r;
    }

    #endregion

    #region 방어력(DEF) 버프 제거
    /// <summary>
    /// Defense, evade, luck (hat), accuracy and critical restores below follow the strength
    /// pattern, but reset only their own stat and leave attack untouched.
    /// </summary>
    public void defbuffEnd(int charIndex, int buffTime)
    {
        StartCoroutine(defbuffEndCorou(charIndex, buffTime));
    }

    public IEnumerator defbuffEndCorou(int charIndex, int buffTime)
    {
        yield return new WaitForSeconds(buffTime);
        if (charIndex == 0)
        {
            battleMgr.c_BattleCharacter[charIndex].def = characterMgr.c_Character[Constants.CharPos_0].def;
        }
        else if (charIndex == 1)
        {
            battleMgr.c_BattleCharacter[charIndex].def = characterMgr.c_Character[Constants.CharPos_1].def;
        }
        else if (charIndex == 2)
        {
            battleMgr.c_BattleCharacter[charIndex].def = characterMgr.c_Character[Constants.CharPos_2].def;
        }
    }
    #endregion

    #region 회피율(EVADE) 버프 제거
    public void evadebuffEnd(int charIndex, int buffTime)
    {
        StartCoroutine(evadebuffEndCorou(charIndex, buffTime));
    }

    public IEnumerator evadebuffEndCorou(int charIndex, int buffTime)
    {
        yield return new WaitForSeconds(buffTime);
        if (charIndex == 0)
        {
            battleMgr.c_BattleCharacter[charIndex].evade = characterMgr.c_Character[Constants.CharPos_0].evade;
        }
        else if (charIndex == 1)
        {
            battleMgr.c_BattleCharacter[charIndex].evade = characterMgr.c_Character[Constants.CharPos_1].evade;
        }
        else if (charIndex == 2)
        {
            battleMgr.c_BattleCharacter[charIndex].evade = characterMgr.c_Character[Constants.CharPos_2].evade;
        }
    }
    #endregion

    #region 강운(HAT) 버프 제거
    public void hatbuffEnd(int charIndex, int buffTime)
    {
        StartCoroutine(hatbuffEndCorou(charIndex, buffTime));
    }

    public IEnumerator hatbuffEndCorou(int charIndex, int buffTime)
    {
        yield return new WaitForSeconds(buffTime);
        if (charIndex == 0)
        {
            battleMgr.c_BattleCharacter[charIndex].hat = characterMgr.c_Character[Constants.CharPos_0].hat;
        }
        else if (charIndex == 1)
        {
            battleMgr.c_BattleCharacter[charIndex].hat = characterMgr.c_Character[Constants.CharPos_1].hat;
        }
        else if (charIndex == 2)
        {
            battleMgr.c_BattleCharacter[charIndex].hat = characterMgr.c_Character[Constants.CharPos_2].hat;
        }
    }
    #endregion

    #region 명중률(ACCURACY) 버프 제거
    public void accbuffEnd(int charIndex, int buffTime)
    {
        StartCoroutine(accbuffEndCorou(charIndex, buffTime));
    }

    public IEnumerator accbuffEndCorou(int charIndex, int buffTime)
    {
        yield return new WaitForSeconds(buffTime);
        if (charIndex == 0)
        {
            battleMgr.c_BattleCharacter[charIndex].accuracy = characterMgr.c_Character[Constants.CharPos_0].accuracy;
        }
        else if (charIndex == 1)
        {
            battleMgr.c_BattleCharacter[charIndex].accuracy = characterMgr.c_Character[Constants.CharPos_1].accuracy;
        }
        else if (charIndex == 2)
        {
            battleMgr.c_BattleCharacter[charIndex].accuracy = characterMgr.c_Character[Constants.CharPos_2].accuracy;
        }
    }
    #endregion

    #region 치명타율 버프 제거
    public void cribuffEnd(int charIndex, int buffTime)
    {
        StartCoroutine(cribuffEndCorou(charIndex, buffTime));
    }

    public IEnumerator cribuffEndCorou(int charIndex, int buffTime)
    {
        yield return new WaitForSeconds(buffTime);
        if (charIndex == 0)
        {
            battleMgr.c_BattleCharacter[charIndex].cri = characterMgr.c_Character[Constants.CharPos_0].cri;
        }
        else if (charIndex == 1)
        {
            battleMgr.c_BattleCharacter[charIndex].cri = characterMgr.c_Character[Constants.CharPos_1].cri;
        }
        else if (charIndex == 2)
        {
            battleMgr.c_BattleCharacter[charIndex].cri = characterMgr.c_Character[Constants.CharPos_2].cri;
        }
    }
    #endregion

    #region 스턴!
    /// <summary>
    /// Disables the collider of every active note in the left lane, so those notes stop registering
    /// touches. Notes spawned after this call are not affected.
    /// </summary>
    public void LeftStun()
    {
        for (int i = 0; i < left_Note_location.Length; ++i)
        {
            if (left_Note_location[i] != null && left_Note_location[i].activeSelf)
            {
                left_Note_location[i].GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }

    public void CenterStun()
    {
        for (int i = 0; i < center_Note_location.Length; ++i)
        {
            if (center_Note_location[i] != null && center_Note_location[i].activeSelf)
            {
                center_Note_location[i].GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }

    public void RightStun()
    {
        for (int i = 0; i < right_Note_location.Length; ++i)
        {
            if (right_Note_location[i] != null && right_Note_location[i].activeSelf)
            {
                right_Note_location[i].GetComponent<BoxCollider2D>().enabled = false;
            }
        }
    }

    /// <summary>
    /// Turns colliders back on only for notes active at this moment. A stunned note that was hidden
    /// in between keeps its collider disabled.
    /// </summary>
    public void LeftStunEnd()
    {
        for (int i = 0; i < left_Note_location.Length; ++i)
        {
            if (left_Note_location[i] != null && left_Note_location[i].activeSelf)
            {
                left_Note_location[i].GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }

    public void CenterStunEnd()
    {
        for (int i = 0; i < center_Note_location.Length; ++i)
        {
            if (center_Note_location[i] != null && center_Note_location[i].activeSelf)
            {
                center_Note_location[i].GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }
    public void RightStunEnd()
    {
        for (int i = 0; i < right_Note_location.Length; ++i)
        {
            if (right_Note_location[i] != null && right_Note_location[i].activeSelf)
            {
                right_Note_location[i].GetComponent<BoxCollider2D>().enabled = true;
            }
        }
    }
    #endregion

    /// <summary>
    /// Maps the touched character object to a lane by name: C_1 or C_4 is left, C_2 or C_5 center,
    /// C_3 or C_6 right. It acts only if that lane's fever is ready.
    /// </summary>
    public void UseFeverButton(GameObject obj)
    {
        if (obj.name == "C_1" || obj.name == "C_4")
        {
            if (battleMgr.L_FeverOn)
            {
                _CharCutobj.SetActive(true);
                // The cutscene receives this scene and the lane's battle slot, then the full
                // character code. The loop "ready" effect on that character is ended.
                _fevercutscene.setGameSceneInfo(this, Constants.CharLocation_0);
                string tmpCode = battleMgr.c_BattleCharacter[Constants.CharLocation_0].code;
                tmpCode = tmpCode.Substring(16);
                _fevercutscene.setFeverCharCode(battleMgr.c_BattleCharacter[Constants.CharLocation_0].code);
                Singleton<EffectManager>.Instance.LoopEndTouch(_Character[Constants.CharPos_0].GetComponent<Transform>(), EffectManager.TYPE.EF_08_SREADY, false);
            }
        }
        else if (obj.name == "C_2" || obj.name == "C_5")
        {
            if (battleMgr.C_FeverOn)
            {
                _CharCutobj.SetActive(true);
                _fevercutscene.setGameSceneInfo(this, Constants.CharLocation_1);
                string tmpCode = battleMgr.c_BattleCharacter[Constants.CharLocation_1].code;
                tmpCode = tmpCode.Substring(16);
                _fevercutscene.setFeverCharCode(battleMgr.c_BattleCharacter[Constants.CharLocation_1].code);
                Singleton<EffectManager>.Instance.LoopEndTouch(_Character[Constants.CharPos_1].GetComponent<Transform>(), EffectManager.TYPE.EF_08_SREADY, false);
            }
        }
        else if (obj.name == "C_3" || obj.name == "C_6")
        {
            if (battleMgr.R_FeverOn)
            {
                _CharCutobj.SetActive(true);
                _fevercutscene.setGameSceneInfo(this, Constants.CharLocation_2);
                string tmpCode = battleMgr.c_BattleCharacter[Constants.CharLocation_2].code;
                tmpCode = tmpCode.Substring(16);
                _fevercutscene.setFeverCharCode(battleMgr.c_BattleCharacter[Constants.CharLocation_2].code);
                Singleton<EffectManager>.Instance.LoopEndTouch(_Character[Constants.CharPos_2].GetComponent<Transform>(), EffectManager.TYPE.EF_08_SREADY, false);
            }
        }
    }

    /// <summary>
    /// Average damage per second so far. After four calls with 1000 accumulated damage, the lane's
    /// DPS is 250.
    /// </summary>
    private void DPSCalcul()
    {
        BattleTime = BattleTime + 1;

        L_DPS = battleMgr.GetLAccureDamage() / BattleTime;
        C_DPS = battleMgr.GetCAccureDamage() / BattleTime;
        R_DPS = battleMgr.GetRAccureDamage() / BattleTime;

    }

    /// <summary>
    /// Invoked one second after a win: it swaps the win banner for the reward items.
    /// </summary>
    public void OnResultItem()
    {
        _ResultWinLose.SetActive(false);
        _ResultItem.SetActive(true);
    }

    /// <summary>
    /// Hides the coin display, then shows either the pending stone popup or the result popup.
    /// </summary>
    public void ResultItemDisable()
    {
        bdFramework.coinDataManager.OnObject(false);
        if (IsShowPopup)
        {
			stonrcheckPopup.Show(PopupMessage, StoneCount);
            IsShowPopup = false;
        }
        else
        {
            RewardShowClick();
        }
    }

    /// <summary>
    /// Opens the result popup with the stage name and a scale tween. After a clear at stage 35, it
    /// also saves the next episode as the one to play.
    /// </summary>
    public void RewardShowClick()
    {
        // After the final stage of episode 3, only the home button is offered.
        if (_iEpisodenum.Equals(3) && _iStagenum.Equals(35))
        {
            _NextStage.SetActive(false);
            _HomeButton.SetActive(true);
        }
        _ResultItem.SetActive(false);
        _ResultPopup.transform.Find("back").Find("EpStageNum_Label").GetComponent<UILabel>().text = PlayerPrefs.GetString("StageName");

        _ResultPopup.SetActive(true);
        // TweenScale.Begin starts the tween, and its duration, delay and curve are set right after
        // so the pop uses this scene's settings.
        TweenScale Ts = TweenScale.Begin(_ResultPopup, duration, scaleTo);
        Ts.duration = duration;
        Ts.delay = startDelay;
        Ts.animationCurve = animationCurve;
        IsShowPopup = false;

        // Only a cleared stage moves the current stage on to the next episode.
        if (StageClearImg.spriteName.Equals("STAGE FAIL"))
            return;
        // Only the last stage of an episode changes the saved episode and stage. Other clears
        // leave PlayerPrefs as they are here.
        if (_iEpisodenum.Equals(1) && _iStagenum.Equals(35))
        {
            
                // The stage number is saved as 0 while the stage name is built with 1.
                PlayerPrefs.SetInt("EpisodeNum", 2);
                PlayerPrefs.SetInt("StageNum", 0);
                PlayerPrefs.SetString("EpisodeName", "에피소드" + 2);
                PlayerPrefs.SetString("StageName", "스테이지" + 1);
        }
        else if (_iEpisodenum.Equals(2) && _iStagenum.Equals(35))
        {
    
                PlayerPrefs.SetInt("EpisodeNum", 3);
                PlayerPrefs.SetInt("StageNum", 0);
                PlayerPrefs.SetString("EpisodeName", "에피소드" + 3);
                PlayerPrefs.SetString("StageName", "스테이지" + 1);
        }
        else if (_iEpisodenum.Equals(3) && _iStagenum.Equals(35))
        {
          
                // The final stage saves itself again, so the next play stays on episode 3, stage
                // 35.
                PlayerPrefs.SetInt("EpisodeNum", 3);
                PlayerPrefs.SetInt("StageNum", 35);
                PlayerPrefs.SetString("EpisodeName", "에피소드" + 3);
                PlayerPrefs.SetString("StageName", "스테이지" + 35);
            
        }
    }

    /// <summary>
    /// Loss path: goes through ResultItemDisable like a win, then offers only the home button.
    /// </summary>
    public void OnResultLose()
    {
        _ResultWinLose.SetActive(false);
        ResultItemDisable();
        _HomeButton.SetActive(true);
        _EarnItemShow.SetActive(false);
        _NextStage.SetActive(false);
    }
}
