/*
 * Builds the combat data for up to three party members when a game scene starts, then shows and
 * places their sprites. Set_character makes six fresh Character and CharacterEquip records and
 * runs four passes in a fixed order: base stats from the ability table, skills from the skill
 * table, equipment from the player's inventory and the item tables, and finally equipment bonuses
 * added onto the base stats. Every pass writes into the record at the slot index ServerData gives
 * for that party member. The equipment pass matches on the codes the first pass stored, and the
 * bonus pass reads the equipment totals, so the order cannot change. The results go out to
 * PlayerPrefs, the GameData cooldowns, the Constants positions and the scene's character objects.
 */
using UnityEngine;
using LitJson;

/// <summary>
/// Holds one record pair per slot, six in all, indexed by the party positions from ServerData.
/// Nothing is filled until Init runs. After Init returns, the arrays hold the finished stats and
/// other components can read them.
/// </summary>
public class CharacterManager : MonoBehaviour
{
    #region 내부클래스
    /// <summary>
    /// Combat record for one slot. The ability pass sets its identity and base stats, the skill
    /// pass fills the attack and skill fields, and the bonus pass adds equipment onto str, dex,
    /// intel, hp, def, cri, accuracy and evade. Fields ending in _0, _1 and _ex come from the skill
    /// rows that also fill Skill_0, Skill_1 and Ex_Skill.
    /// </summary>
    public class Character
    {
        /// <summary>
        /// Display name copied from the matching ability row.
        /// </summary>
        public string name;

        /// <summary>
        /// Character code from the ability row. EquipChk matches inventory entries against it, and
        /// Set_character uses it as the sprite name and saves it to PlayerPrefs.
        /// </summary>
        public string code;

        /// <summary>
        /// Starts at the ability row's evasion, then gains the weapon and armor dodge values in the
        /// bonus pass.
        /// </summary>
        public float evade;

        /// <summary>
        /// Starts at the ability row's critical_hit, then gains the weapon and armor Ctr values.
        /// </summary>
        public float cri;

        /// <summary>
        /// Copy of the ability row's type1. The same value picks which attribute atk mirrors:
        /// "power" gives str, "agility" gives dex and "intellect" gives intel.
        /// </summary>
        public string MainStat;

        /// <summary>
        /// Copy of the ability row's type2.
        /// </summary>
        public string CharType;
        
        //기본 스텟
        public int atk;
        /// <summary>
        /// str, dex and intel start as level-scaled values from CharLvstat. The bonus pass adds the
        /// weapon and armor stats to them after truncating those to int.
        /// </summary>
        public int str;
        public int dex;
        public int intel;
        /// <summary>
        /// Level-scaled health from CharLvstat, stored as a float, plus the weapon and armor HP.
        /// </summary>
        public float hp;
        /// <summary>
        /// Reset to 0 in the ability pass, so it ends as the weapon Stat_Def total plus the armor
        /// value taken from the inventory entry.
        /// </summary>
        public float def;
        /// <summary>
        /// Set to 1 in the ability pass and multiplied by the combined weapon attack speed when
        /// that speed is above 0. Set_character then copies it into the GameData cooldown for the
        /// member.
        /// </summary>
        public float hat;
        /// <summary>
        /// Accuracy from the ability row plus the weapon and armor accuracy.
        /// </summary>
        public float accuracy;

        // 스킬
        public string Skill_0;
        /// <summary>
        /// Skill code from the skill row that fills the _1 fields, just as Skill_0 comes from the
        /// row that fills the _0 fields.
        /// </summary>
        public string Skill_1;

        /// <summary>
        /// type2 of the skill row behind Skill_0 and Skill_1.
        /// </summary>
        public string Skill_0_Type;
        public string Skill_1_Type;
        

        /// <summary>
        /// Set to damage divided by 100 when damage is positive, otherwise to recovery divided by
        /// 100f. It keeps its earlier value when neither is positive.
        /// </summary>
        public float SkillPower_0; // 스킬1 배율
        public float SkillPower_1; // 스킬2 배율
        /// <summary>
        /// damage_debuff id of each skill, paired by suffix with the damagedebuffvalue fields
        /// below.
        /// </summary>
        public int damagedebuff_0; 
        public int damagedebuff_1;
        public int damagedebuff_ex;
        public float damagedebuffvalue_0;
        public float damagedebuffvalue_1;
        public float damagedebuffvalue_ex;
        
        /// <summary>
        /// Raw recovery column of each skill row. Unlike SkillPower it is not divided by 100.
        /// </summary>
        public float recovery_0;
        public float recovery_1;
        public float recovery_ex;
        /// <summary>
        /// Raw damage_type column per skill. Normal attacks keep theirs in NomalAtk1Type to
        /// NomalAtk3Type.
        /// </summary>
        public int damage_type_0;
        public int damage_type_1;
        public int damage_type_ex;

        /// <summary>
        /// recovery_type column per skill, copied unchanged.
        /// </summary>
        public int recovery_type_0;
        public int recovery_type_1;
        public int recovery_type_ex;

        /// <summary>
        /// reuse_time per skill. For the two active skills the same value is also stored in
        /// SkillCollTime_0 and SkillCollTime_1.
        /// </summary>
        public float reuse_time_0;
        public float reuse_time_1;
        public float reuse_time_ex;

        /// <summary>
        /// eventuality_gauge per skill. For the active skills it duplicates Skill0_FeverGauge and
        /// Skill1_FeverGauge, while the ultimate has only this copy.
        /// </summary>
        public int eventuality_gauge_0;
        public int eventuality_gauge_1;
        public int eventuality_gauge_ex;

        /// <summary>
        /// debuff id per skill. Its chance and duration are in debuff_percentage and debuff_time
        /// with the same suffix.
        /// </summary>
        public int debuff_0;
        public int debuff_1;
        public int debuff_ex;

        /// <summary>
        /// debuff_percentage column per skill, copied unchanged.
        /// </summary>
        public float debuff_percentage_0;
        public float debuff_percentage_1;
        public float debuff_percentage_ex;

        /// <summary>
        /// debuff_time column per skill, copied unchanged.
        /// </summary>
        public float debuff_time_0;
        public float debuff_time_1;
        public float debuff_time_ex;

        /// <summary>
        /// First of three buff id and value pairs per skill. All three pairs share one
        /// buff_percentage, buff_type and buff_time.
        /// </summary>
        public int buff1_0;
        public int buff1_1;
        public int buff1_ex;
        public float buff1_value_0;
        public float buff1_value_1;
        public float buff1_value_ex;

        /// <summary>
        /// Second buff id and value pair, filled from buff2 and buff2_value.
        /// </summary>
        public int buff2_0;
        public int buff2_1;
        public int buff2_ex;
        public float buff2_value_0;
        public float buff2_value_1;
        public float buff2_value_ex;

        /// <summary>
        /// Third buff id and value pair, filled from buff3 and buff3_value.
        /// </summary>
        public int buff3_0;
        public int buff3_1;
        public int buff3_ex;
        public float buff3_value_0;
        public float buff3_value_1;
        public float buff3_value_ex;

        /// <summary>
        /// buff_percentage shared by the three buff pairs of a skill.
        /// </summary>
        public float buff_percentage_0;
        public float buff_percentage_1;
        public float buff_percentage_ex;

        /// <summary>
        /// buff_type and buff_time shared by the three buff pairs of a skill.
        /// </summary>
        public int buff_type_0;
        public int buff_type_1;
        public int buff_type_ex;
        public float buff_time_0;
        public float buff_time_1;
        public float buff_time_ex;

        /// <summary>
        /// Same value as eventuality_gauge_0 and eventuality_gauge_1, copied from the same column.
        /// </summary>
        public int Skill0_FeverGauge; // 스킬1 게이지
        public int Skill1_FeverGauge; // 스킬2 게이지

        /// <summary>
        /// Same value as reuse_time_0 and reuse_time_1, copied from the same column.
        /// </summary>
        public float SkillCollTime_0; // 스킬1 쿨타임
        public float SkillCollTime_1; // 스킬2 쿨타임

        /// <summary>
        /// Normal-attack multipliers set to the row's damage divided by 100. Each stays 0 when no
        /// skill row with its label matches the character.
        /// </summary>
        public float NomalAtk1;
        public float NomalAtk2;
        public float NomalAtk3;

        /// <summary>
        /// Skill code from the skill row that fills the _ex fields.
        /// </summary>
        public string Ex_Skill;
        /// <summary>
        /// Damage divided by 100, or recovery divided by 100f when damage is not positive.
        /// </summary>
        public float Ex_SkillPower;        

        /// <summary>
        /// eventuality_gauge of each normal-attack row.
        /// </summary>
        public int NomalAtk1_FeverGauge;
        public int NomalAtk2_FeverGauge;
        public int NomalAtk3_FeverGauge;

        /// <summary>
        /// damage_type of each normal attack. It keeps the initial -1 when no row matched.
        /// </summary>
        public int NomalAtk1Type=-1;
        public int NomalAtk2Type=-1;
        public int NomalAtk3Type=-1;

        /// <summary>
        /// Despite the similar names, these hold damage_debuff, not damage_type. Each keeps -1 when
        /// no row matched.
        /// </summary>
        public int NomalAtkType1 = -1;
        public int NomalAtkType2 = -1;
        public int NomalAtkType3 = -1;

        /// <summary>
        /// damage_debuff_value of each normal attack, paired with NomalAtkType1 to NomalAtkType3.
        /// </summary>
        public float Add_Condition1;
        public float Add_Condition2;
        public float Add_Condition3;
    }

    /// <summary>
    /// Equipment totals for one slot, rebuilt by the EquipChk methods and read by the AddStat
    /// methods. Item codes come from the inventory entry, and most stats come from the weapon and
    /// armor tables. The attack range and a_statDef come from the inventory entry instead.
    /// </summary>
    public class CharacterEquip
    {
        /// <summary>
        /// Never holds "-1": an empty main-weapon slot leaves the field unchanged, which is null on
        /// a fresh record.
        /// </summary>
        public string weapon_1_code;

        public int w_type;

        /// <summary>
        /// Inventory MinAtk when a main weapon is equipped, otherwise 1. The weapon-table walk
        /// never changes it.
        /// </summary>
        public float w_minAtk;

        /// <summary>
        /// Inventory MaxAtk when a main weapon is equipped, otherwise 1.
        /// </summary>
        public float w_maxAtk;

        /// <summary>
        /// Sum of the main and off-hand AtkSpeed values. With no weapon it is 0, which leaves hat
        /// at 1.
        /// </summary>
        public float w_atkspeed;

        /// <summary>
        /// Weapon stat totals summed over both weapons. ResetWeaponStat clears them before each
        /// rebuild so they are never added twice.
        /// </summary>
        public float w_statStr;

        public float w_statDex;

        public float w_statInt;

        public float w_statHp;

        public float w_statDef;

        public float w_statCtr;

        public float w_statAcc;

        public float w_statDodge;

        /// <summary>
        /// Off-hand code. Its stats are added only when it differs from weapon_1_code.
        /// </summary>
        public string weapon_2_code;

        /// <summary>
        /// Matched against the code column of the armor table.
        /// </summary>
        public string armor_code;

        /// <summary>
        /// Armor table values, assigned from the matching row rather than summed.
        /// </summary>
        public float a_statStr;

        public float a_statDex;

        public float a_statInt;

        public float a_statHp;

        /// <summary>
        /// Taken from the inventory entry's armor field, not from the armor table.
        /// </summary>
        public float a_statDef;

        public float a_statCtr;

        public float a_statAcc;

        public float a_statDodge;

    }
    #endregion

    /// <summary>
    /// Set by Init. Set_character uses it at the end to show and skin the party's scene objects.
    /// </summary>
    private GameSceneManager _gameSceneMgr;
    /// <summary>
    /// Indexed by the ServerData party positions 0 to 5. Only the positions of non-empty party
    /// members receive data, and the rest stay default records.
    /// </summary>
    public Character[] c_Character = new Character[6];
    /// <summary>
    /// Parallel to c_Character: the same index holds that slot's equipment.
    /// </summary>
    public CharacterEquip[] c_CharacterEquip = new CharacterEquip[6];


    /// <summary>
    /// Stores the scene manager, then builds everything. The field must be set first because
    /// Set_character reaches _gameSceneMgr._Character at its end. Calling Init again rebuilds all
    /// six records from new objects, so no bonus is applied twice.
    /// </summary>
    public void Init(GameSceneManager mgr)
    {
        _gameSceneMgr = mgr;
        Set_character();
    }

   

