/*
 * Builds pools of inactive note blocks for up to three lanes (Left, Center, Right) from Resources
 * prefabs, then places those blocks into the lane slot arrays held by GameSceneManager. Init must
 * run first: it stores the scene manager and, for each filled party slot, creates skill, shot and
 * tap blocks. Each block's prefab depends on the character's CharType, and its touch events call
 * back into the scene manager with the block as argument. Note_Down then activates a free block
 * and writes it into the first empty slot of that lane's location array. The TouchFuncLong,
 * LongInvokeOn and LongInvokeOff methods share one stored block per lane and fill or drain its
 * gauge.
 */
using UnityEngine;
using System.Collections.Generic;

public class NoteManager : MonoBehaviour {

	//튜토리얼 모드 제어
	private static int MaxBlock = 5;

	/// <summary>
	/// Set by Init. Every pool builder and Note_Down reach character data, start positions and slot
	/// arrays through it, so nothing here works before Init.
	/// </summary>
	public GameSceneManager gameMgr;

	/// <summary>
	/// The block whose gauge the left lane's L_LongInvokeOn and L_LongInvokeOff change. It stays
	/// null until L_TouchFuncLong stores one, and the C and R fields play the same role for their
	/// lanes.
	/// </summary>
	GameObject L_LongInvokeobj;
	GameObject C_LongInvokeobj;
	GameObject R_LongInvokeobj;

	/// <summary>
	/// Pools per lane and kind. A pooled block counts as free while it is inactive, because
	/// Note_Down picks the first block with activeSelf false; anything that deactivates a block
	/// returns it to its pool.
	/// </summary>
	public List<GameObject> list_Left_Skill_Note = new List<GameObject>();
	public List<GameObject> list_Left_Shot_Note = new List<GameObject>();
	private List<GameObject> list_Center_Shot_Note = new List<GameObject> ();
	private List<GameObject> list_Right_Shot_Note = new List<GameObject> ();

	/// <summary>
	/// Each built lane's tap pool holds GameData.Max_Tap_Note_PoopCount "disblock" instances.
	/// </summary>
	public List<GameObject> list_Left_Tap_Note = new List<GameObject>();
	private List<GameObject> list_Center_Tap_Note = new List<GameObject> ();
	private List<GameObject> list_Right_Tap_Note = new List<GameObject> ();

	/// <summary>
	/// Each long pool receives its lane's skill blocks, casting or not. Note_Down type 2 on Center
	/// or Right takes its block from here.
	/// </summary>
	public List<GameObject> list_Left_Long_Note = new List<GameObject>();
	private List<GameObject> list_Center_Long_Note = new List<GameObject> ();
	private List<GameObject> list_Right_Long_Note = new List<GameObject> ();

	/// <summary>
	/// One block per skill per lane, not pooled, so Note_Down types 3 and 4 reuse the same object
	/// each time. A field stays null when its lane was not built or the skill has no name or no
	/// positive cooldown.
	/// </summary>
	GameObject L_Skill_0;
	GameObject L_Skill_1;
	GameObject C_Skill_0;
	GameObject C_Skill_1;
	GameObject R_Skill_0;
	GameObject R_Skill_1;

