/*
 * Runs one battle stage of a three-lane block game and then shows its result screens. Awake reads
 * the episode and stage from PlayerPrefs and Init builds the helper managers and shows the start
 * popup. Three seconds later StartGame starts the per-lane note-drop coroutines, the skill
 * cooldown timers and a once-per-second DPS update. While no result is pending, each frame Update
 * regroups each living lane's settled "short" notes into runs of up to three, then advances the
 * wave or ends the stage when all six character or enemy slots are inactive. GotoResult stops
 * every coroutine, records progress and calls SetCharacterInfo, which applies experience, gold and
 * boosts, sends them through the user calls and lays out the item rewards drawn by ItemRewardSet.
 * Lanes left, center and right are lane numbers 0, 1 and 2 throughout.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Keeps one static instance per scene and shares all lane state with the note, touch, battle and
/// skill managers, which receive this object through their Init calls.
/// </summary>
public class GameSceneManager : SceneClass {
	// Blocks
	public Transform _CharSplashtras;
	public Transform _EnemySplashtras;
	public FeverCutScene _fevercutscene;

	public GameObject _CharCutobj;
	public GameObject Enemy_ParentsObj;
	public GameObject Character_ParentsObj;
	public GameObject _HomeButton;
	public GameObject _EarnItemShow;
	public GameObject _NextStage;
	public GameObject _StageClear_sprite;

	/// <summary>
	/// Six enemy slots. Update and setEnemyImg index 0 to 5 directly, so the array needs at least
	/// six entries.
	/// </summary>
	public GameObject[] _Enemy;
	/// <summary>
	/// Filled at runtime by set_Character with the six children C_1 to C_6. StartGame treats slots
	/// 0 and 3 as the left lane, 1 and 4 as center, and 2 and 5 as right.
	/// </summary>
	[HideInInspector]
	public GameObject[] _Character;
	public GameObject _WaveLabel;

	/// <summary>
	/// These managers are plain objects created with new in Init rather than scene components,
	/// which is why they are hidden from the inspector.
	/// </summary>
	[HideInInspector]
	public EnemyManager enemyMgr;
	[HideInInspector]
	public CharacterManager characterMgr;
	[HideInInspector]
	public NoteManager noteMgr;
	[HideInInspector]
	public TouchManager touchMgr;
	[HideInInspector]
	public BattleManager battleMgr;
	[HideInInspector]
	public SkillManager skillMgr;
	[HideInInspector]
	public EnemyBattleManager EnemybattleMgr;
	[HideInInspector]
	public EnemySkill EnemyskillMgr;
	public CameraShakeManager cameraShake;

	/// <summary>
	/// Set by setEnemyImg from the enemies at Constants.EnemyPos_0 to EnemyPos_2. A negative
	/// position leaves the previous reference in place.
	/// </summary>
	public EnemyBattleManager EnemyScript_0;
	public EnemyBattleManager EnemyScript_1;
	public EnemyBattleManager EnemyScript_2;

	/// <summary>
	/// Starts at 1 and is raised by Update each time every enemy is inactive, until it reaches
	/// Constants.MAX_WAVE. The wave label shows it as "wave / max".
	/// </summary>
	[HideInInspector]
	public int _Wave = 1;

	public Transform left_NoteStart_Pos;
	public Transform center_NoteStart_Pos;
	public Transform right_NoteStart_Pos;

	//  Left
	[HideInInspector]
	public int Left_GroupCnt;
	/// <summary>
	/// The *_GroupCnt fields count the notes placed in the current group row (0 to 3), and the
	/// *_Group fields give that row's index in the matching *_Note_Group array. Update resets both
	/// to 0 every frame before it regroups.
	/// </summary>
	[HideInInspector]
	public int Center_GroupCnt;
	[HideInInspector]
	public int Right_GroupCnt;
	[HideInInspector]
	public int Left_Group;
	[HideInInspector]
	public int Center_Group;
	[HideInInspector]
	public int Right_Group;

	/// <summary>
	/// True while a *_Note_Sort coroutine is running for that lane, or after _LNoteDown and its
	/// siblings. While a flag is true, the lane's drop coroutine skips spawning, and Left_Down and
	/// its siblings refuse to start a second sort.
	/// </summary>
	[HideInInspector]
	public bool b_LeftDown;
	[HideInInspector]
	public bool b_CenterDown;
	[HideInInspector]
	public bool b_RightDown;

	public GameObject _StartPopup;

	public GameObject _ResultPopup;
	public GameObject _ResultItem;
	public GameObject _LoseResult;
	public GameObject _ResultWinLose;
	public GameObject _ResultMgr;
	/// <summary>
	/// Recomputed every second by DPSCalcul as the lane's accumulated damage divided by BattleTime.
	/// GotoResult saves their truncated sum as "TotalDPS".
	/// </summary>
	public float L_DPS = 0;
	public float C_DPS = 0;
	public float R_DPS = 0;
	/// <summary>
	/// Battle length in whole seconds. DPSCalcul adds 1 on each call, starting with an immediate
	/// call at game start.
	/// </summary>
	public float BattleTime = 0;
	bool b_pause = false;
	public GameObject _PauseObject;
	/// <summary>
	/// -1 while the battle runs, 1 for a win and 2 for a loss, then 0 once GotoResult has run.
	/// Grouping runs only while the value is negative, and Update returns early at 0 so the result
	/// is produced once.
	/// </summary>
	int ResultState = -1;

	/// <summary>
	/// Awake stores the first instance and destroys the GameObject of any later one.
	/// </summary>
	public static GameSceneManager instance = null;

	/// <summary>
	/// Read from PlayerPrefs in Awake. They select the BGM, the max-wave lookup, the reward table
	/// and the progress keys.
	/// </summary>
	public int _iEpisodenum;
	public int _iStagenum;
	/// <summary>
	/// Number of reward icons placed by the previous ItemRewardSet call. The next call uses it to
	/// move those icons back into Locker before it places new ones.
	/// </summary>
	private int ItemNum;
	/// <summary>
	/// Filled by SetMessage. ResultItemDisable shows this message and count in the stone popup when
	/// IsShowPopup is true.
	/// </summary>
	string PopupMessage = string.Empty;
	int StoneCount = 0;
	bool IsShowPopup = false;

	/// <summary>
	/// Result-panel slots for party1, party2 and party3. SetCharacterInfo hides the slots whose
	/// party code is empty and packs the rest into CharPos.
	/// </summary>
	public CharacterInfoCtrl _FirstChar;
	public CharacterInfoCtrl _SecondChar;
	public CharacterInfoCtrl _ThirdChar;

	public GameObject _userInfos;

	public UISprite UserExpBar;
	/// <summary>
	/// Index use: 0 nickname, 1 level, 2 "exp/need", 3 exp gained, 4 gold gained, 5 exp-boost
	/// bonus, 6 gold-boost bonus. At least seven labels are needed.
	/// </summary>
	public UILabel[] UserDataText;

	/// <summary>
	/// Layout targets for reward icons. With n rewards, ItemRewardSet places icon i into
	/// ItemPos_n[i], so each ItemPos_n array needs at least n slots.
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
	/// Holds the unused reward icons. ItemRewardSet takes child 0 repeatedly, so it must hold at
	/// least as many children as rewards drawn, and it returns the shown icons here on the next
	/// call.
	/// </summary>
	public Transform Locker;

	public UISprite StageClearImg;

	/// <summary>
	/// Packed local positions for the party panels present. The first present member goes to
	/// CharPos[0], the next to CharPos[1], and so on, so up to three entries are used.
	/// </summary>
	public Vector3[] CharPos;

	/// <summary>
	/// Shown by ResultItemDisable in place of the reward popup when SetPopupCheck(true) was called.
	/// </summary>
	public StoneResultPopup stonrcheckPopup;

	/// <summary>
	/// Tween length and delay in seconds for the result popup's scale-in in RewardShowClick.
	/// </summary>
	public float duration = 0.2f;
	public float startDelay = 0.2f;

	/// <summary>
	/// Final scale of the result popup. setDisable starts it at zero, so the tween grows it from
	/// nothing to full size.
	/// </summary>
	private Vector3 scaleTo = new Vector3(1f, 1f, 1f);
	/// <summary>
	/// Rises from 0 to 1.2 at 70% of the tween, then settles at 1, so the popup overshoots slightly
	/// before landing.
	/// </summary>
	private AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(0.7f, 1.2f, 1f, 1f), new Keyframe(1f, 1f, 1f, 0f));

	/// <summary>
	/// [0] is the exp-boost icon and [1] is the gold-boost icon. SetCharacterInfo disables each one
	/// when its boost is not active.
	/// </summary>
	public UISprite[] BoostImg;

	//  노트 움직일수 있는 변수들
	//  노트 움직일수 있는 변수들
	//  노트 움직일수 있는 변수들

	//  Left
	bool L_SkillOnOff_0 = false;
	/// <summary>
	/// Set true by *_SkillCoolTimeSet_* when a cooldown elapses. The lane's next drop then spawns
	/// block type 3 for flag _0 or type 4 for flag _1, with _0 taking precedence, and clears the
	/// flag it used.
	/// </summary>
	bool L_SkillOnOff_1 = false;

	//  Center
	bool C_SkillOnOff_0 = false;
	bool C_SkillOnOff_1 = false;

	//  Right
	bool R_SkillOnOff_0 = false;
	bool R_SkillOnOff_1 = false;


	//  노트 위치 정보
	//  노트 위치 정보
	//  노트 위치 정보

	[HideInInspector]
	public GameObject[] left_Note_location = new GameObject[5];
	/// <summary>
	/// Five note slots per lane. Slots 1 to 4 are moved by the sort coroutines, slot 0 can start a
	/// group, and an occupied slot 4 marks the lane as full.
	/// </summary>
	[HideInInspector]
	public GameObject[] center_Note_location = new GameObject[5];
	[HideInInspector]
	public GameObject[] right_Note_location = new GameObject[5];

	//  노트 그룹
	[HideInInspector]
	public GameObject[,] left_Note_Group = new GameObject[30, 3];
	/// <summary>
	/// Group table with 30 rows of 3 columns. The row is the group index and the column is the
	/// note's position in that group. Each frame Update clears rows 0 to 2 through *_GroupInit
	/// before it regroups.
	/// </summary>
	[HideInInspector]
	public GameObject[,] center_Note_Group = new GameObject[30, 3];
	[HideInInspector]
	public GameObject[,] right_Note_Group = new GameObject[30, 3];

	// BlockType : 0 = normal / 1 = long / 2 = hold / 3 = feverNomalBlock / 4 = feverLongBlock / 5 = revive / 6 = puzzle
	int L_BlockType;
	/// <summary>
	/// Block type passed to noteMgr.Note_Down; the code table is in the comment above. It is set
	/// from outside through *_SetBlockType or to 3 or 4 by a skill flag, and reset to 0 after every
	/// drop.
	/// </summary>
	int C_BlockType;
	int R_BlockType;

	/// <summary>
	/// Set true by a drop coroutine when it finds slot 4 occupied, just before it ends itself. The
	/// lane's sort coroutine checks the flag on finishing and restarts the drop coroutine.
	/// </summary>
	bool L_BlockFull = false;
	bool C_BlockFull = false;
	bool R_BlockFull = false;

	/// <summary>
	/// Marks a lane whose character has died. Update stops regrouping that lane, and the lane's
	/// drop and sort coroutines hide its active notes and end.
	/// </summary>
	public bool L_Die = false;
	public bool C_Die = false;
	public bool R_Die = false;

	void Awake() {
		// Runs the SceneClass setup before this class reads its own data.
		base.Awake();

		// Only the first instance is kept. A later one destroys its own GameObject.
		if (instance == null) {
			instance = this;
		} else if (instance != this) {
			Destroy(gameObject);
		}

		// PlayerPrefs.GetInt returns 0 for a missing key, which matches no episode branch in Start
		// or Init. These values must be read before Init because Init uses them for the max-wave
		// lookup.
		_iEpisodenum = PlayerPrefs.GetInt("EpisodeNum");
		_iStagenum = PlayerPrefs.GetInt("StageNum");

		// Init also starts the three-second start popup, so the battle begins on a timer counted
		// from Awake.
		Init();

	}

	// Use this for initialization
	void Start() {
		// Chooses the background music for episodes 1 to 3. Any other episode number starts no
		// music here.
		if (_iEpisodenum.Equals(1))
			Singleton<GameManager>.Instance.bdFramework.soundManager.PlayBGM("sound_ep_01_ingame", true);

		else if (_iEpisodenum.Equals(2))
			Singleton<GameManager>.Instance.bdFramework.soundManager.PlayBGM("sound_ep_02_ingame", true);

		else if (_iEpisodenum.Equals(3))
			Singleton<GameManager>.Instance.bdFramework.soundManager.PlayBGM("sound_ep_03_ingame", true);


	}

	#region Init

	void Init() {
		// Shrinks the result popup to zero scale so that RewardShowClick can later tween it up to
		// full size.
		setDisable();

		// Builds the helper managers with new. They receive this scene through their Init calls
		// below and through later lane calls.
		noteMgr = new NoteManager();
		battleMgr = new BattleManager();
		skillMgr = new SkillManager();
		touchMgr = new TouchManager();
		EnemybattleMgr = new EnemyBattleManager();
		EnemyskillMgr = new EnemySkill();
		// The result info component is given this scene before any result can be shown.
		_ResultMgr.GetComponent<ResultInfoMgr>().Init(this);
		set_Enemy();
		set_Character();

		// The note manager is initialised after the enemy and character setup calls.
		noteMgr.Init(this);

		_StartPopup.SetActive(true);

		// The start popup shows the episode and stage names that were stored in PlayerPrefs before
		// this scene loaded.
		_StartPopup.transform.Find("EpStageInfoback").Find("Episode").GetComponent<UILabel>().text = PlayerPrefs.GetString("EpisodeName");
		_StartPopup.transform.Find("EpStageInfoback").Find("Stage").GetComponent<UILabel>().text = PlayerPrefs.GetString("StageName");

		// After three seconds StartPopup hides the popup and calls StartGame, which starts the
		// note drops and timers.
		Invoke("StartPopup", 3f);


		// Clears rows 0 to 2 of each lane's group table before the first frame's grouping.
		Left_GroupInit();
		Center_GroupInit();
		Right_GroupInit();
		// Scans the reward list for the current episode for entries whose stage matches, and the
		// last match sets Constants.MAX_WAVE. With no match, or an episode outside 1 to 3, the
		// static keeps its previous value.
		if (_iEpisodenum.Equals(1))
		{

			for (int i = 0; i < EpisodeData.Instance._stage_rewards_1.Count; i++)
			{
				if (_iStagenum.Equals(EpisodeData.Instance._stage_rewards_1[i].stage))
				{
					Constants.MAX_WAVE = EpisodeData.Instance._stage_rewards_1[i].max_wave;
				}
			}

		} else if (_iEpisodenum.Equals(2))
		{
			
			for (int i = 0; i < EpisodeData.Instance._stage_rewards_2.Count; i++)
			{
				if (_iStagenum.Equals(EpisodeData.Instance._stage_rewards_2[i].stage))
				{
					Constants.MAX_WAVE = EpisodeData.Instance._stage_rewards_2[i].max_wave;
					DefineClass.Log("_iStagenum = "+ _iStagenum);
					DefineClass.Log("_iEpisodenum = " + _iEpisodenum);
				}
			}

		} else if (_iEpisodenum.Equals(3))
		{
			for (int i = 0; i < EpisodeData.Instance._stage_rewards_3.Count; i++)
			{
				if (_iStagenum.Equals(EpisodeData.Instance._stage_rewards_3[i].stage))
				{
					Constants.MAX_WAVE = EpisodeData.Instance._stage_rewards_3[i].max_wave;
				}
			}
		}

		// For example, wave 1 with a max of 5 shows "1 / 5". Update rewrites the label on each new
		// wave.
		_WaveLabel.GetComponent<UILabel>().text = _Wave + " / " + Constants.MAX_WAVE;

		// Fresh enemy and character managers are assigned at the end of Init and replace the ones
		// the set_* calls used above.
		enemyMgr = new EnemyManager();
		characterMgr = new CharacterManager();

	}

	//L_SkilCooltime
	public void L_SkillCoolTimeSet_0() {
		// The six *_SkillCoolTimeSet_* methods are called by name through Invoke when a cooldown
		// elapses. Each only raises its lane's skill flag, and the lane's drop coroutine consumes
		// that flag.
		L_SkillOnOff_0 = true;
	}

	public void L_SkillCoolTimeSet_1() {
		L_SkillOnOff_1 = true;
	}

	//C_SkilCooltime
	public void C_SkillCoolTimeSet_0() {
		C_SkillOnOff_0 = true;
	}
	public void C_SkillCoolTimeSet_1() {
		C_SkillOnOff_1 = true;
	}

	//R_SkilCooltime
	public void R_SkillCoolTimeSet_0() {
		R_SkillOnOff_0 = true;
	}
	public void R_SkillCoolTimeSet_1() {
		R_SkillOnOff_1 = true;
	}

	//스킬 쿨타임 ==============================================================================================
	//L_Skill
	public void L_SkillSet_0() {
		// The six *_SkillSet_* methods schedule a single flag raise after the lane character's
		// cooldown. Constants.CharPos_0 to CharPos_2 index characterMgr.c_Character, and a
		// negative index means the lane is empty. A cooldown of 0 or less schedules nothing.
		if (Constants.CharPos_0 >= 0) {
			if (characterMgr.c_Character[Constants.CharPos_0].SkillCollTime_0 > 0) {
				Invoke("L_SkillCoolTimeSet_0", characterMgr.c_Character[Constants.CharPos_0].SkillCollTime_0);
			}
		}
	}
	public void L_SkillSet_1() {
		if (Constants.CharPos_0 >= 0) {
			if (characterMgr.c_Character[Constants.CharPos_0].SkillCollTime_1 > 0) {
				Invoke("L_SkillCoolTimeSet_1", characterMgr.c_Character[Constants.CharPos_0].SkillCollTime_1);
			}
		}
	}
	
	//C_Skill
	public void C_SkillSet_0() {
		if (Constants.CharPos_1 >= 0) {
			if (characterMgr.c_Character[Constants.CharPos_1].SkillCollTime_0 > 0) {
				Invoke("C_SkillCoolTimeSet_0", characterMgr.c_Character[Constants.CharPos_1].SkillCollTime_0);
			}
		}
	}
	public void C_SkillSet_1() {
		if (Constants.CharPos_1 >= 0) {
			if (characterMgr.c_Character[Constants.CharPos_1].SkillCollTime_1 > 0) {
				Invoke("C_SkillCoolTimeSet_1", characterMgr.c_Character[Constants.CharPos_1].SkillCollTime_1);
			}
		}
	}

	//R_Skill
	public void R_SkillSet_0() {
		if (Constants.CharPos_2 >= 0) {
			if (characterMgr.c_Character[Constants.CharPos_2].SkillCollTime_0 > 0) {
				Invoke("R_SkillCoolTimeSet_0", characterMgr.c_Character[Constants.CharPos_2].SkillCollTime_0);
			}
		}
	}
	public void R_SkillSet_1() {
		if (Constants.CharPos_2 >= 0) {
			if (characterMgr.c_Character[Constants.CharPos_2].SkillCollTime_1 > 0) {
				Invoke("R_SkillCoolTimeSet_1", characterMgr.c_Character[Constants.CharPos_2].SkillCollTime_1);
			}
		}
	}
	//==========================================================================================================

	//그룹 초기화
	//그룹 초기화
	//그룹 초기화
	public void Left_GroupInit() {
		// Only rows 0 to 2 and columns 0 to 2 are nulled, so the other rows of the 30-row table
		// are left as they are.
		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 3; j++) {
				left_Note_Group[i, j] = null;
			}
		}
	}
	public void Center_GroupInit() {
		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 3; j++) {
				center_Note_Group[i, j] = null;
			}
		}
	}
	public void Right_GroupInit() {
		for (int i = 0; i < 3; i++) {
			for (int j = 0; j < 3; j++) {
				right_Note_Group[i, j] = null;
			}
		}
	}
	void PositionInit() {
	}
	// ----------------------------------------------------------------------------

	public IEnumerator LabelUpCountAnimation(UILabel label, float max, float current, float time) {
		// Offset is the units per second needed to reach max in the given time. For example, max
		// 1000, current 0 and time 2 gives 500 per second, which reaches 1000 after about two
		// seconds of frames.
		float offset = 0;
		offset = (max - current) / time;
		// The loop ends as soon as current passes max, so a start value already above max skips
		// straight to the final label.
		while (current <= max) {
			current += offset * Time.deltaTime;
			label.text = DefineClass.Comma3Format((int)current);
			yield return null;
		}
		// Snaps to the exact max because the last frame's step usually overshoots it.
		current = max;
		label.text = DefineClass.Comma3Format((int)current);
	}

	public IEnumerator SpriteUpAnimation(UISprite sprite, float max, float current, float time) {

		yield return null;
	}

	public StoneResultPopup GetStoneResultPopup() {
		return this.stonrcheckPopup;
	}

	/// <summary>
	/// When set true, ResultItemDisable shows the stone popup once instead of the reward popup,
	/// then clears the flag.
	/// </summary>
	public void SetPopupCheck(bool IsActive) {
		this.IsShowPopup = IsActive;
	}

	/// <summary>
	/// Builds the result panel for a win (clear true) or a loss. It hides empty party slots and
	/// packs the rest, gives each character exp, then follows either the top-level branch, which
	/// returns early, or the normal branch with a possible level-up. A win also sends gold and
	/// level data and draws item rewards.
	/// </summary>
	public void SetCharacterInfo(bool clear) {
		// Marks which of the three party slots hold a character so the packing loop below can
		// place them in order.
		bool[] CheckBool = new bool[3];

		// A party code equal to the empty string hides that member's panel. The same test gates
		// the exp calls further down.
		if (!ServerData.party1.Equals(string.Empty) && ServerData.party1 != null) {
			_FirstChar.SetImgs(ServerData.party1);
			CheckBool[0] = true;
		} else {
			_FirstChar.gameObject.SetActive(false);
		}

		if (!ServerData.party2.Equals(string.Empty) && ServerData.party2 != null) {
			_SecondChar.SetImgs(ServerData.party2);
			CheckBool[1] = true;
		} else {
			_SecondChar.gameObject.SetActive(false);
		}

		if (!ServerData.party3.Equals(string.Empty) && ServerData.party3 != null) {
			_ThirdChar.SetImgs(ServerData.party3);
			CheckBool[2] = true;
		} else {
			_ThirdChar.gameObject.SetActive(false);
		}
		// Packs the present members left to right. For example, if party1 is empty and party2 and
		// party3 are set, the second panel goes to CharPos[0] and the third to CharPos[1].
		int count = 0;
		for (int i = 0; i < CheckBool.Length; i++) {
			if (CheckBool[i]) {
				switch (i) {
					case 0:
						_FirstChar.gameObject.transform.localPosition = CharPos[count];
						break;
					case 1:
						_SecondChar.gameObject.transform.localPosition = CharPos[count];
						break;
					case 2:
						_ThirdChar.gameObject.transform.localPosition = CharPos[count];
						break;
				}
				count++;
			}
		}


		// Replaced by the matching stage row for episodes 1 to 3. For any other episode the
		// freshly constructed value is kept.
		EpisodeData.stage_rewards stagedata = new EpisodeData.stage_rewards();

		switch (_iEpisodenum) {
			case 1:
				stagedata = EpisodeData.Instance._stage_rewards_1.Find(item => item.stage.Equals(_iStagenum));
				break;
			case 2:
				stagedata = EpisodeData.Instance._stage_rewards_2.Find(item => item.stage.Equals(_iStagenum));
				break;
			case 3:
				stagedata = EpisodeData.Instance._stage_rewards_3.Find(item => item.stage.Equals(_iStagenum));
				break;
		}

		// Each present character gets the stage's char_exp on a win and 0 on a loss.
		if (!ServerData.party1.Equals(string.Empty) && ServerData.party1 != null) {
			if (clear) {
				_FirstChar.SetExp(stagedata.char_exp);
			} else {
				_FirstChar.SetExp(0);
			}
		}

		if (!ServerData.party2.Equals(string.Empty) && ServerData.party2 != null) {
			if (clear) {
				_SecondChar.SetExp(stagedata.char_exp);
			} else {
				_SecondChar.SetExp(0);
			}
		}

		if (!ServerData.party3.Equals(string.Empty) && ServerData.party3 != null) {
			if (clear) {
				_ThirdChar.SetExp(stagedata.char_exp);
			} else {
				_ThirdChar.SetExp(0);
			}
		}

		// Inventory entries for the three party codes. Where a code is not found, null is sent as
		// its level and exp in Set_Lv_Exp_Update.
		Inventory_class.character myfirstChar = null;
		Inventory_class.character mysecondChar = null;
		Inventory_class.character mythirdChar = null;

		// A user level equal to the number of rows in the exp table is treated as the top level.
		// The bar is shown full, exp is capped at that level's need_exp, and no level-up happens.
		if (ServerData.user_lv.Equals(BeginsData.Instance._expData._user_exp.Count)) {
			UserExpBar.fillAmount = 1f;

			// The exp row for the current level. Its need_exp is used both as the cap and as the
			// displayed denominator.
			Exp_class.user_exp userexp = BeginsData.Instance._expData._user_exp.Find(item => item.account_user_level.Equals(ServerData.user_lv));

			if (clear) {
				// On a win the base exp and gold are added first. The boosts below then add to
				// them.
				ServerData.user_exp += stagedata.user_exp;
				ServerData.gold += stagedata.gold;
				int count_Gold = stagedata.gold;

				// The exp boost adds the stage's user_exp a second time, which doubles the exp
				// gain.
				if (Singleton<GameManager>.Instance.user_isExBoost) {
					UserDataText[5].text = string.Format("{0}{1}{2}", "[ffc445]+ ", stagedata.user_exp, "[-] EXP");
					ServerData.user_exp += stagedata.user_exp;
				} else {
					BoostImg[0].enabled = false;
					UserDataText[5].enabled = false;
				}

				// The gold boost adds half the stage gold, truncated. For example, gold 25 gives
				// temp 12.5 and +12, so count_Gold becomes 37.
				if (Singleton<GameManager>.Instance.user_isGoldBoost) {
					float temp = (float)stagedata.gold * 0.5f;
					ServerData.gold += (int)temp;
					count_Gold += (int)temp;
					UserDataText[6].text = string.Format("{0}{1}{2}", "[ffc445]+ ", (int)temp, "[-] Gold");
				} else {
					BoostImg[1].enabled = false;
					UserDataText[6].enabled = false;
				}

				// Caps exp at this level's need_exp because there is no next level to move to.
				if (ServerData.user_exp >= userexp.need_exp) {
					ServerData.user_exp = userexp.need_exp;
				}

				// Looks up each party member's current level and exp in the inventory so the
				// server update can carry them.
				myfirstChar = BeginsData.Instance._inventorData._character.Find(item => item.code.Equals(ServerData.party1));
				mysecondChar = BeginsData.Instance._inventorData._character.Find(item => item.code.Equals(ServerData.party2));
				mythirdChar = BeginsData.Instance._inventorData._character.Find(item => item.code.Equals(ServerData.party3));

				user.Set_Lv_Exp_Update(ServerData.party1, myfirstChar == null ? null : myfirstChar.lv.ToString(), myfirstChar == null ? null : myfirstChar.exp.ToString(),
									   ServerData.party2, mysecondChar == null ? null : mysecondChar.lv.ToString(), mysecondChar == null ? null : mysecondChar.exp.ToString(),
									   ServerData.party3, mythirdChar == null ? null : mythirdChar.lv.ToString(), mythirdChar == null ? null : mythirdChar.exp.ToString(), null);
				// Only the gold earned this stage, including any boost, is sent, not the new
				// total.
				user.Set_MyGold(count_Gold, 0, 0, null);

				// The labels show exp after the cap, while the gain labels show the base stage
				// amounts without the boost.
				UserDataText[0].text = ServerData.nickname;
				UserDataText[1].text = "Lv." + ServerData.user_lv;
				UserDataText[2].text = string.Format("{0}{1}{2}", ServerData.user_exp, "/", userexp.need_exp);
				UserDataText[3].text = string.Format("{0}{1}{2}", "[ffc445]+ ", stagedata.user_exp, "[-] EXP");
				UserDataText[4].text = string.Format("{0}{1}{2}", "[ffc445]+ ", stagedata.gold, "[-] Gold");

				ItemRewardSet(stagedata);

			} else {
				// A loss shows the unchanged user data and "+ 0" gains. Boost labels stay visible
				// only for active boosts.
				UserDataText[0].text = ServerData.nickname;
				UserDataText[1].text = "Lv." + ServerData.user_lv;
				UserDataText[2].text = string.Format("{0}{1}{2}", ServerData.user_exp, "/", userexp.need_exp);
				UserDataText[3].text = string.Format("{0}{1}", "[ffc445]+ 0", "[-] EXP");
				UserDataText[4].text = string.Format("{0}{1}", "[ffc445]+ 0", "[-] Gold");

				if (Singleton<GameManager>.Instance.user_isExBoost) {
					UserDataText[5].text = string.Format("{0}{1}", "[ffc445]+ 0", "[-] EXP");
				} else {
					BoostImg[0].enabled = false;
					UserDataText[5].enabled = false;
				}

				if (Singleton<GameManager>.Instance.user_isGoldBoost) {
					UserDataText[6].text = string.Format("{0}{1}", "[ffc445]+ 0", "[-] Gold");
				} else {
					BoostImg[1].enabled = false;
					UserDataText[6].enabled = false;
				}
			}
			// Returns before the shared bar update at the end because the fill was already set to
			// 1 above.
			return;
		}

		// Below the top level, the base exp is added before the level-up check so that it can
		// trigger one.
		if (clear) {
			ServerData.user_exp += stagedata.user_exp;
		}

		int v_exp = ServerData.user_exp;

		// The exp row for the current level. It is replaced by the next level's row if a level-up
		// happens.
		Exp_class.user_exp Data = BeginsData.Instance._expData._user_exp.Find(item => item.account_user_level.Equals(ServerData.user_lv));

		// Checks for one level-up only, carrying the overflow. For example, exp 130 with need 100
		// becomes the next level with exp 30. A gain worth two levels still raises the level by
		// one.
		if (v_exp >= Data.need_exp) {
			ServerData.user_lv += 1;
			ServerData.user_exp = v_exp - Data.need_exp;
			Data = BeginsData.Instance._expData._user_exp.Find(item => item.account_user_level.Equals(ServerData.user_lv));
			v_exp = Data.need_exp;
		}


		// A win shows the labels before the boosts are applied, then applies the boosts, sends the
		// character and gold updates, and draws the rewards.
		if (clear) {
			UserDataText[0].text = ServerData.nickname;
			UserDataText[1].text = "Lv." + ServerData.user_lv;
			UserDataText[2].text = string.Format("{0}{1}{2}", ServerData.user_exp, "/", Data.need_exp);
			UserDataText[3].text = string.Format("{0}{1}{2}", "[ffc445]+ ", stagedata.user_exp, "[-] EXP");
			UserDataText[4].text = string.Format("{0}{1}{2}", "[ffc445]+ ", stagedata.gold, "[-] Gold");
			ServerData.gold += stagedata.gold;
			int count_Gold = stagedata.gold;

			myfirstChar = BeginsData.Instance._inventorData._character.Find(item => item.code.Equals(ServerData.party1));
			mysecondChar = BeginsData.Instance._inventorData._character.Find(item => item.code.Equals(ServerData.party2));
			mythirdChar = BeginsData.Instance._inventorData._character.Find(item => item.code.Equals(ServerData.party3));

			// The boosted exp is added after the level-up check above. It counts toward the bar at
			// the end but not toward this call's level-up.
			if (Singleton<GameManager>.Instance.user_isExBoost) {
				UserDataText[5].text = string.Format("{0}{1}{2}", "[ffc445]+ ", stagedata.user_exp, "[-] EXP");
				ServerData.user_exp += stagedata.user_exp;
			} else {
				BoostImg[0].enabled = false;
				UserDataText[5].enabled = false;
			}

			// Same half-gold boost as in the top-level branch, truncated to an int.
			if (Singleton<GameManager>.Instance.user_isGoldBoost) {
				float temp = (float)stagedata.gold * 0.5f;
				ServerData.gold += (int)temp;
				count_Gold += (int)temp;
				UserDataText[6].text = string.Format("{0}{1}{2}", "[ffc445]+ ", (int)temp, "[-] Gold");
			} else {
				BoostImg[1].enabled = false;
				UserDataText[6].enabled = false;
			}

			// The party codes are sent with their inventory level and exp, or with null where no
			// inventory entry was found.
			user.Set_Lv_Exp_Update(ServerData.party1, myfirstChar == null ? null : myfirstChar.lv.ToString(), myfirstChar == null ? null : myfirstChar.exp.ToString(),
									   ServerData.party2, mysecondChar == null ? null : mysecondChar.lv.ToString(), mysecondChar == null ? null : mysecondChar.exp.ToString(),
									   ServerData.party3, mythirdChar == null ? null : mythirdChar.lv.ToString(), mythirdChar == null ? null : mythirdChar.exp.ToString(), null);

			user.Set_MyGold(count_Gold, 0, 0, null);
			ItemRewardSet(stagedata);
		} else {
			// A loss keeps the current level and exp and shows zero gains.
			UserDataText[0].text = ServerData.nickname;
			UserDataText[1].text = "Lv." + ServerData.user_lv;
			UserDataText[2].text = string.Format("{0}{1}{2}", ServerData.user_exp, "/", Data.need_exp);
			UserDataText[3].text = string.Format("{0}{1}", "[ffc445]+ 0", "[-] EXP");
			UserDataText[4].text = string.Format("{0}{1}", "[ffc445]+ 0", "[-] Gold");

			if (Singleton<GameManager>.Instance.user_isExBoost) {
				UserDataText[5].text = string.Format("{0}{1}", "[ffc445]+ 0", "[-] EXP");
			} else {
				BoostImg[0].enabled = false;
				UserDataText[5].enabled = false;
			}

			if (Singleton<GameManager>.Instance.user_isGoldBoost) {
				UserDataText[6].text = string.Format("{0}{1}", "[ffc445]+ 0", "[-] Gold");
			} else {
				BoostImg[1].enabled = false;
				UserDataText[6].enabled = false;
			}
		}

		// Bar fill is exp over the current level's need. For example, 30 / 120 gives 0.25.
		UserExpBar.fillAmount = (float)ServerData.user_exp / (float)Data.need_exp;
	}

	void ItemRewardSet(EpisodeData.stage_rewards data) {
		// Puts back the icons placed by the previous call by moving child 0 of each slot in the
		// old layout into Locker. An ItemNum of 0 skips this step.
		if (!ItemNum.Equals(0)) {
			switch (ItemNum) {
				case 1:
					if (!ItemPos_1.childCount.Equals(0)) {
						ItemPos_1.GetChild(0).SetParent(Locker);
					}
					break;

				case 2:
					for (int i = 0; i < ItemPos_2.Length; i++) {
						if (!ItemPos_2[i].childCount.Equals(0)) {
							ItemPos_2[i].GetChild(0).SetParent(Locker);
						}
					}
					break;

				case 3:
					for (int i = 0; i < ItemPos_3.Length; i++) {
						if (!ItemPos_3[i].childCount.Equals(0)) {
							ItemPos_3[i].GetChild(0).SetParent(Locker);
						}
					}
					break;

				case 4:
					for (int i = 0; i < ItemPos_4.Length; i++) {
						if (!ItemPos_4[i].childCount.Equals(0)) {
							ItemPos_4[i].GetChild(0).SetParent(Locker);
						}
					}
					break;

				case 5:
					for (int i = 0; i < ItemPos_5.Length; i++) {
						if (!ItemPos_5[i].childCount.Equals(0)) {
							ItemPos_5[i].GetChild(0).SetParent(Locker);
						}
					}
					break;

				case 6:
					for (int i = 0; i < ItemPos_6.Length; i++) {
						if (!ItemPos_6[i].childCount.Equals(0)) {
							ItemPos_6[i].GetChild(0).SetParent(Locker);
						}
					}
					break;

				case 7:
					for (int i = 0; i < ItemPos_7.Length; i++) {
						if (!ItemPos_7[i].childCount.Equals(0)) {
							ItemPos_7[i].GetChild(0).SetParent(Locker);
						}
					}
					break;

				case 8:
					for (int i = 0; i < ItemPos_8.Length; i++) {
						if (!ItemPos_8[i].childCount.Equals(0)) {
							ItemPos_8[i].GetChild(0).SetParent(Locker);
						}
					}
					break;

				case 9:
					for (int i = 0; i < ItemPos_9.Length; i++) {
						if (!ItemPos_9[i].childCount.Equals(0)) {
							ItemPos_9[i].GetChild(0).SetParent(Locker);
						}
					}
					break;

				case 10:
					for (int i = 0; i < ItemPos_10.Length; i++) {
						if (!ItemPos_10[i].childCount.Equals(0)) {
							ItemPos_10[i].GetChild(0).SetParent(Locker);
						}
					}
					break;

				case 11:
					for (int i = 0; i < ItemPos_11.Length; i++) {
						if (!ItemPos_11[i].childCount.Equals(0)) {
							ItemPos_11[i].GetChild(0).SetParent(Locker);
						}
					}
					break;
			}
		}

		// Collects the rewards drawn in this call. Only its count decides how many icons are laid
		// out at the end.
		List<RewardInfo> RewardList = new List<RewardInfo>();

		// Each roll is a float in [0, 10] compared with percent / 10, so the percent fields are
		// out of 100. For example, normal_percent 30 gives a threshold of 3 and about a 30%
		// chance.
		float Rate = 0;

		// Material drops need a nonzero count, a successful roll, and room in the material
		// inventory (max ≥ count + current).
		if (!data.normal_count.Equals(0)) {
			Rate = UnityEngine.Random.Range(0f, 10f);
			if (Rate <= (float)data.normal_percent / 10f && ServerData.inventory_material_max_count >= data.normal_count + ServerData.inventory_material_count) {
				RewardInfo reward = new RewardInfo();
				reward.name = "item_m_04";
				reward.count = data.normal_count;
				reward.charType = false;
				RewardList.Add(reward);
			}
		}

		if (!data.rare_count.Equals(0)) {
			Rate = UnityEngine.Random.Range(0f, 10f);
			if (Rate <= (float)data.rare_percent / 10f && ServerData.inventory_material_max_count >= data.rare_count + ServerData.inventory_material_count) {
				RewardInfo reward = new RewardInfo();
				reward.name = "item_m_05";
				reward.count = data.rare_count;
				reward.charType = false;
				RewardList.Add(reward);
			}
		}

		if (!data.hero_count.Equals(0)) {
			Rate = UnityEngine.Random.Range(0f, 10f);
			if (Rate <= (float)data.hero_percent / 10f && ServerData.inventory_material_max_count >= data.hero_count + ServerData.inventory_material_count) {
				RewardInfo reward = new RewardInfo();
				reward.name = "item_m_06";
				reward.count = data.hero_count;
				reward.charType = false;
				RewardList.Add(reward);
			}
		}

		// Legend drops give an episode-specific item on stage 35 and item_m_07 on every other
		// stage.
		if (!data.legend_count.Equals(0)) {
			Rate = UnityEngine.Random.Range(0f, 10f);
			if (Rate <= (float)data.legend_percent / 10f && ServerData.inventory_material_max_count >= data.legend_count + ServerData.inventory_material_count) {
				RewardInfo reward = new RewardInfo();
				// On stage 35 with an episode outside 1 to 3, the reward keeps its default fields
				// and is still added to the list.
				if (_iStagenum.Equals(35)) {
					switch (_iEpisodenum) {
						case 1:
							reward.name = "item_m_08";
							reward.count = data.legend_count;
							reward.charType = false;
							break;
						case 2:
							reward.name = "item_m_09";
							reward.count = data.legend_count;
							reward.charType = false;
							break;
						case 3:
							reward.name = "item_m_10";
							reward.count = data.legend_count;
							reward.charType = false;
							break;
					}

				} else {
					reward.name = "item_m_07";
					reward.count = data.legend_count;
					reward.charType = false;
				}
				RewardList.Add(reward);
			}
		}

		string nextEpiStage = _iEpisodenum + "_" + (_iStagenum + 1);

		// Percent fields are split on '_'. A single part is one chance, and two parts are the
		// chances for the first and second random grade.
		string[] weaponPercent = data.weapon_percent.Split('_');
		string[] maxEpStage = Constants.MAX_EP_STAGE.Split('_');

		// A fixed percent of exactly "100" grants data.weapon_name only when MAX_EP_STAGE equals
		// "<episode-1>_<stage>", for example "1_7" for episode 2 stage 7. GotoResult updates that
		// value just before it calls SetCharacterInfo. There must also be free weapon space.
		if (weaponPercent.Length.Equals(1) && data.weapon_percent.Equals("100")) {
			if (maxEpStage[0].Equals((_iEpisodenum -1).ToString()) && maxEpStage[1].Equals(_iStagenum.ToString())) {
				if (ServerData.inventory_weapon_max_count >= ServerData.inventory_weapon_count + 1) {
					RewardInfo reward = new RewardInfo();
					reward.name = data.weapon_name;
					reward.count = 1;
					reward.charType = false;
					RewardList.Add(reward);
				}
			}
		}

		// A weapon_name containing "random" splits on '_' into grade names. Part [1] is rolled
		// against weaponPercent[0], and a third part [2] is rolled against weaponPercent[1]. Each
		// success picks a uniformly random weapon of that grade.
		if (data.weapon_name.Contains("random")) {
			Rate = UnityEngine.Random.Range(0f, 10f);
			string[] weapon_str = data.weapon_name.Split('_');

			int index = 0;
			List<ItemData.item_weapon> weapon_list = new List<ItemData.item_weapon>();

			// Random.Range with int bounds excludes the upper bound, so index falls in 0 to
			// Count-1.
			if (Rate <= float.Parse(weaponPercent[0]) / 10f && ServerData.inventory_weapon_max_count >= ServerData.inventory_weapon_count + 1) {
				weapon_list = ItemData.Instance._item_weapon.FindAll(item => item.Grade.Equals(weapon_str[1]));
				index = UnityEngine.Random.Range(0, weapon_list.Count);

				RewardInfo reward = new RewardInfo();
				reward.name = weapon_list[index].Code;
				reward.count = 1;
				reward.charType = false;
				RewardList.Add(reward);
			}

			if (weapon_str.Length.Equals(3)) {
				Rate = UnityEngine.Random.Range(0f, 10f);
				if (Rate <= float.Parse(weaponPercent[1]) / 10f && ServerData.inventory_weapon_max_count >= ServerData.inventory_weapon_count + 1) {
					weapon_list = ItemData.Instance._item_weapon.FindAll(item => item.Grade.Equals(weapon_str[2]));
					index = UnityEngine.Random.Range(0, weapon_list.Count);

					RewardInfo reward = new RewardInfo();
					reward.name = weapon_list[index].Code;
					reward.count = 1;
					reward.charType = false;
					RewardList.Add(reward);
				}
			}

		}

		// Armor follows the same fixed-100 and random-grade rules as weapons, matching the item's
		// rating instead of its Grade.
		string[] armorPercent = data.armor_percent.Split('_');

		if (armorPercent.Length.Equals(1) && data.armor_percent.Equals("100")) {
			if (maxEpStage[0].Equals((_iEpisodenum - 1).ToString()) && maxEpStage[1].Equals(_iStagenum.ToString())) {
				if (ServerData.inventory_armor_max_count >= ServerData.inventory_armor_count + 1) {
					RewardInfo reward = new RewardInfo();
					reward.name = data.armor_name;
					reward.count = 1;
					reward.charType = false;
					RewardList.Add(reward);
				}
			}
		}

		if (data.armor_name.Contains("random")) {
			Rate = UnityEngine.Random.Range(0f, 10f);
			string[] armor_str = data.armor_name.Split('_');

			int index = 0;
			List<ItemData.item_armor> armor_list = new List<ItemData.item_armor>();

			if (Rate <= float.Parse(armorPercent[0]) / 10f && ServerData.inventory_armor_max_count >= ServerData.inventory_armor_count + 1) {
				armor_list = ItemData.Instance._item_armor.FindAll(item => item.rating.Equals(armor_str[1]));
				index = UnityEngine.Random.Range(0, armor_list.Count);

				RewardInfo reward = new RewardInfo();
				reward.name = armor_list[index].code;
				reward.count = 1;
				reward.charType = false;
				RewardList.Add(reward);
			}

			if (armor_str.Length.Equals(3)) {
				Rate = UnityEngine.Random.Range(0f, 10f);
				if (Rate <= float.Parse(armorPercent[1]) / 10f && ServerData.inventory_armor_max_count >= ServerData.inventory_armor_count + 1) {
					armor_list = ItemData.Instance._item_armor.FindAll(item => item.rating.Equals(armor_str[2]));
					index = UnityEngine.Random.Range(0, armor_list.Count);

					RewardInfo reward = new RewardInfo();
					reward.name = armor_list[index].code;
					reward.count = 1;
					reward.charType = false;
					RewardList.Add(reward);
				}
			}
		}

		// A char_percent of 100 adds the character piece (charType true) only when this stage is
		// the furthest recorded one.
		if (data.char_percent.Equals(100)) {
			if (maxEpStage[0].Equals((_iEpisodenum - 1).ToString())) {
				if (maxEpStage[1].Equals(_iStagenum.ToString())) {
					RewardInfo reward = new RewardInfo();
					reward.name = data.char_name;
					reward.count = 1;
					reward.charType = true;
					RewardList.Add(reward);
				}
			}
		}

		// A char_percent of 99 always adds char_name, with charType false.
		if (data.char_percent.Equals(99)) {
			RewardInfo reward = new RewardInfo();
			reward.name = data.char_name;
			reward.count = 1;
			reward.charType = false;
			RewardList.Add(reward);
		}

		// Remembered so that the next call can return these icons to Locker.
		ItemNum = RewardList.Count;

		Transform locker_child = null;

		// Moves the first n Locker children into the n-slot layout. Each SetParent removes the
		// child from Locker, so the next one becomes child 0. A count of 0 or above 11 places
		// nothing.
		switch (RewardList.Count) { 
			case 1:
				locker_child = Locker.GetChild(0);
				locker_child.SetParent(ItemPos_1);
				locker_child.localPosition = Vector3.zero;
				locker_child.localScale = Vector3.one;
				break;

			case 2:
				for (int i = 0; i < RewardList.Count; i++) {
					locker_child = Locker.GetChild(0);
					locker_child.SetParent(ItemPos_2[i]);
					locker_child.localPosition = Vector3.zero;
					locker_child.localScale = Vector3.one;
				}
				break;
			case 3:
				for (int i = 0; i < RewardList.Count; i++) {
					locker_child = Locker.GetChild(0);
					locker_child.SetParent(ItemPos_3[i]);
					locker_child.localPosition = Vector3.zero;
					locker_child.localScale = Vector3.one;
				}
				break;
			case 4:
				for (int i = 0; i < RewardList.Count; i++) {
					locker_child = Locker.GetChild(0);
					locker_child.SetParent(ItemPos_4[i]);
					locker_child.localPosition = Vector3.zero;
					locker_child.localScale = Vector3.one;
				}
				break;
			case 5:
				for (int i = 0; i < RewardList.Count; i++) {
					locker_child = Locker.GetChild(0);
					locker_child.SetParent(ItemPos_5[i]);
					locker_child.localPosition = Vector3.zero;
					locker_child.localScale = Vector3.one;
				}
				break;
			case 6:
				for (int i = 0; i < RewardList.Count; i++) {
					locker_child = Locker.GetChild(0);
					locker_child.SetParent(ItemPos_6[i]);
					locker_child.localPosition = Vector3.zero;
					locker_child.localScale = Vector3.one;
				}
				break;

			case 7:
				for (int i = 0; i < RewardList.Count; i++) {
					locker_child = Locker.GetChild(0);
					locker_child.SetParent(ItemPos_7[i]);
					locker_child.localPosition = Vector3.zero;
					locker_child.localScale = Vector3.one;
				}
				break;

			case 8:
				for (int i = 0; i < RewardList.Count; i++) {
					locker_child = Locker.GetChild(0);
					locker_child.SetParent(ItemPos_8[i]);
					locker_child.localPosition = Vector3.zero;
					locker_child.localScale = Vector3.one;
				}
				break;

			case 9:
				for (int i = 0; i < RewardList.Count; i++) {
					locker_child = Locker.GetChild(0);
					locker_child.SetParent(ItemPos_9[i]);
					locker_child.localPosition = Vector3.zero;
					locker_child.localScale = Vector3.one;
				}
				break;

			case 10:
				for (int i = 0; i < RewardList.Count; i++) {
					locker_child = Locker.GetChild(0);
					locker_child.SetParent(ItemPos_10[i]);
					locker_child.localPosition = Vector3.zero;
					locker_child.localScale = Vector3.one;
				}
				break;

			case 11:
				for (int i = 0; i < RewardList.Count; i++) {
					locker_child = Locker.GetChild(0);
					locker_child.SetParent(ItemPos_11[i]);
					locker_child.localPosition = Vector3.zero;
					locker_child.localScale = Vector3.one;
				}
				break;
		}
	}

	/// <summary>
	/// One drawn reward: an item or character code, an amount, and whether it is a character piece.
	/// </summary>
	struct RewardInfo {
		public string name;
		public int count;
		public bool charType; // false = 장화 / true =캐릭터조각
	}

	/// <summary>
	/// Sends the stone amount as the third value of Set_MyGold, with 0 gold.
	/// </summary>
	public void Send_StoneCnt(int stoneCount) {
		user.Set_MyGold(0, 0, stoneCount, null);
	}


	/// <summary>
	/// Stored for the stone popup that ResultItemDisable shows when IsShowPopup is set.
	/// </summary>
	public void SetMessage(string message, int count) {
		this.PopupMessage = message;
		this.StoneCount = count;
	}
	// Update is called once per frame
	void Update() {
		// Rebuilds the left lane's groups from scratch every frame while the lane is alive and no
		// result is pending. Counters are reset and rows 0 to 2 cleared before slots are visited.
		if (L_Die == false && ResultState < 0) {
			Left_GroupCnt = 0;
			Left_Group = 0;
			Left_GroupInit();

			// Slots are visited in index order because each call compares a note with the note in
			// the slot before it.
			for (int i = 0; i < left_Note_location.Length; i++) {
				if (left_Note_location[i] != null) {
					Left_Grouping(i);
				}
			}
		}

		if (C_Die == false && ResultState < 0) {
			Center_GroupCnt = 0;
			Center_Group = 0;
			Center_GroupInit();

			for (int i = 0; i < center_Note_location.Length; i++) {
				if (center_Note_location[i] != null) {
					Center_Grouping(i);
				}
			}
		}

		if (R_Die == false && ResultState < 0) {
			Right_GroupCnt = 0;
			Right_Group = 0;
			Right_GroupInit();
			for (int i = 0; i < right_Note_location.Length; i++) {
				if (right_Note_location[i] != null) {
					Right_Grouping(i);
				}
			}
		}

		// All six character slots inactive means a loss. Enemies are hidden and GotoResult runs
		// once, guarded by ResultState 0.
		if (!_Character[0].activeSelf && !_Character[1].activeSelf && !_Character[2].activeSelf &&
			!_Character[3].activeSelf && !_Character[4].activeSelf && !_Character[5].activeSelf) {
				if (ResultState == 0) return;
			for (int j = 0; j < 6; j++) {
				_Enemy[j].SetActive(false);
			}
			ResultState = 2;
			GotoResult();
		} else if (!_Enemy[0].activeSelf && !_Enemy[1].activeSelf && !_Enemy[2].activeSelf &&
				   !_Enemy[3].activeSelf && !_Enemy[4].activeSelf && !_Enemy[5].activeSelf) {
			// All six enemy slots inactive starts the next wave while waves remain. Otherwise it
			// is a win and GotoResult runs once.
			if (_Wave < Constants.MAX_WAVE) {
				DefineClass.Log("다음 웨이브로 간다");
				_Wave++;
				// New enemies are spawned before their sprites and scripts are refreshed and
				// before the battle manager is told about them.
				enemyMgr.StartEpisode();

				setEnemyImg();
				battleMgr.EnemySetting();

				_WaveLabel.GetComponent<UILabel>().text = _Wave + " / " + Constants.MAX_WAVE;
			} else {
				if (ResultState == 0) return;
				ResultState = 1;
				GotoResult();
			}
		}
	}
	#endregion

	public string normalBlock(int groupcnt, string CharCode) {
		string NomalBlockString = null;

		// Builds a sprite name from characters 10 to 12 of the character code and the group size.
		// For example, a code with "007" at those positions and a group of 2 gives
		// "skill_cha007_n2". A code shorter than 13 characters makes Substring throw.
		NomalBlockString = "skill_cha" + CharCode.Substring(10, 3) + "_n" + groupcnt.ToString();

		return NomalBlockString;
	}

	public IEnumerator L_Note_Down() {
		while (true) {

			// Each pass waits the lane cooldown from GameData before it tries to drop one note.
			yield return new WaitForSeconds(GameData.L_CoolTime);

			// On death, hides active notes up to the first empty slot and ends the coroutine.
			if (L_Die == true) {

				for (int i = 0; i < left_Note_location.Length; i++) {
					if (left_Note_location[i] == null) {
						yield break;
					}
					else if (left_Note_location[i] != null && left_Note_location[i].activeSelf == true) {
						left_Note_location[i].SetActive(false);
					}
				}

				yield break;
			}
			int LastNote_LocationNum = -1;
			// With five slots only index 4 can match. An occupied last slot marks the lane full
			// and ends this coroutine, and Left_Note_Sort restarts it later.
			for (int i = 0; i < left_Note_location.Length; i++) {
				if (left_Note_location[i] != null) {
					if (i >= 4) {
						LastNote_LocationNum = i;
						i = left_Note_location.Length;
						L_BlockFull = true;
						yield break;
					}
					else {
						L_BlockFull = false;
					}
				}
			}
			// No drop happens while the lane is sorting. A pending skill flag overrides any type
			// set through L_SetBlockType.
			if (b_LeftDown.Equals(false)) {
				if (L_SkillOnOff_0)
					L_BlockType = 3;
				else if (L_SkillOnOff_1)
					L_BlockType = 4;

				// Lane 0 is the left lane in noteMgr.Note_Down.
				noteMgr.Note_Down(0, L_BlockType);

				if (L_BlockType.Equals(3)) {
					L_SkillOnOff_0 = false;
				} else if (L_BlockType.Equals(4)) {
					L_SkillOnOff_1 = false;
				}
				// The type is reset after every drop, so a type set through L_SetBlockType applies
				// to one note only.
				L_BlockType = 0;
			}
		}
	}

	public IEnumerator C_Note_Down() {
		// Same loop as L_Note_Down for the center lane (lane 1), using C_CoolTime, the C_* flags
		// and the center slots.
		bool Active = true;
		while (true) {
			yield return new WaitForSeconds(GameData.C_CoolTime);

			if (C_Die == true) {
				for (int i = 0; i < center_Note_location.Length; i++) {
					if (center_Note_location[i] == null) {
						yield break;
					}
					else if (center_Note_location[i] != null && center_Note_location[i].activeSelf == Active) {
						center_Note_location[i].SetActive(false);
					}
				}

				yield break;
			}
			int LastNote_LocationNum = 999;
			for (int i = 0; i < center_Note_location.Length; i++) {
				if (center_Note_location[i] != null) {
					if (i >= 4) {
						LastNote_LocationNum = i;
						i = center_Note_location.Length;
						C_BlockFull = true;
						yield break;
					}
					else {
						C_BlockFull = false;
					}
				}
			}
			if (b_CenterDown.Equals(false)) {
				if (C_SkillOnOff_0) {
					C_BlockType = 3;
				} else if (C_SkillOnOff_1) {
					C_BlockType = 4;
				}

				noteMgr.Note_Down(1, C_BlockType);

				if (C_BlockType.Equals(3)) {
					C_SkillOnOff_0 = false;
				} else if (C_BlockType.Equals(4)) {
					C_SkillOnOff_1 = false;
				}
				C_BlockType = 0;
			}
		}
	}

	public IEnumerator R_Note_Down() {
		// Same loop as L_Note_Down for the right lane (lane 2), using R_CoolTime, the R_* flags
		// and the right slots.
		while (true) {

			yield return new WaitForSeconds(GameData.R_CoolTime);

			if (R_Die == true) {
				for (int i = 0; i < right_Note_location.Length; i++) {
					if (right_Note_location[i] == null) {
						yield break;
					}
					else if (right_Note_location[i] != null && right_Note_location[i].activeSelf == true) {
						right_Note_location[i].SetActive(false);
					}
				}

				yield break;
			}
			int LastNote_LocationNum = 999;
			for (int i = 0; i < right_Note_location.Length; i++) {
				if (right_Note_location[i] != null) {
					if (i >= 4) {
						LastNote_LocationNum = i;
						i = right_Note_location.Length;
						R_BlockFull = true;
						yield break;
					}
					else {
						R_BlockFull = false;
					}
				}
			}
			if (b_RightDown.Equals(false)) {
				if (R_SkillOnOff_0) {
					R_BlockType = 3;
				} else if (R_SkillOnOff_1) {
					R_BlockType = 4;
				}
				noteMgr.Note_Down(2, R_BlockType);

				if (R_BlockType.Equals(3)) {
					R_SkillOnOff_0 = false;
				} else if (R_BlockType.Equals(4)) {
					R_SkillOnOff_1 = false;
				}
				R_BlockType = 0;
			}
		}
	}

	public void NomalblockEffect(GameObject obj) {
		touchMgr._NomalblockEffect(obj);
	}

	/// <summary>
	/// Waits the given delay, 0.3 seconds by default, before the touch manager handles the tap.
	/// NomalBlockTouch starts it.
	/// </summary>
	public IEnumerator StartNomalBlockTouch(GameObject obj, float time = 0.3f) {
		yield return new WaitForSeconds(time);

		touchMgr._NomalblockTouch(obj);
	}

	public void NomalBlockTouch(GameObject obj, float time = 0.3f) {
		StartCoroutine(StartNomalBlockTouch(obj, time));
	}

	
	public void TapBlockTouch(GameObject obj) {
		touchMgr._TapblockTouch(obj);
	}

	public void LongBlockTouchOn(GameObject obj) {
		touchMgr._LongblockTouchOn(obj);
	}
	public void LongBlockTouchOff(GameObject obj) {
		touchMgr._LongblockTouchOff(obj);
	}


	//  노트 그룹따라 동작하는 방향
	//  노트 그룹따라 동작하는 방향
	public void Left_Down() {
		// The sort is started by name so that LeftNoteStop can stop it by name. The flag check
		// keeps a second sort from starting.
		if (b_LeftDown.Equals(false))
			StartCoroutine("Left_Note_Sort");
	}
	public void Center_Down() {
		if (b_CenterDown.Equals(false))
			StartCoroutine("Center_Note_Sort");
	}
	public void Right_Down() {
		if (b_RightDown.Equals(false))
			StartCoroutine("Right_Note_Sort");
	}

	//  그룹 카운팅
	//  그룹 카운팅
	public void Left_Grouping(int index) {
		// Non-short notes are marked with Group -1 and never grouped. The next short note then
		// sees a different-typed predecessor and starts a new group.
		if (left_Note_location[index].GetComponent<Note>().Type != "short") {
			left_Note_location[index].GetComponent<Note>().Group = -1;
			return;
		}
		// Notes that are still falling are skipped until they settle.
		if (left_Note_location[index] != null && left_Note_location[index].GetComponent<Note>().Downdone.Equals(false)) {
			return;
		}
		// Example with four settled short notes in slots 0 to 3: slot 0 goes to row 0 with icon
		// n1, slot 1 joins with both icons n2 and twogroup on the head, slot 2 joins with all
		// icons n3 and threegroup, and slot 3 finds the row full and starts row 1.
		if (left_Note_location[index] != null && Left_GroupCnt < 3) {
			if (left_Note_Group[Left_Group, Left_GroupCnt] == null) {
				left_Note_location[index].transform.Find("threegroup").gameObject.SetActive(false);
				left_Note_location[index].transform.Find("twogroup").gameObject.SetActive(false);
				// Slot 0 always starts the current row and gets an icon for a group of one. Its
				// marker children were hidden just above.
				if (index.Equals(0)) {
					left_Note_Group[Left_Group, Left_GroupCnt] = left_Note_location[index];
					left_Note_location[index].GetComponent<Note>().Group = Left_Group;
					left_Note_Group[Left_Group, Left_GroupCnt].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName =
						normalBlock(Left_GroupCnt + 1, characterMgr.c_Character[ServerData.party1_pos].code);

					Left_GroupCnt++;
				} else if (left_Note_location[index - 1] != null && left_Note_location[index].GetComponent<Note>().Type.Equals(left_Note_location[index - 1].GetComponent<Note>().Type)) {
					// Joins the current row when the previous slot holds a note of the same type.
					// Only the head note, column 0, shows the group-size marker.
					left_Note_Group[Left_Group, Left_GroupCnt] = left_Note_location[index];
					left_Note_location[index].GetComponent<Note>().Group = Left_Group;
					Left_GroupCnt++;
					if (Left_GroupCnt.Equals(2)) {
						left_Note_Group[Left_Group, 0].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName =
						normalBlock(2, characterMgr.c_Character[ServerData.party1_pos].code); 

						left_Note_Group[Left_Group, 1].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName =
						normalBlock(2, characterMgr.c_Character[ServerData.party1_pos].code);

						left_Note_Group[Left_Group, 0].transform.Find("threegroup").gameObject.SetActive(false);
						left_Note_Group[Left_Group, 0].transform.Find("twogroup").gameObject.SetActive(true);

					} else if (Left_GroupCnt.Equals(3)) {
						// A three-note group sets all three icons to the n3 sprite and swaps the
						// head's marker from twogroup to threegroup.
						left_Note_Group[Left_Group, 0].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName =
						normalBlock(3, characterMgr.c_Character[ServerData.party1_pos].code); 

						left_Note_Group[Left_Group, 1].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName =
						normalBlock(3, characterMgr.c_Character[ServerData.party1_pos].code);

						left_Note_Group[Left_Group, 2].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName =
						normalBlock(3, characterMgr.c_Character[ServerData.party1_pos].code);
						left_Note_Group[Left_Group, 0].transform.Find("twogroup").gameObject.SetActive(false);
						left_Note_Group[Left_Group, 0].transform.Find("threegroup").gameObject.SetActive(true);
					}
				} else {
					// An empty or different-typed previous slot closes the row and starts a new
					// one with this note.
					Left_GroupCnt = 0;
					Left_Group++;
					left_Note_Group[Left_Group, Left_GroupCnt] = left_Note_location[index];
					left_Note_location[index].GetComponent<Note>().Group = Left_Group;
					Left_GroupCnt++;
				}
			}
		}
		else if (Left_GroupCnt.Equals(3)) {
			// A row that already holds three notes is closed, and this note starts the next row.
			Left_GroupCnt = 0;
			Left_Group++;
			left_Note_Group[Left_Group, Left_GroupCnt] = left_Note_location[index];
			left_Note_location[index].GetComponent<Note>().Group = Left_Group;
			Left_GroupCnt++;
		}
	}
	public void Center_Grouping(int index) {
		// Same grouping as Left_Grouping for the center lane, using the character at
		// ServerData.party2_pos for icons.
		if (center_Note_location[index].GetComponent<Note>().Type != "short") {
			center_Note_location[index].GetComponent<Note>().Group = -1;
			return;
		}
		if (center_Note_location[index] != null && center_Note_location[index].GetComponent<Note>().Downdone.Equals(false)) {
			return;
		}
		if (center_Note_location[index] != null && Center_GroupCnt < 3) {
			if (center_Note_Group[Center_Group, Center_GroupCnt] == null) {
				center_Note_location[index].transform.Find("threegroup").gameObject.SetActive(false);
				center_Note_location[index].transform.Find("twogroup").gameObject.SetActive(false);
				if (index.Equals(0)) {
					center_Note_Group[Center_Group, Center_GroupCnt] = center_Note_location[index];
					center_Note_location[index].GetComponent<Note>().Group = Center_Group;
					center_Note_Group[Center_Group, Center_GroupCnt].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName = 
						normalBlock(Center_GroupCnt + 1, characterMgr.c_Character[ServerData.party2_pos].code);
					Center_GroupCnt++;
				} else if (center_Note_location[index - 1] != null && center_Note_location[index].GetComponent<Note>().Type.Equals(center_Note_location[index - 1].GetComponent<Note>().Type)) {
					center_Note_Group[Center_Group, Center_GroupCnt] = center_Note_location[index];
					center_Note_location[index].GetComponent<Note>().Group = Center_Group;
					Center_GroupCnt++;
					if (Center_GroupCnt.Equals(2)) {
						center_Note_Group[Center_Group, 0].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName = 
						normalBlock(2, characterMgr.c_Character[ServerData.party2_pos].code); 
						center_Note_Group[Center_Group, 1].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName =
						normalBlock(2, characterMgr.c_Character[ServerData.party2_pos].code);

						center_Note_Group[Center_Group, 0].transform.Find("threegroup").gameObject.SetActive(false);
						center_Note_Group[Center_Group, 0].transform.Find("twogroup").gameObject.SetActive(true);

					} else if (Center_GroupCnt.Equals(3)) {
						center_Note_Group[Center_Group, 0].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName = 
						normalBlock(3, characterMgr.c_Character[ServerData.party2_pos].code); 
						center_Note_Group[Center_Group, 1].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName =
						normalBlock(3, characterMgr.c_Character[ServerData.party2_pos].code);
						center_Note_Group[Center_Group, 2].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName =
						normalBlock(3, characterMgr.c_Character[ServerData.party2_pos].code);
						center_Note_Group[Center_Group, 0].transform.Find("twogroup").gameObject.SetActive(false);
						center_Note_Group[Center_Group, 0].transform.Find("threegroup").gameObject.SetActive(true);
					}
				} else {
					Center_GroupCnt = 0;
					Center_Group++;
					center_Note_Group[Center_Group, Center_GroupCnt] = center_Note_location[index];
					center_Note_location[index].GetComponent<Note>().Group = Center_Group;
					Center_GroupCnt++;
				}
			}
		}
		else if (Center_GroupCnt.Equals(3)) {
			Center_GroupCnt = 0;
			Center_Group++;
			center_Note_Group[Center_Group, Center_GroupCnt] = center_Note_location[index];
			center_Note_location[index].GetComponent<Note>().Group = Center_Group;
			Center_GroupCnt++;
		}
	}
	public void Right_Grouping(int index) {
		// Same grouping as Left_Grouping for the right lane, using the character at
		// ServerData.party3_pos for icons.
		if (right_Note_location[index].GetComponent<Note>().Type != "short") {
			right_Note_location[index].GetComponent<Note>().Group = -1;
			return;
		}
		if (right_Note_location[index] != null && right_Note_location[index].GetComponent<Note>().Downdone.Equals(false)) {
			return;
		}
		if (right_Note_location[index] != null && Right_GroupCnt < 3) {
			if (right_Note_Group[Right_Group, Right_GroupCnt] == null) {
				right_Note_location[index].transform.Find("threegroup").gameObject.SetActive(false);
				right_Note_location[index].transform.Find("twogroup").gameObject.SetActive(false);
				if (index.Equals(0)) {
					right_Note_Group[Right_Group, Right_GroupCnt] = right_Note_location[index];
					right_Note_location[index].GetComponent<Note>().Group = Right_Group;
					right_Note_Group[Right_Group, Right_GroupCnt].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName = 
						normalBlock(Right_GroupCnt + 1, characterMgr.c_Character[ServerData.party3_pos].code);
					Right_GroupCnt++;
				} else if (right_Note_location[index - 1] != null && right_Note_location[index].GetComponent<Note>().Type.Equals(right_Note_location[index - 1].GetComponent<Note>().Type)) {
					right_Note_Group[Right_Group, Right_GroupCnt] = right_Note_location[index];
					right_Note_location[index].GetComponent<Note>().Group = Right_Group;
					Right_GroupCnt++;
					if (Right_GroupCnt.Equals(2)) {
						right_Note_Group[Right_Group, 0].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName = 
						normalBlock(2, characterMgr.c_Character[ServerData.party3_pos].code);
						right_Note_Group[Right_Group, 1].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName = 
						normalBlock(2, characterMgr.c_Character[ServerData.party3_pos].code);

						right_Note_Group[Right_Group, 0].transform.Find("threegroup").gameObject.SetActive(false);
						right_Note_Group[Right_Group, 0].transform.Find("twogroup").gameObject.SetActive(true);

					} else if (Right_GroupCnt.Equals(3)) {
						right_Note_Group[Right_Group, 0].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName = 
						normalBlock(3, characterMgr.c_Character[ServerData.party3_pos].code); 
						right_Note_Group[Right_Group, 1].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName = 
						normalBlock(3, characterMgr.c_Character[ServerData.party3_pos].code);

						right_Note_Group[Right_Group, 2].transform.Find("Masking_Pan").Find("Icon").GetComponent<UISprite>().spriteName = 
						normalBlock(3, characterMgr.c_Character[ServerData.party3_pos].code);
						right_Note_Group[Right_Group, 0].transform.Find("twogroup").gameObject.SetActive(false);
						right_Note_Group[Right_Group, 0].transform.Find("threegroup").gameObject.SetActive(true);
					}
				} else {
					Right_GroupCnt = 0;
					Right_Group++;
					right_Note_Group[Right_Group, Right_GroupCnt] = right_Note_location[index];
					right_Note_location[index].GetComponent<Note>().Group = Right_Group;
					Right_GroupCnt++;
				}
			}
		}
		else if (Right_GroupCnt.Equals(3)) {
			Right_GroupCnt = 0;
			Right_Group++;
			right_Note_Group[Right_Group, Right_GroupCnt] = right_Note_location[index];
			right_Note_location[index].GetComponent<Note>().Group = Right_Group;
			Right_GroupCnt++;
		}
	}
	//  노트 움직이는 방향 코루틴
	//  노트 움직이는 방향 코루틴
	public IEnumerator Left_Note_Sort() {
		// Raising the flag stops L_Note_Down from spawning while notes settle.
		b_LeftDown = true;
		int Down_Check = 0;
		while (true) {
			Down_Check = 0;
			// Polls every 0.1 seconds until a whole pass moves no note.
			yield return new WaitForSeconds(0.1f);
			// On death, hides every active note in the lane and ends without clearing b_LeftDown.
			if (L_Die == true) {
				for (int i = 0; i < left_Note_location.Length; i++) {
					if (left_Note_location[i] != null && left_Note_location[i].activeSelf.Equals(true)) {
						left_Note_location[i].SetActive(false);
					}
				}

				yield break;
			}
			// Slot 0 is never moved. Each note in slots 1 to 4 decides through Left_Sort_Ok
			// whether it can drop.
			for (int i = 1; i < left_Note_location.Length; i++) {
				if (left_Note_location[i] != null && left_Note_location[i].GetComponent<Note>().Left_Sort_Ok()) {
					Down_Check++;
					left_Note_location[i].GetComponent<Note>().Left_Down();
				}
			}
			// Once nothing moves, spawning is allowed again. If the drop coroutine had ended
			// because the lane was full, it is restarted.
			if (Down_Check.Equals(0)) {
				b_LeftDown = false;
				if (L_BlockFull.Equals(true)) {
					StartCoroutine("L_Note_Down");
				}
				break;
			}
		}
	}
	public IEnumerator Center_Note_Sort() {
		// Center-lane version of Left_Note_Sort, restarting C_Note_Down when the lane was full.
		b_CenterDown = true;
		int Down_Check = 0;
		while (true) {
			Down_Check = 0;
			yield return new WaitForSeconds(0.1f);
			if (C_Die == true) {
				for (int i = 0; i < center_Note_location.Length; i++) {
					if (center_Note_location[i] != null && center_Note_location[i].activeSelf.Equals(true)) {
						center_Note_location[i].SetActive(false);
					}
				}

				yield break;
			}
			for (int i = 1; i < center_Note_location.Length; i++) {
				if (center_Note_location[i] != null && center_Note_location[i].GetComponent<Note>().Center_Sort_Ok()) {
					Down_Check++;
					center_Note_location[i].GetComponent<Note>().Center_Down();
				}
			}
			if (Down_Check.Equals(0)) {
				b_CenterDown = false;
				if (C_BlockFull.Equals(true)) {
					StartCoroutine("C_Note_Down");
				}
				break;
			}
		}
	}
	public IEnumerator Right_Note_Sort() {
		// Right-lane version of Left_Note_Sort, restarting R_Note_Down when the lane was full.
		b_RightDown = true;
		int Down_Check = 0;
		while (true) {
			Down_Check = 0;
			yield return new WaitForSeconds(0.1f);
			if (R_Die == true) {
				for (int i = 0; i < right_Note_location.Length; i++) {
					if (right_Note_location[i] != null && right_Note_location[i].activeSelf.Equals(true)) {
						right_Note_location[i].SetActive(false);
					}
				}

				yield break;
			}
			for (int i = 1; i < right_Note_location.Length; i++) {
				if (right_Note_location[i] != null && right_Note_location[i].GetComponent<Note>().Right_Sort_Ok()) {
					Down_Check++;
					right_Note_location[i].GetComponent<Note>().Right_Down();
				}
			}
			if (Down_Check.Equals(0)) {
				b_RightDown = false;
				if (R_BlockFull.Equals(true)) {
					StartCoroutine("R_Note_Down");
				}
				break;
			}
		}
	}

	public void L_LongBlockInvokeOn() {
		// Self-rescheduling loop that calls noteMgr.L_LongInvokeOn every 0.05 seconds after
		// cancelling the Off loop. Only one of the two loops runs at a time, and L_InvokeCancle
		// stops both.
		CancelInvoke("L_LongBlockInvokeOff");
		Invoke("L_LongBlockInvokeOn", 0.05f);

		noteMgr.L_LongInvokeOn();
	}

	public void LeftStun() {
		// Disables touch on the lane's active notes by turning off their 2D colliders. LeftStunEnd
		// turns them back on.
		for (int i = 0; i < left_Note_location.Length; i++) {
			if (left_Note_location[i] != null && left_Note_location[i].activeSelf) {
				left_Note_location[i].GetComponent<BoxCollider2D>().enabled = false;
			}
		}
	}
	public void CenterStun() {
		for (int i = 0; i < center_Note_location.Length; i++) {
			if (center_Note_location[i] != null && center_Note_location[i].activeSelf) {
				center_Note_location[i].GetComponent<BoxCollider2D>().enabled = false;
			}
		}
	}
	public void RightStun() {
		for (int i = 0; i < right_Note_location.Length; i++) {
			if (right_Note_location[i] != null && right_Note_location[i].activeSelf) {
				right_Note_location[i].GetComponent<BoxCollider2D>().enabled = false;
			}
		}
	}

	public void LeftStunEnd() {
		// Re-enables colliders only on notes that are active now.
		for (int i = 0; i < left_Note_location.Length; i++) {
			if (left_Note_location[i] != null && left_Note_location[i].activeSelf) {
				left_Note_location[i].GetComponent<BoxCollider2D>().enabled = true;
			}
		}
	}
	public void CenterStunEnd() {
		for (int i = 0; i < center_Note_location.Length; i++) {
			if (center_Note_location[i] != null && center_Note_location[i].activeSelf) {
				center_Note_location[i].GetComponent<BoxCollider2D>().enabled = true;
			}
		}
	}
	public void RightStunEnd() {
		for (int i = 0; i < right_Note_location.Length; i++) {
			if (right_Note_location[i] != null && right_Note_location[i].activeSelf) {
				right_Note_location[i].GetComponent<BoxCollider2D>().enabled = true;
			}
		}
	}

	public void LeftNoteStop() {
		// Works because both coroutines are always started by name.
		StopCoroutine("L_Note_Down");
		StopCoroutine("Left_Note_Sort");
	}
	public void CenterNoteStop() {
		StopCoroutine("C_Note_Down");
		StopCoroutine("Center_Note_Sort");
	}
	public void RightNoteStop() {
		StopCoroutine("R_Note_Down");
		StopCoroutine("Right_Note_Sort");
	}

	public void L_LongBlockInvokeOff() {
		// Off counterpart of L_LongBlockInvokeOn. It repeats every 0.02 seconds and cancels the On
		// loop.
		CancelInvoke("L_LongBlockInvokeOn");
		Invoke("L_LongBlockInvokeOff", 0.02f);

		noteMgr.L_LongInvokeOff();
	}
	public void L_InvokeCancle() {
		// Stops whichever long-block loop is running for the left lane.
		CancelInvoke("L_LongBlockInvokeOn");
		CancelInvoke("L_LongBlockInvokeOff");
	}
	public void C_LongBlockInvokeOn() {
		// Center-lane long-block loops, with the same 0.05 and 0.02 second rhythm as the left
		// lane.
		CancelInvoke("C_LongBlockInvokeOff");
		Invoke("C_LongBlockInvokeOn", 0.05f);

		noteMgr.C_LongInvokeOn();
	}
	public void C_LongBlockInvokeOff() {
		CancelInvoke("C_LongBlockInvokeOn");
		Invoke("C_LongBlockInvokeOff", 0.02f);
		
		noteMgr.C_LongInvokeOff();
	}
	public void C_InvokeCancle() {
		CancelInvoke("C_LongBlockInvokeOn");
		CancelInvoke("C_LongBlockInvokeOff");
	}
	public void R_LongBlockInvokeOn() {
		// Right-lane long-block loops, with the same 0.05 and 0.02 second rhythm as the left lane.
		CancelInvoke("R_LongBlockInvokeOff");
		Invoke("R_LongBlockInvokeOn", 0.05f);

		noteMgr.R_LongInvokeOn();
	}
	public void R_LongBlockInvokeOff() {
		CancelInvoke("R_LongBlockInvokeOn");
		Invoke("R_LongBlockInvokeOff", 0.02f);
		noteMgr.R_LongInvokeOff();
	}
	public void R_InvokeCancle() {
		CancelInvoke("R_LongBlockInvokeOn");
		CancelInvoke("R_LongBlockInvokeOff");
	}

	public void AttackEnemy(int Pos, int blockCnt) {
		// The lane position and the number of blocks in the touched group go to the battle
		// manager's short attack.
		battleMgr.shortCharAttack(Pos, blockCnt);
	}

	// Enemy SetImg
	void set_Enemy() {
		// The enemy manager is initialised before sprites are applied so that c_enemy is filled.
		enemyMgr.Init(this);
		setEnemyImg();
	}

	public void setEnemyImg() {
		// For each active enemy slot, caches the EnemyBattleManager at the three
		// Constants.EnemyPos_* indexes. The result is the same on every pass, and a negative
		// position is skipped.
		for (int i = 0; i < 6; i++) {
			if (_Enemy[i].activeSelf) {
				if (Constants.EnemyPos_0 >= 0) {
					EnemyScript_0 = _Enemy[Constants.EnemyPos_0].GetComponent<EnemyBattleManager>();
				}
				if (Constants.EnemyPos_1 >= 0) {
					EnemyScript_1 = _Enemy[Constants.EnemyPos_1].GetComponent<EnemyBattleManager>();
				}
				if (Constants.EnemyPos_2 >= 0) {
					EnemyScript_2 = _Enemy[Constants.EnemyPos_2].GetComponent<EnemyBattleManager>();
				}
			}
		}
		// Each enemy's Img sprite takes its name from the enemy data at the same position.
		if (Constants.EnemyPos_0 >= 0) {
			_Enemy[Constants.EnemyPos_0].transform.Find("Img").GetComponent<UISprite>().spriteName = enemyMgr.c_enemy[Constants.EnemyPos_0].name;
		}
		if (Constants.EnemyPos_1 >= 0) {
			_Enemy[Constants.EnemyPos_1].transform.Find("Img").GetComponent<UISprite>().spriteName = enemyMgr.c_enemy[Constants.EnemyPos_1].name;
		}
		if (Constants.EnemyPos_2 >= 0) {
			_Enemy[Constants.EnemyPos_2].transform.Find("Img").GetComponent<UISprite>().spriteName = enemyMgr.c_enemy[Constants.EnemyPos_2].name;
		}
	}

	//	Charater SetImg
	#region Charater Init
	void set_Character() {
		// Looks up the six character slots by child name under Character_ParentsObj. A missing
		// child makes Find return null and .gameObject throw.
		_Character = new GameObject[6];

		_Character[0] = Character_ParentsObj.transform.Find("C_1").gameObject;
		_Character[1] = Character_ParentsObj.transform.Find("C_2").gameObject;
		_Character[2] = Character_ParentsObj.transform.Find("C_3").gameObject;
		_Character[3] = Character_ParentsObj.transform.Find("C_4").gameObject;
		_Character[4] = Character_ParentsObj.transform.Find("C_5").gameObject;
		_Character[5] = Character_ParentsObj.transform.Find("C_6").gameObject;

		// The character manager is initialised after the slot array exists.
		characterMgr.Init(this);
	}
	#endregion

	void StartPopup() {
		// Runs three seconds after Init.
		_StartPopup.SetActive(false);
		StartGame();

	}

	//인게임이 시작됐을때 노트가 워터폴형식으로 떨어지도록...
	void StartGame() {
		// Drops start for every lane with a party code. Skill timers start for a lane when either
		// of its two character slots is active.
		NoteDown();
		if (_Character[0].activeSelf || _Character[3].activeSelf) {
			L_SkillSet_0();
			L_SkillSet_1();
		}
		if (_Character[1].activeSelf || _Character[4].activeSelf) {
			C_SkillSet_0();
			C_SkillSet_1();
		}
		if (_Character[2].activeSelf || _Character[5].activeSelf) {
			R_SkillSet_0();
			R_SkillSet_1();
		}

		// With no initial delay, the first DPS update runs at once, so BattleTime is 1 from the
		// start.
		InvokeRepeating("DPSCalcul", 0, 1f);
	}

	public void NoteDown() {
		// A lane whose party code is the empty string gets no drop coroutine.
		if (!ServerData.party1.Equals(string.Empty)) {
			StartCoroutine("L_Note_Down");
		}

		if (!ServerData.party2.Equals(string.Empty)) {
			StartCoroutine("C_Note_Down");
		}

		if (!ServerData.party3.Equals(string.Empty)) {
			StartCoroutine("R_Note_Down");
		}
	}

	public void _LNoteDown() {
		// The drop coroutine starts with the lane flag raised, so it waits without spawning until
		// a sort clears the flag.
		StartCoroutine("L_Note_Down");
		b_LeftDown = true;
	}

	public void _CNoteDown() {
		StartCoroutine("C_Note_Down");
		b_CenterDown = true;
	}

	public void _RNoteDown() {
		StartCoroutine("R_Note_Down");
		b_RightDown = true;
	}

	void DPSCalcul() {

		// Average damage per second so far. For example, 800 accumulated damage after 4 calls
		// gives 200.
		BattleTime++;
		L_DPS = battleMgr.GetLAccureDamage() / BattleTime;
		C_DPS = battleMgr.GetCAccureDamage() / BattleTime;
		R_DPS = battleMgr.GetRAccureDamage() / BattleTime;
	}

	void GotoResult() {
		// Clears effects and raises the global result flag before the battle is frozen.
		Singleton<EffectManager>.Instance.EffectReset();

		Constants.ResultCheckFlag = true;
		// Stops every coroutine on this object, including note drops, sorts and pending
		// buff-expiry timers.
		StopAllCoroutines();
		CancelInvoke("DPSCalcul");
		_ResultWinLose.SetActive(true);

		// A win updates the progress record, shows the clear banner and rewards, and sends the new
		// progress.
		if (ResultState == 1) {

			// MAX_EP_STAGE has the form "<episode-1>_<stage>". When a key is missing it is written
			// without comparison. Otherwise each part is raised only when this stage exceeds it,
			// for example "0_12" becomes "0_15" after clearing episode 1 stage 15.
			string[] max_ep_stage = Constants.MAX_EP_STAGE.Split('_');

			if (!PlayerPrefs.HasKey("MaxEpKey")) {
				PlayerPrefs.SetInt("MaxEpKey", _iEpisodenum - 1);
				Constants.MAX_EP_STAGE = PlayerPrefs.GetInt("MaxEpKey").ToString() + '_' + max_ep_stage[1];
			} else {
				int maxKey = int.Parse(max_ep_stage[0]);
				if (maxKey < _iEpisodenum - 1) {
					PlayerPrefs.SetInt("MaxEpKey", _iEpisodenum - 1);
					Constants.MAX_EP_STAGE = PlayerPrefs.GetInt("MaxEpKey").ToString() + '_' + max_ep_stage[1];
				}
			}

			// The episode part is re-read because the block above may have changed it.
			max_ep_stage[0] = Constants.MAX_EP_STAGE.Split('_')[0];
			if (!PlayerPrefs.HasKey("MaxStKey")) {
				PlayerPrefs.SetInt("MaxStKey", _iStagenum);
				Constants.MAX_EP_STAGE = max_ep_stage[0] + '_' + PlayerPrefs.GetInt("MaxStKey").ToString();
			} else {
				int maxKey = int.Parse(max_ep_stage[1]);
				if (maxKey < _iStagenum) {
					PlayerPrefs.SetInt("MaxStKey", _iStagenum);
					Constants.MAX_EP_STAGE = max_ep_stage[0] + '_' + PlayerPrefs.GetInt("MaxStKey").ToString();
				}
			}


			StageClearImg.spriteName = "STAGE CLEAR";

			// Called after MAX_EP_STAGE is updated so that ItemRewardSet's furthest-stage checks
			// see the new value.
			SetCharacterInfo(true);
			DefineClass.Log("_iEpisodenum == " + _iEpisodenum);
			DefineClass.Log("_iStagenum == " + _iStagenum);
			_ResultWinLose.transform.Find("Win").gameObject.SetActive(true);
			_ResultWinLose.transform.Find("Lose").gameObject.SetActive(false);
			// The Win banner shows for one second before OnResultItem swaps in the item panel.
			Invoke("OnResultItem", 1f);

			user.Set_Max_ep_stage_Info(Constants.MAX_EP_STAGE, null);
		} else if (ResultState == 2) {
			// A loss shows the Lose banner, zero gains, and then the lose layout one second later.
			_ResultWinLose.transform.Find("Win").gameObject.SetActive(false);
			_ResultWinLose.transform.Find("Lose").gameObject.SetActive(true);
			StageClearImg.spriteName = "STAGE FAIL";

			SetCharacterInfo(false);
			Invoke("OnResultLose", 1f);
		}
		// Setting 0 makes Update return before calling GotoResult again.
		ResultState = 0;
		// Battle time and total DPS are saved as truncated ints.
		PlayerPrefs.SetInt("BattleTime", (int)BattleTime);
		PlayerPrefs.SetInt("TotalDPS", (int)(L_DPS + C_DPS + R_DPS));
	}

	void userInfoUpdate(int Epi, int Stage) {
	}

	public void OnResultLose() {
		// The lose path skips the earned-item display and the next-stage button and leaves only
		// Home.
		_ResultWinLose.SetActive(false);
		ResultItemDisable();
		_HomeButton.SetActive(true);
		_EarnItemShow.SetActive(false);
		_NextStage.SetActive(false);
	}

	public void OnResultItem() {
		// Swaps the Win banner for the earned-item panel.
		_ResultWinLose.SetActive(false);
		_ResultItem.SetActive(true);
	}
	public void ResultItemDisable() {
		// Hides the coin display first, then shows either the pending stone popup, clearing its
		// flag, or the reward popup.
		bdFramework.coinDataManager.OnObject(false);
		if (this.IsShowPopup) {
			this.stonrcheckPopup.Show(this.PopupMessage, this.StoneCount);
			this.IsShowPopup = false;
		} else {
			RewardShowClick();
		}
	}

	public void RewardShowClick() {
		// Fills the stage name and scales the popup up from the zero scale set in setDisable,
		// overshooting along animationCurve after startDelay.
		_ResultItem.SetActive(false);
		_ResultPopup.transform.Find("back").Find("EpStageNum_Label").GetComponent<UILabel>().text = PlayerPrefs.GetString("StageName");
		_ResultPopup.SetActive(true);
		TweenScale ts = TweenScale.Begin(_ResultPopup, this.duration, this.scaleTo);
		ts.duration = this.duration;
		ts.delay = this.startDelay;
		ts.animationCurve = this.animationCurve;
		this.IsShowPopup = false;
	}
	void setDisable() {
		// Zero scale hides the popup until RewardShowClick tweens it up.
		_ResultPopup.transform.localScale = new Vector3(0, 0, 0);
	}

	public void L_SetBlockType(int block) {
		// Applies to the next dropped note only, unless a pending skill flag overrides it, and is
		// reset to 0 after that drop.
		L_BlockType = block;
	}

	public void C_SetBlockType(int block) {
		C_BlockType = block;
	}

	public void R_SetBlockType(int block) {
		R_BlockType = block;
	}
	public void DamageLabel() {
		// Waits half a second so the damage numbers can be seen before deaths are checked and the
		// numbers hidden.
		StartCoroutine(DamageLabelDisable());
	}
	public IEnumerator DamageLabelDisable() {
		yield return new WaitForSeconds(0.5f);

		battleMgr.EnemyDieCheck();
		battleMgr.HideDamage();
	}

	//버프 끝
	public void strbuffEnd(int charIndex, int buffTime) {
		// The *buffEnd methods each start a timer that restores buffed stats after buffTime
		// seconds. GotoResult's StopAllCoroutines cancels any timer still pending.
		StartCoroutine(strbuffEndCorou(charIndex, buffTime));
	}
	public IEnumerator strbuffEndCorou(int charIndex, int buffTime) {
		// Copies the base str and atk from characterMgr back onto the battle copy. charIndex 0 to
		// 2 picks a lane through Constants.CharPos_*, and -1 restores all three. Any other value
		// changes nothing.
		yield return new WaitForSeconds(buffTime);

		if (charIndex == 0) {
			battleMgr.c_BattleCharacter[charIndex].str = characterMgr.c_Character[Constants.CharPos_0].str;
			battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_0].atk;
		} else if (charIndex == 1) {
			battleMgr.c_BattleCharacter[charIndex].str = characterMgr.c_Character[Constants.CharPos_1].str;
			battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_1].atk;
		} else if (charIndex == 2) {
			battleMgr.c_BattleCharacter[charIndex].str = characterMgr.c_Character[Constants.CharPos_2].str;
			battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_2].atk;
		} else if (charIndex == -1) {
			battleMgr.c_BattleCharacter[0].str = characterMgr.c_Character[Constants.CharPos_0].str;
			battleMgr.c_BattleCharacter[0].atk = characterMgr.c_Character[Constants.CharPos_0].atk;
			battleMgr.c_BattleCharacter[1].str = characterMgr.c_Character[Constants.CharPos_1].str;
			battleMgr.c_BattleCharacter[1].atk = characterMgr.c_Character[Constants.CharPos_1].atk;
			battleMgr.c_BattleCharacter[2].str = characterMgr.c_Character[Constants.CharPos_2].str;
			battleMgr.c_BattleCharacter[2].atk = characterMgr.c_Character[Constants.CharPos_2].atk;
		}
	}

	public void dexbuffEnd(int charIndex, int buffTime) {
		// Dexterity version of the strength restore, also resetting atk from the base character.
		StartCoroutine(dexbuffEndCorou(charIndex, buffTime));
	}
	public IEnumerator dexbuffEndCorou(int charIndex, int buffTime) {
		yield return new WaitForSeconds(buffTime);

		if (charIndex == 0) {
			battleMgr.c_BattleCharacter[charIndex].dex = characterMgr.c_Character[Constants.CharPos_0].dex;
			battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_0].atk;
		} else if (charIndex == 1) {
			battleMgr.c_BattleCharacter[charIndex].dex = characterMgr.c_Character[Constants.CharPos_1].dex;
			battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_1].atk;
		} else if (charIndex == 2) {
			battleMgr.c_BattleCharacter[charIndex].dex = characterMgr.c_Character[Constants.CharPos_2].dex;
			battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_2].atk;
		} else if (charIndex == -1) {
			battleMgr.c_BattleCharacter[0].dex = characterMgr.c_Character[Constants.CharPos_0].dex;
			battleMgr.c_BattleCharacter[0].atk = characterMgr.c_Character[Constants.CharPos_0].atk;
			battleMgr.c_BattleCharacter[1].dex = characterMgr.c_Character[Constants.CharPos_1].dex;
			battleMgr.c_BattleCharacter[1].atk = characterMgr.c_Character[Constants.CharPos_1].atk;
			battleMgr.c_BattleCharacter[2].dex = characterMgr.c_Character[Constants.CharPos_2].dex;
			battleMgr.c_BattleCharacter[2].atk = characterMgr.c_Character[Constants.CharPos_2].atk;
		}
	}

	public void intelbuffEnd(int charIndex, int buffTime) {
		// Intelligence version of the strength restore, also resetting atk from the base
		// character.
		StartCoroutine(intelbuffEndCorou(charIndex, buffTime));
	}
	public IEnumerator intelbuffEndCorou(int charIndex, int buffTime) {
		yield return new WaitForSeconds(buffTime);

		if (charIndex == 0) {
			battleMgr.c_BattleCharacter[charIndex].intel = characterMgr.c_Character[Constants.CharPos_0].intel;
			battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_0].atk;
		} else if (charIndex == 1) {
			battleMgr.c_BattleCharacter[charIndex].intel = characterMgr.c_Character[Constants.CharPos_1].intel;
			battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_1].atk;
		} else if (charIndex == 2) {
			battleMgr.c_BattleCharacter[charIndex].intel = characterMgr.c_Character[Constants.CharPos_2].intel;
			battleMgr.c_BattleCharacter[charIndex].atk = characterMgr.c_Character[Constants.CharPos_2].atk;
		} else if (charIndex == -1) {
			battleMgr.c_BattleCharacter[0].intel = characterMgr.c_Character[Constants.CharPos_0].intel;
			battleMgr.c_BattleCharacter[0].atk = characterMgr.c_Character[Constants.CharPos_0].atk;
			battleMgr.c_BattleCharacter[1].intel = characterMgr.c_Character[Constants.CharPos_1].intel;
			battleMgr.c_BattleCharacter[1].atk = characterMgr.c_Character[Constants.CharPos_1].atk;
			battleMgr.c_BattleCharacter[2].intel = characterMgr.c_Character[Constants.CharPos_2].intel;
			battleMgr.c_BattleCharacter[2].atk = characterMgr.c_Character[Constants.CharPos_2].atk;
		}
	}

	public void hpbuffEnd(int charIndex, int buffTime, float Maxhp) {
		// Unlike the other buffs, this writes the given Maxhp straight onto the base character's
		// hp instead of the battle copy.
		StartCoroutine(hpbuffEndCorou(charIndex, buffTime, Maxhp));
	}
	public IEnumerator hpbuffEndCorou(int charIndex, int buffTime, float Maxhp) {
		yield return new WaitForSeconds(buffTime);

		if (charIndex == 0) {
			characterMgr.c_Character[Constants.CharPos_0].hp = Maxhp;
		} else if (charIndex == 1) {
			characterMgr.c_Character[Constants.CharPos_1].hp = Maxhp;
		} else if (charIndex == 2) {
			characterMgr.c_Character[Constants.CharPos_2].hp = Maxhp;
		}
	}

	public void AllhpbuffEnd(int buffTime, float Maxhp_l, float Maxhp_c, float Maxhp_r) {
		// Restores all three lanes' hp to the given values through the four-argument overload of
		// hpbuffEndCorou.
		StartCoroutine(hpbuffEndCorou(buffTime, Maxhp_l, Maxhp_c, Maxhp_r));
	}
	public IEnumerator hpbuffEndCorou (int buffTime, float Maxhp_l, float Maxhp_c, float Maxhp_r) {
		yield return new WaitForSeconds(buffTime);

		characterMgr.c_Character[Constants.CharPos_0].hp = Maxhp_l;
		characterMgr.c_Character[Constants.CharPos_1].hp = Maxhp_c;
		characterMgr.c_Character[Constants.CharPos_2].hp = Maxhp_r;
	}

	public void defbuffEnd(int charIndex, int buffTime) {
		// Restores def only. charIndex -1 restores all three lanes.
		StartCoroutine(defbuffEndCorou(charIndex, buffTime));
	}
	public IEnumerator defbuffEndCorou (int charIndex, int buffTime) {
		yield return new WaitForSeconds(buffTime);

		if (charIndex == 0) {
			battleMgr.c_BattleCharacter[charIndex].def = characterMgr.c_Character[Constants.CharPos_0].def;
		} else if (charIndex == 1) {
			battleMgr.c_BattleCharacter[charIndex].def = characterMgr.c_Character[Constants.CharPos_1].def;
		} else if (charIndex == 2) {
			battleMgr.c_BattleCharacter[charIndex].def = characterMgr.c_Character[Constants.CharPos_2].def;
		} else if (charIndex == -1) {
			battleMgr.c_BattleCharacter[0].def = characterMgr.c_Character[Constants.CharPos_0].def;
			battleMgr.c_BattleCharacter[1].def = characterMgr.c_Character[Constants.CharPos_1].def;
		    battleMgr.c_BattleCharacter[2].def = characterMgr.c_Character[Constants.CharPos_2].def;
		}
	}

	public void evadebuffEnd(int charIndex, int buffTime) {
		// Restores evade only, following the same 0 to 2 and -1 index rule.
		StartCoroutine(evadebuffEndCorou(charIndex, buffTime));
	}
	public IEnumerator evadebuffEndCorou(int charIndex, int buffTime) {
		yield return new WaitForSeconds(buffTime);

		if (charIndex == 0) {
			battleMgr.c_BattleCharacter[charIndex].evade = characterMgr.c_Character[Constants.CharPos_0].evade;
		} else if (charIndex == 1) {
			battleMgr.c_BattleCharacter[charIndex].evade = characterMgr.c_Character[Constants.CharPos_1].evade;
		} else if (charIndex == 2) {
			battleMgr.c_BattleCharacter[charIndex].evade = characterMgr.c_Character[Constants.CharPos_2].evade;
		} else if (charIndex == -1) {
			battleMgr.c_BattleCharacter[0].evade = characterMgr.c_Character[Constants.CharPos_0].evade;
			battleMgr.c_BattleCharacter[1].evade = characterMgr.c_Character[Constants.CharPos_1].evade;
			battleMgr.c_BattleCharacter[2].evade = characterMgr.c_Character[Constants.CharPos_2].evade;
		}
	}
	/// <summary>
	/// Restores hat only, following the same 0 to 2 and -1 index rule.
	/// </summary>
	public void hatbuffEnd(int charIndex, int buffTime) {
		StartCoroutine(hatbuffEndCorou(charIndex, buffTime));
	}
	public IEnumerator hatbuffEndCorou(int charIndex, int buffTime) {
		yield return new WaitForSeconds(buffTime);

		if (charIndex == 0) {
			battleMgr.c_BattleCharacter[charIndex].hat = characterMgr.c_Character[Constants.CharPos_0].hat;
		} else if (charIndex == 1) {
			battleMgr.c_BattleCharacter[charIndex].hat = characterMgr.c_Character[Constants.CharPos_1].hat;
		} else if (charIndex == 2) {
			battleMgr.c_BattleCharacter[charIndex].hat = characterMgr.c_Character[Constants.CharPos_2].hat;
		} else if (charIndex == -1) {
			battleMgr.c_BattleCharacter[0].hat = characterMgr.c_Character[Constants.CharPos_0].hat;
			battleMgr.c_BattleCharacter[1].hat = characterMgr.c_Character[Constants.CharPos_1].hat;
			battleMgr.c_BattleCharacter[2].hat = characterMgr.c_Character[Constants.CharPos_2].hat;
		}
	}

	/// <summary>
	/// Restores accuracy only, following the same 0 to 2 and -1 index rule.
	/// </summary>
	public void accbuffEnd(int charIndex, int buffTime) {
		StartCoroutine(accbuffEndCorou(charIndex, buffTime));
	}
	public IEnumerator accbuffEndCorou(int charIndex, int buffTime) {
		yield return new WaitForSeconds(buffTime);

		if (charIndex == 0) {
			battleMgr.c_BattleCharacter[charIndex].accuracy = characterMgr.c_Character[Constants.CharPos_0].accuracy;
		} else if (charIndex == 1) {
			battleMgr.c_BattleCharacter[charIndex].accuracy = characterMgr.c_Character[Constants.CharPos_1].accuracy;
		} else if (charIndex == 2) {
			battleMgr.c_BattleCharacter[charIndex].accuracy = characterMgr.c_Character[Constants.CharPos_2].accuracy;
		} else if (charIndex == -1) {
			battleMgr.c_BattleCharacter[0].accuracy = characterMgr.c_Character[Constants.CharPos_0].accuracy;
			battleMgr.c_BattleCharacter[1].accuracy = characterMgr.c_Character[Constants.CharPos_1].accuracy;
			battleMgr.c_BattleCharacter[2].accuracy = characterMgr.c_Character[Constants.CharPos_2].accuracy;
		}
	}

	/// <summary>
	/// Restores cri only, following the same 0 to 2 and -1 index rule.
	/// </summary>
	public void cribuffEnd(int charIndex, int buffTime) {
		StartCoroutine(cribuffEndCorou(charIndex, buffTime));
	}
	public IEnumerator cribuffEndCorou(int charIndex, int buffTime) {
		yield return new WaitForSeconds(buffTime);

		if (charIndex == 0) {
			battleMgr.c_BattleCharacter[charIndex].cri = characterMgr.c_Character[Constants.CharPos_0].cri;
		} else if (charIndex == 1) {
			battleMgr.c_BattleCharacter[charIndex].cri = characterMgr.c_Character[Constants.CharPos_1].cri;
		} else if (charIndex == 2) {
			battleMgr.c_BattleCharacter[charIndex].cri = characterMgr.c_Character[Constants.CharPos_2].cri;
		} else if (charIndex == -1) {
			battleMgr.c_BattleCharacter[0].cri = characterMgr.c_Character[Constants.CharPos_0].cri;
			battleMgr.c_BattleCharacter[1].cri = characterMgr.c_Character[Constants.CharPos_1].cri;
			battleMgr.c_BattleCharacter[2].cri = characterMgr.c_Character[Constants.CharPos_2].cri;
		}
	}
	//버프 끝

	public void Server_Send_Weapon(string code, int min, int max, int type) {
		// Forwards a weapon with its min, max and type to the user inventory call, passing null as
		// the last argument.
		user.Set_Inven_Weapon(code, min, max, type, null);
	}

	public void Server_Send_Armor(string code, int info) {
		// Forwards an armor code and its info value to the user inventory call.
		user.Set_Inven_Armor(code, info, null);
	}

	public void Server_Send_Character(string code) {
		// Forwards a character code to the user inventory call.
		user.Set_Inven_Character(code, null);
	}

	public void Server_Send_Material(string code, int Allcount) {
		// Forwards a material code with the full count given to the user inventory call.
		user.Set_Inven_Material(code, Allcount, null);
	}

	public void Server_Send_Puzzle(string code) {
		// Forwards a character puzzle code to the user inventory call.
		user.Set_Inven_CharPuzzle(code, null);
	}
}