    /// <summary>
    /// Called once for each inventory entry i. If entry i belongs to the character at the first
    /// party slot, it copies the equipped codes and the attack range into that slot's
    /// CharacterEquip. Then, whether or not entry i matched, it rebuilds the weapon totals and
    /// armor stats from the item tables using the codes the slot holds now. In the inventory, "-1"
    /// marks an empty item slot.
    /// </summary>
    private void Party1EquipChk(int i)
    { 
        // Matches on the code that Party1Chk_ability stored in c_Character, so the ability pass
        // must have run first.
        if( BeginsData.Instance._inventorData._character[i].code == c_Character[ServerData.party1_pos].code)
        {
            // An empty main-weapon slot skips the copy. weapon_1_code keeps its previous value and
            // the attack range falls back to 1 in the else branch.
            if (!BeginsData.Instance._inventorData._character[i].weapon_1_code.Equals("-1"))
            {
                Debug.Log("BeginsData.Instance._inventorData._character[i].weapon_1_code = " + BeginsData.Instance._inventorData._character[i].weapon_1_code);
                // Copies the main-weapon code that the weapon-table walk below matches against.
                c_CharacterEquip[ServerData.party1_pos].weapon_1_code = BeginsData.Instance._inventorData._character[i].weapon_1_code;
                Debug.Log("BeginsData.Instance._inventorData._character[i].MinAtk = " + BeginsData.Instance._inventorData._character[i].MinAtk);
                Debug.Log("BeginsData.Instance._inventorData._character[i].MaxAtk = " + BeginsData.Instance._inventorData._character[i].MaxAtk);
                // The attack range is taken from the inventory entry, not the weapon table. The
                // table walk below leaves w_minAtk and w_maxAtk untouched.
                c_CharacterEquip[ServerData.party1_pos].w_minAtk = BeginsData.Instance._inventorData._character[i].MinAtk;
                c_CharacterEquip[ServerData.party1_pos].w_maxAtk = BeginsData.Instance._inventorData._character[i].MaxAtk;
            }
            else
            {
                // With no main weapon the range becomes 1 to 1 instead of staying at the record's
                // default 0.
                c_CharacterEquip[ServerData.party1_pos].w_minAtk = 1;
                c_CharacterEquip[ServerData.party1_pos].w_maxAtk = 1;
            }
            // The off-hand code is copied only when it is set. Otherwise the slot keeps its
            // earlier value, null on a fresh record.
            if (!BeginsData.Instance._inventorData._character[i].weapon_2_code.Equals("-1"))
            {
                c_CharacterEquip[ServerData.party1_pos].weapon_2_code = BeginsData.Instance._inventorData._character[i].weapon_2_code;
            }
            if (!BeginsData.Instance._inventorData._character[i].armor_code.Equals("-1"))
            {
                // Stores the armor code that the armor-table loop below matches.
                c_CharacterEquip[ServerData.party1_pos].armor_code = BeginsData.Instance._inventorData._character[i].armor_code;
                // Defense is the one armor stat taken from the inventory entry. The armor-table
                // loop below sets the other armor stats but not a_statDef.
                c_CharacterEquip[ServerData.party1_pos].a_statDef = BeginsData.Instance._inventorData._character[i].armor;
                Debug.Log("c_CharacterEquip[ServerData.party1_pos].a_statDef =" + c_CharacterEquip[ServerData.party1_pos].a_statDef);
            }
        }

        // The weapon totals are cleared first, then weapon_1 values are assigned and weapon_2
        // values are added in a second loop, so table order does not matter. If both codes are
        // equal, the off-hand is skipped so the same weapon is not counted twice.
        ResetWeaponStat(c_CharacterEquip[ServerData.party1_pos]);
        // This walk and the two after it are outside the match test, so they run for every
        // inventory entry i. The totals are cleared first and the armor stats are plain
        // assignments, so repeating them gives the same result as one run after the matching
        // entry.
        for( int j = 0; j < ItemData.Instance._item_weapon.Count; j++)
        {
            // If the weapon table lists the code more than once, the last matching row's values
            // are the ones kept.
            if( c_CharacterEquip[ServerData.party1_pos].weapon_1_code == ItemData.Instance._item_weapon[j].Code)
            {
                // These are plain assignments, so the main weapon sets the totals that the
                // off-hand loop then adds to.
                c_CharacterEquip[ServerData.party1_pos].w_atkspeed = ItemData.Instance._item_weapon[j].AtkSpeed;

                c_CharacterEquip[ServerData.party1_pos].w_statStr = ItemData.Instance._item_weapon[j].Stat_Str;

                c_CharacterEquip[ServerData.party1_pos].w_statDex = ItemData.Instance._item_weapon[j].Stat_Dex;

                c_CharacterEquip[ServerData.party1_pos].w_statInt = ItemData.Instance._item_weapon[j].Stat_Int;

                c_CharacterEquip[ServerData.party1_pos].w_statHp = ItemData.Instance._item_weapon[j].Stat_HP;

                c_CharacterEquip[ServerData.party1_pos].w_statDef = ItemData.Instance._item_weapon[j].Stat_Def;

                c_CharacterEquip[ServerData.party1_pos].w_statCtr = ItemData.Instance._item_weapon[j].Stat_Ctr;

                c_CharacterEquip[ServerData.party1_pos].w_statAcc = ItemData.Instance._item_weapon[j].Stat_Acc;

                c_CharacterEquip[ServerData.party1_pos].w_statDodge = ItemData.Instance._item_weapon[j].Stat_Dodge;

            }
        }
        for( int j = 0; j < ItemData.Instance._item_weapon.Count; j++)
        {
            // Example: a main weapon with AtkSpeed 0.8 and Stat_Str 5, plus a different off-hand
            // with AtkSpeed 0.4 and Stat_Str 2, gives w_atkspeed 1.2 and w_statStr 7. If both
            // codes are null, the inequality fails and nothing is added.
            if ((c_CharacterEquip[ServerData.party1_pos].weapon_1_code != c_CharacterEquip[ServerData.party1_pos].weapon_2_code) && 
                (c_CharacterEquip[ServerData.party1_pos].weapon_2_code == ItemData.Instance._item_weapon[j].Code))
            {
                // Compound assignment onto the main-weapon values. ResetWeaponStat must run before
                // both loops or earlier calls would pile up.
                c_CharacterEquip[ServerData.party1_pos].w_atkspeed += ItemData.Instance._item_weapon[j].AtkSpeed;

                c_CharacterEquip[ServerData.party1_pos].w_statStr += ItemData.Instance._item_weapon[j].Stat_Str;

                c_CharacterEquip[ServerData.party1_pos].w_statDex += ItemData.Instance._item_weapon[j].Stat_Dex;

                c_CharacterEquip[ServerData.party1_pos].w_statInt += ItemData.Instance._item_weapon[j].Stat_Int;

                c_CharacterEquip[ServerData.party1_pos].w_statHp += ItemData.Instance._item_weapon[j].Stat_HP;

                c_CharacterEquip[ServerData.party1_pos].w_statDef += ItemData.Instance._item_weapon[j].Stat_Def;

                c_CharacterEquip[ServerData.party1_pos].w_statCtr += ItemData.Instance._item_weapon[j].Stat_Ctr;

                c_CharacterEquip[ServerData.party1_pos].w_statAcc += ItemData.Instance._item_weapon[j].Stat_Acc;

                c_CharacterEquip[ServerData.party1_pos].w_statDodge += ItemData.Instance._item_weapon[j].Stat_Dodge;

            }
        }

        // Armor stats are assigned, so repeating the walk or finding duplicate rows leaves the
        // last match. A record whose armor_code is still null matches only a row whose code is
        // also null.
        for( int j = 0; j < ItemData.Instance._item_armor.Count; j++)
        {
            if (c_CharacterEquip[ServerData.party1_pos].armor_code == ItemData.Instance._item_armor[j].code)
            {

                // The table columns power, agility and intellect feed str, dex and int, the same
                // mapping CharLvstat uses for the base attributes.
                c_CharacterEquip[ServerData.party1_pos].a_statStr = ItemData.Instance._item_armor[j].power;

                c_CharacterEquip[ServerData.party1_pos].a_statDex = ItemData.Instance._item_armor[j].agility;

                c_CharacterEquip[ServerData.party1_pos].a_statInt = ItemData.Instance._item_armor[j].intellect;

                c_CharacterEquip[ServerData.party1_pos].a_statHp = ItemData.Instance._item_armor[j].health;

                c_CharacterEquip[ServerData.party1_pos].a_statCtr = ItemData.Instance._item_armor[j].critical_hit;

                c_CharacterEquip[ServerData.party1_pos].a_statAcc = ItemData.Instance._item_armor[j].accuracy;

                c_CharacterEquip[ServerData.party1_pos].a_statDodge = ItemData.Instance._item_armor[j].evasion;
            }
        }
    }

    /// <summary>
    /// Clears the summed weapon stats of one slot before the weapon table is walked again.
    /// </summary>
    private void ResetWeaponStat(CharacterEquip equip)
    {
        // Clears every weapon field that the table loops write. The codes and the attack range
        // stay, because they come from the inventory entry rather than the tables.
        equip.w_atkspeed = 0;
        equip.w_statStr = 0;
        equip.w_statDex = 0;
        equip.w_statInt = 0;
        equip.w_statHp = 0;
        equip.w_statDef = 0;
        equip.w_statCtr = 0;
        equip.w_statAcc = 0;
        equip.w_statDodge = 0;
    }

