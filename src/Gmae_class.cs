/*
 * Plain data records for a battle game, nested inside an outer class that has no members of its
 * own. Character and Enemy hold base figures, CharacterEquip holds the stats of one weapon and one
 * armor piece, and BattleCharacter and BattleEnemy hold the copies that carry values during a
 * fight. None of these types has methods, constructors or checks, so whatever fills and reads them
 * decides what each value means and which ranges are allowed. Every numeric field starts at 0
 * except the normal-attack type fields, which start at -1.
 */
using UnityEngine;

public class Gmae_class {
	//캐릭터 정보
	public class Character{
		public string name;
		public string code;
		public float evade;
		public float cri;
		public string MainStat;
		public string CharType;
		/// <summary>
		/// atk is an int here but a float in BattleCharacter, so copying it into the battle record
		/// widens it, and fractional changes can exist only on the battle copy.
		/// </summary>
		public int atk;
		public int str;
		public int dex;
		public int intel;
		public float hp;
		public float def;
		public float hat;
		public float accuracy;
		public string Skill_0;
		public string Skill_1;
		public string Skill_0_Type;
		public string Skill_1_Type;
		public float SkillPower_0;
		public float SkillPower_1;

		/// <summary>
		/// From here to buff_time_ex, each setting is repeated for slot 0, slot 1 and the ex slot,
		/// and every group keeps that order of suffixes.
		/// </summary>
		public int damagedebuff_0;
		public int damagedebuff_1;
		public int damagedebuff_ex;
		public float damagedebuffvalue_0;
		public float damagedebuffvalue_1;
		public float damagedebuffvalue_ex;
		public float recovery_0;
		public float recovery_1;
		public float recovery_ex;
		public int damage_type_0;
		public int damage_type_1;
		public int damage_type_ex;
		public int recovery_type_0;
		public int recovery_type_1;
		public int recovery_type_ex;
		public float reuse_time_0;
		public float reuse_time_1;
		public float reuse_time_ex;
		public int eventuality_gauge_0;
		public int eventuality_gauge_1;
		public int eventuality_gauge_ex;
		public int debuff_0;
		public int debuff_1;
		public int debuff_ex;
		public float debuff_percentage_0;
		public float debuff_percentage_1;
		public float debuff_percentage_ex;
		public float debuff_time_0;
		public float debuff_time_1;
		public float debuff_time_ex;
		/// <summary>
		/// The three buff columns, buff1, buff2 and buff3, each have an id and a value for every
		/// slot. A slot has only one buff_percentage, one buff_type and one buff_time, and these
		/// are shared by all three of its buffs.
		/// </summary>
		public int buff1_0;
		public int buff1_1;
		public int buff1_ex;
		public float buff1_value_0;
		public float buff1_value_1;
		public float buff1_value_ex;
		public int buff2_0;
		public int buff2_1;
		public int buff2_ex;
		public float buff2_value_0;
		public float buff2_value_1;
		public float buff2_value_ex;
		public int buff3_0;
		public int buff3_1;
		public int buff3_ex;
		public float buff3_value_0;
		public float buff3_value_1;
		public float buff3_value_ex;
		public float buff_percentage_0;
		public float buff_percentage_1;
		public float buff_percentage_ex;
		public int buff_type_0;
		public int buff_type_1;
		public int buff_type_ex;
		public float buff_time_0;
		public float buff_time_1;
		public float buff_time_ex;

		public int Skill0_FeverGauge;
		public int Skill1_FeverGauge;

		public float SkillCollTime_0;
		public float SkillCollTime_1;

		public float NomalAtk1;
		public float NomalAtk2;
		public float NomalAtk3;

		public string Ex_Skill;
		public float Ex_SkillPower;

		public int NomalAtk1_FeverGauge;
		public int NomalAtk2_FeverGauge;
		public int NomalAtk3_FeverGauge;

