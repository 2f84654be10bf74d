/*
 * Turns a skill activation into battle effects. The two public entry points read one character's
 * skill fields from battleMgr.c_BattleCharacter, choose either a heal or a damage action, then
 * apply up to three buff slots. ExSkillSelect uses the ex-suffixed fields and marks the skill with
 * SkillEffectType 1. SkillSelect uses the _0 or _1 field set, depending on skilltype, and marks
 * the skill with SkillEffectType 0. Heals and buffs play a sound through GameManager before
 * handing off to battleMgr, while damage goes through SkilDamage, which can roll for an optional
 * condition. Init must supply the NewGameSceneMgr before either entry point runs, because every
 * action reaches battleMgr through it.
 */
using UnityEngine;

/// <summary>
/// Every effect this component triggers is carried out by battleMgr. The component itself only
/// decodes a character's stored skill numbers and routes them to the matching battleMgr call.
/// </summary>
public class SkillManager : MonoBehaviour
{
	/// <summary>
	/// Scene manager set by Init. It stays null until then, so any skill call made earlier throws a
	/// NullReferenceException as soon as it reads _gameSceneMgr.battleMgr.
	/// </summary>
	NewGameSceneMgr _gameSceneMgr;
	/// <summary>
	/// Must run before ExSkillSelect or SkillSelect. Calling it again replaces the reference, so
	/// later skills act on the new manager's battleMgr.
	/// </summary>
	public void Init(NewGameSceneMgr mgr)
	{
		_gameSceneMgr = mgr;
	}

	/// <summary>
	/// Buff kinds in slot order. Their implicit values 0 to 10 are what the character tables store.
	/// ExSkillSelect and the non-zero skilltype path cast the stored int to this enum, while the
	/// skilltype 0 path compares the raw ints 0 to 10 directly. Reordering or inserting members
	/// therefore changes which buff every stored number means on both paths.
	/// </summary>
	public enum CharBuff
	{
		/// <summary>
		/// c_Str through c_Cri (0 to 8) become stat buffs in Buff, where each is passed on as that
		/// same index. c_Gauge (9) and c_Attack (10) never reach Buff's switch, because the callers
		/// turn them into a gauge gain or into three separate buffs.
		/// </summary>
		c_Str, c_Dex, c_Int, c_MaxHp, c_Def, c_Evede, c_Hat, c_Accuracy, c_Cri, c_Gauge, c_Attack
	}
	/// <summary>
	/// Public field of the enum type. Inside Buff the parameter of the same name hides it, so
	/// Buff's switch reads the argument and not this field.
	/// </summary>
	public CharBuff CharBuffstate;

	/// <summary>
	/// ExSkillSelect(B스킬 이름, 발동시킨 캐릭터 번호)
	/// </summary>
	public void ExSkillSelect(string Exname, int charnum)
	{
		// Fires a character's ex skill. It reads every field from the same c_BattleCharacter entry
		// at charnum, then performs one heal or damage action, followed by three independent buff
		// slots. Each slot has its own kind and value, but all three share one buff_type and one
		// buff_time. Exname is only stored on battleMgr; it selects no data here.
		float   ExSkillPower = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].Ex_SkillPower;