    /// <summary>
    /// Applies the same steps as Party1EquipChk to the record at ServerData.party2_pos. It is also
    /// called once per inventory entry, and only the matching entry changes the codes.
    /// </summary>
    private void Party2EquipChk(int i)
    {
        // Depends on Party2Chk_ability having stored the member's code in this slot.
        if (BeginsData.Instance._inventorData._character[i].code == c_Character[ServerData.party2_pos].code)
        {
            if (!BeginsData.Instance._inventorData._character[i].weapon_1_code.Equals("-1"))
            {
                c_CharacterEquip[ServerData.party2_pos].weapon_1_code = BeginsData.Instance._inventorData._character[i].weapon_1_code;
                // The attack range comes from the inventory entry, as for the first slot.
                c_CharacterEquip[ServerData.party2_pos].w_minAtk = BeginsData.Instance._inventorData._character[i].MinAtk;
                c_CharacterEquip[ServerData.party2_pos].w_maxAtk = BeginsData.Instance._inventorData._character[i].MaxAtk;
            }
            else
            {
                // Without a main weapon the range falls back to 1 to 1.
                c_CharacterEquip[ServerData.party2_pos].w_minAtk = 1;
                c_CharacterEquip[ServerData.party2_pos].w_maxAtk = 1;
            }
            // An unset off-hand leaves the slot's previous code in place.
            if (!BeginsData.Instance._inventorData._character[i].weapon_2_code.Equals("-1"))
            {
                c_CharacterEquip[ServerData.party2_pos].weapon_2_code = BeginsData.Instance._inventorData._character[i].weapon_2_code;
            }
            if (!BeginsData.Instance._inventorData._character[i].armor_code.Equals("-1"))
            {
                c_CharacterEquip[ServerData.party2_pos].armor_code = BeginsData.Instance._inventorData._character[i].armor_code;
                // Defense comes from the inventory armor value, not from the table walk below.
                c_CharacterEquip[ServerData.party2_pos].a_statDef = BeginsData.Instance._inventorData._character[i].armor;
                Debug.Log("c_CharacterEquip[ServerData.party2_pos].a_statDef =" + c_CharacterEquip[ServerData.party2_pos].a_statDef);
            }
        }
        // Runs for every inventory entry. Clearing first keeps the weapon totals from growing on
        // each call.
        ResetWeaponStat(c_CharacterEquip[ServerData.party2_pos]);
        // The main weapon assigns the totals.
        for (int j = 0; j < ItemData.Instance._item_weapon.Count; j++)
        {
            if (c_CharacterEquip[ServerData.party2_pos].weapon_1_code == ItemData.Instance._item_weapon[j].Code)
            {
                c_CharacterEquip[ServerData.party2_pos].w_atkspeed = ItemData.Instance._item_weapon[j].AtkSpeed;

                c_CharacterEquip[ServerData.party2_pos].w_statStr = ItemData.Instance._item_weapon[j].Stat_Str;

                c_CharacterEquip[ServerData.party2_pos].w_statDex = ItemData.Instance._item_weapon[j].Stat_Dex;

                c_CharacterEquip[ServerData.party2_pos].w_statInt = ItemData.Instance._item_weapon[j].Stat_Int;

                c_CharacterEquip[ServerData.party2_pos].w_statHp = ItemData.Instance._item_weapon[j].Stat_HP;

                c_CharacterEquip[ServerData.party2_pos].w_statDef = ItemData.Instance._item_weapon[j].Stat_Def;

                c_CharacterEquip[ServerData.party2_pos].w_statCtr = ItemData.Instance._item_weapon[j].Stat_Ctr;

                c_CharacterEquip[ServerData.party2_pos].w_statAcc = ItemData.Instance._item_weapon[j].Stat_Acc;

                c_CharacterEquip[ServerData.party2_pos].w_statDodge = ItemData.Instance._item_weapon[j].Stat_Dodge;

            }
        }
        for (int j = 0; j < ItemData.Instance._item_weapon.Count; j++)
        {
            // The off-hand adds its values only when its code differs from the main weapon's, so
            // one weapon listed in both slots counts once.
            if ((c_CharacterEquip[ServerData.party2_pos].weapon_1_code != c_CharacterEquip[ServerData.party2_pos].weapon_2_code) &&
                (c_CharacterEquip[ServerData.party2_pos].weapon_2_code == ItemData.Instance._item_weapon[j].Code))
            {
                c_CharacterEquip[ServerData.party2_pos].w_atkspeed += ItemData.Instance._item_weapon[j].AtkSpeed;

                c_CharacterEquip[ServerData.party2_pos].w_statStr += ItemData.Instance._item_weapon[j].Stat_Str;

                c_CharacterEquip[ServerData.party2_pos].w_statDex += ItemData.Instance._item_weapon[j].Stat_Dex;

                c_CharacterEquip[ServerData.party2_pos].w_statInt += ItemData.Instance._item_weapon[j].Stat_Int;

                c_CharacterEquip[ServerData.party2_pos].w_statHp += ItemData.Instance._item_weapon[j].Stat_HP;

                c_CharacterEquip[ServerData.party2_pos].w_statDef += ItemData.Instance._item_weapon[j].Stat_Def;

                c_CharacterEquip[ServerData.party2_pos].w_statCtr += ItemData.Instance._item_weapon[j].Stat_Ctr;

                c_CharacterEquip[ServerData.party2_pos].w_statAcc += ItemData.Instance._item_weapon[j].Stat_Acc;

                c_CharacterEquip[ServerData.party2_pos].w_statDodge += ItemData.Instance._item_weapon[j].Stat_Dodge;

            }
        }

        // Assigns the remaining armor stats from the armor row whose code matches the slot's
        // armor_code.
        for (int j = 0; j < ItemData.Instance._item_armor.Count; j++)
        {
            if (c_CharacterEquip[ServerData.party2_pos].armor_code == ItemData.Instance._item_armor[j].code)
            {

                c_CharacterEquip[ServerData.party2_pos].a_statStr = ItemData.Instance._item_armor[j].power;

                c_CharacterEquip[ServerData.party2_pos].a_statDex = ItemData.Instance._item_armor[j].agility;

                c_CharacterEquip[ServerData.party2_pos].a_statInt = ItemData.Instance._item_armor[j].intellect;

                c_CharacterEquip[ServerData.party2_pos].a_statHp = ItemData.Instance._item_armor[j].health;

                c_CharacterEquip[ServerData.party2_pos].a_statCtr = ItemData.Instance._item_armor[j].critical_hit;

                c_CharacterEquip[ServerData.party2_pos].a_statAcc = ItemData.Instance._item_armor[j].accuracy;

                c_CharacterEquip[ServerData.party2_pos].a_statDodge = ItemData.Instance._item_armor[j].evasion;
            }
        }
    }

    /// <summary>
    /// Applies the same steps to the record at ServerData.party3_pos. Its armor loop adds one extra
    /// condition, explained on that loop.
    /// </summary>
    private void Party3EquipChk(int i)
    {
        // Depends on Party3Chk_ability having stored the member's code in this slot.
        if (BeginsData.Instance._inventorData._character[i].code == c_Character[ServerData.party3_pos].code)
        {
            if (!BeginsData.Instance._inventorData._character[i].weapon_1_code.Equals("-1"))
            {
                // Only a set main weapon replaces the code and the attack range.
                c_CharacterEquip[ServerData.party3_pos].weapon_1_code = BeginsData.Instance._inventorData._character[i].weapon_1_code;
                c_CharacterEquip[ServerData.party3_pos].w_minAtk = BeginsData.Instance._inventorData._character[i].MinAtk;
                c_CharacterEquip[ServerData.party3_pos].w_maxAtk = BeginsData.Instance._inventorData._character[i].MaxAtk;
            }
            else
            {
                // Without a main weapon the range falls back to 1 to 1.
                c_CharacterEquip[ServerData.party3_pos].w_minAtk = 1;
                c_CharacterEquip[ServerData.party3_pos].w_maxAtk = 1;
            }
            // An unset off-hand leaves the previous code in place.
            if (!BeginsData.Instance._inventorData._character[i].weapon_2_code.Equals("-1"))
            {
                c_CharacterEquip[ServerData.party3_pos].weapon_2_code = BeginsData.Instance._inventorData._character[i].weapon_2_code;
            }
            if (!BeginsData.Instance._inventorData._character[i].armor_code.Equals("-1"))
            {
                c_CharacterEquip[ServerData.party3_pos].armor_code = BeginsData.Instance._inventorData._character[i].armor_code;
                // Defense comes from the inventory armor value. The armor loop below leaves
                // a_statDef alone.
                c_CharacterEquip[ServerData.party3_pos].a_statDef = BeginsData.Instance._inventorData._character[i].armor;
                Debug.Log("c_CharacterEquip[ServerData.party3_pos].a_statDef =" + c_CharacterEquip[ServerData.party3_pos].a_statDef);
            }
        }
        // Clears the weapon totals on every call so the two loops below rebuild them from the
        // current codes.
        ResetWeaponStat(c_CharacterEquip[ServerData.party3_pos]);
        // The main weapon's row assigns the totals.
        for (int j = 0; j < ItemData.Instance._item_weapon.Count; j++)
        {
            if (c_CharacterEquip[ServerData.party3_pos].weapon_1_code == ItemData.Instance._item_weapon[j].Code)
            {
                c_CharacterEquip[ServerData.party3_pos].w_atkspeed = ItemData.Instance._item_weapon[j].AtkSpeed;

                c_CharacterEquip[ServerData.party3_pos].w_statStr = ItemData.Instance._item_weapon[j].Stat_Str;

                c_CharacterEquip[ServerData.party3_pos].w_statDex = ItemData.Instance._item_weapon[j].Stat_Dex;

                c_CharacterEquip[ServerData.party3_pos].w_statInt = ItemData.Instance._item_weapon[j].Stat_Int;

                c_CharacterEquip[ServerData.party3_pos].w_statHp = ItemData.Instance._item_weapon[j].Stat_HP;

                c_CharacterEquip[ServerData.party3_pos].w_statDef = ItemData.Instance._item_weapon[j].Stat_Def;

                c_CharacterEquip[ServerData.party3_pos].w_statCtr = ItemData.Instance._item_weapon[j].Stat_Ctr;

                c_CharacterEquip[ServerData.party3_pos].w_statAcc = ItemData.Instance._item_weapon[j].Stat_Acc;

                c_CharacterEquip[ServerData.party3_pos].w_statDodge = ItemData.Instance._item_weapon[j].Stat_Dodge;

            }
        }
        for (int j = 0; j < ItemData.Instance._item_weapon.Count; j++)
        {
            // The off-hand is added only when its code differs from the main weapon's.
            if ((c_CharacterEquip[ServerData.party3_pos].weapon_1_code != c_CharacterEquip[ServerData.party3_pos].weapon_2_code) &&
                (c_CharacterEquip[ServerData.party3_pos].weapon_2_code == ItemData.Instance._item_weapon[j].Code))
            {
                c_CharacterEquip[ServerData.party3_pos].w_atkspeed += ItemData.Instance._item_weapon[j].AtkSpeed;

                c_CharacterEquip[ServerData.party3_pos].w_statStr += ItemData.Instance._item_weapon[j].Stat_Str;

                c_CharacterEquip[ServerData.party3_pos].w_statDex += ItemData.Instance._item_weapon[j].Stat_Dex;

                c_CharacterEquip[ServerData.party3_pos].w_statInt += ItemData.Instance._item_weapon[j].Stat_Int;

                c_CharacterEquip[ServerData.party3_pos].w_statHp += ItemData.Instance._item_weapon[j].Stat_HP;

                c_CharacterEquip[ServerData.party3_pos].w_statDef += ItemData.Instance._item_weapon[j].Stat_Def;

                c_CharacterEquip[ServerData.party3_pos].w_statCtr += ItemData.Instance._item_weapon[j].Stat_Ctr;

                c_CharacterEquip[ServerData.party3_pos].w_statAcc += ItemData.Instance._item_weapon[j].Stat_Acc;

                c_CharacterEquip[ServerData.party3_pos].w_statDodge += ItemData.Instance._item_weapon[j].Stat_Dodge;

            }
        }

        // Assigns armor stats from the armor table for this slot.
        for (int j = 0; j < ItemData.Instance._item_armor.Count; j++)
        {
            // Unlike the other two slots, this loop also requires inventory entry i itself to have
            // an armor code. So the slot's armor stats are written only on iterations whose
            // current entry has armor, still matched by the slot's stored armor_code.
            if (!BeginsData.Instance._inventorData._character[i].armor_code.Equals("-1") &&
                c_CharacterEquip[ServerData.party3_pos].armor_code == ItemData.Instance._item_armor[j].code)
            {

                c_CharacterEquip[ServerData.party3_pos].a_statStr = ItemData.Instance._item_armor[j].power;

                c_CharacterEquip[ServerData.party3_pos].a_statDex = ItemData.Instance._item_armor[j].agility;

                c_CharacterEquip[ServerData.party3_pos].a_statInt = ItemData.Instance._item_armor[j].intellect;

                c_CharacterEquip[ServerData.party3_pos].a_statHp = ItemData.Instance._item_armor[j].health;

                c_CharacterEquip[ServerData.party3_pos].a_statCtr = ItemData.Instance._item_armor[j].critical_hit;

                c_CharacterEquip[ServerData.party3_pos].a_statAcc = ItemData.Instance._item_armor[j].accuracy;

                c_CharacterEquip[ServerData.party3_pos].a_statDodge = ItemData.Instance._item_armor[j].evasion;
            }
        }
    }