		/// <summary>
		/// Add_Condition1 to 3 use the same numbering 1 to 3 as NomalAtk and NomalAtkType.
		/// BattleCharacter splits each of these into _1 and _2 fields, so one value here has two
		/// possible targets there.
		/// </summary>
		public float Add_Condition1;
		public float Add_Condition2;
		public float Add_Condition3;

		/// <summary>
		/// These six normal-attack type fields start at -1 while every other numeric field starts
		/// at 0. Code that reads them can therefore tell a type that was never set from type 0.
		/// </summary>
		public int NomalAtk1Type = -1;
		public int NomalAtk2Type = -1;
		public int NomalAtk3Type = -1;

		public int NomalAtkType1 = -1;
		public int NomalAtkType2 = -1;
		public int NomalAtkType3 = -1;
	}
	
	/// <summary>
	/// Stats of one weapon, with the w_ prefix, and one armor piece, with the a_ prefix, each with
	/// the same eight stat fields from Str to Dodge. The second weapon has only a code and no stat
	/// fields.
	/// </summary>
	public class CharacterEquip {
		public string weapon_1_code;
		public int w_type;
		/// <summary>
		/// w_minAtk and w_maxAtk are separate bounds, and nothing in this class keeps min at or
		/// below max.
		/// </summary>
		public float w_minAtk;
		public float w_maxAtk;
		public float w_atkspeed;
		public float w_statStr;
		public float w_statDex;
		public float w_statInt;
		public float w_statHp;
		public float w_statDef;
		public float w_statCtr;
		public float w_statAcc;
		public float w_statDodge;
		
		public string weapon_2_code;
		
		public string armor_code;
		public float a_statStr;
		public float a_statDex;
		public float a_statInt;
		public float a_statHp;
		public float a_statDef;
		public float a_statCtr;
		public float a_statAcc;
		public float a_statDodge;
	}

	/// <summary>
	/// Base record for one enemy with three attack patterns, _0, _1 and _2. Each pattern is
	/// described by parallel fields for its id, atkTime, power and casting, plus a condition made
	/// of a chance, a type and a time.
	/// </summary>
	public class Enemy{
		public string name;
		public int atk;
		/// <summary>
		/// hp is an int here but a float in BattleEnemy, so the battle copy can hold fractional
		/// amounts.
		/// </summary>
		public int hp;
		public int Def;
		public float dodge;
		public float Crtical;
		public float accuracy;
		public int Pattern_0;
		public int Pattern_1;
		public int Pattern_2;
		public float Pattern_0_atkTime;
		public float Pattern_1_atkTime;
		public float Pattern_2_atkTime;
		public float Pattern_0_power;
		public float Pattern_1_power;
		public float Pattern_2_power;
		public float Pattern_0_casting;
		public float Pattern_1_casting;
		public float Pattern_2_casting;
		public float pattern_0_condChance;
		public float pattern_1_condChance;
		public float pattern_2_condChance;
		public int pattern_0_condType;
		public int pattern_1_condType;
		public int pattern_2_condType;
		public int pattern_0_condTime;
		public int pattern_1_condTime;
		public int pattern_2_condTime;
		public string disblockType;
		public float blockTime;
	}
	/// <summary>
	/// In-fight copy of a character. It keeps the skill slot groups of Character but has no
	/// CharType, Skill_0_Type, Skill_1_Type or SkillCollTime fields. It adds a float FeverGauge
	/// next to the int FeverGauge fields of each skill and normal attack.
	/// </summary>
	public class BattleCharacter{
		public string name;
		public string code;
		public string MainStat;
		public float atk;
		public int str;
		public int dex;
		public int intel;
		public float evade;
		public float cri;
		public float hp;
		public float def;
		public float hat;
		public float accuracy;
		public string Ex_Skill;
		public float Ex_SkillPower;
		public string Skill_0;
		public string Skill_1;
		public float SkillPower_0;
		public float SkillPower_1;