		// All reads happen before any write to battleMgr. If a bad charnum makes a read fail,
		// SkillEffectType and SaveSkillName are still unchanged.
		float   ExSkillrecovery           = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].recovery_ex;
		int     ExSkilldamagedebuff       = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].damagedebuff_ex;
		float   ExSkilldamagedebuffvalue  = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].damagedebuffvalue_ex;
		int     ExSkilldamage_type        = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].damage_type_ex;
		int     ExSkillrecovery_type      = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].recovery_type_ex;
		float   ExSkillreuse_time         = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].reuse_time_ex;
		int     ExSkilldebuff             = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].debuff_ex;
		int     ExSkilldebuff_percentage  = (int)_gameSceneMgr.battleMgr.c_BattleCharacter[charnum].debuff_percentage_ex;
		int     ExSkilldebuff_time        = (int)_gameSceneMgr.battleMgr.c_BattleCharacter[charnum].debuff_time_ex;
		// The table stores buff kinds as integers and the cast keeps any number. A value outside 0
		// to 10 matches none of the branches below, so that slot does nothing.
		CharBuff ExSkillbuff1             = (CharBuff)_gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff1_ex;
		float   ExSkillbuff1_value        = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff1_value_ex;
		CharBuff ExSkillbuff2             = (CharBuff)_gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff2_ex;
		float   ExSkillbuff2_value        = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff2_value_ex;
		CharBuff ExSkillbuff3             = (CharBuff)_gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff3_ex;
		float   ExSkillbuff3_value        = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff3_value_ex;
		float   ExSkillbuff_percentage    = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff_percentage_ex;
		int     ExSkillbuff_type          = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff_type_ex;
		float   ExSkillbuff_time          = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff_time_ex;

		// Set before the heal or damage call, so battleMgr already holds the effect type (1 for ex
		// skills) and the skill name when that call runs.
		_gameSceneMgr.battleMgr.SkillEffectType = 1;
		_gameSceneMgr.battleMgr.SaveSkillName = Exname;
		Debug.Log("!!!!!!!!! : "+ExSkillPower);
		// A positive recovery makes the skill a heal and skips damage entirely; zero or negative
		// means damage. A positive recovery with a recovery_type other than 0, 1 or 2 triggers
		// neither heal nor damage, though the buff slots still apply.
		if (ExSkillrecovery > 0)
		{
			// Types 0, 1 and 2 route to SelfHeal, MultiHeal and LowHpPlayerHeal respectively. Each
			// of those plays the heal sound before calling battleMgr.
			if (ExSkillrecovery_type.Equals(0))
			{
				SelfHeal();
			}
			else if (ExSkillrecovery_type.Equals(1))
			{
				MultiHeal();
			}
			else if (ExSkillrecovery_type.Equals(2))
			{
				LowHpPlayerHeal();
			}
		}
		else
		{
			// The trailing -1 arguments leave iChance non-positive, so SkilDamage skips its roll
			// and starts damage of this type with no condition.
			SkilDamage(ExSkilldamage_type, -1, -1, -1);
		}

		//버프 출력
		if (ExSkillbuff1.Equals(SkillManager.CharBuff.c_Str))
		{
			// Slot 1. Each stat kind is passed to Buff as itself, and buff_type picks solo (0) or
			// all (1) there. Value and time are truncated by the int casts: a value of 7.8 and a
			// time of 5.5 become a buff of 7 lasting 5.
			Buff(CharBuff.c_Str, ExSkillbuff_type, (int)ExSkillbuff1_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff1.Equals(SkillManager.CharBuff.c_Dex))
		{
			Buff(CharBuff.c_Dex, ExSkillbuff_type, (int)ExSkillbuff1_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff1.Equals(SkillManager.CharBuff.c_Int))
		{
			Buff(CharBuff.c_Int, ExSkillbuff_type, (int)ExSkillbuff1_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff1.Equals(SkillManager.CharBuff.c_MaxHp))
		{
			Buff(CharBuff.c_MaxHp, ExSkillbuff_type, (int)ExSkillbuff1_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff1.Equals(SkillManager.CharBuff.c_Def))
		{
			Buff(CharBuff.c_Def, ExSkillbuff_type, (int)ExSkillbuff1_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff1.Equals(SkillManager.CharBuff.c_Evede))
		{
			Buff(CharBuff.c_Evede, ExSkillbuff_type, (int)ExSkillbuff1_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff1.Equals(SkillManager.CharBuff.c_Hat))
		{
			Buff(CharBuff.c_Hat, ExSkillbuff_type, (int)ExSkillbuff1_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff1.Equals(SkillManager.CharBuff.c_Accuracy))
		{
			Buff(CharBuff.c_Accuracy, ExSkillbuff_type, (int)ExSkillbuff1_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff1.Equals(SkillManager.CharBuff.c_Cri))
		{
			Buff(CharBuff.c_Cri, ExSkillbuff_type, (int)ExSkillbuff1_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff1.Equals(SkillManager.CharBuff.c_Gauge))
		{
			// c_Gauge bypasses Buff, so no buff sound plays and buff_type and buff_time are
			// ignored. Only the truncated value is handed on as gauge.
			AllCharExGuageAdd((int)ExSkillbuff1_value); //모두의 궁극기 게이지 증가
		}
		else if (ExSkillbuff1.Equals(SkillManager.CharBuff.c_Attack))
		{
			// c_Attack expands into three Buff calls with the same value and time. Str, Dex and
			// Int each receive it, and the buff sound is requested three times.
			Buff(CharBuff.c_Str, ExSkillbuff_type, (int)ExSkillbuff1_value, (int)ExSkillbuff_time);
			Buff(CharBuff.c_Dex, ExSkillbuff_type, (int)ExSkillbuff1_value, (int)ExSkillbuff_time);
			Buff(CharBuff.c_Int, ExSkillbuff_type, (int)ExSkillbuff1_value, (int)ExSkillbuff_time);
		}

		// Slot 2 is checked whatever slot 1 matched, so one skill can apply up to three buffs,
		// including the same kind more than once.
		if (ExSkillbuff2.Equals(SkillManager.CharBuff.c_Str))
		{
			Buff(CharBuff.c_Str, ExSkillbuff_type, (int)ExSkillbuff2_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff2.Equals(SkillManager.CharBuff.c_Dex))
		{
			Buff(CharBuff.c_Dex, ExSkillbuff_type, (int)ExSkillbuff2_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff2.Equals(SkillManager.CharBuff.c_Int))
		{
			Buff(CharBuff.c_Int, ExSkillbuff_type, (int)ExSkillbuff2_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff2.Equals(SkillManager.CharBuff.c_MaxHp))
		{
			Buff(CharBuff.c_MaxHp, ExSkillbuff_type, (int)ExSkillbuff2_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff2.Equals(SkillManager.CharBuff.c_Def))
		{
			Buff(CharBuff.c_Def, ExSkillbuff_type, (int)ExSkillbuff2_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff2.Equals(SkillManager.CharBuff.c_Evede))
		{
			Buff(CharBuff.c_Evede, ExSkillbuff_type, (int)ExSkillbuff2_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff2.Equals(SkillManager.CharBuff.c_Hat))
		{
			Buff(CharBuff.c_Hat, ExSkillbuff_type, (int)ExSkillbuff2_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff2.Equals(SkillManager.CharBuff.c_Accuracy))
		{
			Buff(CharBuff.c_Accuracy, ExSkillbuff_type, (int)ExSkillbuff2_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff2.Equals(SkillManager.CharBuff.c_Cri))
		{
			Buff(CharBuff.c_Cri, ExSkillbuff_type, (int)ExSkillbuff2_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff2.Equals(SkillManager.CharBuff.c_Gauge))
		{
			AllCharExGuageAdd((int)ExSkillbuff2_value); //모두의 궁극기 게이지 증가
		}
		else if (ExSkillbuff2.Equals(SkillManager.CharBuff.c_Attack))
		{
			Buff(CharBuff.c_Str, ExSkillbuff_type, (int)ExSkillbuff2_value, (int)ExSkillbuff_time);
			Buff(CharBuff.c_Dex, ExSkillbuff_type, (int)ExSkillbuff2_value, (int)ExSkillbuff_time);
			Buff(CharBuff.c_Int, ExSkillbuff_type, (int)ExSkillbuff2_value, (int)ExSkillbuff_time);
		}

		// Slot 3 uses the same decoding with its own value, and runs after slots 1 and 2.
		if (ExSkillbuff3.Equals(SkillManager.CharBuff.c_Str))
		{
			Buff(CharBuff.c_Str, ExSkillbuff_type, (int)ExSkillbuff3_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff3.Equals(SkillManager.CharBuff.c_Dex))
		{
			Buff(CharBuff.c_Dex, ExSkillbuff_type, (int)ExSkillbuff3_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff3.Equals(SkillManager.CharBuff.c_Int))
		{
			Buff(CharBuff.c_Int, ExSkillbuff_type, (int)ExSkillbuff3_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff3.Equals(SkillManager.CharBuff.c_MaxHp))
		{
			Buff(CharBuff.c_MaxHp, ExSkillbuff_type, (int)ExSkillbuff3_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff3.Equals(SkillManager.CharBuff.c_Def))
		{
			Buff(CharBuff.c_Def, ExSkillbuff_type, (int)ExSkillbuff3_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff3.Equals(SkillManager.CharBuff.c_Evede))
		{
			Buff(CharBuff.c_Evede, ExSkillbuff_type, (int)ExSkillbuff3_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff3.Equals(SkillManager.CharBuff.c_Hat))
		{
			Buff(CharBuff.c_Hat, ExSkillbuff_type, (int)ExSkillbuff3_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff3.Equals(SkillManager.CharBuff.c_Accuracy))
		{
			Buff(CharBuff.c_Accuracy, ExSkillbuff_type, (int)ExSkillbuff3_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff3.Equals(SkillManager.CharBuff.c_Cri))
		{
			Buff(CharBuff.c_Cri, ExSkillbuff_type, (int)ExSkillbuff3_value, (int)ExSkillbuff_time);
		}
		else if (ExSkillbuff3.Equals(SkillManager.CharBuff.c_Gauge))
		{
			AllCharExGuageAdd((int)ExSkillbuff3_value); //모두의 궁극기 게이지 증가
		}
		else if (ExSkillbuff3.Equals(SkillManager.CharBuff.c_Attack))
		{
			Buff(CharBuff.c_Str, ExSkillbuff_type, (int)ExSkillbuff3_value, (int)ExSkillbuff_time);
			Buff(CharBuff.c_Dex, ExSkillbuff_type, (int)ExSkillbuff3_value, (int)ExSkillbuff_time);
			Buff(CharBuff.c_Int, ExSkillbuff_type, (int)ExSkillbuff3_value, (int)ExSkillbuff_time);
		}
	}

	/// <summary>
	/// 직업스킬 발동(스킬명, 캐릭터번호, 세팅ID)
	/// </summary>
	public void SkillSelect(string skillname, int charnum, int skilltype)
	{
		// Fires a class skill for charnum. Both the _0 and _1 field sets are read up front, but
		// only one is acted on: skilltype 0 selects the _0 set, and any other value, including
		// negatives, selects the _1 set. Apart from which fields it reads and setting
		// SkillEffectType to 0, each branch follows the same heal-or-damage step and three-slot
		// buff sequence as ExSkillSelect.
		int     skilldamagedebuff   = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].damagedebuff_0;
		float	skilldamagedebuffvalue = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].damagedebuffvalue_0;
		float   skillrecovery       = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].recovery_0;
		int     skilldamage_type    = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].damage_type_0;
		int     skillrecovery_type  = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].recovery_type_0;
		float   skillreuse_time     = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].reuse_time_0;
		int     skilleventuality_gauge  = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].eventuality_gauge_0;
		int     skilldebuff         = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].debuff_0;
		int     skilldebuff_percentage  = (int)_gameSceneMgr.battleMgr.c_BattleCharacter[charnum].debuff_percentage_0;
		int     skilldebuff_time        = (int)_gameSceneMgr.battleMgr.c_BattleCharacter[charnum].debuff_time_0;
		// In the _0 set the buff kinds stay plain ints and are compared below against 0 to 10,
		// numbers that mirror CharBuff's member order.
		int     skillbuff1          = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff1_0;
		float   skillbuff1_value    = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff1_value_0;
		int     skillbuff2          = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff2_0;
		float   skillbuff2_value    = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff2_value_0;
		int     skillbuff3          = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff3_0;
		float   skillbuff3_value    = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff3_value_0;
		float   skillbuff_percentage = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff_percentage_0;
		int     skillbuff_type      = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff_type_0;
		float   skillbuff_time      = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff_time_0;

		//2
		int     skilldamagedebuff_ = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].damagedebuff_1;
		float   skilldamagedebuffvalue_ = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].damagedebuffvalue_1;
		float   skillrecovery_ = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].recovery_1;
		int     skilldamage_type_ = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].damage_type_1;
		int     skillrecovery_type_ = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].recovery_type_1;
		float   skillreuse_time_ = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].reuse_time_1;
		int     skilldebuff_ = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].debuff_1;
		int     skilldebuff_percentage_ = (int)_gameSceneMgr.battleMgr.c_BattleCharacter[charnum].debuff_percentage_1;
		int     skilldebuff_time_ = (int)_gameSceneMgr.battleMgr.c_BattleCharacter[charnum].debuff_time_1;
		// In the _1 set the kinds are cast to CharBuff instead. Both styles reach the same Buff
		// call for the same stored number, e.g. 5 means c_Evede either way.
		CharBuff skillbuff1_ = (CharBuff)_gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff1_1;
		float   skillbuff1_value_ = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff1_value_1;
		CharBuff skillbuff2_ = (CharBuff)_gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff2_1;
		float   skillbuff2_value_ = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff2_value_1;
		CharBuff skillbuff3_ = (CharBuff)_gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff3_1;
		float   skillbuff3_value_ = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff3_value_1;
		float   skillbuff_percentage_ = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff_percentage_1;
		int     skillbuff_type_ = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff_type_1;
		float   skillbuff_time_ = _gameSceneMgr.battleMgr.c_BattleCharacter[charnum].buff_time_1;

		// Marks a class skill with 0, where ExSkillSelect uses 1. As there, it is set before the
		// heal or damage call reads battleMgr.
		_gameSceneMgr.battleMgr.SkillEffectType = 0;
		_gameSceneMgr.battleMgr.SaveSkillName = skillname;
		// These logs print the _1 buff kinds as ints even when skilltype 0 will use the _0 set.
		Debug.Log("buff1_1 = " + (int)skillbuff1_);
		Debug.Log("buff2_1 = " + (int)skillbuff2_);
		Debug.Log("buff3_1 = " + (int)skillbuff3_);
		// Equals on an int is plain value equality, so only exactly 0 takes this branch.
		if (skilltype.Equals(0))
		{
			// Same heal rule as the ex path: a positive recovery heals by type 0, 1 or 2, and
			// otherwise the skill deals damage of skilldamage_type.
			if (skillrecovery > 0)
			{
				if (skillrecovery_type.Equals(0))
				{
					SelfHeal();
				}
				else if (skillrecovery_type.Equals(1))
				{
					MultiHeal();
				}
				else if (skillrecovery_type.Equals(2))
				{
					LowHpPlayerHeal();
				}
			}
			else
			{
				SkilDamage(skilldamage_type, -1, -1, -1);
			}

			//버프 출력
			if (skillbuff1.Equals(0))
			{
				// A raw number stands for the CharBuff member at that position, e.g. 4 is c_Def
				// and 8 is c_Cri. All three _0 slots share skillbuff_type and skillbuff_time.
				Buff(CharBuff.c_Str, skillbuff_type, (int)skillbuff1_value, (int)skillbuff_time);
			}
			else if (skillbuff1.Equals(1))
			{
				Buff(CharBuff.c_Dex, skillbuff_type, (int)skillbuff1_value, (int)skillbuff_time);
			}
			else if (skillbuff1.Equals(2))
			{
				Buff(CharBuff.c_Int, skillbuff_type, (int)skillbuff1_value, (int)skillbuff_time);
			}
			else if (skillbuff1.Equals(3))
			{
				Buff(CharBuff.c_MaxHp, skillbuff_type, (int)skillbuff1_value, (int)skillbuff_time);
			}
			else if (skillbuff1.Equals(4))
			{
				Buff(CharBuff.c_Def, skillbuff_type, (int)skillbuff1_value, (int)skillbuff_time);
			}
			else if (skillbuff1.Equals(5))
			{
				Buff(CharBuff.c_Evede, skillbuff_type, (int)skillbuff1_value, (int)skillbuff_time);
			}
			else if (skillbuff1.Equals(6))
			{
				Buff(CharBuff.c_Hat, skillbuff_type, (int)skillbuff1_value, (int)skillbuff_time);
			}
			else if (skillbuff1.Equals(7))
			{
				Buff(CharBuff.c_Accuracy, skillbuff_type, (int)skillbuff1_value, (int)skillbuff_time);
			}
			else if (skillbuff1.Equals(8))
			{
				Buff(CharBuff.c_Cri, skillbuff_type, (int)skillbuff1_value, (int)skillbuff_time);
			}
			else if (skillbuff1.Equals(9))
			{
				// 9 is c_Gauge. This adds gauge with no buff sound and ignores the shared type and
				// time.
				AllCharExGuageAdd((int)skillbuff1_value); //모두의 궁극기 게이지 증가
			}
			else if (skillbuff1.Equals(10))
			{
				// 10 is c_Attack. The same value goes to Str, Dex and Int as three separate buffs.
				Buff(CharBuff.c_Str, skillbuff_type, (int)skillbuff1_value, (int)skillbuff_time);
				Buff(CharBuff.c_Dex, skillbuff_type, (int)skillbuff1_value, (int)skillbuff_time);
				Buff(CharBuff.c_Int, skillbuff_type, (int)skillbuff1_value, (int)skillbuff_time);
			}

			// Slot 2 of the _0 set, checked independently of slot 1.
			if (skillbuff2.Equals(0))
			{
				Buff(CharBuff.c_Str, skillbuff_type, (int)skillbuff2_value, (int)skillbuff_time);
			}
			else if (skillbuff2.Equals(1))
			{
				Buff(CharBuff.c_Dex, skillbuff_type, (int)skillbuff2_value, (int)skillbuff_time);
			}
			else if (skillbuff2.Equals(2))
			{
				Buff(CharBuff.c_Int, skillbuff_type, (int)skillbuff2_value, (int)skillbuff_time);
			}
			else if (skillbuff2.Equals(3))
			{
				Buff(CharBuff.c_MaxHp, skillbuff_type, (int)skillbuff2_value, (int)skillbuff_time);
			}
			else if (skillbuff2.Equals(4))
			{
				Buff(CharBuff.c_Def, skillbuff_type, (int)skillbuff2_value, (int)skillbuff_time);
			}
			else if (skillbuff2.Equals(5))
			{
				Buff(CharBuff.c_Evede, skillbuff_type, (int)skillbuff2_value, (int)skillbuff_time);
			}
			else if (skillbuff2.Equals(6))
			{
				Buff(CharBuff.c_Hat, skillbuff_type, (int)skillbuff2_value, (int)skillbuff_time);
			}
			else if (skillbuff2.Equals(7))
			{
				Buff(CharBuff.c_Accuracy, skillbuff_type, (int)skillbuff2_value, (int)skillbuff_time);
			}
			else if (skillbuff2.Equals(8))
			{
				Buff(CharBuff.c_Cri, skillbuff_type, (int)skillbuff2_value, (int)skillbuff_time);
			}
			else if (skillbuff2.Equals(9))
			{
				AllCharExGuageAdd((int)skillbuff2_value); //모두의 궁극기 게이지 증가
			}
			else if (skillbuff2.Equals(10))
			{
				Buff(CharBuff.c_Str, skillbuff_type, (int)skillbuff2_value, (int)skillbuff_time);
				Buff(CharBuff.c_Dex, skillbuff_type, (int)skillbuff2_value, (int)skillbuff_time);
				Buff(CharBuff.c_Int, skillbuff_type, (int)skillbuff2_value, (int)skillbuff_time);
			}

			// Slot 3 of the _0 set, using the same number-to-kind mapping.
			if (skillbuff3.Equals(0))
			{
				Buff(CharBuff.c_Str, skillbuff_type, (int)skillbuff3_value, (int)skillbuff_time);
			}
			else if (skillbuff3.Equals(1))
			{
				Buff(CharBuff.c_Dex, skillbuff_type, (int)skillbuff3_value, (int)skillbuff_time);
			}
			else if (skillbuff3.Equals(2))
			{
				Buff(CharBuff.c_Int, skillbuff_type, (int)skillbuff3_value, (int)skillbuff_time);
			}
			else if (skillbuff3.Equals(3))
			{
				Buff(CharBuff.c_MaxHp, skillbuff_type, (int)skillbuff3_value, (int)skillbuff_time);
			}
			else if (skillbuff3.Equals(4))
			{
				Buff(CharBuff.c_Def, skillbuff_type, (int)skillbuff3_value, (int)skillbuff_time);
			}
			else if (skillbuff3.Equals(5))
			{
				Buff(CharBuff.c_Evede, skillbuff_type, (int)skillbuff3_value, (int)skillbuff_time);
			}
			else if (skillbuff3.Equals(6))
			{
				Buff(CharBuff.c_Hat, skillbuff_type, (int)skillbuff3_value, (int)skillbuff_time);
			}
			else if (skillbuff3.Equals(7))
			{
				Buff(CharBuff.c_Accuracy, skillbuff_type, (int)skillbuff3_value, (int)skillbuff_time);
			}
			else if (skillbuff3.Equals(8))
			{
				Buff(CharBuff.c_Cri, skillbuff_type, (int)skillbuff3_value, (int)skillbuff_time);
			}
			else if (skillbuff3.Equals(9))
			{
				AllCharExGuageAdd((int)skillbuff3_value); //모두의 궁극기 게이지 증가
			}
			else if (skillbuff3.Equals(10))
			{
				Buff(CharBuff.c_Str, skillbuff_type, (int)skillbuff3_value, (int)skillbuff_time);
				Buff(CharBuff.c_Dex, skillbuff_type, (int)skillbuff3_value, (int)skillbuff_time);
				Buff(CharBuff.c_Int, skillbuff_type, (int)skillbuff3_value, (int)skillbuff_time);
			}
		}

		else
		{
			// Reached by every non-zero skilltype. Only the _1 fields are used here: their own
			// recovery, recovery type, damage type, buff type and buff time.
			if (skillrecovery_ > 0)
			{
				if (skillrecovery_type_.Equals(0))
				{
					SelfHeal();
				}
				else if (skillrecovery_type_.Equals(1))
				{
					MultiHeal();
				}
				else if (skillrecovery_type_.Equals(2))
				{
					LowHpPlayerHeal();
				}
			}
			else
			{
				SkilDamage(skilldamage_type_, -1, -1, -1);
			}

			//버프 출력
			if (skillbuff1_.Equals(SkillManager.CharBuff.c_Str))
			{
				// Decoded exactly like ExSkillSelect's slots. skillbuff_type_ and skillbuff_time_
				// are shared by all three _1 slots.
				Buff(CharBuff.c_Str, skillbuff_type_, (int)skillbuff1_value_, (int)skillbuff_time_);
			}
			else if (skillbuff1_.Equals(SkillManager.CharBuff.c_Dex))
			{
				Buff(CharBuff.c_Dex, skillbuff_type_, (int)skillbuff1_value_, (int)skillbuff_time_);
			}
			else if (skillbuff1_.Equals(SkillManager.CharBuff.c_Int))
			{
				Buff(CharBuff.c_Int, skillbuff_type_, (int)skillbuff1_value_, (int)skillbuff_time_);
			}
			else if (skillbuff1_.Equals(SkillManager.CharBuff.c_MaxHp))
			{
				Buff(CharBuff.c_MaxHp, skillbuff_type_, (int)skillbuff1_value_, (int)skillbuff_time_);
			}
			else if (skillbuff1_.Equals(SkillManager.CharBuff.c_Def))
			{
				Buff(CharBuff.c_Def, skillbuff_type_, (int)skillbuff1_value_, (int)skillbuff_time_);
			}
			else if (skillbuff1_.Equals(SkillManager.CharBuff.c_Evede))
			{
				Buff(CharBuff.c_Evede, skillbuff_type_, (int)skillbuff1_value_, (int)skillbuff_time_);
			}
			else if (skillbuff1_.Equals(SkillManager.CharBuff.c_Hat))
			{
				Buff(CharBuff.c_Hat, skillbuff_type_, (int)skillbuff1_value_, (int)skillbuff_time_);
			}
			else if (skillbuff1_.Equals(SkillManager.CharBuff.c_Accuracy))
			{
				Buff(CharBuff.c_Accuracy, skillbuff_type_, (int)skillbuff1_value_, (int)skillbuff_time_);
			}
			else if (skillbuff1_.Equals(SkillManager.CharBuff.c_Cri))
			{
				Buff(CharBuff.c_Cri, skillbuff_type_, (int)skillbuff1_value_, (int)skillbuff_time_);
			}
			else if (skillbuff1_.Equals(SkillManager.CharBuff.c_Gauge))
			{
				AllCharExGuageAdd((int)skillbuff1_value_); //모두의 궁극기 게이지 증가
			}
			else if (skillbuff1_.Equals(SkillManager.CharBuff.c_Attack))
			{
				Buff(CharBuff.c_Str, skillbuff_type_, (int)skillbuff1_value_, (int)skillbuff_time_);
				Buff(CharBuff.c_Dex, skillbuff_type_, (int)skillbuff1_value_, (int)skillbuff_time_);
				Buff(CharBuff.c_Int, skillbuff_type_, (int)skillbuff1_value_, (int)skillbuff_time_);
			}

			if (skillbuff2_.Equals(SkillManager.CharBuff.c_Str))
			{
				Buff(CharBuff.c_Str, skillbuff_type_, (int)skillbuff2_value_, (int)skillbuff_time_);
			}
			else if (skillbuff2_.Equals(SkillManager.CharBuff.c_Dex))
			{
				Buff(CharBuff.c_Dex, skillbuff_type_, (int)skillbuff2_value_, (int)skillbuff_time_);
			}
			else if (skillbuff2_.Equals(SkillManager.CharBuff.c_Int))
			{
				Buff(CharBuff.c_Int, skillbuff_type_, (int)skillbuff2_value_, (int)skillbuff_time_);
			}
			else if (skillbuff2_.Equals(SkillManager.CharBuff.c_MaxHp))
			{
				Buff(CharBuff.c_MaxHp, skillbuff_type_, (int)skillbuff2_value_, (int)skillbuff_time_);
			}
			else if (skillbuff2_.Equals(SkillManager.CharBuff.c_Def))
			{
				Buff(CharBuff.c_Def, skillbuff_type_, (int)skillbuff2_value_, (int)skillbuff_time_);
			}
			else if (skillbuff2_.Equals(SkillManager.CharBuff.c_Evede))
			{
				Buff(CharBuff.c_Evede, skillbuff_type_, (int)skillbuff2_value_, (int)skillbuff_time_);
			}
			else if (skillbuff2_.Equals(SkillManager.CharBuff.c_Hat))
			{
				Buff(CharBuff.c_Hat, skillbuff_type_, (int)skillbuff2_value_, (int)skillbuff_time_);
			}
			else if (skillbuff2_.Equals(SkillManager.CharBuff.c_Accuracy))
			{
				Buff(CharBuff.c_Accuracy, skillbuff_type_, (int)skillbuff2_value_, (int)skillbuff_time_);
			}
			else if (skillbuff2_.Equals(SkillManager.CharBuff.c_Cri))
			{
				Buff(CharBuff.c_Cri, skillbuff_type_, (int)skillbuff2_value_, (int)skillbuff_time_);
			}
			else if (skillbuff2_.Equals(SkillManager.CharBuff.c_Gauge))
			{
				AllCharExGuageAdd((int)skillbuff2_value_); //모두의 궁극기 게이지 증가
			}
			else if (skillbuff2_.Equals(SkillManager.CharBuff.c_Attack))
			{
				Buff(CharBuff.c_Str, skillbuff_type_, (int)skillbuff2_value_, (int)skillbuff_time_);
				Buff(CharBuff.c_Dex, skillbuff_type_, (int)skillbuff2_value_, (int)skillbuff_time_);
				Buff(CharBuff.c_Int, skillbuff_type_, (int)skillbuff2_value_, (int)skillbuff_time_);
			}

			if (skillbuff3_.Equals(SkillManager.CharBuff.c_Str))
			{
				Buff(CharBuff.c_Str, skillbuff_type_, (int)skillbuff3_value_, (int)skillbuff_time_);
			}
			else if (skillbuff3_.Equals(SkillManager.CharBuff.c_Dex))
			{
				Buff(CharBuff.c_Dex, skillbuff_type_, (int)skillbuff3_value_, (int)skillbuff_time_);
			}
			else if (skillbuff3_.Equals(SkillManager.CharBuff.c_Int))
			{
				Buff(CharBuff.c_Int, skillbuff_type_, (int)skillbuff3_value_, (int)skillbuff_time_);
			}
			else if (skillbuff3_.Equals(SkillManager.CharBuff.c_MaxHp))
			{
				Buff(CharBuff.c_MaxHp, skillbuff_type_, (int)skillbuff3_value_, (int)skillbuff_time_);
			}
			else if (skillbuff3_.Equals(SkillManager.CharBuff.c_Def))
			{
				Buff(CharBuff.c_Def, skillbuff_type_, (int)skillbuff3_value_, (int)skillbuff_time_);
			}
			else if (skillbuff3_.Equals(SkillManager.CharBuff.c_Evede))
			{
				Buff(CharBuff.c_Evede, skillbuff_type_, (int)skillbuff3_value_, (int)skillbuff_time_);
			}
			else if (skillbuff3_.Equals(SkillManager.CharBuff.c_Hat))
			{
				Buff(CharBuff.c_Hat, skillbuff_type_, (int)skillbuff3_value_, (int)skillbuff_time_);
			}
			else if (skillbuff3_.Equals(SkillManager.CharBuff.c_Accuracy))
			{
				Buff(CharBuff.c_Accuracy, skillbuff_type_, (int)skillbuff3_value_, (int)skillbuff_time_);
			}
			else if (skillbuff3_.Equals(SkillManager.CharBuff.c_Cri))
			{
				Buff(CharBuff.c_Cri, skillbuff_type_, (int)skillbuff3_value_, (int)skillbuff_time_);
			}
			else if (skillbuff3_.Equals(SkillManager.CharBuff.c_Gauge))
			{
				AllCharExGuageAdd((int)skillbuff3_value_); //모두의 궁극기 게이지 증가
			}
			else if (skillbuff3_.Equals(SkillManager.CharBuff.c_Attack))
			{
				Buff(CharBuff.c_Str, skillbuff_type_, (int)skillbuff3_value_, (int)skillbuff_time_);
				Buff(CharBuff.c_Dex, skillbuff_type_, (int)skillbuff3_value_, (int)skillbuff_time_);
				Buff(CharBuff.c_Int, skillbuff_type_, (int)skillbuff3_value_, (int)skillbuff_time_);
			}
		}
	}

	/// <summary>
	/// Starts damage of rule SkillRule on battleMgr, passing a condition and its duration only when
	/// a chance roll succeeds. A failed roll, or no chance, sends -1 for both, which is the same
	/// call the callers would get by omitting the condition.
	/// </summary>
	void SkilDamage(int SkillRule, int condition = -1, int conditionTime = -1, int iChance = -1)
	{
		if (iChance > 0)
		{
			// The int overload of Random.Range excludes its upper bound, so the roll is 1 to 99.
			// With iChance 30, the condition is applied on 30 of the 99 outcomes; any iChance of
			// 99 or more applies it every time.
			if (Random.Range(1, 100) <= iChance)
			{
				_gameSceneMgr.battleMgr.SkillDealStart(SkillRule, condition, conditionTime);
			}
			else
			{
				_gameSceneMgr.battleMgr.SkillDealStart(SkillRule, -1, -1);
			}
		}
		else
		{
			// An iChance of 0 or below skips the roll. This includes the -1 that every caller in
			// this class passes.
			_gameSceneMgr.battleMgr.SkillDealStart(SkillRule, -1, -1);
		}
	}

	/// <summary>
	/// Pass-through that lets the buff slots add ex gauge through battleMgr. It passes the already
	/// truncated amount unchanged and plays no sound.
	/// </summary>
	void AllCharExGuageAdd(int Guage)
	{
		_gameSceneMgr.battleMgr.AllCharExGuageAdd(Guage);
	}

	/// <summary>
	/// Plays the heal sound and then asks battleMgr to heal. No target or amount is passed, so both
	/// are determined on battleMgr's side.
	/// </summary>
	void SelfHeal()
	{
		GameManager.Instance.bdFramework.soundManager.PlaySFX("sound_heal_01");
		_gameSceneMgr.battleMgr.SelfHeal();
	}

	/// <summary>
	/// Same pattern as SelfHeal, forwarding to battleMgr.LowhpPlayerHeal, whose name has a
	/// lowercase h.
	/// </summary>
	void LowHpPlayerHeal()
	{
		GameManager.Instance.bdFramework.soundManager.PlaySFX("sound_heal_01");
		_gameSceneMgr.battleMgr.LowhpPlayerHeal();
	}

	/// <summary>
	/// Same pattern again: the heal sound first, then battleMgr.MultiHeal with no arguments.
	/// </summary>
	void MultiHeal()
	{
		GameManager.Instance.bdFramework.soundManager.PlaySFX("sound_heal_01");
		_gameSceneMgr.battleMgr.MultiHeal();
	}

	/// <summary>
	/// Plays the buff sound first, on every call. It then maps the stat kind to its index 0 to 8
	/// and sends it to SoloBuff when buffRange is 0, or to AllBuff when it is 1. Any other
	/// buffRange, or a kind without a case such as c_Gauge or c_Attack, still plays the sound but
	/// changes nothing. exCheck is forwarded unchanged; no caller here passes it, so it is 0.
	/// </summary>
	void Buff(CharBuff CharBuffstate, int buffRange, int buffValue, int buffTime, int exCheck = 0)
	{
		GameManager.Instance.bdFramework.soundManager.PlaySFX("sound_buff_01");
		switch (CharBuffstate)
		{
			// The index passed on equals the enum's own value, e.g. c_Def sends 4. battleMgr's
			// buff numbering must match CharBuff's order for the right stat to change.
			case CharBuff.c_Str:
				if (buffRange == 0) //솔로 버프
				{
					_gameSceneMgr.battleMgr.SoloBuff(0, buffValue, buffTime, exCheck);
				}
				else if (buffRange == 1) //범위 버프
				{
					_gameSceneMgr.battleMgr.AllBuff(0, buffValue, buffTime, exCheck);
				}
				break;
			case CharBuff.c_Dex:
				if (buffRange == 0) //솔로 버프
				{
					_gameSceneMgr.battleMgr.SoloBuff(1, buffValue, buffTime, exCheck);
				}
				else if (buffRange == 1) //범위 버프
				{
					_gameSceneMgr.battleMgr.AllBuff(1, buffValue, buffTime, exCheck);
				}
				break;
			case CharBuff.c_Int:
				if (buffRange == 0) //솔로 버프
				{
					_gameSceneMgr.battleMgr.SoloBuff(2, buffValue, buffTime, exCheck);
				}
				else if (buffRange == 1) //범위 버프
				{
					_gameSceneMgr.battleMgr.AllBuff(2, buffValue, buffTime, exCheck);
				}
				break;
			case CharBuff.c_MaxHp:
				if (buffRange == 0) //솔로 버프
				{
					_gameSceneMgr.battleMgr.SoloBuff(3, buffValue, buffTime, exCheck);
				}
				else if (buffRange == 1) //범위 버프
				{
					_gameSceneMgr.battleMgr.AllBuff(3, buffValue, buffTime, exCheck);
				}
				break;
			case CharBuff.c_Def:
				if (buffRange == 0) //솔로 버프
				{
					_gameSceneMgr.battleMgr.SoloBuff(4, buffValue, buffTime, exCheck);
				}
				else if (buffRange == 1) //범위 버프
				{
					_gameSceneMgr.battleMgr.AllBuff(4, buffValue, buffTime, exCheck);
				}
				break;
			case CharBuff.c_Evede:
				if (buffRange == 0) //솔로 버프
				{
					_gameSceneMgr.battleMgr.SoloBuff(5, buffValue, buffTime, exCheck);
				}
				else if (buffRange == 1) //범위 버프
				{
					_gameSceneMgr.battleMgr.AllBuff(5, buffValue, buffTime, exCheck);
				}
				break;
			// The extra logs here only report which range branch was taken; the calls match the
			// other cases.
			case CharBuff.c_Hat:
				if (buffRange == 0) //솔로 버프
				{
					Debug.Log("프리실라 버프 솔로");
					_gameSceneMgr.battleMgr.SoloBuff(6, buffValue, buffTime, exCheck);
				}
				else if (buffRange == 1) //범위 버프
				{
					Debug.Log("프리실라 버프 전체");
					_gameSceneMgr.battleMgr.AllBuff(6, buffValue, buffTime, exCheck);
				}
				break;
			case CharBuff.c_Accuracy:
				if (buffRange == 0) //솔로 버프
				{
					_gameSceneMgr.battleMgr.SoloBuff(7, buffValue, buffTime, exCheck);
				}
				else if (buffRange == 1) //범위 버프
				{
					_gameSceneMgr.battleMgr.AllBuff(7, buffValue, buffTime, exCheck);
				}
				break;
			// Last case. There is no default, so an unlisted kind leaves the switch after the
			// sound has already played.
			case CharBuff.c_Cri:
				if (buffRange == 0) //솔로 버프
				{
					_gameSceneMgr.battleMgr.SoloBuff(8, buffValue, buffTime, exCheck);
				}
				else if (buffRange == 1) //범위 버프
				{
					_gameSceneMgr.battleMgr.AllBuff(8, buffValue, buffTime, exCheck);
				}
				break;
		}
	}
}