    /// <summary>
    /// Called once per ability row, after the equipment pass. For the row whose code equals the
    /// first member's code, it adds the slot's weapon totals and then its armor stats onto the base
    /// values from Party1Chk_ability, recomputing atk after each. Every step adds, so a second row
    /// with the same code applies the equipment again.
    /// </summary>
    private void Party1AddStat(string _Sparty1,int i)
    {
        if (CharacterData.Instance._character_ability[i].code == _Sparty1)
        {
            // hat is 1 after the ability pass. A weapon speed of 0, meaning no weapon, leaves it
            // at 1 instead of zeroing it. Example: w_atkspeed 1.2 turns hat 1 into 1.2, which
            // Set_character copies to GameData.L_CoolTime.
            if (c_CharacterEquip[ServerData.party1_pos].w_atkspeed > 0)
            {
                c_Character[ServerData.party1_pos].hat *= c_CharacterEquip[ServerData.party1_pos].w_atkspeed;
            }
            //무기 스탯
            c_Character[ServerData.party1_pos].str += (int)c_CharacterEquip[ServerData.party1_pos].w_statStr;
            // The weapon stats are floats and the int cast truncates them, so a weapon dex of 2.7
            // adds 2.
            c_Character[ServerData.party1_pos].dex += (int)c_CharacterEquip[ServerData.party1_pos].w_statDex;
            c_Character[ServerData.party1_pos].intel += (int)c_CharacterEquip[ServerData.party1_pos].w_statInt;

            // atk mirrors the primary attribute named by type1. A type1 outside the three names
            // leaves atk at the value it had before.
            if (CharacterData.Instance._character_ability[i].type1 == "power")
            {
                c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].str;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "agility")
            {
                c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].dex;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "intellect")
            {
                c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].intel;
            }

            // Logs the atk value for one specific character code only.
            if( CharacterData.Instance._character_ability[i].code == "character_002_S_N" )
            {
                Debug.Log( CharacterData.Instance._character_ability[i].code + "의 전투력 Party1AddStat부분======== " + c_Character[ServerData.party1_pos].atk);
            }

            // hp, def, cri, accuracy and evade are floats and take the weapon values without
            // truncation.
            c_Character[ServerData.party1_pos].hp += c_CharacterEquip[ServerData.party1_pos].w_statHp;
            c_Character[ServerData.party1_pos].def += c_CharacterEquip[ServerData.party1_pos].w_statDef;
            c_Character[ServerData.party1_pos].cri += c_CharacterEquip[ServerData.party1_pos].w_statCtr;
            c_Character[ServerData.party1_pos].accuracy += c_CharacterEquip[ServerData.party1_pos].w_statAcc;
            c_Character[ServerData.party1_pos].evade += c_CharacterEquip[ServerData.party1_pos].w_statDodge;
            // 갑옷 스텟
            c_Character[ServerData.party1_pos].str += (int)c_CharacterEquip[ServerData.party1_pos].a_statStr;
            // Armor attributes are truncated to int like the weapon ones.
            c_Character[ServerData.party1_pos].dex += (int)c_CharacterEquip[ServerData.party1_pos].a_statDex;
            c_Character[ServerData.party1_pos].intel += (int)c_CharacterEquip[ServerData.party1_pos].a_statInt;

            
            // Recomputed after the armor attributes are added, so atk ends equal to the primary
            // attribute with both bonuses. Example for "power": str 22 from levels, plus 5 from
            // weapons and 3 from armor, gives atk 30.
            if (CharacterData.Instance._character_ability[i].type1 == "power")
            {
                c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].str;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "agility")
            {
                c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].dex;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "intellect")
            {
                c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].intel;
            }

            if (CharacterData.Instance._character_ability[i].code == "character_002_S_N")
            {
                Debug.Log(CharacterData.Instance._character_ability[i].code + "의 공격력 Party1AddStat부분================= = " + c_Character[ServerData.party1_pos].atk);
            }

            // def was reset to 0 in the ability pass, so after this line it is the weapon Stat_Def
            // total plus the inventory armor value.
            c_Character[ServerData.party1_pos].hp += c_CharacterEquip[ServerData.party1_pos].a_statHp;
            c_Character[ServerData.party1_pos].def += c_CharacterEquip[ServerData.party1_pos].a_statDef;
            c_Character[ServerData.party1_pos].cri += c_CharacterEquip[ServerData.party1_pos].a_statCtr;
            c_Character[ServerData.party1_pos].accuracy += c_CharacterEquip[ServerData.party1_pos].a_statAcc;
            c_Character[ServerData.party1_pos].evade += c_CharacterEquip[ServerData.party1_pos].a_statDodge;
        }
    }

    /// <summary>
    /// Applies the same bonus steps to the second member's record at ServerData.party2_pos, once
    /// per matching ability row.
    /// </summary>
    private void Party2AddStat(string _Sparty2, int i)
    {
        // Matches the ability row against the party code, the same test Party2Chk_ability used.
        if (CharacterData.Instance._character_ability[i].code == _Sparty2)
        {
            // A zero speed, meaning no weapon, leaves hat at 1. Any positive total multiplies it,
            // and the result becomes GameData.C_CoolTime.
            if (c_CharacterEquip[ServerData.party2_pos].w_atkspeed > 0)
            {
                c_Character[ServerData.party2_pos].hat *= c_CharacterEquip[ServerData.party2_pos].w_atkspeed;
            }

            // The float weapon stats are truncated to int before they are added.
            c_Character[ServerData.party2_pos].str += (int)c_CharacterEquip[ServerData.party2_pos].w_statStr;
            c_Character[ServerData.party2_pos].dex += (int)c_CharacterEquip[ServerData.party2_pos].w_statDex;
            c_Character[ServerData.party2_pos].intel += (int)c_CharacterEquip[ServerData.party2_pos].w_statInt;
            // atk follows the primary attribute after the weapon bonus. A type1 outside the three
            // names leaves it unchanged.
            if (CharacterData.Instance._character_ability[i].type1 == "power")
            {
                c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].str;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "agility")
            {
                c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].dex;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "intellect")
            {
                c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].intel;
            }

            // The float stats take the weapon values as they are.
            c_Character[ServerData.party2_pos].hp += c_CharacterEquip[ServerData.party2_pos].w_statHp;
            c_Character[ServerData.party2_pos].def += c_CharacterEquip[ServerData.party2_pos].w_statDef;
            c_Character[ServerData.party2_pos].cri += c_CharacterEquip[ServerData.party2_pos].w_statCtr;
            c_Character[ServerData.party2_pos].accuracy += c_CharacterEquip[ServerData.party2_pos].w_statAcc;
            c_Character[ServerData.party2_pos].evade += c_CharacterEquip[ServerData.party2_pos].w_statDodge;
            // 갑옷 스텟
            c_Character[ServerData.party2_pos].str += (int)c_CharacterEquip[ServerData.party2_pos].a_statStr;
            // Armor attributes are truncated to int like the weapon ones.
            c_Character[ServerData.party2_pos].dex += (int)c_CharacterEquip[ServerData.party2_pos].a_statDex;
            c_Character[ServerData.party2_pos].intel += (int)c_CharacterEquip[ServerData.party2_pos].a_statInt;
            // atk is recomputed so it includes the armor bonus as well.
            if (CharacterData.Instance._character_ability[i].type1 == "power")
            {
                c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].str;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "agility")
            {
                c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].dex;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "intellect")
            {
                c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].intel;
            }
            // The armor HP, defense, critical, accuracy and dodge values are added last. a_statDef
            // here is the inventory armor value.
            c_Character[ServerData.party2_pos].hp += c_CharacterEquip[ServerData.party2_pos].a_statHp;
            c_Character[ServerData.party2_pos].def += c_CharacterEquip[ServerData.party2_pos].a_statDef;
            c_Character[ServerData.party2_pos].cri += c_CharacterEquip[ServerData.party2_pos].a_statCtr;
            c_Character[ServerData.party2_pos].accuracy += c_CharacterEquip[ServerData.party2_pos].a_statAcc;
            c_Character[ServerData.party2_pos].evade += c_CharacterEquip[ServerData.party2_pos].a_statDodge;
        }
    }

    /// <summary>
    /// Applies the same bonus steps to the third member's record at ServerData.party3_pos.
    /// </summary>
    private void Party3AddStat(string _Sparty3, int i)
    {
        // Matches the ability row against the third party code.
        if (CharacterData.Instance._character_ability[i].code == _Sparty3)
        {
            // The result becomes GameData.R_CoolTime. A zero weapon speed keeps hat at 1.
            if (c_CharacterEquip[ServerData.party3_pos].w_atkspeed > 0)
            {
                c_Character[ServerData.party3_pos].hat *= c_CharacterEquip[ServerData.party3_pos].w_atkspeed;
            }

            // The int casts drop any fraction of the weapon attributes.
            c_Character[ServerData.party3_pos].str += (int)c_CharacterEquip[ServerData.party3_pos].w_statStr;
            c_Character[ServerData.party3_pos].dex += (int)c_CharacterEquip[ServerData.party3_pos].w_statDex;
            c_Character[ServerData.party3_pos].intel += (int)c_CharacterEquip[ServerData.party3_pos].w_statInt;
            // atk is refreshed to the primary attribute after the weapon bonus.
            if (CharacterData.Instance._character_ability[i].type1 == "power")
            {
                c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].str;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "agility")
            {
                c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].dex;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "intellect")
            {
                c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].intel;
            }

            // The float stats take the weapon values without rounding.
            c_Character[ServerData.party3_pos].hp += c_CharacterEquip[ServerData.party3_pos].w_statHp;
            c_Character[ServerData.party3_pos].def += c_CharacterEquip[ServerData.party3_pos].w_statDef;
            c_Character[ServerData.party3_pos].cri += c_CharacterEquip[ServerData.party3_pos].w_statCtr;
            c_Character[ServerData.party3_pos].accuracy += c_CharacterEquip[ServerData.party3_pos].w_statAcc;
            c_Character[ServerData.party3_pos].evade += c_CharacterEquip[ServerData.party3_pos].w_statDodge;
            // 갑옷 스텟
            c_Character[ServerData.party3_pos].str += (int)c_CharacterEquip[ServerData.party3_pos].a_statStr;
            // Armor attributes are truncated to int like the weapon ones.
            c_Character[ServerData.party3_pos].dex += (int)c_CharacterEquip[ServerData.party3_pos].a_statDex;
            c_Character[ServerData.party3_pos].intel += (int)c_CharacterEquip[ServerData.party3_pos].a_statInt;
            // atk is refreshed again so the final value includes the armor attributes.
            if (CharacterData.Instance._character_ability[i].type1 == "power")
            {
                c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].str;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "agility")
            {
                c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].dex;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "intellect")
            {
                c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].intel;
            }

            // The armor float stats come last. def ends as the weapon defense plus the inventory
            // armor value.
            c_Character[ServerData.party3_pos].hp += c_CharacterEquip[ServerData.party3_pos].a_statHp;
            c_Character[ServerData.party3_pos].def += c_CharacterEquip[ServerData.party3_pos].a_statDef;
            c_Character[ServerData.party3_pos].cri += c_CharacterEquip[ServerData.party3_pos].a_statCtr;
            c_Character[ServerData.party3_pos].accuracy += c_CharacterEquip[ServerData.party3_pos].a_statAcc;
            c_Character[ServerData.party3_pos].evade += c_CharacterEquip[ServerData.party3_pos].a_statDodge;
        }
    }


    /// <summary>
    /// Returns one level-scaled base stat for the ability row at index. The level comes from the
    /// inventory entry whose code equals charcode. For levels above 1, level_stat is added (level -
    /// 1) times to power, agility or intellect, and level_health (level - 1) times to health.
    /// Example: power 10, level_stat 3 and level 5 give 10 + 3 * 4 = 22. Any other type string
    /// returns 0.
    /// </summary>
    private int CharLvstat(string charcode, int index, string type)
    {
        int temp = 0;
        // Defaults to 1, so a character missing from the inventory gets its unscaled table values.
        int level = 1;

        // The loop has no break, so when several inventory entries share the code the last one's
        // level is used.
        for( int i = 0; i < BeginsData.Instance._inventorData._character.Count; i++)
        {
            if( charcode == BeginsData.Instance._inventorData._character[i].code)
            {
                level = BeginsData.Instance._inventorData._character[i].lv;
            }
        }

        int power = CharacterData.Instance._character_ability[index].power;
        int agility = CharacterData.Instance._character_ability[index].agility;
        int intellect = CharacterData.Instance._character_ability[index].intellect;
        int health = CharacterData.Instance._character_ability[index].health;
        // level_stat is the per-level growth shared by the three attributes. level_health is the
        // separate growth for health.
        int stat = CharacterData.Instance._character_ability[index].level_stat;
        int hp = CharacterData.Instance._character_ability[index].level_health;

        
        // Logs the four base values for one specific character code only.
        if (CharacterData.Instance._character_ability[index].code == "character_002_S_N")
        {
            Debug.Log(CharacterData.Instance._character_ability[index].code + "의 힘 = " + power);
            Debug.Log(CharacterData.Instance._character_ability[index].code + "의 민첩 = " + agility);
            Debug.Log(CharacterData.Instance._character_ability[index].code + "의 지능 = " + intellect);
            Debug.Log(CharacterData.Instance._character_ability[index].code + "의 체력 = " + health);
        }


        // Levels of 1 or below, including 0 or negative values, skip the scaling here and in every
        // branch below, so the table value is returned unchanged.
        if (level > 1)
        {
            // Turns the per-level amounts into the total growth. Example: level 5 with level_stat
            // 3 gives stat 12.
            stat = stat * (level - 1);
            hp = hp * (level - 1);
        }

        

        // Only the growth that matches the requested type is added. The other attributes are
        // ignored for this call.
        if ("power" == type)
        {
            if (level > 1)
            {
                // Adds the scaled growth to the base power from the ability row.
                power = power + stat;
            }
            temp = power;
            return temp;

        }
        else if ("agility" == type)
        {
            if (level > 1)
            {
                // Adds the scaled growth to the base agility from the ability row.
                agility = agility + stat;
            }
            temp = agility;
            return temp;
        }
        else if ("intellect" == type)
        {
            if (level > 1)
            {
                // Adds the scaled growth to the base intellect from the ability row.
                intellect = intellect + stat;
            }
            // Logs every intellect result, for any character.
            Debug.Log("-------------------------- int = " + intellect);
            temp = intellect;
            return temp;
        }
        else if ("health" == type)
        {
            if (level > 1)
            {
                // Example: health 100, level_health 20 and level 3 give 100 + 20 * 2 = 140.
                health = health + hp;
            }
            temp = health;
            return temp;
        }

        if ("intellect" == type)
        {
            Debug.Log("temp  = " + temp);
        }
        // Reached only when type matches none of the four names, so the result is 0.
        return temp;
    }

    /// <summary>
    /// For the ability row whose code equals the first member's code, it resets the slot's identity
    /// and base stats. These are assignments, so the record starts from clean base values that
    /// Party1AddStat later adds to. The code it stores is what Party1EquipChk matches inventory
    /// entries against.
    /// </summary>
    private void Party1Chk_ability(string _Sparty1, int i)
    {
        // Only one row is expected to match. If two rows share the code, the later one overwrites
        // the earlier.
        if (CharacterData.Instance._character_ability[i].code == _Sparty1)
        {
            
            c_Character[ServerData.party1_pos].name = CharacterData.Instance._character_ability[i].name;
            // This stored code links the ability pass to the equipment pass, so it must be set
            // before Set_character runs EquipChk.
            c_Character[ServerData.party1_pos].code = CharacterData.Instance._character_ability[i].code;
            c_Character[ServerData.party1_pos].CharType = CharacterData.Instance._character_ability[i].type2;
            // MainStat keeps type1, the value that picks the attribute for atk here and again in
            // Party1AddStat.
            c_Character[ServerData.party1_pos].MainStat = CharacterData.Instance._character_ability[i].type1;

            // Each CharLvstat call scans the inventory again for the level, so every matching row
            // causes four scans.
            c_Character[ServerData.party1_pos].str = CharLvstat(_Sparty1,i,"power");
            c_Character[ServerData.party1_pos].dex = CharLvstat(_Sparty1, i, "agility");
            c_Character[ServerData.party1_pos].intel = CharLvstat(_Sparty1, i, "intellect");


            // The first atk value is the level-scaled primary attribute. Party1AddStat overwrites
            // it once the bonuses are in.
            if (CharacterData.Instance._character_ability[i].type1 == "power")
            {
                c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].str;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "agility")
            {
                c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].dex;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "intellect")
            {
                c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].intel;
            }
            // Logs the atk value for one specific character code only.
            if( CharacterData.Instance._character_ability[i].code == "character_002_S_N")
            {
                Debug.Log(CharacterData.Instance._character_ability[i].code + "의 전투력 = " + c_Character[ServerData.party1_pos].atk);
            }

            // Evasion, critical and accuracy come straight from the table with no level scaling.
            c_Character[ServerData.party1_pos].evade = CharacterData.Instance._character_ability[i].evasion;
            c_Character[ServerData.party1_pos].cri = CharacterData.Instance._character_ability[i].critical_hit;
            // CharLvstat returns an int, and it is stored in the float hp.
            c_Character[ServerData.party1_pos].hp = CharLvstat(_Sparty1, i, "health"); ;
            // def starts at 0 because this pass has no defense value. All defense comes from
            // equipment in Party1AddStat.
            c_Character[ServerData.party1_pos].def = 0;
            // hat starts at 1, so multiplying by the weapon attack speed later yields that speed,
            // or 1 when there is no weapon.
            c_Character[ServerData.party1_pos].hat = 1;
            c_Character[ServerData.party1_pos].accuracy = CharacterData.Instance._character_ability[i].accuracy;
        }
    }

    /// <summary>
    /// Same base-stat reset for the second member, written into the record at
    /// ServerData.party2_pos.
    /// </summary>
    private void Party2Chk_ability(string _Sparty2, int i)
    {
        // The same code test as the other slots. If two rows share the code, the last one wins.
        if (CharacterData.Instance._character_ability[i].code == _Sparty2)
        {
            c_Character[ServerData.party2_pos].name = CharacterData.Instance._character_ability[i].name;
            c_Character[ServerData.party2_pos].code = CharacterData.Instance._character_ability[i].code;
            c_Character[ServerData.party2_pos].CharType = CharacterData.Instance._character_ability[i].type2;
            c_Character[ServerData.party2_pos].MainStat = CharacterData.Instance._character_ability[i].type1;

            
            // Each attribute is level-scaled by CharLvstat, which rescans the inventory for the
            // level.
            c_Character[ServerData.party2_pos].str = CharLvstat(_Sparty2, i, "power");
            c_Character[ServerData.party2_pos].dex = CharLvstat(_Sparty2, i, "agility");
            c_Character[ServerData.party2_pos].intel = CharLvstat(_Sparty2, i, "intellect");

            // atk starts as the primary attribute and is recomputed in Party2AddStat.
            if (CharacterData.Instance._character_ability[i].type1 == "power")
            {
                c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].str;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "agility")
            {
                c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].dex;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "intellect")
            {
                c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].intel;
            }

            // The table values for evasion, critical and accuracy are taken without scaling.
            c_Character[ServerData.party2_pos].evade = CharacterData.Instance._character_ability[i].evasion;
            c_Character[ServerData.party2_pos].cri = CharacterData.Instance._character_ability[i].critical_hit;
            // Level-scaled health, converted from int to float.
            c_Character[ServerData.party2_pos].hp = CharLvstat(_Sparty2, i, "health"); ;
            // def starts at 0 and hat at 1, the neutral values the bonus pass builds on.
            c_Character[ServerData.party2_pos].def = 0;
            c_Character[ServerData.party2_pos].hat = 1;
            c_Character[ServerData.party2_pos].accuracy = CharacterData.Instance._character_ability[i].accuracy;
        }
    }

    /// <summary>
    /// Same base-stat reset for the third member, written into the record at ServerData.party3_pos.
    /// </summary>
    private void Party3Chk_ability(string _Sparty3, int i)
    {
        // The same code test as the other slots. A duplicate row overwrites the earlier values.
        if (CharacterData.Instance._character_ability[i].code == _Sparty3)
        {
            c_Character[ServerData.party3_pos].name = CharacterData.Instance._character_ability[i].name;
            c_Character[ServerData.party3_pos].code = CharacterData.Instance._character_ability[i].code;
            c_Character[ServerData.party3_pos].CharType = CharacterData.Instance._character_ability[i].type2;
            c_Character[ServerData.party3_pos].MainStat = CharacterData.Instance._character_ability[i].type1;

            // Each attribute is level-scaled by CharLvstat.
            c_Character[ServerData.party3_pos].str = CharLvstat(_Sparty3, i, "power");
            c_Character[ServerData.party3_pos].dex = CharLvstat(_Sparty3, i, "agility");
            c_Character[ServerData.party3_pos].intel = CharLvstat(_Sparty3, i, "intellect");


            // atk starts as the primary attribute and is recomputed in Party3AddStat.
            if (CharacterData.Instance._character_ability[i].type1 == "power")
            {
                c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].str;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "agility")
            {
                c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].dex;
            }
            else if (CharacterData.Instance._character_ability[i].type1 == "intellect")
            {
                c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].intel;
            }

            // Evasion, critical and accuracy come straight from the table.
            c_Character[ServerData.party3_pos].evade = CharacterData.Instance._character_ability[i].evasion;
            c_Character[ServerData.party3_pos].cri = CharacterData.Instance._character_ability[i].critical_hit;
            // Level-scaled health stored as a float.
            c_Character[ServerData.party3_pos].hp = CharLvstat(_Sparty3, i, "health");
            c_Character[ServerData.party3_pos].def = 0;
            // hat starts at 1 so the weapon speed multiplication in Party3AddStat has a neutral
            // base.
            c_Character[ServerData.party3_pos].hat = 1;
            c_Character[ServerData.party3_pos].accuracy = CharacterData.Instance._character_ability[i].accuracy;
        }
    }

    /// <summary>
    /// Called once per skill-table row. A row whose code equals the first member's code fills one
    /// group of fields chosen by its type1 label: three labels fill NomalAtk1 to NomalAtk3, and the
    /// others fill the _0, _1 or _ex fields. A row has one type1, so at most one group is written
    /// per row. When rows repeat a code and label, the last one wins, and rows with other labels
    /// are ignored.
    /// </summary>
    private void Party1Chk_skill(string _Sparty1, int i)
    {
        // Matches on the party string itself, not on the ability pass's result, so this pass does
        // not depend on the ability pass.
        if (CharacterData.Instance._character_skill[i].code == _Sparty1)
        {
            // Note that NomalAtk1Type receives damage_type while NomalAtkType1 receives
            // damage_debuff. The two similar names hold different columns.
            if (CharacterData.Instance._character_skill[i].type1 == "평타1")
            {
                // Divided by the literal 100. If damage is a floating type, 150 gives 1.5. If it
                // is an integer type, the division drops the fraction and gives 1.
                c_Character[ServerData.party1_pos].NomalAtk1 = CharacterData.Instance._character_skill[i].damage / 100;
                c_Character[ServerData.party1_pos].NomalAtk1Type = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party1_pos].NomalAtk1_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                // Receives the debuff id, with its value stored in Add_Condition1 on the next
                // line.
                c_Character[ServerData.party1_pos].NomalAtkType1 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party1_pos].Add_Condition1 = CharacterData.Instance._character_skill[i].damage_debuff_value;
            }
            // Same mapping as the first normal attack, into the fields numbered 2.
            if (CharacterData.Instance._character_skill[i].type1 == "평타2")
            {
                c_Character[ServerData.party1_pos].NomalAtk2 = CharacterData.Instance._character_skill[i].damage / 100;
                c_Character[ServerData.party1_pos].NomalAtk2Type = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party1_pos].NomalAtk2_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party1_pos].NomalAtkType2 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party1_pos].Add_Condition2 = CharacterData.Instance._character_skill[i].damage_debuff_value;

            }
            // Same mapping again, into the fields numbered 3.
            if (CharacterData.Instance._character_skill[i].type1 == "평타3")
            {
                c_Character[ServerData.party1_pos].NomalAtk3 = CharacterData.Instance._character_skill[i].damage / 100;
                c_Character[ServerData.party1_pos].NomalAtk3Type = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party1_pos].NomalAtk3_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party1_pos].NomalAtkType3 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party1_pos].Add_Condition3 = CharacterData.Instance._character_skill[i].damage_debuff_value;

            }
            // This row fills Skill_0 and every field with the _0 suffix.
            if (CharacterData.Instance._character_skill[i].type1 == "액티브1")
            {
                // skil_code is the table's column name and is copied as it stands.
                c_Character[ServerData.party1_pos].Skill_0 = CharacterData.Instance._character_skill[i].skil_code;
                // Damage takes precedence. Recovery is used only when damage is 0 or less, and
                // when both are 0 or less SkillPower_0 keeps its earlier value, 0 on a fresh
                // record.
                if (CharacterData.Instance._character_skill[i].damage > 0)
                {
                    c_Character[ServerData.party1_pos].SkillPower_0 = CharacterData.Instance._character_skill[i].damage / 100;
                }
                else if ( CharacterData.Instance._character_skill[i].recovery > 0 )
                {
                    // The 100f literal forces floating division, so recovery 150 gives 1.5.
                    c_Character[ServerData.party1_pos].SkillPower_0 = CharacterData.Instance._character_skill[i].recovery / 100f;
                }
                // Logs the resulting power of the first member's first active skill.
                Debug.Log("c_Character[ServerData.party1_pos].SkillPower_0 = " + c_Character[ServerData.party1_pos].SkillPower_0);

                // Skill0_FeverGauge and eventuality_gauge_0 both receive eventuality_gauge, and
                // SkillCollTime_0 and reuse_time_0 both receive reuse_time. Both copies of each
                // must stay in step if one source changes.
                c_Character[ServerData.party1_pos].Skill0_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party1_pos].SkillCollTime_0 = CharacterData.Instance._character_skill[i].reuse_time;
                // Skill_0_Type takes the row's type2.
                c_Character[ServerData.party1_pos].Skill_0_Type = CharacterData.Instance._character_skill[i].type2;
                c_Character[ServerData.party1_pos].damagedebuff_0 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party1_pos].damagedebuffvalue_0 = CharacterData.Instance._character_skill[i].damage_debuff_value;
                // recovery_0 keeps the raw column, unlike SkillPower_0, which holds it divided by
                // 100.
                c_Character[ServerData.party1_pos].recovery_0 = CharacterData.Instance._character_skill[i].recovery;
                c_Character[ServerData.party1_pos].damage_type_0 = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party1_pos].recovery_type_0 = CharacterData.Instance._character_skill[i].recovery_type;
                c_Character[ServerData.party1_pos].reuse_time_0 = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party1_pos].eventuality_gauge_0 = CharacterData.Instance._character_skill[i].eventuality_gauge;
                // The debuff id, chance and duration are copied unchanged.
                c_Character[ServerData.party1_pos].debuff_0 = CharacterData.Instance._character_skill[i].debuff;
                c_Character[ServerData.party1_pos].debuff_percentage_0 = CharacterData.Instance._character_skill[i].debuff_percentage;
                c_Character[ServerData.party1_pos].debuff_time_0 = CharacterData.Instance._character_skill[i].debuff_time;

                // Three buff id and value pairs follow, and all three share the buff_percentage,
                // buff_type and buff_time copied after them.
                c_Character[ServerData.party1_pos].buff1_0 = CharacterData.Instance._character_skill[i].buff1;
                c_Character[ServerData.party1_pos].buff1_value_0 = CharacterData.Instance._character_skill[i].buff1_value;
                c_Character[ServerData.party1_pos].buff2_0 = CharacterData.Instance._character_skill[i].buff2;
                c_Character[ServerData.party1_pos].buff2_value_0 = CharacterData.Instance._character_skill[i].buff2_value;
                c_Character[ServerData.party1_pos].buff3_0 = CharacterData.Instance._character_skill[i].buff3;
                c_Character[ServerData.party1_pos].buff3_value_0 = CharacterData.Instance._character_skill[i].buff3_value;
                c_Character[ServerData.party1_pos].buff_percentage_0 = CharacterData.Instance._character_skill[i].buff_percentage;
                c_Character[ServerData.party1_pos].buff_type_0 = CharacterData.Instance._character_skill[i].buff_type;
                c_Character[ServerData.party1_pos].buff_time_0 = CharacterData.Instance._character_skill[i].buff_time;
            }
            // This row fills Skill_1 and every field with the _1 suffix, using the same rules as
            // the _0 block.
            if (CharacterData.Instance._character_skill[i].type1 == "액티브2")
            {
                c_Character[ServerData.party1_pos].Skill_1 = CharacterData.Instance._character_skill[i].skil_code;
                // Same precedence as the first skill: damage over 100 when positive, otherwise
                // recovery over 100f, otherwise the earlier value stays.
                if (CharacterData.Instance._character_skill[i].damage > 0)
                {
                    c_Character[ServerData.party1_pos].SkillPower_1 = CharacterData.Instance._character_skill[i].damage / 100;
                }
                else if (CharacterData.Instance._character_skill[i].recovery > 0)
                {
                    c_Character[ServerData.party1_pos].SkillPower_1 = CharacterData.Instance._character_skill[i].recovery / 100f;
                }

                // Again both gauge copies and both cooldown copies receive the same columns.
                c_Character[ServerData.party1_pos].Skill1_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party1_pos].SkillCollTime_1 = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party1_pos].Skill_1_Type = CharacterData.Instance._character_skill[i].type2;
                c_Character[ServerData.party1_pos].damagedebuff_1 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party1_pos].damagedebuffvalue_1 = CharacterData.Instance._character_skill[i].damage_debuff_value;
                c_Character[ServerData.party1_pos].recovery_1 = CharacterData.Instance._character_skill[i].recovery;
                c_Character[ServerData.party1_pos].damage_type_1 = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party1_pos].recovery_type_1 = CharacterData.Instance._character_skill[i].recovery_type;
                c_Character[ServerData.party1_pos].reuse_time_1 = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party1_pos].eventuality_gauge_1 = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party1_pos].debuff_1 = CharacterData.Instance._character_skill[i].debuff;
                c_Character[ServerData.party1_pos].debuff_percentage_1 = CharacterData.Instance._character_skill[i].debuff_percentage;
                c_Character[ServerData.party1_pos].debuff_time_1 = CharacterData.Instance._character_skill[i].debuff_time;

                c_Character[ServerData.party1_pos].buff1_1 = CharacterData.Instance._character_skill[i].buff1;
                c_Character[ServerData.party1_pos].buff1_value_1 = CharacterData.Instance._character_skill[i].buff1_value;
                c_Character[ServerData.party1_pos].buff2_1 = CharacterData.Instance._character_skill[i].buff2;
                c_Character[ServerData.party1_pos].buff2_value_1 = CharacterData.Instance._character_skill[i].buff2_value;
                c_Character[ServerData.party1_pos].buff3_1 = CharacterData.Instance._character_skill[i].buff3;
                c_Character[ServerData.party1_pos].buff3_value_1 = CharacterData.Instance._character_skill[i].buff3_value;
                c_Character[ServerData.party1_pos].buff_percentage_1 = CharacterData.Instance._character_skill[i].buff_percentage;
                c_Character[ServerData.party1_pos].buff_type_1 = CharacterData.Instance._character_skill[i].buff_type;
                c_Character[ServerData.party1_pos].buff_time_1 = CharacterData.Instance._character_skill[i].buff_time;

            }
            // This row fills Ex_Skill and the _ex fields. It has no separate fever-gauge or
            // cooldown copy and no type field, so its gauge and reuse time live only in
            // eventuality_gauge_ex and reuse_time_ex.
            if (CharacterData.Instance._character_skill[i].type1 == "궁극기")
            {
                c_Character[ServerData.party1_pos].Ex_Skill = CharacterData.Instance._character_skill[i].skil_code;
                // Same precedence: damage first, then recovery. Ex_SkillPower stays unchanged when
                // neither is positive.
                if (CharacterData.Instance._character_skill[i].damage > 0)
                {
                    // Damage over 100, with the same type-dependent rounding as the normal
                    // attacks.
                    c_Character[ServerData.party1_pos].Ex_SkillPower = CharacterData.Instance._character_skill[i].damage / 100;
                }
                else if (CharacterData.Instance._character_skill[i].recovery > 0)
                {
                    c_Character[ServerData.party1_pos].Ex_SkillPower = CharacterData.Instance._character_skill[i].recovery / 100f;
                }
                // The remaining ultimate columns are copied unchanged, in the same order as the
                // active-skill blocks.
                c_Character[ServerData.party1_pos].damagedebuff_ex = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party1_pos].damagedebuffvalue_ex = CharacterData.Instance._character_skill[i].damage_debuff_value;
                c_Character[ServerData.party1_pos].recovery_ex = CharacterData.Instance._character_skill[i].recovery;
                c_Character[ServerData.party1_pos].damage_type_ex = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party1_pos].recovery_type_ex = CharacterData.Instance._character_skill[i].recovery_type;
                c_Character[ServerData.party1_pos].reuse_time_ex = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party1_pos].eventuality_gauge_ex = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party1_pos].debuff_ex = CharacterData.Instance._character_skill[i].debuff;
                c_Character[ServerData.party1_pos].debuff_percentage_ex = CharacterData.Instance._character_skill[i].debuff_percentage;
                c_Character[ServerData.party1_pos].debuff_time_ex = CharacterData.Instance._character_skill[i].debuff_time;

                c_Character[ServerData.party1_pos].buff1_ex = CharacterData.Instance._character_skill[i].buff1;
                c_Character[ServerData.party1_pos].buff1_value_ex = CharacterData.Instance._character_skill[i].buff1_value;
                c_Character[ServerData.party1_pos].buff2_ex = CharacterData.Instance._character_skill[i].buff2;
                c_Character[ServerData.party1_pos].buff2_value_ex = CharacterData.Instance._character_skill[i].buff2_value;
                c_Character[ServerData.party1_pos].buff3_ex = CharacterData.Instance._character_skill[i].buff3;
                c_Character[ServerData.party1_pos].buff3_value_ex = CharacterData.Instance._character_skill[i].buff3_value;
                c_Character[ServerData.party1_pos].buff_percentage_ex = CharacterData.Instance._character_skill[i].buff_percentage;
                c_Character[ServerData.party1_pos].buff_type_ex = CharacterData.Instance._character_skill[i].buff_type;
                c_Character[ServerData.party1_pos].buff_time_ex = CharacterData.Instance._character_skill[i].buff_time;
            }
        }
    }

    /// <summary>
    /// Same mapping as Party1Chk_skill, written into the record at ServerData.party2_pos. Its
    /// parameter keeps the name _Sparty1 but receives ServerData.party2 from Set_character.
    /// </summary>
    private void Party2Chk_skill(string _Sparty1, int i)
    {
        // Matches the skill row against the second member's code.
        if (CharacterData.Instance._character_skill[i].code == _Sparty1)
        {
            // Here too NomalAtk1Type takes damage_type and NomalAtkType1 takes damage_debuff.
            if (CharacterData.Instance._character_skill[i].type1 == "평타1")
            {
                // Normal-attack multiplier: damage divided by 100.
                c_Character[ServerData.party2_pos].NomalAtk1 = CharacterData.Instance._character_skill[i].damage / 100;
                c_Character[ServerData.party2_pos].NomalAtk1Type = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party2_pos].NomalAtk1_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party2_pos].NomalAtkType1 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party2_pos].Add_Condition1 = CharacterData.Instance._character_skill[i].damage_debuff_value;
            }
            if (CharacterData.Instance._character_skill[i].type1 == "평타2")
            {
                c_Character[ServerData.party2_pos].NomalAtk2 = CharacterData.Instance._character_skill[i].damage / 100;
                c_Character[ServerData.party2_pos].NomalAtk2Type = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party2_pos].NomalAtk2_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party2_pos].NomalAtkType2 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party2_pos].Add_Condition2 = CharacterData.Instance._character_skill[i].damage_debuff_value;

            }
            if (CharacterData.Instance._character_skill[i].type1 == "평타3")
            {
                c_Character[ServerData.party2_pos].NomalAtk3 = CharacterData.Instance._character_skill[i].damage / 100;
                c_Character[ServerData.party2_pos].NomalAtk3Type = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party2_pos].NomalAtk3_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party2_pos].NomalAtkType3 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party2_pos].Add_Condition3 = CharacterData.Instance._character_skill[i].damage_debuff_value;

            }
            if (CharacterData.Instance._character_skill[i].type1 == "액티브1")
            {
                c_Character[ServerData.party2_pos].Skill_0 = CharacterData.Instance._character_skill[i].skil_code;
                // Damage over 100 takes precedence. Recovery over 100f is used only when damage is
                // not positive.
                if (CharacterData.Instance._character_skill[i].damage > 0)
                {
                    c_Character[ServerData.party2_pos].SkillPower_0 = CharacterData.Instance._character_skill[i].damage / 100;
                }
                else if (CharacterData.Instance._character_skill[i].recovery > 0)
                {
                    c_Character[ServerData.party2_pos].SkillPower_0 = CharacterData.Instance._character_skill[i].recovery / 100f;
                }

                // The gauge and cooldown are each written to two fields with the same value.
                c_Character[ServerData.party2_pos].Skill0_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party2_pos].SkillCollTime_0 = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party2_pos].Skill_0_Type = CharacterData.Instance._character_skill[i].type2;
                c_Character[ServerData.party2_pos].damagedebuff_0 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party2_pos].damagedebuffvalue_0 = CharacterData.Instance._character_skill[i].damage_debuff_value;
                c_Character[ServerData.party2_pos].recovery_0 = CharacterData.Instance._character_skill[i].recovery;
                c_Character[ServerData.party2_pos].damage_type_0 = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party2_pos].recovery_type_0 = CharacterData.Instance._character_skill[i].recovery_type;
                c_Character[ServerData.party2_pos].reuse_time_0 = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party2_pos].eventuality_gauge_0 = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party2_pos].debuff_0 = CharacterData.Instance._character_skill[i].debuff;
                c_Character[ServerData.party2_pos].debuff_percentage_0 = CharacterData.Instance._character_skill[i].debuff_percentage;
                c_Character[ServerData.party2_pos].debuff_time_0 = CharacterData.Instance._character_skill[i].debuff_time;

                c_Character[ServerData.party2_pos].buff1_0 = CharacterData.Instance._character_skill[i].buff1;
                c_Character[ServerData.party2_pos].buff1_value_0 = CharacterData.Instance._character_skill[i].buff1_value;
                c_Character[ServerData.party2_pos].buff2_0 = CharacterData.Instance._character_skill[i].buff2;
                c_Character[ServerData.party2_pos].buff2_value_0 = CharacterData.Instance._character_skill[i].buff2_value;
                c_Character[ServerData.party2_pos].buff3_0 = CharacterData.Instance._character_skill[i].buff3;
                c_Character[ServerData.party2_pos].buff3_value_0 = CharacterData.Instance._character_skill[i].buff3_value;
                c_Character[ServerData.party2_pos].buff_percentage_0 = CharacterData.Instance._character_skill[i].buff_percentage;
                c_Character[ServerData.party2_pos].buff_type_0 = CharacterData.Instance._character_skill[i].buff_type;
                c_Character[ServerData.party2_pos].buff_time_0 = CharacterData.Instance._character_skill[i].buff_time;
            }
            // Fills the _1 fields with the same rules as the _0 block.
            if (CharacterData.Instance._character_skill[i].type1 == "액티브2")
            {
                c_Character[ServerData.party2_pos].Skill_1 = CharacterData.Instance._character_skill[i].skil_code;
                if (CharacterData.Instance._character_skill[i].damage > 0)
                {
                    c_Character[ServerData.party2_pos].SkillPower_1 = CharacterData.Instance._character_skill[i].damage / 100;
                }
                else if (CharacterData.Instance._character_skill[i].recovery > 0)
                {
                    c_Character[ServerData.party2_pos].SkillPower_1 = CharacterData.Instance._character_skill[i].recovery / 100f;
                }

                c_Character[ServerData.party2_pos].Skill1_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party2_pos].SkillCollTime_1 = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party2_pos].Skill_1_Type = CharacterData.Instance._character_skill[i].type2;
                c_Character[ServerData.party2_pos].damagedebuff_1 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party2_pos].damagedebuffvalue_1 = CharacterData.Instance._character_skill[i].damage_debuff_value;
                c_Character[ServerData.party2_pos].recovery_1 = CharacterData.Instance._character_skill[i].recovery;
                c_Character[ServerData.party2_pos].damage_type_1 = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party2_pos].recovery_type_1 = CharacterData.Instance._character_skill[i].recovery_type;
                c_Character[ServerData.party2_pos].reuse_time_1 = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party2_pos].eventuality_gauge_1 = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party2_pos].debuff_1 = CharacterData.Instance._character_skill[i].debuff;
                c_Character[ServerData.party2_pos].debuff_percentage_1 = CharacterData.Instance._character_skill[i].debuff_percentage;
                c_Character[ServerData.party2_pos].debuff_time_1 = CharacterData.Instance._character_skill[i].debuff_time;

                c_Character[ServerData.party2_pos].buff1_1 = CharacterData.Instance._character_skill[i].buff1;
                c_Character[ServerData.party2_pos].buff1_value_1 = CharacterData.Instance._character_skill[i].buff1_value;
                c_Character[ServerData.party2_pos].buff2_1 = CharacterData.Instance._character_skill[i].buff2;
                c_Character[ServerData.party2_pos].buff2_value_1 = CharacterData.Instance._character_skill[i].buff2_value;
                c_Character[ServerData.party2_pos].buff3_1 = CharacterData.Instance._character_skill[i].buff3;
                c_Character[ServerData.party2_pos].buff3_value_1 = CharacterData.Instance._character_skill[i].buff3_value;
                c_Character[ServerData.party2_pos].buff_percentage_1 = CharacterData.Instance._character_skill[i].buff_percentage;
                c_Character[ServerData.party2_pos].buff_type_1 = CharacterData.Instance._character_skill[i].buff_type;
                c_Character[ServerData.party2_pos].buff_time_1 = CharacterData.Instance._character_skill[i].buff_time;

            }
            // Fills the _ex fields. The ultimate has no type field and no duplicate gauge or
            // cooldown field.
            if (CharacterData.Instance._character_skill[i].type1 == "궁극기")
            {
                c_Character[ServerData.party2_pos].Ex_Skill = CharacterData.Instance._character_skill[i].skil_code;
                // The same damage-then-recovery precedence as the active skills.
                if (CharacterData.Instance._character_skill[i].damage > 0)
                {
                    c_Character[ServerData.party2_pos].Ex_SkillPower = CharacterData.Instance._character_skill[i].damage / 100;
                }
                else if (CharacterData.Instance._character_skill[i].recovery > 0)
                {
                    c_Character[ServerData.party2_pos].Ex_SkillPower = CharacterData.Instance._character_skill[i].recovery / 100f;
                }
                c_Character[ServerData.party2_pos].damagedebuff_ex = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party2_pos].damagedebuffvalue_ex = CharacterData.Instance._character_skill[i].damage_debuff_value;
                c_Character[ServerData.party2_pos].recovery_ex = CharacterData.Instance._character_skill[i].recovery;
                c_Character[ServerData.party2_pos].damage_type_ex = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party2_pos].recovery_type_ex = CharacterData.Instance._character_skill[i].recovery_type;
                c_Character[ServerData.party2_pos].reuse_time_ex = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party2_pos].eventuality_gauge_ex = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party2_pos].debuff_ex = CharacterData.Instance._character_skill[i].debuff;
                c_Character[ServerData.party2_pos].debuff_percentage_ex = CharacterData.Instance._character_skill[i].debuff_percentage;
                c_Character[ServerData.party2_pos].debuff_time_ex = CharacterData.Instance._character_skill[i].debuff_time;

                c_Character[ServerData.party2_pos].buff1_ex = CharacterData.Instance._character_skill[i].buff1;
                c_Character[ServerData.party2_pos].buff1_value_ex = CharacterData.Instance._character_skill[i].buff1_value;
                c_Character[ServerData.party2_pos].buff2_ex = CharacterData.Instance._character_skill[i].buff2;
                c_Character[ServerData.party2_pos].buff2_value_ex = CharacterData.Instance._character_skill[i].buff2_value;
                c_Character[ServerData.party2_pos].buff3_ex = CharacterData.Instance._character_skill[i].buff3;
                c_Character[ServerData.party2_pos].buff3_value_ex = CharacterData.Instance._character_skill[i].buff3_value;
                c_Character[ServerData.party2_pos].buff_percentage_ex = CharacterData.Instance._character_skill[i].buff_percentage;
                c_Character[ServerData.party2_pos].buff_type_ex = CharacterData.Instance._character_skill[i].buff_type;
                c_Character[ServerData.party2_pos].buff_time_ex = CharacterData.Instance._character_skill[i].buff_time;
            }
        }
    }

    /// <summary>
    /// Same mapping for the third member, written into the record at ServerData.party3_pos. Its
    /// parameter named _Sparty1 receives ServerData.party3.
    /// </summary>
    private void Party3Chk_skill(string _Sparty1, int i)
    {
        // Matches the skill row against the third member's code.
        if (CharacterData.Instance._character_skill[i].code == _Sparty1)
        {
            // As in the other slots, the Type and AtkType fields of a normal attack hold different
            // columns.
            if (CharacterData.Instance._character_skill[i].type1 == "평타1")
            {
                c_Character[ServerData.party3_pos].NomalAtk1 = CharacterData.Instance._character_skill[i].damage / 100;
                c_Character[ServerData.party3_pos].NomalAtk1Type = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party3_pos].NomalAtk1_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party3_pos].NomalAtkType1 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party3_pos].Add_Condition1 = CharacterData.Instance._character_skill[i].damage_debuff_value;
            }
            if (CharacterData.Instance._character_skill[i].type1 == "평타2")
            {
                c_Character[ServerData.party3_pos].NomalAtk2 = CharacterData.Instance._character_skill[i].damage / 100;
                c_Character[ServerData.party3_pos].NomalAtk2Type = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party3_pos].NomalAtk2_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party3_pos].NomalAtkType2 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party3_pos].Add_Condition2 = CharacterData.Instance._character_skill[i].damage_debuff_value;
            }
            if (CharacterData.Instance._character_skill[i].type1 == "평타3")
            {
                c_Character[ServerData.party3_pos].NomalAtk3 = CharacterData.Instance._character_skill[i].damage / 100;
                c_Character[ServerData.party3_pos].NomalAtk3Type = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party3_pos].NomalAtk3_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party3_pos].NomalAtkType3 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party3_pos].Add_Condition3 = CharacterData.Instance._character_skill[i].damage_debuff_value;
            }
            if (CharacterData.Instance._character_skill[i].type1 == "액티브1")
            {
                c_Character[ServerData.party3_pos].Skill_0 = CharacterData.Instance._character_skill[i].skil_code;
                // Damage over 100 first, recovery over 100f second, otherwise the earlier value
                // stays.
                if (CharacterData.Instance._character_skill[i].damage > 0)
                {
                    c_Character[ServerData.party3_pos].SkillPower_0 = CharacterData.Instance._character_skill[i].damage / 100;
                }
                else if (CharacterData.Instance._character_skill[i].recovery > 0)
                {
                    c_Character[ServerData.party3_pos].SkillPower_0 = CharacterData.Instance._character_skill[i].recovery / 100f;
                }

                // The gauge and reuse time are stored twice, once in each naming scheme.
                c_Character[ServerData.party3_pos].Skill0_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party3_pos].SkillCollTime_0 = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party3_pos].Skill_0_Type = CharacterData.Instance._character_skill[i].type2;
                c_Character[ServerData.party3_pos].damagedebuff_0 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party3_pos].damagedebuffvalue_0 = CharacterData.Instance._character_skill[i].damage_debuff_value;
                c_Character[ServerData.party3_pos].recovery_0 = CharacterData.Instance._character_skill[i].recovery;
                c_Character[ServerData.party3_pos].damage_type_0 = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party3_pos].recovery_type_0 = CharacterData.Instance._character_skill[i].recovery_type;
                c_Character[ServerData.party3_pos].reuse_time_0 = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party3_pos].eventuality_gauge_0 = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party3_pos].debuff_0 = CharacterData.Instance._character_skill[i].debuff;
                c_Character[ServerData.party3_pos].debuff_percentage_0 = CharacterData.Instance._character_skill[i].debuff_percentage;
                c_Character[ServerData.party3_pos].debuff_time_0 = CharacterData.Instance._character_skill[i].debuff_time;

                c_Character[ServerData.party3_pos].buff1_0 = CharacterData.Instance._character_skill[i].buff1;
                c_Character[ServerData.party3_pos].buff1_value_0 = CharacterData.Instance._character_skill[i].buff1_value;
                c_Character[ServerData.party3_pos].buff2_0 = CharacterData.Instance._character_skill[i].buff2;
                c_Character[ServerData.party3_pos].buff2_value_0 = CharacterData.Instance._character_skill[i].buff2_value;
                c_Character[ServerData.party3_pos].buff3_0 = CharacterData.Instance._character_skill[i].buff3;
                c_Character[ServerData.party3_pos].buff3_value_0 = CharacterData.Instance._character_skill[i].buff3_value;
                c_Character[ServerData.party3_pos].buff_percentage_0 = CharacterData.Instance._character_skill[i].buff_percentage;
                c_Character[ServerData.party3_pos].buff_type_0 = CharacterData.Instance._character_skill[i].buff_type;
                c_Character[ServerData.party3_pos].buff_time_0 = CharacterData.Instance._character_skill[i].buff_time;
            }
            // Fills the _1 fields with the same rules as the _0 block.
            if (CharacterData.Instance._character_skill[i].type1 == "액티브2")
            {
                c_Character[ServerData.party3_pos].Skill_1 = CharacterData.Instance._character_skill[i].skil_code;
                if (CharacterData.Instance._character_skill[i].damage > 0)
                {
                    c_Character[ServerData.party3_pos].SkillPower_1 = CharacterData.Instance._character_skill[i].damage / 100;
                }
                else if (CharacterData.Instance._character_skill[i].recovery > 0)
                {
                    c_Character[ServerData.party3_pos].SkillPower_1 = CharacterData.Instance._character_skill[i].recovery / 100f;
                }

                c_Character[ServerData.party3_pos].Skill1_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party3_pos].SkillCollTime_1 = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party3_pos].Skill_1_Type = CharacterData.Instance._character_skill[i].type2;
                c_Character[ServerData.party3_pos].damagedebuff_1 = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party3_pos].damagedebuffvalue_1 = CharacterData.Instance._character_skill[i].damage_debuff_value;
                c_Character[ServerData.party3_pos].recovery_1 = CharacterData.Instance._character_skill[i].recovery;
                c_Character[ServerData.party3_pos].damage_type_1 = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party3_pos].recovery_type_1 = CharacterData.Instance._character_skill[i].recovery_type;
                c_Character[ServerData.party3_pos].reuse_time_1 = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party3_pos].eventuality_gauge_1 = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party3_pos].debuff_1 = CharacterData.Instance._character_skill[i].debuff;
                c_Character[ServerData.party3_pos].debuff_percentage_1 = CharacterData.Instance._character_skill[i].debuff_percentage;
                c_Character[ServerData.party3_pos].debuff_time_1 = CharacterData.Instance._character_skill[i].debuff_time;

                c_Character[ServerData.party3_pos].buff1_1 = CharacterData.Instance._character_skill[i].buff1;
                c_Character[ServerData.party3_pos].buff1_value_1 = CharacterData.Instance._character_skill[i].buff1_value;
                c_Character[ServerData.party3_pos].buff2_1 = CharacterData.Instance._character_skill[i].buff2;
                c_Character[ServerData.party3_pos].buff2_value_1 = CharacterData.Instance._character_skill[i].buff2_value;
                c_Character[ServerData.party3_pos].buff3_1 = CharacterData.Instance._character_skill[i].buff3;
                c_Character[ServerData.party3_pos].buff3_value_1 = CharacterData.Instance._character_skill[i].buff3_value;
                c_Character[ServerData.party3_pos].buff_percentage_1 = CharacterData.Instance._character_skill[i].buff_percentage;
                c_Character[ServerData.party3_pos].buff_type_1 = CharacterData.Instance._character_skill[i].buff_type;
                c_Character[ServerData.party3_pos].buff_time_1 = CharacterData.Instance._character_skill[i].buff_time;
            }
            // Fills the _ex fields, which have no type field and no duplicate gauge or cooldown
            // field.
            if (CharacterData.Instance._character_skill[i].type1 == "궁극기")
            {
                c_Character[ServerData.party3_pos].Ex_Skill = CharacterData.Instance._character_skill[i].skil_code;
                // The same damage-then-recovery precedence as the active skills.
                if (CharacterData.Instance._character_skill[i].damage > 0)
                {
                    c_Character[ServerData.party3_pos].Ex_SkillPower = CharacterData.Instance._character_skill[i].damage / 100;
                }
                else if (CharacterData.Instance._character_skill[i].recovery > 0)
                {
                    c_Character[ServerData.party3_pos].Ex_SkillPower = CharacterData.Instance._character_skill[i].recovery / 100f;
                }
                c_Character[ServerData.party3_pos].damagedebuff_ex = CharacterData.Instance._character_skill[i].damage_debuff;
                c_Character[ServerData.party3_pos].damagedebuffvalue_ex = CharacterData.Instance._character_skill[i].damage_debuff_value;
                c_Character[ServerData.party3_pos].recovery_ex = CharacterData.Instance._character_skill[i].recovery;
                c_Character[ServerData.party3_pos].damage_type_ex = CharacterData.Instance._character_skill[i].damage_type;
                c_Character[ServerData.party3_pos].recovery_type_ex = CharacterData.Instance._character_skill[i].recovery_type;
                c_Character[ServerData.party3_pos].reuse_time_ex = CharacterData.Instance._character_skill[i].reuse_time;
                c_Character[ServerData.party3_pos].eventuality_gauge_ex = CharacterData.Instance._character_skill[i].eventuality_gauge;
                c_Character[ServerData.party3_pos].debuff_ex = CharacterData.Instance._character_skill[i].debuff;
                c_Character[ServerData.party3_pos].debuff_percentage_ex = CharacterData.Instance._character_skill[i].debuff_percentage;
                c_Character[ServerData.party3_pos].debuff_time_ex = CharacterData.Instance._character_skill[i].debuff_time;

                c_Character[ServerData.party3_pos].buff1_ex = CharacterData.Instance._character_skill[i].buff1;
                c_Character[ServerData.party3_pos].buff1_value_ex = CharacterData.Instance._character_skill[i].buff1_value;
                c_Character[ServerData.party3_pos].buff2_ex = CharacterData.Instance._character_skill[i].buff2;
                c_Character[ServerData.party3_pos].buff2_value_ex = CharacterData.Instance._character_skill[i].buff2_value;
                c_Character[ServerData.party3_pos].buff3_ex = CharacterData.Instance._character_skill[i].buff3;
                c_Character[ServerData.party3_pos].buff3_value_ex = CharacterData.Instance._character_skill[i].buff3_value;
                c_Character[ServerData.party3_pos].buff_percentage_ex = CharacterData.Instance._character_skill[i].buff_percentage;
                c_Character[ServerData.party3_pos].buff_type_ex = CharacterData.Instance._character_skill[i].buff_type;
                c_Character[ServerData.party3_pos].buff_time_ex = CharacterData.Instance._character_skill[i].buff_time;
            }
        }
    }

    /// <summary>
    /// Each pass loops over one table and hands every row index to the per-member methods, which do
    /// their own code matching. A party string equal to string.Empty skips that member in every
    /// pass and in the scene setup. Array slots that no party position names keep default records.
    /// </summary>
    private void Set_character()
    {
        // New objects on every call mean the additive bonus pass always starts from clean records
        // and never stacks on an earlier run.
        c_Character[0] = new Character();
        c_Character[1] = new Character();
        c_Character[2] = new Character();
        c_Character[3] = new Character();
        c_Character[4] = new Character();
        c_Character[5] = new Character();
        // The equipment records start with null codes and zero stats, the state the EquipChk
        // methods rely on when a slot is empty.
        c_CharacterEquip[0] = new CharacterEquip();
        c_CharacterEquip[1] = new CharacterEquip();
        c_CharacterEquip[2] = new CharacterEquip();
        c_CharacterEquip[3] = new CharacterEquip();
        c_CharacterEquip[4] = new CharacterEquip();
        c_CharacterEquip[5] = new CharacterEquip();

        // Pass one, base stats. It must run before pass three, because EquipChk matches inventory
        // entries against the codes stored here.
        for (int i = 0; i < CharacterData.Instance._character_ability.Count; i++)
        {
            // The three members are handled independently, so any of them can be absent without
            // affecting the others.
            if (!ServerData.party1.Equals(string.Empty))
            {
                Party1Chk_ability(ServerData.party1, i);
            }
            if (!ServerData.party2.Equals(string.Empty))
            {
                Party2Chk_ability(ServerData.party2, i);
            }
            if (!ServerData.party3.Equals(string.Empty))
            {
                Party3Chk_ability(ServerData.party3, i);
            }
        }

        // Pass two, skills. It reads only the party strings and the skill table, so its place
        // before the equipment passes is not required by its own inputs.
        for (int i = 0; i < CharacterData.Instance._character_skill.Count; i++)
        {
            if (!ServerData.party1.Equals(string.Empty))
            {
                Party1Chk_skill(ServerData.party1, i);
            }
            if (!ServerData.party2.Equals(string.Empty))
            {
                Party2Chk_skill(ServerData.party2, i);
            }
            if (!ServerData.party3.Equals(string.Empty))
            {
                Party3Chk_skill(ServerData.party3, i);
            }
        }

        // Pass three, equipment, driven by the inventory list. Each EquipChk call rebuilds its
        // slot's weapon totals, so the final state reflects the codes after the matching entry was
        // seen.
        for (int i = 0; i < BeginsData.Instance._inventorData._character.Count; i++)
        {
            if (!ServerData.party1.Equals(string.Empty))
            {
                Party1EquipChk(i);
            }
            if (!ServerData.party2.Equals(string.Empty))
            {
                Party2EquipChk(i);
            }
            if (!ServerData.party3.Equals(string.Empty))
            {
                Party3EquipChk(i);
            }
        }
        
        // Pass four, bonuses. It must follow pass three so the weapon totals are final. It must
        // run once, because the additions are not undone.
        for (int i = 0; i < CharacterData.Instance._character_ability.Count; i++)
        {
            if (!ServerData.party1.Equals(string.Empty))
            {
                Party1AddStat(ServerData.party1, i);
            }
            if (!ServerData.party2.Equals(string.Empty))
            {
                Party2AddStat(ServerData.party2, i);
            }
            if (!ServerData.party3.Equals(string.Empty))
            {
                Party3AddStat(ServerData.party3, i);
            }
        }
        // Publishes the first member: its code under "Slot_0", its scene object at the same slot
        // index, its sprite, its cooldown and its slot index.
        if (!ServerData.party1.Equals(string.Empty))
        {
            // PlayerPrefs.SetString stores the code under this key in Unity's player preferences.
            PlayerPrefs.SetString("Slot_0", c_Character[ServerData.party1_pos].code);
            // _gameSceneMgr._Character is indexed by the same 0 to 5 slot positions as
            // c_Character.
            _gameSceneMgr._Character[ServerData.party1_pos].SetActive(true);
            // The sprite is looked up by the character code, so each code needs a sprite of the
            // same name.
            _gameSceneMgr._Character[ServerData.party1_pos].GetComponent<UISprite>().spriteName = c_Character[ServerData.party1_pos].code;
            // hat is 1 times the combined weapon attack speed, or 1 with no weapon.
            GameData.L_CoolTime = c_Character[ServerData.party1_pos].hat;
            // Records which of the six slots holds the first member.
            Constants.CharPos_0 = ServerData.party1_pos;
        }

        // The second member goes under "Slot_1", with its hat becoming the C cooldown.
        if (!ServerData.party2.Equals(string.Empty))
        {
            PlayerPrefs.SetString("Slot_1", c_Character[ServerData.party2_pos].code);
            _gameSceneMgr._Character[ServerData.party2_pos].SetActive(true);
            _gameSceneMgr._Character[ServerData.party2_pos].GetComponent<UISprite>().spriteName = c_Character[ServerData.party2_pos].code;
            // The second member's hat becomes GameData.C_CoolTime.
            GameData.C_CoolTime = c_Character[ServerData.party2_pos].hat;
            Constants.CharPos_1 = ServerData.party2_pos;
        }

        // The third member goes under "Slot_2", with its hat becoming the R cooldown.
        if (!ServerData.party3.Equals(string.Empty))
        {
            PlayerPrefs.SetString("Slot_2", c_Character[ServerData.party3_pos].code);
            _gameSceneMgr._Character[ServerData.party3_pos].SetActive(true);
            _gameSceneMgr._Character[ServerData.party3_pos].GetComponent<UISprite>().spriteName = c_Character[ServerData.party3_pos].code;
            // Records which of the six slots holds the third member.
            GameData.R_CoolTime = c_Character[ServerData.party3_pos].hat;
            Constants.CharPos_2 = ServerData.party3_pos;
        }

        // Counter that gives the active party members display positions 0, 1 and 2 in ascending
        // slot order.
        int temp = 0;

        // Walks exactly six slots, so _gameSceneMgr._Character needs at least six entries.
        // Example: party1_pos 4, party2_pos 1 and party3_pos 2 are met in the order 1, 2, 4,
        // giving CharLocation_1 = 0, CharLocation_2 = 1 and CharLocation_0 = 2.
        for( int i = 0; i < 6; i++)
        {
            // activeSelf is true for the objects activated above and for any object already active
            // in the scene. An active slot that no party position names does not advance the
            // counter.
            if( _gameSceneMgr._Character[i].activeSelf)
            {
                // Three independent ifs: if two party positions are equal, both members take
                // consecutive numbers from the same slot.
                if( ServerData.party1_pos == i )
                {
                    Constants.CharLocation_0 = temp;
                    // Advances only after a member is placed, so the positions stay contiguous no
                    // matter which slots are used.
                    temp++;
                }
                if (ServerData.party2_pos == i)
                {
                    Constants.CharLocation_1 = temp;
                    temp++;
                }
                if (ServerData.party3_pos == i)
                {
                    Constants.CharLocation_2 = temp;
                    temp++;
                }
            }
        }
    }
}