		public int damagedebuff_0;
		public int damagedebuff_1;
		public int damagedebuff_ex;
		public float damagedebuffvalue_0;
		public float damagedebuffvalue_1;
		public float damagedebuffvalue_ex;
		public float recovery_0;
		public float recovery_1;
		public float recovery_ex;
		public int damage_type_0;
		public int damage_type_1;
		public int damage_type_ex;
		public int recovery_type_0;
		public int recovery_type_1;
		public int recovery_type_ex;
		public float reuse_time_0;
		public float reuse_time_1;
		public float reuse_time_ex;
		public int eventuality_gauge_0;
		public int eventuality_gauge_1;
		public int eventuality_gauge_ex;
		public int debuff_0;
		public int debuff_1;
		public int debuff_ex;
		public float debuff_percentage_0;
		public float debuff_percentage_1;
		public float debuff_percentage_ex;
		public float debuff_time_0;
		public float debuff_time_1;
		public float debuff_time_ex;
		public int buff1_0;
		public int buff1_1;
		public int buff1_ex;
		public float buff1_value_0;
		public float buff1_value_1;
		public float buff1_value_ex;
		public int buff2_0;
		public int buff2_1;
		public int buff2_ex;
		public float buff2_value_0;
		public float buff2_value_1;
		public float buff2_value_ex;
		public int buff3_0;
		public int buff3_1;
		public int buff3_ex;
		public float buff3_value_0;
		public float buff3_value_1;
		public float buff3_value_ex;
		public float buff_percentage_0;
		public float buff_percentage_1;
		public float buff_percentage_ex;
		public int buff_type_0;
		public int buff_type_1;
		public int buff_type_ex;
		public float buff_time_0;
		public float buff_time_1;
		public float buff_time_ex;

		public float NomalAtk1;
		public float NomalAtk2;
		public float NomalAtk3;

		/// <summary>
		/// Two condition values for each normal attack, where Character has one; attacks 1 to 3
		/// give six fields.
		/// </summary>
		public float Add_Condition1_1;
		public float Add_Condition1_2;
		public float Add_Condition2_1;
		public float Add_Condition2_2;
		public float Add_Condition3_1;
		public float Add_Condition3_2;
		
		public int NomalAtk1Type = -1;
		public int NomalAtk2Type = -1;
		public int NomalAtk3Type = -1;
		
		/// <summary>
		/// Like Add_Condition, each attack type is split into _1 and _2, and all six fields start
		/// at -1.
		/// </summary>
		public int NomalAtkType1_1 = -1;
		public int NomalAtkType1_2 = -1;
		public int NomalAtkType2_1 = -1;
		public int NomalAtkType2_2 = -1;
		public int NomalAtkType3_1 = -1;
		public int NomalAtkType3_2 = -1;
		
		public int Skill0_FeverGauge;
		public int Skill1_FeverGauge;
		public int NomalAtk1_FeverGauge;
		public int NomalAtk2_FeverGauge;
		public int NomalAtk3_FeverGauge;
		public float FeverGauge;


	}
	/// <summary>
	/// In-fight copy of an enemy with the same set of fields as Enemy, listed in a different order.
	/// The one difference is hp, which is a float here.
	/// </summary>
	public class BattleEnemy{
		public string name;
		public int atk;
		public float hp;
		public int Def;
		public float dodge;
		public float Crtical;
		public float accuracy;
		public int Pattern_0;
		public int Pattern_1;
		public int Pattern_2;
		public float Pattern_0_atkTime;
		public float Pattern_1_atkTime;
		public float Pattern_2_atkTime;
		public float Pattern_0_casting;
		public float Pattern_1_casting;
		public float Pattern_2_casting;
		public float pattern_0_condChance;
		public float pattern_1_condChance;
		public float pattern_2_condChance;
		public int pattern_0_condType;
		public int pattern_1_condType;
		public int pattern_2_condType;
		public int pattern_0_condTime;
		public int pattern_1_condTime;
		public int pattern_2_condTime;
		public float Pattern_0_power;
		public float Pattern_1_power;
		public float Pattern_2_power;
		public string disblockType;
		public float blockTime;
	}
}