	/// <summary>
	/// Builds each lane's pools only when that party slot string is non-empty. Lanes with no member
	/// keep empty lists and null skill fields.
	/// </summary>
	public void Init(GameSceneManager mgr){
		// Stored before the pool builders run, because each of them reads gameMgr.characterMgr and
		// the lane start transforms.
		gameMgr = mgr;

		// party1 maps to the Left lane and CharPos_0, party2 to Center and CharPos_1, and party3
		// to Right and CharPos_2.
		if( !ServerData.party1.Equals(string.Empty)){
			LeftNotePool();
		}
		if( !ServerData.party2.Equals(string.Empty)){
			CenterNotePool();
		}
		if( !ServerData.party3.Equals(string.Empty)){
			RightNotePool();
		}
	}
	/// <summary>
	/// Creates the left lane's skill blocks, shot pool and tap pool for the character at CharPos_0.
	/// All of them are parented under gameMgr.left_NoteStart_Pos and left inactive.
	/// </summary>
	void LeftNotePool(){
		// A skill gets a block only when it has a name and a cooldown above zero. Otherwise
		// L_Skill_0 stays null.
		if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].Skill_0 != null && gameMgr.characterMgr.c_Character [Constants.CharPos_0].SkillCollTime_0 > 0) {
			DefineClass.Log ("gameMgr.characterMgr.c_Character[Constants.CharPos_0].Skill_0_Type = " + gameMgr.characterMgr.c_Character [Constants.CharPos_0].Skill_0_Type);
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].Skill_0_Type == "캐스팅") {
				DefineClass.Log ("gameMgr.characterMgr.c_Character[Constants.CharPos_0].Skill_0_Type = " + gameMgr.characterMgr.c_Character [Constants.CharPos_0].Skill_0_Type);
				// The prefab is chosen only for CharType "ATK", "DEF" or "SUP". Any other value
				// leaves L_Skill_0 without a block.
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "ATK") {
					L_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Skill_casting"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "DEF") {
					L_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Skill_casting"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "SUP") {
					L_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Skill_casting"));
				}
			} else {
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "ATK") {
					L_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Skill"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "DEF") {
					L_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Skill"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "SUP") {
					L_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Skill"));
				}
			}
			// Note.Type and PosName tag the block with its skill slot and lane, and noteMgr points
			// back to this manager.
			L_Skill_0.GetComponent<Note>().Type = "Skill_0";
			L_Skill_0.GetComponent<Note>().PosName = "Left";
			L_Skill_0.transform.parent = gameMgr.left_NoteStart_Pos;
			L_Skill_0.transform.localPosition = Vector2.one;
			L_Skill_0.transform.localScale = Vector2.one;
			L_Skill_0.GetComponent<Note>().noteMgr = this;
			// The block starts hidden; Note_Down type 3 activates it when placing it.
			L_Skill_0.SetActive(false);

			// Handlers that came with the prefab are removed first, so the block fires only the
			// delegates added below.
			L_Skill_0.GetComponent<UIEventTrigger>().onPress.Clear();
			L_Skill_0.GetComponent<UIEventTrigger>().onRelease.Clear();

			// The icon sprite name is the skill name string itself.
			L_Skill_0.transform.Find("Masking_Pan").transform.Find("Icon").GetComponent<UISprite>().spriteName = gameMgr.characterMgr.c_Character [Constants.CharPos_0].Skill_0;


			// A casting skill becomes a held block: Type2 is "Long", press calls LongBlockTouchOn
			// and release calls LongBlockTouchOff, each given this block. Any other skill type
			// gets only a press handler, NomalblockEffect, like a shot block.
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].Skill_0_Type == "캐스팅") {
				L_Skill_0.GetComponent<Note>().Type2 = "Long";
				EventDelegate L_Skill_0Press = new EventDelegate ();
				EventDelegate.Parameter L_Skill_0ParameterPress = new EventDelegate.Parameter();
				L_Skill_0Press = new EventDelegate(gameMgr, "LongBlockTouchOn" );
				L_Skill_0ParameterPress.obj = L_Skill_0;
				// EventDelegate builds its parameter array from the named method. Slot 0 is
				// replaced so the handler receives this block as its argument.
				L_Skill_0Press.parameters.SetValue(L_Skill_0ParameterPress, 0);
				L_Skill_0.GetComponent<UIEventTrigger>().onPress.Add (L_Skill_0Press);

				// The release delegate reuses the same Parameter object, which still points at
				// L_Skill_0, so both handlers get the same block.
				L_Skill_0Press = new EventDelegate(gameMgr, "LongBlockTouchOff" );
				L_Skill_0ParameterPress.obj = L_Skill_0;
				L_Skill_0Press.parameters.SetValue(L_Skill_0ParameterPress, 0);
				L_Skill_0.GetComponent<UIEventTrigger>().onRelease.Add (L_Skill_0Press);
			}else{
				// This local EventDelegate shadows the L_Skill_0 field inside this block, so the
				// GameObject must be reached through this.L_Skill_0.
				EventDelegate L_Skill_0 = new EventDelegate ();
				EventDelegate.Parameter L_Skill_0Parameter = new EventDelegate.Parameter();
				L_Skill_0 = new EventDelegate(gameMgr, "NomalblockEffect" );
				L_Skill_0Parameter.obj = this.L_Skill_0;
				L_Skill_0.parameters.SetValue(L_Skill_0Parameter, 0);
				this.L_Skill_0.GetComponent<UIEventTrigger>().onPress.Add (L_Skill_0);
			}
			// The block is added to the long pool whether or not it is a casting skill.
			list_Left_Long_Note.Add (L_Skill_0);

		}

		// Same construction for the second skill, gated on Skill_1 having a name and
		// SkillCollTime_1 being above zero. The result is tagged with Note type "Skill_1", and
		// Note_Down type 4 places it.
		if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].Skill_1 != null && gameMgr.characterMgr.c_Character [Constants.CharPos_0].SkillCollTime_1 > 0) {
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].Skill_1_Type == "캐스팅") {
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "ATK") {
					L_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Skill_casting"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "DEF") {
					L_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Skill_casting"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "SUP") {
					L_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Skill_casting"));
				}
			} else {
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "ATK") {
					L_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Skill"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "DEF") {
					L_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Skill"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "SUP") {
					L_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Skill"));
				}
			}
			L_Skill_1.GetComponent<Note>().Type = "Skill_1";
			L_Skill_1.GetComponent<Note>().PosName = "Left";
			L_Skill_1.transform.Find("Masking_Pan").transform.Find("Icon").GetComponent<UISprite>().spriteName = gameMgr.characterMgr.c_Character [Constants.CharPos_0].Skill_1;
			L_Skill_1.transform.parent = gameMgr.left_NoteStart_Pos;
			L_Skill_1.transform.localPosition = Vector2.one;
			L_Skill_1.transform.localScale = Vector2.one;
			L_Skill_1.GetComponent<Note>().noteMgr = this;
			L_Skill_1.SetActive(false);

			L_Skill_1.GetComponent<UIEventTrigger>().onPress.Clear();
			L_Skill_1.GetComponent<UIEventTrigger>().onRelease.Clear();
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].Skill_1_Type == "캐스팅") {
				L_Skill_1.GetComponent<Note>().Type2 = "Long";
				EventDelegate L_Skill_1Press = new EventDelegate ();
				EventDelegate.Parameter L_Skill_1ParameterPress = new EventDelegate.Parameter();
				L_Skill_1Press = new EventDelegate(gameMgr, "LongBlockTouchOn" );
				L_Skill_1ParameterPress.obj = L_Skill_1;
				L_Skill_1Press.parameters.SetValue(L_Skill_1ParameterPress, 0);
				L_Skill_1.GetComponent<UIEventTrigger>().onPress.Add (L_Skill_1Press);

				L_Skill_1Press = new EventDelegate(gameMgr, "LongBlockTouchOff" );
				L_Skill_1ParameterPress.obj = L_Skill_1;
				L_Skill_1Press.parameters.SetValue(L_Skill_1ParameterPress, 0);
				L_Skill_1.GetComponent<UIEventTrigger>().onRelease.Add (L_Skill_1Press);
			}else{
				EventDelegate L_Skill_1 = new EventDelegate ();
				EventDelegate.Parameter L_Skill_1Parameter = new EventDelegate.Parameter();
				L_Skill_1 = new EventDelegate(gameMgr, "NomalblockEffect" );
				L_Skill_1Parameter.obj = this.L_Skill_1;
				L_Skill_1.parameters.SetValue(L_Skill_1Parameter, 0);
				this.L_Skill_1.GetComponent<UIEventTrigger>().onPress.Add (L_Skill_1);
			}
			list_Left_Long_Note.Add (L_Skill_1);
		}

		// obj is reassigned by Instantiate on each pass of both loops below. The shot prefab is
		// chosen by CharType the same way as for skills.
		GameObject obj = new GameObject();
		//기본 공격
		for(int i = 0 ; i < GameData.Max_Shot_Note_PoopCount ; i++){
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "ATK") {
				obj = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Normal"));
			}
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "DEF") {
				obj = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Normal"));
			}
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_0].CharType == "SUP") {
				obj = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Normal"));
			}
			// Shot blocks are tagged "short" and, like non-casting skills, call NomalblockEffect
			// on press with the block as argument.
			obj.GetComponent<Note>().Type = "short";
			obj.GetComponent<Note>().PosName = "Left";
			obj.transform.parent = gameMgr.left_NoteStart_Pos;
			obj.transform.localPosition = Vector2.one;
			obj.transform.localScale = Vector2.one;
			obj.GetComponent<Note>().noteMgr = this;
			obj.SetActive(false);
			obj.GetComponent<UIEventTrigger>().onPress.Clear();
			obj.GetComponent<UIEventTrigger>().onRelease.Clear();

			EventDelegate evtPress = new EventDelegate ();
			EventDelegate.Parameter parPress = new EventDelegate.Parameter();
			evtPress = new EventDelegate(gameMgr, "NomalblockEffect" );
			parPress.obj = obj;
			evtPress.parameters.SetValue(parPress, 0);
			obj.GetComponent<UIEventTrigger>().onPress.Add (evtPress);
			// The pool size is GameData.Max_Shot_Note_PoopCount, and Note_Down type 0 draws from
			// this list.
			list_Left_Shot_Note.Add(obj);

			// The icon name comes from gameMgr.normalBlock, given 1 and the code of the character
			// at index ServerData.party1_pos. The prefab choice above uses Constants.CharPos_0
			// instead.
			obj.transform.Find("Masking_Pan")
				.transform.Find("Icon").GetComponent<UISprite>().spriteName = gameMgr.normalBlock(1, gameMgr.characterMgr.c_Character[ServerData.party1_pos].code);
		}

		//탭비트
		for(int i = 0 ; i < GameData.Max_Tap_Note_PoopCount; i++){
			// Tap blocks use one prefab for every CharType and are tagged "Tap".
			obj = (GameObject)Instantiate (Resources.Load ("Prefabs/disblock"));
			obj.GetComponent<Note>().Type = "Tap";
			obj.GetComponent<Note>().PosName = "Left";
			obj.transform.parent = gameMgr.left_NoteStart_Pos;
			obj.transform.localPosition = Vector2.one;
			obj.transform.localScale = Vector2.one;
			obj.GetComponent<Note>().noteMgr = this;
			obj.SetActive(false);

			obj.GetComponent<UIEventTrigger>().onPress.Clear();
			obj.GetComponent<UIEventTrigger>().onRelease.Clear();
			EventDelegate evtRelease = new EventDelegate ();
			EventDelegate.Parameter parRelease = new EventDelegate.Parameter();
			// Tap blocks react on release, calling TapBlockTouch with the block, while shot blocks
			// react on press.
			evtRelease = new EventDelegate(gameMgr, "TapBlockTouch" );
			parRelease.obj = obj;
			evtRelease.parameters.SetValue(parRelease, 0);
			obj.GetComponent<UIEventTrigger>().onRelease.Add (evtRelease);
			list_Left_Tap_Note.Add(obj);

		}
	}

	/// <summary>
	/// Mirrors LeftNotePool for the character at CharPos_1, parenting under center_NoteStart_Pos
	/// with PosName "Center" and filling the private center lists. Local delegate names starting
	/// with L_ here refer to center blocks.
	/// </summary>
	void CenterNotePool(){
		if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].Skill_0 != null && gameMgr.characterMgr.c_Character [Constants.CharPos_1].SkillCollTime_0 > 0) {
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].Skill_0_Type == "캐스팅") {
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "ATK") {
					C_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Skill_casting"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "DEF") {
					C_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Skill_casting"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "SUP") {
					C_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Skill_casting"));
				}
			} else {
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "ATK") {
					C_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Skill"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "DEF") {
					C_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Skill"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "SUP") {
					C_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Skill"));
				}
			}

			// Here the icon is set before the Note fields and the parent, which does not change
			// the result.
			C_Skill_0.transform.Find("Masking_Pan").transform.Find("Icon").GetComponent<UISprite>().spriteName = gameMgr.characterMgr.c_Character [Constants.CharPos_1].Skill_0;
			C_Skill_0.GetComponent<Note>().Type = "Skill_0";
			C_Skill_0.GetComponent<Note>().PosName = "Center";
			C_Skill_0.transform.parent = gameMgr.center_NoteStart_Pos;
			C_Skill_0.transform.localPosition = Vector2.one;
			C_Skill_0.transform.localScale = Vector2.one;
			C_Skill_0.GetComponent<Note>().noteMgr = this;
			C_Skill_0.SetActive(false);

			C_Skill_0.GetComponent<UIEventTrigger>().onPress.Clear();
			C_Skill_0.GetComponent<UIEventTrigger>().onRelease.Clear();

			// Same wiring as the left lane: a casting skill gets press and release handlers and
			// Type2 "Long", and any other skill gets a single NomalblockEffect press handler.
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].Skill_0_Type == "캐스팅") {
				C_Skill_0.GetComponent<Note>().Type2 = "Long";
				EventDelegate L_Skill_0Press = new EventDelegate ();
				EventDelegate.Parameter L_Skill_0ParameterPress = new EventDelegate.Parameter();
				L_Skill_0Press = new EventDelegate(gameMgr, "LongBlockTouchOn" );
				L_Skill_0ParameterPress.obj = C_Skill_0;
				L_Skill_0Press.parameters.SetValue(L_Skill_0ParameterPress, 0);
				C_Skill_0.GetComponent<UIEventTrigger>().onPress.Add (L_Skill_0Press);

				L_Skill_0Press = new EventDelegate(gameMgr, "LongBlockTouchOff" );
				L_Skill_0ParameterPress.obj = C_Skill_0;
				L_Skill_0Press.parameters.SetValue(L_Skill_0ParameterPress, 0);
				C_Skill_0.GetComponent<UIEventTrigger>().onRelease.Add (L_Skill_0Press);
			}else{
				EventDelegate L_Skill_0 = new EventDelegate ();
				EventDelegate.Parameter L_Skill_0Parameter = new EventDelegate.Parameter();
				L_Skill_0 = new EventDelegate(gameMgr, "NomalblockEffect" );
				L_Skill_0Parameter.obj = this.C_Skill_0;
				L_Skill_0.parameters.SetValue(L_Skill_0Parameter, 0);
				this.C_Skill_0.GetComponent<UIEventTrigger>().onPress.Add (L_Skill_0);
			}
			// C_Skill_0 enters list_Center_Long_Note, which is also the pool for Note_Down type 2
			// on this lane.
			list_Center_Long_Note.Add (C_Skill_0);
		}

		// Second center skill, built only when Skill_1 is named and SkillCollTime_1 is above zero.
		if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].Skill_1 != null && gameMgr.characterMgr.c_Character [Constants.CharPos_1].SkillCollTime_1 > 0) {
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].Skill_1_Type == "캐스팅") {
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "ATK") {
					C_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Skill_casting"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "DEF") {
					C_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Skill_casting"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "SUP") {
					C_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Skill_casting"));
				}
			} else {
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "ATK") {
					C_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Skill"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "DEF") {
					C_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Skill"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "SUP") {
					C_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Skill"));
				}
			}

			C_Skill_1.transform.Find("Masking_Pan").transform.Find("Icon").GetComponent<UISprite>().spriteName = gameMgr.characterMgr.c_Character [Constants.CharPos_1].Skill_1;
			C_Skill_1.GetComponent<Note>().Type = "Skill_1";
			C_Skill_1.GetComponent<Note>().PosName = "Center";
			C_Skill_1.transform.parent = gameMgr.center_NoteStart_Pos;
			C_Skill_1.transform.localPosition = Vector2.one;
			C_Skill_1.transform.localScale = Vector2.one;
			C_Skill_1.GetComponent<Note>().noteMgr = this;
			C_Skill_1.SetActive(false);

			C_Skill_1.GetComponent<UIEventTrigger>().onPress.Clear();
			C_Skill_1.GetComponent<UIEventTrigger>().onRelease.Clear();
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].Skill_1_Type == "캐스팅") {
				C_Skill_1.GetComponent<Note>().Type2 = "Long";
				EventDelegate L_Skill_1Press = new EventDelegate ();
				EventDelegate.Parameter L_Skill_1ParameterPress = new EventDelegate.Parameter();
				L_Skill_1Press = new EventDelegate(gameMgr, "LongBlockTouchOn" );
				L_Skill_1ParameterPress.obj = C_Skill_1;
				L_Skill_1Press.parameters.SetValue(L_Skill_1ParameterPress, 0);
				C_Skill_1.GetComponent<UIEventTrigger>().onPress.Add (L_Skill_1Press);

				L_Skill_1Press = new EventDelegate(gameMgr, "LongBlockTouchOff" );
				L_Skill_1ParameterPress.obj = C_Skill_1;
				L_Skill_1Press.parameters.SetValue(L_Skill_1ParameterPress, 0);
				C_Skill_1.GetComponent<UIEventTrigger>().onRelease.Add (L_Skill_1Press);
			}else{
				EventDelegate L_Skill_1 = new EventDelegate ();
				EventDelegate.Parameter L_Skill_1Parameter = new EventDelegate.Parameter();
				L_Skill_1 = new EventDelegate(gameMgr, "NomalblockEffect" );
				L_Skill_1Parameter.obj = this.C_Skill_1;
				L_Skill_1.parameters.SetValue(L_Skill_1Parameter, 0);
				this.C_Skill_1.GetComponent<UIEventTrigger>().onPress.Add (L_Skill_1);
			}
			list_Center_Long_Note.Add (C_Skill_1);
		}

		// The center shot and tap pools use the same sizes, prefabs and handlers as the left lane.
		GameObject obj = new GameObject();
		//기본 공격
		for(int i = 0 ; i < GameData.Max_Shot_Note_PoopCount ; i++){
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "ATK") {
				obj = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Normal"));
			}
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "DEF") {
				obj = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Normal"));
			}
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_1].CharType == "SUP") {
				obj = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Normal"));
			}
			obj.GetComponent<Note>().Type = "short";
			obj.GetComponent<Note>().PosName = "Center";
			obj.transform.parent = gameMgr.center_NoteStart_Pos;
			obj.transform.localPosition = Vector2.one;
			obj.transform.localScale = Vector2.one;
			obj.GetComponent<Note>().noteMgr = this;
			obj.SetActive(false);
			obj.GetComponent<UIEventTrigger>().onPress.Clear();
			obj.GetComponent<UIEventTrigger>().onRelease.Clear();
			EventDelegate evtPress = new EventDelegate ();
			EventDelegate.Parameter parPress = new EventDelegate.Parameter();
			evtPress = new EventDelegate(gameMgr, "NomalblockEffect" );
			parPress.obj = obj;
			evtPress.parameters.SetValue(parPress, 0);
			obj.GetComponent<UIEventTrigger>().onPress.Add (evtPress);
			list_Center_Shot_Note.Add(obj);

			// Center shot icons use the character at ServerData.party2_pos.
			obj.transform.Find("Masking_Pan")
				.transform.Find("Icon").GetComponent<UISprite>().spriteName = gameMgr.normalBlock(1, gameMgr.characterMgr.c_Character[ServerData.party2_pos].code);
		}

		//탭비트
		for(int i = 0 ; i < GameData.Max_Tap_Note_PoopCount; i++){
			obj = (GameObject)Instantiate (Resources.Load ("Prefabs/disblock"));
			obj.GetComponent<Note>().Type = "Tap";
			obj.GetComponent<Note>().PosName = "Center";
			obj.transform.parent = gameMgr.center_NoteStart_Pos;
			obj.transform.localPosition = Vector2.one;
			obj.transform.localScale = Vector2.one;
			obj.GetComponent<Note>().noteMgr = this;
			obj.SetActive(false);
			obj.GetComponent<UIEventTrigger>().onPress.Clear();
			obj.GetComponent<UIEventTrigger>().onRelease.Clear();

			EventDelegate evtRelease = new EventDelegate ();
			EventDelegate.Parameter parRelease = new EventDelegate.Parameter();
			// Release triggers TapBlockTouch, as in the left lane.
			evtRelease = new EventDelegate(gameMgr, "TapBlockTouch" );
			parRelease.obj = obj;
			evtRelease.parameters.SetValue(parRelease, 0);
			obj.GetComponent<UIEventTrigger>().onRelease.Add (evtRelease);
			list_Center_Tap_Note.Add(obj);

		}
	}

	/// <summary>
	/// Mirrors LeftNotePool for CharPos_2, right_NoteStart_Pos and PosName "Right", filling the
	/// private right lists.
	/// </summary>
	void RightNotePool(){
		if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].Skill_0 != null && gameMgr.characterMgr.c_Character [Constants.CharPos_2].SkillCollTime_0 > 0) {
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].Skill_0_Type == "캐스팅") {
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "ATK") {
					R_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Skill_casting"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "DEF") {
					R_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Skill_casting"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "SUP") {
					R_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Skill_casting"));
				}
			} else {
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "ATK") {
					R_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Skill"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "DEF") {
					R_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Skill"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "SUP") {
					R_Skill_0 = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Skill"));
				}
			}

			R_Skill_0.transform.Find("Masking_Pan").transform.Find("Icon").GetComponent<UISprite>().spriteName = gameMgr.characterMgr.c_Character [Constants.CharPos_2].Skill_0;
			R_Skill_0.GetComponent<Note>().Type = "Skill_0";
			R_Skill_0.GetComponent<Note>().PosName = "Right";
			R_Skill_0.transform.parent = gameMgr.right_NoteStart_Pos;
			R_Skill_0.transform.localPosition = Vector2.one;
			R_Skill_0.transform.localScale = Vector2.one;
			R_Skill_0.GetComponent<Note>().noteMgr = this;
			R_Skill_0.SetActive(false);

			R_Skill_0.GetComponent<UIEventTrigger>().onPress.Clear();
			R_Skill_0.GetComponent<UIEventTrigger>().onRelease.Clear();
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].Skill_0_Type == "캐스팅") {
				R_Skill_0.GetComponent<Note>().Type2 = "Long";
				EventDelegate L_Skill_0Press = new EventDelegate ();
				EventDelegate.Parameter L_Skill_0ParameterPress = new EventDelegate.Parameter();
				L_Skill_0Press = new EventDelegate(gameMgr, "LongBlockTouchOn" );
				L_Skill_0ParameterPress.obj = R_Skill_0;
				L_Skill_0Press.parameters.SetValue(L_Skill_0ParameterPress, 0);
				R_Skill_0.GetComponent<UIEventTrigger>().onPress.Add (L_Skill_0Press);

				L_Skill_0Press = new EventDelegate(gameMgr, "LongBlockTouchOff" );
				L_Skill_0ParameterPress.obj = R_Skill_0;
				L_Skill_0Press.parameters.SetValue(L_Skill_0ParameterPress, 0);
				R_Skill_0.GetComponent<UIEventTrigger>().onRelease.Add (L_Skill_0Press);
			}else{
				EventDelegate L_Skill_0 = new EventDelegate ();
				EventDelegate.Parameter L_Skill_0Parameter = new EventDelegate.Parameter();
				L_Skill_0 = new EventDelegate(gameMgr, "NomalblockEffect" );
				L_Skill_0Parameter.obj = this.R_Skill_0;
				L_Skill_0.parameters.SetValue(L_Skill_0Parameter, 0);
				this.R_Skill_0.GetComponent<UIEventTrigger>().onPress.Add (L_Skill_0);
			}
			// R_Skill_0 joins list_Right_Long_Note, which Note_Down type 2 on the right lane draws
			// from.
			list_Right_Long_Note.Add (R_Skill_0);
		}

		// Second right skill, under the same name and positive-cooldown gate as the other lanes.
		if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].Skill_1 != null && gameMgr.characterMgr.c_Character [Constants.CharPos_2].SkillCollTime_1 > 0) {
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].Skill_1_Type == "캐스팅") {
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "ATK") {
					R_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Skill_casting"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "DEF") {
					R_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Skill_casting"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "SUP") {
					R_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Skill_casting"));
				}
			} else {
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "ATK") {
					R_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Skill"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "DEF") {
					R_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Skill"));
				}
				if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "SUP") {
					R_Skill_1 = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Skill"));
				}
			}

			R_Skill_1.transform.Find("Masking_Pan").transform.Find("Icon").GetComponent<UISprite>().spriteName = gameMgr.characterMgr.c_Character [Constants.CharPos_2].Skill_1;
			R_Skill_1.GetComponent<Note>().Type = "Skill_1";
			R_Skill_1.GetComponent<Note>().PosName = "Right";
			R_Skill_1.transform.parent = gameMgr.right_NoteStart_Pos;
			R_Skill_1.transform.localPosition = Vector2.one;
			R_Skill_1.transform.localScale = Vector2.one;
			R_Skill_1.GetComponent<Note>().noteMgr = this;
			R_Skill_1.SetActive(false);

			R_Skill_1.GetComponent<UIEventTrigger>().onPress.Clear();
			R_Skill_1.GetComponent<UIEventTrigger>().onRelease.Clear();
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].Skill_1_Type == "캐스팅") {
				R_Skill_1.GetComponent<Note>().Type2 = "Long";
				EventDelegate L_Skill_1Press = new EventDelegate ();
				EventDelegate.Parameter L_Skill_1ParameterPress = new EventDelegate.Parameter();
				L_Skill_1Press = new EventDelegate(gameMgr, "LongBlockTouchOn" );
				L_Skill_1ParameterPress.obj = R_Skill_1;
				L_Skill_1Press.parameters.SetValue(L_Skill_1ParameterPress, 0);
				R_Skill_1.GetComponent<UIEventTrigger>().onPress.Add (L_Skill_1Press);

				L_Skill_1Press = new EventDelegate(gameMgr, "LongBlockTouchOff" );
				L_Skill_1ParameterPress.obj = R_Skill_1;
				L_Skill_1Press.parameters.SetValue(L_Skill_1ParameterPress, 0);
				R_Skill_1.GetComponent<UIEventTrigger>().onRelease.Add (L_Skill_1Press);
			}else{
				EventDelegate L_Skill_1 = new EventDelegate ();
				EventDelegate.Parameter L_Skill_1Parameter = new EventDelegate.Parameter();
				L_Skill_1 = new EventDelegate(gameMgr, "NomalblockEffect" );
				L_Skill_1Parameter.obj = this.R_Skill_1;
				L_Skill_1.parameters.SetValue(L_Skill_1Parameter, 0);
				this.R_Skill_1.GetComponent<UIEventTrigger>().onPress.Add (L_Skill_1);
			}
			list_Right_Long_Note.Add (R_Skill_1);
		}

		// The right shot and tap pools are built like the left lane's, under right_NoteStart_Pos.
		GameObject obj = new GameObject();
		//기본 공격
		for(int i = 0 ; i < GameData.Max_Shot_Note_PoopCount ; i++){
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "ATK") {
				obj = (GameObject)Instantiate (Resources.Load ("Prefabs/ATK_Normal"));
			}
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "DEF") {
				obj = (GameObject)Instantiate (Resources.Load ("Prefabs/DEF_Normal"));
			}
			if (gameMgr.characterMgr.c_Character [Constants.CharPos_2].CharType == "SUP") {
				obj = (GameObject)Instantiate (Resources.Load ("Prefabs/SUP_Normal"));
			}
			obj.GetComponent<Note>().Type = "short";
			obj.GetComponent<Note>().PosName = "Right";
			obj.transform.parent = gameMgr.right_NoteStart_Pos;
			obj.transform.localPosition = Vector2.one;
			obj.transform.localScale = Vector2.one;
			obj.GetComponent<Note>().noteMgr = this;
			obj.SetActive(false);
			obj.GetComponent<UIEventTrigger>().onPress.Clear();
			obj.GetComponent<UIEventTrigger>().onRelease.Clear();

			EventDelegate evtPress = new EventDelegate ();
			EventDelegate.Parameter parPress = new EventDelegate.Parameter();
			evtPress = new EventDelegate(gameMgr, "NomalblockEffect" );
			parPress.obj = obj;
			evtPress.parameters.SetValue(parPress, 0);
			obj.GetComponent<UIEventTrigger>().onPress.Add (evtPress);

			list_Right_Shot_Note.Add(obj);
			// Right shot icons use the character at ServerData.party3_pos.
			obj.transform.Find("Masking_Pan")
				.transform.Find("Icon").GetComponent<UISprite>().spriteName = gameMgr.normalBlock(1, gameMgr.characterMgr.c_Character[ServerData.party3_pos].code);
		}

		//탭비트
		for(int i = 0 ; i < GameData.Max_Tap_Note_PoopCount; i++){
			obj = (GameObject)Instantiate (Resources.Load ("Prefabs/disblock"));
			obj.GetComponent<Note>().Type = "Tap";
			obj.GetComponent<Note>().PosName = "Right";
			obj.transform.parent = gameMgr.right_NoteStart_Pos;
			obj.transform.localPosition = Vector2.one;
			obj.transform.localScale = Vector2.one;
			obj.GetComponent<Note>().noteMgr = this;
			obj.SetActive(false);
			obj.GetComponent<UIEventTrigger>().onPress.Clear();
			obj.GetComponent<UIEventTrigger>().onRelease.Clear();

			EventDelegate evtRelease = new EventDelegate ();
			EventDelegate.Parameter parRelease = new EventDelegate.Parameter();
			evtRelease = new EventDelegate(gameMgr, "TapBlockTouch" );
			parRelease.obj = obj;
			evtRelease.parameters.SetValue(parRelease, 0);
			obj.GetComponent<UIEventTrigger>().onRelease.Add (evtRelease);
			list_Right_Tap_Note.Add(obj);

		}
	}
		




	/// <summary>
	/// Places one block in a lane. Down_Pos 0, 1 and 2 select Left, Center and Right; Note_Type 0
	/// is a shot, 1 a tap, 2 a block from the long pool (Center and Right only), 3 Skill_0 and 4
	/// Skill_1. Each case finds the first null entry of the lane's location array, activates the
	/// block, records the slot in Note.IndexNum and stores the block there. Nothing changes when
	/// the lane has no empty slot or a pool has no inactive block, and any other argument value
	/// does nothing.
	/// </summary>
	public void Note_Down( int Down_Pos, int Note_Type) {
		if( Down_Pos == 0){
			if(Note_Type == 0){
				// z is the first empty slot, or -1 when every slot holds a block.
				int z = -1;
				for(int i = 0 ; i < gameMgr.left_Note_location.Length ; i++){
					if(gameMgr.left_Note_location[i] == null){
						z = i;
						break;
					}
				}
				// Nnidx is the first inactive pooled block, or -1 when all of them are in use.
				int Nnidx = -1;
				for(int i = 0 ; i < list_Left_Shot_Note.Count ; i++){
					if(!list_Left_Shot_Note[i].activeSelf){
						Nnidx = i;
						break;
					}
				}
				// Both searches must succeed. Example: slots [A, null, B, null, null] with pool
				// blocks 0 and 1 active and block 2 inactive give z = 1 and Nnidx = 2. Block 2 is
				// then shown with IndexNum 1 and stored in slot 1, and the gap at slot 3 is left
				// alone.
				if(z > -1 && Nnidx > -1 ){
					list_Left_Shot_Note[Nnidx].GetComponent<Note>().IndexNum = z;
					list_Left_Shot_Note[Nnidx].SetActive(true);
					gameMgr.left_Note_location[z] = list_Left_Shot_Note[Nnidx];
				}


			}else if(Note_Type == 1){
				int z = -1;
				for(int i = 0 ; i < gameMgr.left_Note_location.Length ; i++){
					if(gameMgr.left_Note_location[i] == null){
						z = i;
						// Setting i to the length ends the loop on the first empty slot, the same
						// as the break in the shot case.
						i = gameMgr.left_Note_location.Length;
					}
				}
				int Nnidx = -1;
				for(int i = 0 ; i < list_Left_Tap_Note.Count ; i++){
					if(!list_Left_Tap_Note[i].activeSelf){
						Nnidx = i;
						i = list_Left_Tap_Note.Count;
					}
				}
				if(z > -1 && Nnidx > -1 ){
					list_Left_Tap_Note[Nnidx].GetComponent<Note>().IndexNum = z;
					list_Left_Tap_Note[Nnidx].SetActive(true);
					gameMgr.left_Note_location[z] = list_Left_Tap_Note[Nnidx];
				}
			}
			else if(Note_Type == 3){
				// Skill blocks skip the pool search and place the single L_Skill_0 object, so this
				// case expects LeftNotePool to have created it.
				int z = -1;
				for (int i = 0; i < gameMgr.left_Note_location.Length; i++) {
					if (gameMgr.left_Note_location [i] == null) {
						z = i;
						i = gameMgr.left_Note_location.Length;
					}
				}
				// Example for a casting skill: slots [A, B, null, null, null] give z = 2 and
				// IndexNum 2, and slots 2 and 3 both hold L_Skill_0.
				if (z > -1 ) {
					L_Skill_0.GetComponent<Note> ().IndexNum = z;
					L_Skill_0.SetActive (true);
					gameMgr.left_Note_location [z] = L_Skill_0;
					// A casting skill fills two slots, z and z + 1, so the next block lands below
					// it. The second slot is written only when z < 4 and that slot is empty. At index 4
					// the casting block takes one slot.
					if(gameMgr.characterMgr.c_Character[Constants.CharPos_0].Skill_0_Type == "캐스팅" && z < 4 && gameMgr.left_Note_location[z + 1] == null)gameMgr.left_Note_location[z + 1] = L_Skill_0;
				}
			}else if(Note_Type == 4){
				// Works like type 3 for the second skill block, checking Skill_1_Type for the
				// two-slot case.
				int z = -1;
				for(int i = 0 ; i < gameMgr.left_Note_location.Length ; i++){
					if(gameMgr.left_Note_location[i] == null){
						z = i;
						i = gameMgr.left_Note_location.Length;
					}
				}
				if(z > -1 ){
					L_Skill_1.GetComponent<Note>().IndexNum = z;
					L_Skill_1.SetActive(true);
					gameMgr.left_Note_location[z] = L_Skill_1;
					if(gameMgr.characterMgr.c_Character[Constants.CharPos_0].Skill_1_Type == "캐스팅" && z < 4 && gameMgr.left_Note_location[z + 1] == null)gameMgr.left_Note_location[z + 1] = L_Skill_1;
				}
			}
		}else if(Down_Pos == 1){

			// The center lane has the same cases as the left lane, plus type 2.
			if(Note_Type == 0){
				int z = -1;
				for(int i = 0 ; i < gameMgr.center_Note_location.Length ; i++){
					if(gameMgr.center_Note_location[i] == null){
						z = i;
						i = gameMgr.center_Note_location.Length;
					}
				}
				int Nnidx = -1;
				for(int i = 0 ; i < list_Center_Shot_Note.Count ; i++){
					if(!list_Center_Shot_Note[i].activeSelf){
						Nnidx = i;
						i = list_Center_Shot_Note.Count;
					}
				}
				if(z > -1 && Nnidx > -1 ){
					list_Center_Shot_Note[Nnidx].GetComponent<Note>().IndexNum = z;
					list_Center_Shot_Note[Nnidx].SetActive(true);
					gameMgr.center_Note_location[z] = list_Center_Shot_Note[Nnidx];
				}
			}else if(Note_Type == 1){
				int z = -1;
				for(int i = 0 ; i < gameMgr.center_Note_location.Length ; i++){
					if(gameMgr.center_Note_location[i] == null){
						z = i;
						i = gameMgr.center_Note_location.Length;
					}
				}
				int Nnidx = -1;
				for(int i = 0 ; i < list_Center_Tap_Note.Count ; i++){
					if(!list_Center_Tap_Note[i].activeSelf){
						Nnidx = i;
						i = list_Center_Tap_Note.Count;
					}
				}
				if(z > -1 && Nnidx > -1 ){
					list_Center_Tap_Note[Nnidx].GetComponent<Note>().IndexNum = z;
					list_Center_Tap_Note[Nnidx].SetActive(true);
					gameMgr.center_Note_location[z] = list_Center_Tap_Note[Nnidx];
				}
			}else if(Note_Type == 2){
				// Type 2 takes the first inactive block from list_Center_Long_Note, which holds
				// only the center skill blocks added by CenterNotePool.
				int z = -1;
				for(int i = 0 ; i < gameMgr.center_Note_location.Length ; i++){
					if(gameMgr.center_Note_location[i] == null){
						z = i;
						i = gameMgr.center_Note_location.Length;
					}
				}
				int Nnidx = -1;
				for(int i = 0 ; i < list_Center_Long_Note.Count ; i++){
					if(!list_Center_Long_Note[i].activeSelf){
						Nnidx = i;
						i = list_Center_Long_Note.Count;
					}
				}

				if(z > -1 && Nnidx > -1){
					list_Center_Long_Note[Nnidx].GetComponent<Note>().IndexNum = z;
					list_Center_Long_Note[Nnidx].SetActive(true);
					gameMgr.center_Note_location[z] = list_Center_Long_Note[Nnidx];
					// Unlike types 3 and 4, slot z + 1 is written whenever z < 4, without checking
					// whether it already holds a block or what the skill type is. Example: z = 2
					// writes slots 2 and 3, while z = 4 writes only slot 4.
					if(z < 4)gameMgr.center_Note_location[z + 1] = list_Center_Long_Note[Nnidx];
				}
			}
			else if(Note_Type == 3){
				// Center Skill_0 placement. The second slot is filled only for a casting skill,
				// and only when that slot is empty.
				int z = -1;
				for(int i = 0 ; i < gameMgr.center_Note_location.Length ; i++){
					if(gameMgr.center_Note_location[i] == null){
						z = i;
						i = gameMgr.center_Note_location.Length;
					}
				}
				if(z > -1){
					C_Skill_0.GetComponent<Note>().IndexNum = z;
					C_Skill_0.SetActive(true);
					gameMgr.center_Note_location[z] = C_Skill_0;
					if(gameMgr.characterMgr.c_Character[Constants.CharPos_1].Skill_0_Type == "캐스팅" && z < 4 && gameMgr.center_Note_location[z + 1] == null)gameMgr.center_Note_location[z + 1] = C_Skill_0;
				}
			}else if(Note_Type == 4){
				int z = -1;
				for(int i = 0 ; i < gameMgr.center_Note_location.Length ; i++){
					if(gameMgr.center_Note_location[i] == null){
						z = i;
						i = gameMgr.center_Note_location.Length;
					}
				}
				if(z > -1){
					C_Skill_1.GetComponent<Note>().IndexNum = z;
					C_Skill_1.SetActive(true);
					gameMgr.center_Note_location[z] = C_Skill_1;
					if(gameMgr.characterMgr.c_Character[Constants.CharPos_1].Skill_1_Type == "캐스팅" && z < 4 && gameMgr.center_Note_location[z + 1] == null)gameMgr.center_Note_location[z + 1] = C_Skill_1;
				}
			}
		}else if(Down_Pos == 2){

			// The right lane has the same five cases as the center lane.
			if(Note_Type == 0){
				int z = -1;
				for(int i = 0 ; i < gameMgr.right_Note_location.Length ; i++){
					if(gameMgr.right_Note_location[i] == null){
						z = i;
						i = gameMgr.right_Note_location.Length;
					}
				}
				int Nnidx = -1;
				for(int i = 0 ; i < list_Right_Shot_Note.Count ; i++){
					if(!list_Right_Shot_Note[i].activeSelf){
						Nnidx = i;
						i = list_Right_Shot_Note.Count;
					}
				}
				if(z > -1 && Nnidx > -1 ){
					list_Right_Shot_Note[Nnidx].GetComponent<Note>().IndexNum = z;
					list_Right_Shot_Note[Nnidx].SetActive(true);
					gameMgr.right_Note_location[z] = list_Right_Shot_Note[Nnidx];
				}
			}else if(Note_Type == 1){
				int z = -1;
				for(int i = 0 ; i < gameMgr.right_Note_location.Length ; i++){
					if(gameMgr.right_Note_location[i] == null){
						z = i;
						i = gameMgr.right_Note_location.Length;
					}
				}
				int Nnidx = -1;
				for(int i = 0 ; i < list_Right_Tap_Note.Count ; i++){
					if(!list_Right_Tap_Note[i].activeSelf){
						Nnidx = i;
						i = list_Right_Tap_Note.Count;
					}
				}
				if(z > -1 && Nnidx > -1 ){
					list_Right_Tap_Note[Nnidx].GetComponent<Note>().IndexNum = z;
					list_Right_Tap_Note[Nnidx].SetActive(true);
					gameMgr.right_Note_location[z] = list_Right_Tap_Note[Nnidx];
				}
			}else if(Note_Type == 2){
				// Type 2 here draws from list_Right_Long_Note, the right lane's skill blocks.
				int z = -1;
				for(int i = 0 ; i < gameMgr.right_Note_location.Length ; i++){
					if(gameMgr.right_Note_location[i] == null){
						z = i;
						i = gameMgr.right_Note_location.Length;
					}
				}
				int Nnidx = -1;
				for(int i = 0 ; i < list_Right_Long_Note.Count ; i++){
					if(!list_Right_Long_Note[i].activeSelf){
						Nnidx = i;
						i = list_Right_Long_Note.Count;
					}
				}

				if(z > -1 && Nnidx > -1){
					list_Right_Long_Note[Nnidx].GetComponent<Note>().IndexNum = z;
					list_Right_Long_Note[Nnidx].SetActive(true);
					gameMgr.right_Note_location[z] = list_Right_Long_Note[Nnidx];
					if(z < 4)gameMgr.right_Note_location[z + 1] = list_Right_Long_Note[Nnidx];
				}
			}
			else if(Note_Type == 3){
				// Right Skill_0 placement follows the same one-or-two-slot rule as the other
				// lanes.
				int z = -1;
				for(int i = 0 ; i < gameMgr.right_Note_location.Length ; i++){
					if(gameMgr.right_Note_location[i] == null){
						z = i;
						i = gameMgr.right_Note_location.Length;
					}
				}
				if(z > -1){
					R_Skill_0.GetComponent<Note>().IndexNum = z;
					R_Skill_0.SetActive(true);
					gameMgr.right_Note_location[z] = R_Skill_0;
					if(gameMgr.characterMgr.c_Character[Constants.CharPos_2].Skill_0_Type == "캐스팅" && z < 4 && gameMgr.right_Note_location[z + 1] == null)gameMgr.right_Note_location[z + 1] = R_Skill_0;
				}
			}else if(Note_Type == 4){
				int z = -1;
				for(int i = 0 ; i < gameMgr.right_Note_location.Length ; i++){
					if(gameMgr.right_Note_location[i] == null){
						z = i;
						i = gameMgr.right_Note_location.Length;
					}
				}
				if(z > -1){
					R_Skill_1.GetComponent<Note>().IndexNum = z;
					R_Skill_1.SetActive(true);
					gameMgr.right_Note_location[z] = R_Skill_1;
					if(gameMgr.characterMgr.c_Character[Constants.CharPos_2].Skill_1_Type == "캐스팅" && z < 4 && gameMgr.right_Note_location[z + 1] == null)gameMgr.right_Note_location[z + 1] = R_Skill_1;
				}
			}

		}
	}

	//롱 노트 터치시
	public void L_TouchFuncLong(GameObject obj){
		// Stores the held block. L_LongInvokeOn and L_LongInvokeOff act on whichever object was
		// stored last, so this call must come first.
		L_LongInvokeobj = obj;

	}
	/// <summary>
	/// Each call adds 0.1 to the block's Gauge progress bar. Once the value reaches 1, it is set to
	/// 1 and the "bar" child is hidden. Example: from 0.95, one call passes the &gt;= 1 test and
	/// the value is stored as 1.
	/// </summary>
	public void L_LongInvokeOn(){
		L_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value += 0.1f;
		if (L_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value >= 1) {
			L_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").Find ("bar").gameObject.SetActive(false);
			L_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value = 1;
		}
	}
	/// <summary>
	/// Each call subtracts 0.2, twice the fill step, so the gauge drains faster than it fills. At 0
	/// or below, the value is set to 0, "bar" is shown again and gameMgr.L_InvokeCancle runs.
	/// Example: from 0.3, one call leaves 0.1 and the next reaches the cancel branch.
	/// </summary>
	public void L_LongInvokeOff(){
		L_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value -= 0.2f;
		if (L_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value <= 0) {
			L_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").Find ("bar").gameObject.SetActive(true);
			L_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value = 0;
			// The cancel runs on every call that finds the value at or below 0, including calls
			// made after the gauge is already empty.
			gameMgr.L_InvokeCancle ();
		}
	}


	//롱 노트 터치시
	public void C_TouchFuncLong(GameObject obj){
		// Center counterpart of L_TouchFuncLong; C_LongInvokeOn and C_LongInvokeOff act on the
		// block stored here.
		C_LongInvokeobj = obj;

	}
	/// <summary>
	/// Uses the same +0.1 step and clamp at 1 as the left lane, on C_LongInvokeobj.
	/// </summary>
	public void C_LongInvokeOn(){

		C_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value += 0.1f;
		if (C_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value >= 1) {
			C_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").Find ("bar").gameObject.SetActive(false);
			C_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value = 1;
		}
	}
	/// <summary>
	/// Uses the same -0.2 step as the left lane. At 0 or below it resets the gauge, shows "bar" and
	/// calls gameMgr.C_InvokeCancle.
	/// </summary>
	public void C_LongInvokeOff(){
		C_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value -= 0.2f;
		if (C_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value <= 0) {
			C_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").Find ("bar").gameObject.SetActive(true);
			C_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value = 0;
			gameMgr.C_InvokeCancle ();
		}
	}



	//롱 노트 터치시
	public void R_TouchFuncLong(GameObject obj){
		// Right counterpart; R_LongInvokeOn and R_LongInvokeOff need this block stored first.
		R_LongInvokeobj = obj;
	}
	/// <summary>
	/// Adds 0.1 per call, clamps at 1 and hides "bar" once the gauge is full.
	/// </summary>
	public void R_LongInvokeOn(){

		R_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value += 0.1f;
		if (R_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value >= 1) {
			R_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").Find ("bar").gameObject.SetActive(false);
			R_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value = 1;
		}
	}
	/// <summary>
	/// Subtracts 0.2 per call. At 0 or below it shows "bar", resets the value to 0 and calls
	/// gameMgr.R_InvokeCancle.
	/// </summary>
	public void R_LongInvokeOff(){
		R_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value -= 0.2f;
		if (R_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value <= 0) {
			R_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").Find ("bar").gameObject.SetActive(true);
			R_LongInvokeobj.transform.Find ("Masking_Pan").Find ("Gauge").gameObject.GetComponent<UIProgressBar> ().value = 0;
			gameMgr.R_InvokeCancle ();
		}
	}
}
