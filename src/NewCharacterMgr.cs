/*
 * Builds the combat values of up to three party members from shared data tables when Init is
 * called. Set_character creates six Character and six CharacterEquip slots, then makes four passes
 * in a fixed order: base stats scaled by level from the ability rows, attack and skill values from
 * the skill rows, equipped items from the inventory with bonuses looked up in the weapon and armor
 * tables, and finally those bonuses added onto the base stats. Each member is written into the
 * slot named by its ServerData position, and a member whose party code is empty is skipped. The
 * filled slots' scene objects are then shown, and their codes, cooldown values and positions are
 * published to PlayerPrefs, GameData and Constants.
 */
using UnityEngine;

/// <summary>
/// Holds the slot arrays and every build step. Nothing is computed until Init runs, so a script
/// that reads c_Character earlier finds null slots. Most per-party methods come in threes that
/// differ only in which ServerData position they write, so a change to one copy has to be made to
/// all three.
/// </summary>
public class NewCharacterMgr : MonoBehaviour {
	/// <summary>
	/// Scene manager passed to Init. Set_character and ChangeCharAtlas read its _Character objects,
	/// _Character_sprite sprites and _Character_Atlas atlases by slot index, so it has to be
	/// assigned before Set_character runs.
	/// </summary>
	NewGameSceneMgr _gameSceneMgr;

	/// <summary>
	/// Six slots indexed directly by ServerData.party1_pos, party2_pos and party3_pos, so those
	/// positions have to lie between 0 and 5. At most three slots receive table data; the rest stay
	/// as freshly constructed Character objects with default values.
	/// </summary>
	public Character[] c_Character = new Character[6];
	/// <summary>
	/// Parallel to c_Character: slot n holds the equipment codes and bonus sums for the character
	/// in slot n. The EquipChk methods fill it and the AddStat methods consume it.
	/// </summary>
	public CharacterEquip[] c_CharacterEquip = new CharacterEquip[6];

	/// <summary>
	/// Has to be called before anything reads the slot arrays, because they hold only nulls until
	/// Set_character replaces them.
	/// </summary>
	public void Init(NewGameSceneMgr mgr)
	{
		// Stored first because Set_character ends by reaching into the scene manager's character
		// objects, sprites and atlases.
		_gameSceneMgr = mgr;
		//캐릭터 능력치 셋팅.
		Set_character ();
	}

	/// <summary>
	/// Copies the equipment of inventory row i into the party1 slot when that row belongs to the
	/// party1 character, then recomputes the slot's weapon and armor bonuses from the item tables.
	/// Set_character calls it once for every inventory row, so the lookup part runs after every
	/// row, and whatever the last call leaves is what Party1AddStat reads.
	/// </summary>
	private void Party1EquipChk(int i)
	{
		// c_Character[party1_pos].code is written by Party1Chk_ability, so the ability pass has to
		// run before this one; otherwise the inventory row is compared against a code that has not
		// been set yet.
		if(BeginsData.Instance._inventorData._character[i].code == c_Character[ServerData.party1_pos].code)
		{
			// A code of "-1" marks an empty weapon slot. Without a first weapon both ends of the
			// attack range fall back to 1, and weapon_1_code is left as it was, null on a fresh
			// slot, so the table walk below adds no first weapon.
			if(!BeginsData.Instance._inventorData._character[i].weapon_1_code.Equals("-1"))
			{
				c_CharacterEquip[ServerData.party1_pos].weapon_1_code = BeginsData.Instance._inventorData._character[i].weapon_1_code;
				// The attack range is taken as stored on the inventory row, not from the weapon
				// table.
				c_CharacterEquip[ServerData.party1_pos].w_minAtk = BeginsData.Instance._inventorData._character[i].MinAtk;
				c_CharacterEquip[ServerData.party1_pos].w_maxAtk = BeginsData.Instance._inventorData._character[i].MaxAtk;
			} else {
				c_CharacterEquip[ServerData.party1_pos].w_minAtk = 1f;
				c_CharacterEquip[ServerData.party1_pos].w_maxAtk = 1f;
			}
			
			// The second weapon has no fallback branch: when it is "-1", weapon_2_code keeps its
			// previous value and the attack range is not touched.
			if(!BeginsData.Instance._inventorData._character[i].weapon_2_code.Equals("-1"))
			{
				c_CharacterEquip[ServerData.party1_pos].weapon_2_code = BeginsData.Instance._inventorData._character[i].weapon_2_code;
			} 
			
			// Only the armor code and the defence value come from the inventory row. a_statDef is
			// taken from the row's armor field here, and the armor table walk further down never
			// overwrites it.
			if(!BeginsData.Instance._inventorData._character[i].armor_code.Equals("-1"))
			{
				c_CharacterEquip[ServerData.party1_pos].armor_code = BeginsData.Instance._inventorData._character[i].armor_code;
				c_CharacterEquip[ServerData.party1_pos].a_statDef = BeginsData.Instance._inventorData._character[i].armor;
			}
			
		}
		
		// Walks the whole weapon table. A code that is not in the table adds nothing.
		ResetWeaponStat(c_CharacterEquip[ServerData.party1_pos]);
		// The walk sits outside the match test, so it runs for every inventory row. The reset just
		// before it keeps the sums from growing on each call: with the matching row first of 5
		// inventory rows and no reset, a weapon with Stat_Str 2 would end at w_statStr 10 instead
		// of 2.
		for(int t = 0; t < ItemData.Instance._item_weapon.Count; t++)
		{
			// The first weapon adds its stats to the freshly cleared values.
			if(c_CharacterEquip[ServerData.party1_pos].weapon_1_code == ItemData.Instance._item_weapon[t].Code)
			{
				// Every weapon stat is summed with +=, so two table rows sharing one code would
				// both add. Example: AtkSpeed 0.2 from the first weapon and 0.3 from the second
				// leave w_atkspeed at 0.5.
				c_CharacterEquip[ServerData.party1_pos].w_atkspeed += ItemData.Instance._item_weapon[t].AtkSpeed;
				
				c_CharacterEquip[ServerData.party1_pos].w_statStr += ItemData.Instance._item_weapon[t].Stat_Str;
				c_CharacterEquip[ServerData.party1_pos].w_statDex += ItemData.Instance._item_weapon[t].Stat_Dex;
				c_CharacterEquip[ServerData.party1_pos].w_statInt += ItemData.Instance._item_weapon[t].Stat_Int;
				c_CharacterEquip[ServerData.party1_pos].w_statHp += ItemData.Instance._item_weapon[t].Stat_HP;
				c_CharacterEquip[ServerData.party1_pos].w_statDef += ItemData.Instance._item_weapon[t].Stat_Def;
				c_CharacterEquip[ServerData.party1_pos].w_statCtr += ItemData.Instance._item_weapon[t].Stat_Ctr;
				c_CharacterEquip[ServerData.party1_pos].w_statAcc += ItemData.Instance._item_weapon[t].Stat_Acc;
				c_CharacterEquip[ServerData.party1_pos].w_statDodge += ItemData.Instance._item_weapon[t].Stat_Dodge;
			}
			
			// Skips the second weapon when both slots hold the same code, so one weapon equipped
			// twice counts once: with both slots "W1" at AtkSpeed 0.2 the total stays 0.2. When
			// both codes are null, as on a slot with no weapons, the test is false and nothing is
			// added.
			if(c_CharacterEquip[ServerData.party1_pos].weapon_1_code != c_CharacterEquip[ServerData.party1_pos].weapon_2_code)
			{
				if(c_CharacterEquip[ServerData.party1_pos].weapon_2_code == ItemData.Instance._item_weapon[t].Code)
				{
					c_CharacterEquip[ServerData.party1_pos].w_atkspeed += ItemData.Instance._item_weapon[t].AtkSpeed;
					
					c_CharacterEquip[ServerData.party1_pos].w_statStr += ItemData.Instance._item_weapon[t].Stat_Str;
					c_CharacterEquip[ServerData.party1_pos].w_statDex += ItemData.Instance._item_weapon[t].Stat_Dex;
					c_CharacterEquip[ServerData.party1_pos].w_statInt += ItemData.Instance._item_weapon[t].Stat_Int;
					c_CharacterEquip[ServerData.party1_pos].w_statHp += ItemData.Instance._item_weapon[t].Stat_HP;
					c_CharacterEquip[ServerData.party1_pos].w_statDef += ItemData.Instance._item_weapon[t].Stat_Def;
					c_CharacterEquip[ServerData.party1_pos].w_statCtr += ItemData.Instance._item_weapon[t].Stat_Ctr;
					c_CharacterEquip[ServerData.party1_pos].w_statAcc += ItemData.Instance._item_weapon[t].Stat_Acc;
					c_CharacterEquip[ServerData.party1_pos].w_statDodge += ItemData.Instance._item_weapon[t].Stat_Dodge;
				}
			}
		}
		
		// Armor stats are assigned rather than added, so repeated calls need no reset, and if
		// several table rows carry the armor code the last one wins. Defence is not read from the
		// table, so a_statDef keeps the inventory value set above.
		for(int t = 0; t < ItemData.Instance._item_armor.Count; t++)
		{
			if(c_CharacterEquip[ServerData.party1_pos].armor_code == ItemData.Instance._item_armor[t].code)
			{
				// The table's power, agility, intellect, health, critical_hit, accuracy and
				// evasion map onto the Str, Dex, Int, Hp, Ctr, Acc and Dodge fields.
				c_CharacterEquip[ServerData.party1_pos].a_statStr = ItemData.Instance._item_armor[t].power;
				c_CharacterEquip[ServerData.party1_pos].a_statDex = ItemData.Instance._item_armor[t].agility;
				c_CharacterEquip[ServerData.party1_pos].a_statInt = ItemData.Instance._item_armor[t].intellect;
				c_CharacterEquip[ServerData.party1_pos].a_statHp = ItemData.Instance._item_armor[t].health;
				
				c_CharacterEquip[ServerData.party1_pos].a_statCtr = ItemData.Instance._item_armor[t].critical_hit;
				c_CharacterEquip[ServerData.party1_pos].a_statAcc = ItemData.Instance._item_armor[t].accuracy;
				c_CharacterEquip[ServerData.party1_pos].a_statDodge = ItemData.Instance._item_armor[t].evasion;
			}
		}
	}
	
	/// <summary>
	/// Clears the summed weapon stats of one slot before the weapon table is walked again.
	/// </summary>
	private void ResetWeaponStat(CharacterEquip equip)
	{
		// Only the summed weapon bonuses are cleared. Weapon codes, the attack range and all armor
		// fields survive, since those are copied or assigned rather than accumulated.
		equip.w_atkspeed = 0f;
		equip.w_statStr = 0f;
		equip.w_statDex = 0f;
		equip.w_statInt = 0f;
		equip.w_statHp = 0f;
		equip.w_statDef = 0f;
		equip.w_statCtr = 0f;
		equip.w_statAcc = 0f;
		equip.w_statDodge = 0f;
	}
	
	/// <summary>
	/// Same steps as Party1EquipChk, writing to the party2 slot; Set_character calls it for each
	/// inventory row right after the party1 check for that row.
	/// </summary>
	private void Party2EquipChk(int i)
	{
		if(BeginsData.Instance._inventorData._character[i].code == c_Character[ServerData.party2_pos].code)
		{
			if(!BeginsData.Instance._inventorData._character[i].weapon_1_code.Equals("-1"))
			{
				c_CharacterEquip[ServerData.party2_pos].weapon_1_code = BeginsData.Instance._inventorData._character[i].weapon_1_code;
				
				c_CharacterEquip[ServerData.party2_pos].w_minAtk = BeginsData.Instance._inventorData._character[i].MinAtk;
				c_CharacterEquip[ServerData.party2_pos].w_maxAtk = BeginsData.Instance._inventorData._character[i].MaxAtk;
			} else {
				c_CharacterEquip[ServerData.party2_pos].w_minAtk = 1f;
				c_CharacterEquip[ServerData.party2_pos].w_maxAtk = 1f;
			}
			
			if(!BeginsData.Instance._inventorData._character[i].weapon_2_code.Equals("-1"))
			{
				c_CharacterEquip[ServerData.party2_pos].weapon_2_code = BeginsData.Instance._inventorData._character[i].weapon_2_code;
			} 
			
			if(!BeginsData.Instance._inventorData._character[i].armor_code.Equals("-1"))
			{
				c_CharacterEquip[ServerData.party2_pos].armor_code = BeginsData.Instance._inventorData._character[i].armor_code;
				c_CharacterEquip[ServerData.party2_pos].a_statDef = BeginsData.Instance._inventorData._character[i].armor;
			}
			
		}
		
		// Cleared on every call for the same reason as in Party1EquipChk: the walk below runs once
		// per inventory row and adds with +=.
		ResetWeaponStat(c_CharacterEquip[ServerData.party2_pos]);
		for(int t = 0; t < ItemData.Instance._item_weapon.Count; t++)
		{
			if(c_CharacterEquip[ServerData.party2_pos].weapon_1_code == ItemData.Instance._item_weapon[t].Code)
			{
				c_CharacterEquip[ServerData.party2_pos].w_atkspeed += ItemData.Instance._item_weapon[t].AtkSpeed;
				
				c_CharacterEquip[ServerData.party2_pos].w_statStr += ItemData.Instance._item_weapon[t].Stat_Str;
				c_CharacterEquip[ServerData.party2_pos].w_statDex += ItemData.Instance._item_weapon[t].Stat_Dex;
				c_CharacterEquip[ServerData.party2_pos].w_statInt += ItemData.Instance._item_weapon[t].Stat_Int;
				c_CharacterEquip[ServerData.party2_pos].w_statHp += ItemData.Instance._item_weapon[t].Stat_HP;
				c_CharacterEquip[ServerData.party2_pos].w_statDef += ItemData.Instance._item_weapon[t].Stat_Def;
				c_CharacterEquip[ServerData.party2_pos].w_statCtr += ItemData.Instance._item_weapon[t].Stat_Ctr;
				c_CharacterEquip[ServerData.party2_pos].w_statAcc += ItemData.Instance._item_weapon[t].Stat_Acc;
				c_CharacterEquip[ServerData.party2_pos].w_statDodge += ItemData.Instance._item_weapon[t].Stat_Dodge;
			}
			
			// Equal codes in both weapon slots count once, which also skips the second slot when
			// both codes are null.
			if(c_CharacterEquip[ServerData.party2_pos].weapon_1_code != c_CharacterEquip[ServerData.party2_pos].weapon_2_code)
			{
				if(c_CharacterEquip[ServerData.party2_pos].weapon_2_code == ItemData.Instance._item_weapon[t].Code)
				{
					c_CharacterEquip[ServerData.party2_pos].w_atkspeed += ItemData.Instance._item_weapon[t].AtkSpeed;
					
					c_CharacterEquip[ServerData.party2_pos].w_statStr += ItemData.Instance._item_weapon[t].Stat_Str;
					c_CharacterEquip[ServerData.party2_pos].w_statDex += ItemData.Instance._item_weapon[t].Stat_Dex;
					c_CharacterEquip[ServerData.party2_pos].w_statInt += ItemData.Instance._item_weapon[t].Stat_Int;
					c_CharacterEquip[ServerData.party2_pos].w_statHp += ItemData.Instance._item_weapon[t].Stat_HP;
					c_CharacterEquip[ServerData.party2_pos].w_statDef += ItemData.Instance._item_weapon[t].Stat_Def;
					c_CharacterEquip[ServerData.party2_pos].w_statCtr += ItemData.Instance._item_weapon[t].Stat_Ctr;
					c_CharacterEquip[ServerData.party2_pos].w_statAcc += ItemData.Instance._item_weapon[t].Stat_Acc;
					c_CharacterEquip[ServerData.party2_pos].w_statDodge += ItemData.Instance._item_weapon[t].Stat_Dodge;
				}
			}
		}
		
		// Armor is looked up by assignment; the last matching table row wins and a_statDef stays
		// the inventory value.
		for(int t = 0; t < ItemData.Instance._item_armor.Count; t++)
		{
			if(c_CharacterEquip[ServerData.party2_pos].armor_code == ItemData.Instance._item_armor[t].code)
			{
				c_CharacterEquip[ServerData.party2_pos].a_statStr = ItemData.Instance._item_armor[t].power;
				c_CharacterEquip[ServerData.party2_pos].a_statDex = ItemData.Instance._item_armor[t].agility;
				c_CharacterEquip[ServerData.party2_pos].a_statInt = ItemData.Instance._item_armor[t].intellect;
				c_CharacterEquip[ServerData.party2_pos].a_statHp = ItemData.Instance._item_armor[t].health;
				
				c_CharacterEquip[ServerData.party2_pos].a_statCtr = ItemData.Instance._item_armor[t].critical_hit;
				c_CharacterEquip[ServerData.party2_pos].a_statAcc = ItemData.Instance._item_armor[t].accuracy;
				c_CharacterEquip[ServerData.party2_pos].a_statDodge = ItemData.Instance._item_armor[t].evasion;
			}
		}
	}
	
	/// <summary>
	/// Party3 counterpart of Party1EquipChk. It differs in the armor walk, which also checks the
	/// armor code of the inventory row being visited, not only the code already stored in the slot.
	/// </summary>
	private void Party3EquipChk(int i)
	{
		if(BeginsData.Instance._inventorData._character[i].code == c_Character[ServerData.party3_pos].code)
		{
			if(!BeginsData.Instance._inventorData._character[i].weapon_1_code.Equals("-1"))
			{
				c_CharacterEquip[ServerData.party3_pos].weapon_1_code = BeginsData.Instance._inventorData._character[i].weapon_1_code;
				c_CharacterEquip[ServerData.party3_pos].w_minAtk = BeginsData.Instance._inventorData._character[i].MinAtk;
				c_CharacterEquip[ServerData.party3_pos].w_maxAtk = BeginsData.Instance._inventorData._character[i].MaxAtk;
			} else {
				c_CharacterEquip[ServerData.party3_pos].w_minAtk = 1f;
				c_CharacterEquip[ServerData.party3_pos].w_maxAtk = 1f;
			}
			
			if(!BeginsData.Instance._inventorData._character[i].weapon_2_code.Equals("-1"))
			{
				c_CharacterEquip[ServerData.party3_pos].weapon_2_code = BeginsData.Instance._inventorData._character[i].weapon_2_code;
			} 
			
			if(!BeginsData.Instance._inventorData._character[i].armor_code.Equals("-1"))
			{
				c_CharacterEquip[ServerData.party3_pos].armor_code = BeginsData.Instance._inventorData._character[i].armor_code;
				c_CharacterEquip[ServerData.party3_pos].a_statDef = BeginsData.Instance._inventorData._character[i].armor;
			}
		}
		
		ResetWeaponStat(c_CharacterEquip[ServerData.party3_pos]);
		for(int t = 0; t < ItemData.Instance._item_weapon.Count; t++)
		{
			if(c_CharacterEquip[ServerData.party3_pos].weapon_1_code == ItemData.Instance._item_weapon[t].Code)
			{
				c_CharacterEquip[ServerData.party3_pos].w_atkspeed += ItemData.Instance._item_weapon[t].AtkSpeed;
				
				c_CharacterEquip[ServerData.party3_pos].w_statStr += ItemData.Instance._item_weapon[t].Stat_Str;
				c_CharacterEquip[ServerData.party3_pos].w_statDex += ItemData.Instance._item_weapon[t].Stat_Dex;
				c_CharacterEquip[ServerData.party3_pos].w_statInt += ItemData.Instance._item_weapon[t].Stat_Int;
				c_CharacterEquip[ServerData.party3_pos].w_statHp += ItemData.Instance._item_weapon[t].Stat_HP;
				c_CharacterEquip[ServerData.party3_pos].w_statDef += ItemData.Instance._item_weapon[t].Stat_Def;
				c_CharacterEquip[ServerData.party3_pos].w_statCtr += ItemData.Instance._item_weapon[t].Stat_Ctr;
				c_CharacterEquip[ServerData.party3_pos].w_statAcc += ItemData.Instance._item_weapon[t].Stat_Acc;
				c_CharacterEquip[ServerData.party3_pos].w_statDodge += ItemData.Instance._item_weapon[t].Stat_Dodge;
			}
			
			if(c_CharacterEquip[ServerData.party3_pos].weapon_1_code != c_CharacterEquip[ServerData.party3_pos].weapon_2_code)
			{
				if(c_CharacterEquip[ServerData.party3_pos].weapon_2_code == ItemData.Instance._item_weapon[t].Code)
				{
					c_CharacterEquip[ServerData.party3_pos].w_atkspeed += ItemData.Instance._item_weapon[t].AtkSpeed;
					
					c_CharacterEquip[ServerData.party3_pos].w_statStr += ItemData.Instance._item_weapon[t].Stat_Str;
					c_CharacterEquip[ServerData.party3_pos].w_statDex += ItemData.Instance._item_weapon[t].Stat_Dex;
					c_CharacterEquip[ServerData.party3_pos].w_statInt += ItemData.Instance._item_weapon[t].Stat_Int;
					c_CharacterEquip[ServerData.party3_pos].w_statHp += ItemData.Instance._item_weapon[t].Stat_HP;
					c_CharacterEquip[ServerData.party3_pos].w_statDef += ItemData.Instance._item_weapon[t].Stat_Def;
					c_CharacterEquip[ServerData.party3_pos].w_statCtr += ItemData.Instance._item_weapon[t].Stat_Ctr;
					c_CharacterEquip[ServerData.party3_pos].w_statAcc += ItemData.Instance._item_weapon[t].Stat_Acc;
					c_CharacterEquip[ServerData.party3_pos].w_statDodge += ItemData.Instance._item_weapon[t].Stat_Dodge;
				}
			}
		}
		
		for(int t = 0; t < ItemData.Instance._item_armor.Count; t++)
		{
			// Armor stats are copied only on a call whose inventory row i itself has an armor code
			// other than "-1". Because the copy is an assignment, calls made for rows whose
			// armor_code is "-1" leave the values from an earlier copy in place.
			if(!BeginsData.Instance._inventorData._character[i].armor_code.Equals("-1") && c_CharacterEquip[ServerData.party3_pos].armor_code == ItemData.Instance._item_armor[t].code)
			{
				c_CharacterEquip[ServerData.party3_pos].a_statStr = ItemData.Instance._item_armor[t].power;
				c_CharacterEquip[ServerData.party3_pos].a_statDex = ItemData.Instance._item_armor[t].agility;
				c_CharacterEquip[ServerData.party3_pos].a_statInt = ItemData.Instance._item_armor[t].intellect;
				c_CharacterEquip[ServerData.party3_pos].a_statHp = ItemData.Instance._item_armor[t].health;
				
				c_CharacterEquip[ServerData.party3_pos].a_statCtr = ItemData.Instance._item_armor[t].critical_hit;
				c_CharacterEquip[ServerData.party3_pos].a_statAcc = ItemData.Instance._item_armor[t].accuracy;
				c_CharacterEquip[ServerData.party3_pos].a_statDodge = ItemData.Instance._item_armor[t].evasion;
			}
		}
	}

	/// <summary>
	/// Adds the party1 slot's weapon and armor bonuses onto the base values from Party1Chk_ability;
	/// the body runs once for each ability row whose code equals _Sparty1. It has to follow the
	/// equipment pass, whose sums it reads, and the ability pass, which sets hat to 1 and def to 0.
	/// </summary>
	private void Party1AddStat(string _Sparty1, int i)
	{
		if(CharacterData.Instance._character_ability[i].code == _Sparty1) 
		{
			// hat starts at 1, so this replaces it with the weapon speed sum. Example: speeds 0.2
			// and 0.3 give w_atkspeed 0.5 and hat 0.5. A slot with no matched weapon has
			// w_atkspeed 0, and the guard keeps hat at 1 instead of zeroing it.
			if(c_CharacterEquip[ServerData.party1_pos].w_atkspeed > 0)
			{
				c_Character[ServerData.party1_pos].hat *= c_CharacterEquip[ServerData.party1_pos].w_atkspeed;	
			}
			// The equipment bonuses are floats but these stats are ints, so each bonus is
			// truncated toward zero before it is added. Example: str 10 with w_statStr 3.7 becomes
			// 13.
			c_Character[ServerData.party1_pos].str += (int)c_CharacterEquip[ServerData.party1_pos].w_statStr;
			c_Character[ServerData.party1_pos].dex += (int)c_CharacterEquip[ServerData.party1_pos].w_statDex;
			c_Character[ServerData.party1_pos].intel += (int)c_CharacterEquip[ServerData.party1_pos].w_statInt;
			
			// atk mirrors whichever of str, dex or intel the row's type1 names; for any other
			// type1 it keeps its earlier value. It is refreshed here because the weapon bonus has
			// just changed the stat it copies.
			if(CharacterData.Instance._character_ability[i].type1 == "power")
			{
				c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].str;
			} else if(CharacterData.Instance._character_ability[i].type1 == "agility")
			{
				c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].dex;
			} else if(CharacterData.Instance._character_ability[i].type1 == "intellect")
			{
				c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].intel;
			}
			// The remaining weapon bonuses are added without truncation because these fields are
			// floats.
			c_Character[ServerData.party1_pos].hp += c_CharacterEquip[ServerData.party1_pos].w_statHp;
			c_Character[ServerData.party1_pos].def += c_CharacterEquip[ServerData.party1_pos].w_statDef;
			c_Character[ServerData.party1_pos].cri += c_CharacterEquip[ServerData.party1_pos].w_statCtr;
			c_Character[ServerData.party1_pos].accuracy += c_CharacterEquip[ServerData.party1_pos].w_statAcc;
			c_Character[ServerData.party1_pos].evade += c_CharacterEquip[ServerData.party1_pos].w_statDodge;

			// Armor bonuses follow the same rules as weapon bonuses, again truncated for the three
			// int stats. Continuing the example, str 13 with a_statStr 2.9 becomes 15.
			c_Character[ServerData.party1_pos].str += (int)c_CharacterEquip[ServerData.party1_pos].a_statStr;
			c_Character[ServerData.party1_pos].dex += (int)c_CharacterEquip[ServerData.party1_pos].a_statDex;
			c_Character[ServerData.party1_pos].intel += (int)c_CharacterEquip[ServerData.party1_pos].a_statInt;
			
			// atk is copied again so that it includes the armor bonus; with type1 "power" the
			// example above ends at atk 15. Without this second copy atk would trail str by the
			// armor bonus.
			if(CharacterData.Instance._character_ability[i].type1 == "power")
			{
				c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].str;
			} else if(CharacterData.Instance._character_ability[i].type1 == "agility")
			{
				c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].dex;
			} else if(CharacterData.Instance._character_ability[i].type1 == "intellect")
			{
				c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].intel;
			}
			c_Character[ServerData.party1_pos].hp += c_CharacterEquip[ServerData.party1_pos].a_statHp;
			// def starts at 0, so the final defence is w_statDef from the weapon table plus
			// a_statDef from the inventory armor value. Example: 4 plus 10 gives def 14.
			c_Character[ServerData.party1_pos].def += c_CharacterEquip[ServerData.party1_pos].a_statDef;
			c_Character[ServerData.party1_pos].cri += c_CharacterEquip[ServerData.party1_pos].a_statCtr;
			c_Character[ServerData.party1_pos].accuracy += c_CharacterEquip[ServerData.party1_pos].a_statAcc;
			c_Character[ServerData.party1_pos].evade += c_CharacterEquip[ServerData.party1_pos].a_statDodge;
		}		
	}
	
	/// <summary>
	/// Party2 counterpart of Party1AddStat with the same arithmetic, applied to the party2_pos
	/// slot.
	/// </summary>
	private void Party2AddStat(string _Sparty2, int i)
	{
		if(CharacterData.Instance._character_ability[i].code == _Sparty2) 
		{
			if(c_CharacterEquip[ServerData.party2_pos].w_atkspeed > 0)
			{
				c_Character[ServerData.party2_pos].hat *= c_CharacterEquip[ServerData.party2_pos].w_atkspeed;	
			}
			c_Character[ServerData.party2_pos].str += (int)c_CharacterEquip[ServerData.party2_pos].w_statStr;
			c_Character[ServerData.party2_pos].dex += (int)c_CharacterEquip[ServerData.party2_pos].w_statDex;
			c_Character[ServerData.party2_pos].intel += (int)c_CharacterEquip[ServerData.party2_pos].w_statInt;
			
			if(CharacterData.Instance._character_ability[i].type1 == "power")
			{
				c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].str;
			} else if(CharacterData.Instance._character_ability[i].type1 == "agility")
			{
				c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].dex;
			} else if(CharacterData.Instance._character_ability[i].type1 == "intellect")
			{
				c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].intel;
			}
			c_Character[ServerData.party2_pos].hp += c_CharacterEquip[ServerData.party2_pos].w_statHp;
			c_Character[ServerData.party2_pos].def += c_CharacterEquip[ServerData.party2_pos].w_statDef;
			c_Character[ServerData.party2_pos].cri += c_CharacterEquip[ServerData.party2_pos].w_statCtr;
			c_Character[ServerData.party2_pos].accuracy += c_CharacterEquip[ServerData.party2_pos].w_statAcc;
			c_Character[ServerData.party2_pos].evade += c_CharacterEquip[ServerData.party2_pos].w_statDodge;
			
			c_Character[ServerData.party2_pos].str += (int)c_CharacterEquip[ServerData.party2_pos].a_statStr;
			c_Character[ServerData.party2_pos].dex += (int)c_CharacterEquip[ServerData.party2_pos].a_statDex;
			c_Character[ServerData.party2_pos].intel += (int)c_CharacterEquip[ServerData.party2_pos].a_statInt;
			
			if(CharacterData.Instance._character_ability[i].type1 == "power")
			{
				c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].str;
			} else if(CharacterData.Instance._character_ability[i].type1 == "agility")
			{
				c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].dex;
			} else if(CharacterData.Instance._character_ability[i].type1 == "intellect")
			{
				c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].intel;
			}
			c_Character[ServerData.party2_pos].hp += c_CharacterEquip[ServerData.party2_pos].a_statHp;
			c_Character[ServerData.party2_pos].def += c_CharacterEquip[ServerData.party2_pos].a_statDef;
			c_Character[ServerData.party2_pos].cri += c_CharacterEquip[ServerData.party2_pos].a_statCtr;
			c_Character[ServerData.party2_pos].accuracy += c_CharacterEquip[ServerData.party2_pos].a_statAcc;
			c_Character[ServerData.party2_pos].evade += c_CharacterEquip[ServerData.party2_pos].a_statDodge;
		}		
	}
	
	/// <summary>
	/// Party3 counterpart of Party1AddStat; its armor bonuses are whatever Party3EquipChk left
	/// after its stricter armor copy.
	/// </summary>
	private void Party3AddStat(string _Sparty3, int i)
	{
		if(CharacterData.Instance._character_ability[i].code == _Sparty3) 
		{
			if(c_CharacterEquip[ServerData.party3_pos].w_atkspeed > 0)
			{
				c_Character[ServerData.party3_pos].hat *= c_CharacterEquip[ServerData.party3_pos].w_atkspeed;	
			}
			
			c_Character[ServerData.party3_pos].str += (int)c_CharacterEquip[ServerData.party3_pos].w_statStr;
			c_Character[ServerData.party3_pos].dex += (int)c_CharacterEquip[ServerData.party3_pos].w_statDex;
			c_Character[ServerData.party3_pos].intel += (int)c_CharacterEquip[ServerData.party3_pos].w_statInt;
			
			if(CharacterData.Instance._character_ability[i].type1 == "power")
			{
				c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].str;
			} else if(CharacterData.Instance._character_ability[i].type1 == "agility")
			{
				c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].dex;
			} else if(CharacterData.Instance._character_ability[i].type1 == "intellect")
			{
				c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].intel;
			}
			c_Character[ServerData.party3_pos].hp += c_CharacterEquip[ServerData.party3_pos].w_statHp;
			c_Character[ServerData.party3_pos].def += c_CharacterEquip[ServerData.party3_pos].w_statDef;
			c_Character[ServerData.party3_pos].cri += c_CharacterEquip[ServerData.party3_pos].w_statCtr;
			c_Character[ServerData.party3_pos].accuracy += c_CharacterEquip[ServerData.party3_pos].w_statAcc;
			c_Character[ServerData.party3_pos].evade += c_CharacterEquip[ServerData.party3_pos].w_statDodge;
			
			
			c_Character[ServerData.party3_pos].str += (int)c_CharacterEquip[ServerData.party3_pos].a_statStr;
			c_Character[ServerData.party3_pos].dex += (int)c_CharacterEquip[ServerData.party3_pos].a_statDex;
			c_Character[ServerData.party3_pos].intel += (int)c_CharacterEquip[ServerData.party3_pos].a_statInt;
			
			if(CharacterData.Instance._character_ability[i].type1 == "power")
			{
				c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].str;
			} else if(CharacterData.Instance._character_ability[i].type1 == "agility")
			{
				c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].dex;
			} else if(CharacterData.Instance._character_ability[i].type1 == "intellect")
			{
				c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].intel;
			}
			c_Character[ServerData.party3_pos].hp += c_CharacterEquip[ServerData.party3_pos].a_statHp;
			c_Character[ServerData.party3_pos].def += c_CharacterEquip[ServerData.party3_pos].a_statDef;
			c_Character[ServerData.party3_pos].cri += c_CharacterEquip[ServerData.party3_pos].a_statCtr;
			c_Character[ServerData.party3_pos].accuracy += c_CharacterEquip[ServerData.party3_pos].a_statAcc;
			c_Character[ServerData.party3_pos].evade += c_CharacterEquip[ServerData.party3_pos].a_statDodge;
		}		
	}
	
	/// <summary>
	/// Returns one base stat for a character at its inventory level: the ability row's base value
	/// plus a per-level step for every level above 1. "power", "agility" and "intellect" use
	/// level_stat, "health" uses level_health, and any other type string returns 0.
	/// </summary>
	private int CharLvstat(string charcode, int index, string type)
	{
		int stat = 0;
		int lv = 1;

		// Scans the whole inventory; if the code appears more than once, the last row's level is
		// used, and a character missing from the inventory is treated as level 1.
		for(int i = 0; i < BeginsData.Instance._inventorData._character.Count; i++)
		{
			if(charcode == BeginsData.Instance._inventorData._character[i].code)
			{
				lv = BeginsData.Instance._inventorData._character[i].lv;
			}
		}
		
		// Base values come from ability row index, which the caller has already matched to
		// charcode; charcode itself is used only for the level lookup.
		int _power = CharacterData.Instance._character_ability[index].power;
		int _agility = CharacterData.Instance._character_ability[index].agility;
		int _intellect = CharacterData.Instance._character_ability[index].intellect;
		
		int _health = CharacterData.Instance._character_ability[index].health;
		
		int _lvStat = CharacterData.Instance._character_ability[index].level_stat;
		int _lvHealth = CharacterData.Instance._character_ability[index].level_health;
		
		// Both steps are scaled even though each call returns only one stat. Example: level_stat 3
		// at lv 5 becomes 3 × 4 = 12. At lv 1 or below the scaled step is not used and the base
		// value is returned unchanged.
		if(lv > 1)
		{
			_lvStat = _lvStat * (lv - 1);
			_lvHealth = _lvHealth * (lv - 1);
		}
		
		// Example: power 12, level_stat 3 and lv 5 return 12 + 12 = 24.
		if("power" == type)
		{
			if(lv > 1)
			{
				_power += _lvStat;
			}
			stat = _power;
			return stat;
		}
		
		if("agility" == type)
		{
			if(lv > 1)
			{
				_agility += _lvStat;
			}
			stat = _agility;
			return stat;
		}
		
		if("intellect" == type)
		{
			if(lv > 1)
			{
				_intellect += _lvStat;
			}
			stat = _intellect;
			return stat;
		}
		
		// Health has its own per-level step. Example: health 100, level_health 20 and lv 5 return
		// 100 + 80 = 180.
		if("health" == type)
		{
			if(lv > 1)
			{
				_health += _lvHealth;
			}
			stat = _health;
			return stat;
		}
		
		// Reached only for an unknown type string, which yields 0.
		return stat;
	}
	
	/// <summary>
	/// Sets the party1 slot's identity and base stats from ability row i when its code matches
	/// _Sparty1. Every field here is assigned, which gives the AddStat pass a known starting point;
	/// rows for other codes leave the slot untouched.
	/// </summary>
	private void Party1Chk_ability(string _Sparty1, int i)
	{
		if(CharacterData.Instance._character_ability[i].code == _Sparty1) 
		{
			c_Character[ServerData.party1_pos].name = 	CharacterData.Instance._character_ability[i].name;
			c_Character[ServerData.party1_pos].code = CharacterData.Instance._character_ability[i].code;
			c_Character[ServerData.party1_pos].MainStat = CharacterData.Instance._character_ability[i].type1;
			c_Character[ServerData.party1_pos].CharType = CharacterData.Instance._character_ability[i].type2;
			
			// Each CharLvstat call rescans the whole inventory for the level, so these three stats
			// and hp cost one inventory scan each.
			c_Character[ServerData.party1_pos].str = CharLvstat(_Sparty1, i, "power");
			c_Character[ServerData.party1_pos].dex = CharLvstat(_Sparty1, i, "agility");
			c_Character[ServerData.party1_pos].intel = CharLvstat(_Sparty1, i, "intellect");
			
			// Before any equipment, atk equals the main stat named by type1; a type1 other than
			// the three listed leaves atk at its previous value, 0 on a fresh slot.
			if(CharacterData.Instance._character_ability[i].type1 == "power")
			{
				c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].str;
			} else if(CharacterData.Instance._character_ability[i].type1 == "agility")
			{
				c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].dex;
			} else if(CharacterData.Instance._character_ability[i].type1 == "intellect")
			{
				c_Character[ServerData.party1_pos].atk = c_Character[ServerData.party1_pos].intel;
			}
			
			// evade, cri and accuracy are not scaled by level; they come straight from the ability
			// row.
			c_Character[ServerData.party1_pos].evade = CharacterData.Instance._character_ability[i].evasion;
			c_Character[ServerData.party1_pos].cri = CharacterData.Instance._character_ability[i].critical_hit;
			c_Character[ServerData.party1_pos].hp = CharLvstat(_Sparty1, i, "health");
			// def gets 0 and hat gets 1 as starting values for the AddStat pass, which adds to def
			// and multiplies hat; left at the field default of 0, hat would stay 0 after that
			// multiply.
			c_Character[ServerData.party1_pos].def = 0f;
			c_Character[ServerData.party1_pos].hat = 1f;
			c_Character[ServerData.party1_pos].accuracy = CharacterData.Instance._character_ability[i].accuracy;
		}									 						
	}
	
	/// <summary>
	/// Party2 counterpart of Party1Chk_ability; it fills the same fields, with MainStat and
	/// CharType assigned in the other order.
	/// </summary>
	private void Party2Chk_ability(string _Sparty2, int i)
	{
		if(CharacterData.Instance._character_ability[i].code == _Sparty2) 
		{
			c_Character[ServerData.party2_pos].name = CharacterData.Instance._character_ability[i].name;
			c_Character[ServerData.party2_pos].code = CharacterData.Instance._character_ability[i].code;
			c_Character[ServerData.party2_pos].CharType = CharacterData.Instance._character_ability[i].type2;
			c_Character[ServerData.party2_pos].MainStat = CharacterData.Instance._character_ability[i].type1;
			
			c_Character[ServerData.party2_pos].str = CharLvstat(_Sparty2, i, "power");
			c_Character[ServerData.party2_pos].dex = CharLvstat(_Sparty2, i, "agility");
			c_Character[ServerData.party2_pos].intel = CharLvstat(_Sparty2, i, "intellect");
			
			if(CharacterData.Instance._character_ability[i].type1 == "power")
			{
				c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].str;
			} else if(CharacterData.Instance._character_ability[i].type1 == "agility")
			{
				c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].dex;
			} else if(CharacterData.Instance._character_ability[i].type1 == "intellect")
			{
				c_Character[ServerData.party2_pos].atk = c_Character[ServerData.party2_pos].intel;
			}
			
			c_Character[ServerData.party2_pos].evade = CharacterData.Instance._character_ability[i].evasion;
			c_Character[ServerData.party2_pos].cri = CharacterData.Instance._character_ability[i].critical_hit;
			c_Character[ServerData.party2_pos].hp = CharLvstat(_Sparty2, i, "health");
			c_Character[ServerData.party2_pos].def = 0f;
			c_Character[ServerData.party2_pos].hat = 1f;
			c_Character[ServerData.party2_pos].accuracy = CharacterData.Instance._character_ability[i].accuracy;
		}									 						
	}
	
	/// <summary>
	/// Party3 counterpart of Party1Chk_ability, writing to the party3_pos slot.
	/// </summary>
	private void Party3Chk_ability(string _Sparty3, int i)
	{
		if(CharacterData.Instance._character_ability[i].code == _Sparty3) 
		{
			c_Character[ServerData.party3_pos].name = CharacterData.Instance._character_ability[i].name;
			c_Character[ServerData.party3_pos].code = CharacterData.Instance._character_ability[i].code;
			c_Character[ServerData.party3_pos].CharType = CharacterData.Instance._character_ability[i].type2;
			c_Character[ServerData.party3_pos].MainStat = CharacterData.Instance._character_ability[i].type1;
			
			c_Character[ServerData.party3_pos].str = CharLvstat(_Sparty3, i, "power");
			c_Character[ServerData.party3_pos].dex = CharLvstat(_Sparty3, i, "agility");
			c_Character[ServerData.party3_pos].intel = CharLvstat(_Sparty3, i, "intellect");
			
			if(CharacterData.Instance._character_ability[i].type1 == "power")
			{
				c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].str;
			} else if(CharacterData.Instance._character_ability[i].type1 == "agility")
			{
				c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].dex;
			} else if(CharacterData.Instance._character_ability[i].type1 == "intellect")
			{
				c_Character[ServerData.party3_pos].atk = c_Character[ServerData.party3_pos].intel;
			}
			
			c_Character[ServerData.party3_pos].evade = CharacterData.Instance._character_ability[i].evasion;
			c_Character[ServerData.party3_pos].cri = CharacterData.Instance._character_ability[i].critical_hit;
			c_Character[ServerData.party3_pos].hp = CharLvstat(_Sparty3, i, "health");
			c_Character[ServerData.party3_pos].def = 0f;
			c_Character[ServerData.party3_pos].hat = 1f;

			c_Character[ServerData.party3_pos].accuracy = CharacterData.Instance._character_ability[i].accuracy;
		}									 						
	}

	/// <summary>
	/// Fills the party1 slot's attack and skill values from skill row i when its code matches
	/// _Sparty1. The row's type1 picks a field group: "평타1", "평타2" and "평타3" fill NomalAtk1 to
	/// NomalAtk3, "액티브1" and "액티브2" fill the _0 and _1 fields, and "궁극기" fills the _ex fields. A
	/// row with any other type1 is ignored, and a later row with the same type1 overwrites an
	/// earlier one.
	/// </summary>
	private void Party1Chk_skill(string _Sparty1, int i)
	{
		if(CharacterData.Instance._character_skill[i].code == _Sparty1) 
		{
			if(CharacterData.Instance._character_skill[i].type1 == "평타1")
			{
				// damage is stored divided by 100 as a multiplier; example: damage 150 gives
				// NomalAtk1 1.5.
				c_Character[ServerData.party1_pos].NomalAtk1 = CharacterData.Instance._character_skill[i].damage / 100f;
				c_Character[ServerData.party1_pos].NomalAtk1Type = CharacterData.Instance._character_skill[i].damage_type;
				c_Character[ServerData.party1_pos].NomalAtk1_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
				// damage_type lands in NomalAtk1Type and damage_debuff in NomalAtkType1, two
				// similarly named fields that both keep their default of -1 until a row of this
				// type is read.
				c_Character[ServerData.party1_pos].NomalAtkType1 = CharacterData.Instance._character_skill[i].damage_debuff;
				c_Character[ServerData.party1_pos].Add_Condition1 = CharacterData.Instance._character_skill[i].damage_debuff_value;
			}

			if(CharacterData.Instance._character_skill[i].type1 == "평타2")
			{
				c_Character[ServerData.party1_pos].NomalAtk2 = CharacterData.Instance._character_skill[i].damage / 100f;
				c_Character[ServerData.party1_pos].NomalAtk2Type = CharacterData.Instance._character_skill[i].damage_type;
				c_Character[ServerData.party1_pos].NomalAtk2_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
				c_Character[ServerData.party1_pos].NomalAtkType2 = CharacterData.Instance._character_skill[i].damage_debuff;
				c_Character[ServerData.party1_pos].Add_Condition2 = CharacterData.Instance._character_skill[i].damage_debuff_value;
			}
			
			if(CharacterData.Instance._character_skill[i].type1 == "평타3")
			{
				c_Character[ServerData.party1_pos].NomalAtk3 = CharacterData.Instance._character_skill[i].damage / 100f;
				c_Character[ServerData.party1_pos].NomalAtk3Type = CharacterData.Instance._character_skill[i].damage_type;
				c_Character[ServerData.party1_pos].NomalAtk3_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
				c_Character[ServerData.party1_pos].NomalAtkType3 = CharacterData.Instance._character_skill[i].damage_debuff;
				c_Character[ServerData.party1_pos].Add_Condition3 = CharacterData.Instance._character_skill[i].damage_debuff_value;
			}
			
			if(CharacterData.Instance._character_skill[i].type1 == "액티브1")
			{
				c_Character[ServerData.party1_pos].Skill_0 = CharacterData.Instance._character_skill[i].skil_code;
				// Damage takes precedence over recovery. Example: damage 0 with recovery 80 gives
				// SkillPower_0 0.8, while damage 120 with recovery 80 gives 1.2. When neither is
				// positive, SkillPower_0 keeps its previous value, 0 on a fresh slot.
				if(CharacterData.Instance._character_skill[i].damage > 0)
				{
					c_Character[ServerData.party1_pos].SkillPower_0 = CharacterData.Instance._character_skill[i].damage / 100f;
				} else if(CharacterData.Instance._character_skill[i].recovery > 0)
				{
					c_Character[ServerData.party1_pos].SkillPower_0 = CharacterData.Instance._character_skill[i].recovery / 100f;
				}
				// Skill0_FeverGauge and SkillCollTime_0 receive the same values as
				// eventuality_gauge_0 and reuse_time_0 below, so readers of either field see the
				// same number.
				c_Character[ServerData.party1_pos].Skill0_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
				c_Character[ServerData.party1_pos].SkillCollTime_0 = CharacterData.Instance._character_skill[i].reuse_time;
				c_Character[ServerData.party1_pos].Skill_0_Type = CharacterData.Instance._character_skill[i].type2;
				
				// The remaining skill columns are copied one to one into the _0 fields; recovery
				// is kept in its undivided form here.
				c_Character[ServerData.party1_pos].damagedebuff_0 = CharacterData.Instance._character_skill[i].damage_debuff;
				c_Character[ServerData.party1_pos].damagedebuffvalue_0 = CharacterData.Instance._character_skill[i].damage_debuff_value;
				c_Character[ServerData.party1_pos].recovery_0 = CharacterData.Instance._character_skill[i].recovery;
				c_Character[ServerData.party1_pos].damage_type_0 = CharacterData.Instance._character_skill[i].damage_type;
				c_Character[ServerData.party1_pos].recovery_type_0 = CharacterData.Instance._character_skill[i].recovery_type;
				c_Character[ServerData.party1_pos].reuse_time_0 = CharacterData.Instance._character_skill[i].reuse_time;
				c_Character[ServerData.party1_pos].eventuality_gauge_0 = CharacterData.Instance._character_skill[i].eventuality_gauge;
				c_Character[ServerData.party1_pos].debuff_0 = CharacterData.Instance._character_skill[i].debuff;
				c_Character[ServerData.party1_pos].debuff_percentage_0 = CharacterData.Instance._character_skill[i].debuff_percentage;
				c_Character[ServerData.party1_pos].debuff_time_0 = CharacterData.Instance._character_skill[i].debuff_time;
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
			
			if(CharacterData.Instance._character_skill[i].type1 == "액티브2")
			{
				c_Character[ServerData.party1_pos].Skill_1 = CharacterData.Instance._character_skill[i].skil_code;
				if(CharacterData.Instance._character_skill[i].damage > 0)
				{
					c_Character[ServerData.party1_pos].SkillPower_1 = CharacterData.Instance._character_skill[i].damage / 100f;
				} else if(CharacterData.Instance._character_skill[i].recovery > 0)
				{
					c_Character[ServerData.party1_pos].SkillPower_1 = CharacterData.Instance._character_skill[i].recovery / 100f;
				}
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
			
			// The ultimate fills Ex_Skill and Ex_SkillPower with the same damage-before-recovery
			// rule, but unlike the two active skills it has no separate fever gauge or cooldown
			// field; those values go only to eventuality_gauge_ex and reuse_time_ex.
			if(CharacterData.Instance._character_skill[i].type1 == "궁극기")
			{
				c_Character[ServerData.party1_pos].Ex_Skill = CharacterData.Instance._character_skill[i].skil_code;
				if(CharacterData.Instance._character_skill[i].damage > 0)
				{
					c_Character[ServerData.party1_pos].Ex_SkillPower = CharacterData.Instance._character_skill[i].damage / 100f;
				} else if(CharacterData.Instance._character_skill[i].recovery > 0)
				{
					c_Character[ServerData.party1_pos].Ex_SkillPower = CharacterData.Instance._character_skill[i].recovery / 100f;
				}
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
	/// Party2 counterpart of Party1Chk_skill, writing to the party2_pos slot; the parameter keeps
	/// the name _Sparty1 but receives ServerData.party2.
	/// </summary>
	private void Party2Chk_skill(string _Sparty1, int i)
	{
		if(CharacterData.Instance._character_skill[i].code == _Sparty1) 
		{
			if(CharacterData.Instance._character_skill[i].type1 == "평타1")
			{
				c_Character[ServerData.party2_pos].NomalAtk1 = CharacterData.Instance._character_skill[i].damage / 100f;
				c_Character[ServerData.party2_pos].NomalAtk1Type = CharacterData.Instance._character_skill[i].damage_type;
				c_Character[ServerData.party2_pos].NomalAtk1_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
				c_Character[ServerData.party2_pos].NomalAtkType1 = CharacterData.Instance._character_skill[i].damage_debuff;
				c_Character[ServerData.party2_pos].Add_Condition1 = CharacterData.Instance._character_skill[i].damage_debuff_value;
			}

			if(CharacterData.Instance._character_skill[i].type1 == "평타2")
			{
				c_Character[ServerData.party2_pos].NomalAtk2 = CharacterData.Instance._character_skill[i].damage / 100f;
				c_Character[ServerData.party2_pos].NomalAtk2Type = CharacterData.Instance._character_skill[i].damage_type;
				c_Character[ServerData.party2_pos].NomalAtk2_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
				c_Character[ServerData.party2_pos].NomalAtkType2 = CharacterData.Instance._character_skill[i].damage_debuff;
				c_Character[ServerData.party2_pos].Add_Condition2 = CharacterData.Instance._character_skill[i].damage_debuff_value;
			}
			
			if(CharacterData.Instance._character_skill[i].type1 == "평타3")
			{
				c_Character[ServerData.party2_pos].NomalAtk3 = CharacterData.Instance._character_skill[i].damage / 100f;
				c_Character[ServerData.party2_pos].NomalAtk3Type = CharacterData.Instance._character_skill[i].damage_type;
				c_Character[ServerData.party2_pos].NomalAtk3_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
				c_Character[ServerData.party2_pos].NomalAtkType3 = CharacterData.Instance._character_skill[i].damage_debuff;
				c_Character[ServerData.party2_pos].Add_Condition3 = CharacterData.Instance._character_skill[i].damage_debuff_value;
			}
			
			if(CharacterData.Instance._character_skill[i].type1 == "액티브1")
			{
				c_Character[ServerData.party2_pos].Skill_0 = CharacterData.Instance._character_skill[i].skil_code;
				if(CharacterData.Instance._character_skill[i].damage > 0)
				{
					c_Character[ServerData.party2_pos].SkillPower_0 = CharacterData.Instance._character_skill[i].damage / 100f;
				} else if(CharacterData.Instance._character_skill[i].recovery > 0)
				{
					c_Character[ServerData.party2_pos].SkillPower_0 = CharacterData.Instance._character_skill[i].recovery / 100f;
				}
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
			
			if(CharacterData.Instance._character_skill[i].type1 == "액티브2")
			{
				c_Character[ServerData.party2_pos].Skill_1 = CharacterData.Instance._character_skill[i].skil_code;
				if(CharacterData.Instance._character_skill[i].damage > 0)
				{
					c_Character[ServerData.party2_pos].SkillPower_1 = CharacterData.Instance._character_skill[i].damage / 100f;
				} else if(CharacterData.Instance._character_skill[i].recovery > 0)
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
			
			if(CharacterData.Instance._character_skill[i].type1 == "궁극기")
			{
				c_Character[ServerData.party2_pos].Ex_Skill = CharacterData.Instance._character_skill[i].skil_code;
				if(CharacterData.Instance._character_skill[i].damage > 0)
				{
					c_Character[ServerData.party2_pos].Ex_SkillPower = CharacterData.Instance._character_skill[i].damage / 100f;
				} else if(CharacterData.Instance._character_skill[i].recovery > 0)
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
	/// Party3 counterpart of Party1Chk_skill, writing to the party3_pos slot; the parameter named
	/// _Sparty1 receives ServerData.party3.
	/// </summary>
	private void Party3Chk_skill(string _Sparty1, int i)
	{
		if(CharacterData.Instance._character_skill[i].code == _Sparty1) 
		{
			if(CharacterData.Instance._character_skill[i].type1 == "평타1")
			{
				c_Character[ServerData.party3_pos].NomalAtk1 = CharacterData.Instance._character_skill[i].damage / 100f;
				c_Character[ServerData.party3_pos].NomalAtk1Type = CharacterData.Instance._character_skill[i].damage_type;
				c_Character[ServerData.party3_pos].NomalAtk1_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
				c_Character[ServerData.party3_pos].NomalAtkType1 = CharacterData.Instance._character_skill[i].damage_debuff;
				c_Character[ServerData.party3_pos].Add_Condition1 = CharacterData.Instance._character_skill[i].damage_debuff_value;
			}

			if(CharacterData.Instance._character_skill[i].type1 == "평타2")
			{
				c_Character[ServerData.party3_pos].NomalAtk2 = CharacterData.Instance._character_skill[i].damage / 100f;
				c_Character[ServerData.party3_pos].NomalAtk2Type = CharacterData.Instance._character_skill[i].damage_type;
				c_Character[ServerData.party3_pos].NomalAtk2_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
				c_Character[ServerData.party3_pos].NomalAtkType2 = CharacterData.Instance._character_skill[i].damage_debuff;
				c_Character[ServerData.party3_pos].Add_Condition2 = CharacterData.Instance._character_skill[i].damage_debuff_value;
			}
			
			if(CharacterData.Instance._character_skill[i].type1 == "평타3")
			{
				c_Character[ServerData.party3_pos].NomalAtk3 = CharacterData.Instance._character_skill[i].damage / 100f;
				c_Character[ServerData.party3_pos].NomalAtk3Type = CharacterData.Instance._character_skill[i].damage_type;
				c_Character[ServerData.party3_pos].NomalAtk3_FeverGauge = CharacterData.Instance._character_skill[i].eventuality_gauge;
				c_Character[ServerData.party3_pos].NomalAtkType3 = CharacterData.Instance._character_skill[i].damage_debuff;
				c_Character[ServerData.party3_pos].Add_Condition3 = CharacterData.Instance._character_skill[i].damage_debuff_value;
			}
			
			if(CharacterData.Instance._character_skill[i].type1 == "액티브1")
			{
				c_Character[ServerData.party3_pos].Skill_0 = CharacterData.Instance._character_skill[i].skil_code;
				if(CharacterData.Instance._character_skill[i].damage > 0)
				{
					c_Character[ServerData.party3_pos].SkillPower_0 = CharacterData.Instance._character_skill[i].damage / 100f;
				} else if(CharacterData.Instance._character_skill[i].recovery > 0)
				{
					c_Character[ServerData.party3_pos].SkillPower_0 = CharacterData.Instance._character_skill[i].recovery / 100f;
				}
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
			
			if(CharacterData.Instance._character_skill[i].type1 == "액티브2")
			{
				c_Character[ServerData.party3_pos].Skill_1 = CharacterData.Instance._character_skill[i].skil_code;
				if(CharacterData.Instance._character_skill[i].damage > 0)
				{
					c_Character[ServerData.party3_pos].SkillPower_1 = CharacterData.Instance._character_skill[i].damage / 100f;
				} else if(CharacterData.Instance._character_skill[i].recovery > 0)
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
			
			if(CharacterData.Instance._character_skill[i].type1 == "궁극기")
			{
				c_Character[ServerData.party3_pos].Ex_Skill = CharacterData.Instance._character_skill[i].skil_code;
				if(CharacterData.Instance._character_skill[i].damage > 0)
				{
					c_Character[ServerData.party3_pos].Ex_SkillPower = CharacterData.Instance._character_skill[i].damage / 100f;
				} else if(CharacterData.Instance._character_skill[i].recovery > 0)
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
	/// The equipment pass links inventory rows through the code the ability pass wrote, and the
	/// final pass reads the sums the equipment pass left, so those three loops have to keep their
	/// order. The presentation step at the end reads hat after the final pass has set it.
	/// </summary>
	private void Set_character()
	{
		// Fresh objects are created on every call, so calling Init again discards all earlier
		// values instead of stacking bonuses on them.
		c_Character[0] = new NewCharacterMgr.Character();
		c_Character[1] = new NewCharacterMgr.Character();
		c_Character[2] = new NewCharacterMgr.Character();
		c_Character[3] = new NewCharacterMgr.Character();
		c_Character[4] = new NewCharacterMgr.Character();
		c_Character[5] = new NewCharacterMgr.Character();
		c_CharacterEquip[0] = new NewCharacterMgr.CharacterEquip();
		c_CharacterEquip[1] = new NewCharacterMgr.CharacterEquip();
		c_CharacterEquip[2] = new NewCharacterMgr.CharacterEquip();
		c_CharacterEquip[3] = new NewCharacterMgr.CharacterEquip();
		c_CharacterEquip[4] = new NewCharacterMgr.CharacterEquip();
		c_CharacterEquip[5] = new NewCharacterMgr.CharacterEquip();

		// Each loop walks its table once and offers every row to all three party checks, which
		// filter by code themselves; in this loop the row order matters only when several ability
		// rows share a code, and then the last one wins.
		for(int i =0; i < CharacterData.Instance._character_ability.Count; i++)
		{
			// An empty party code means that member is absent: none of its party methods run in
			// any pass, and its presentation block below is skipped.
			if(!ServerData.party1.Equals(string.Empty))
			{
				Party1Chk_ability(ServerData.party1, i);
			}
			
			if(!ServerData.party2.Equals(string.Empty))
			{
				Party2Chk_ability(ServerData.party2, i);
			}
			
			if(!ServerData.party3.Equals(string.Empty))
			{
				Party3Chk_ability(ServerData.party3, i);
			}
		}
		
		// The skill checks match rows by the ServerData code directly and touch no field that
		// another pass writes, so this loop's place in the order does not affect the results.
		for(int i =0; i < CharacterData.Instance._character_skill.Count; i++)
		{
			if(!ServerData.party1.Equals(string.Empty))
			{
				Party1Chk_skill(ServerData.party1, i);
			}
			
			if(!ServerData.party2.Equals(string.Empty))
			{
				Party2Chk_skill(ServerData.party2, i);
			}
			
			if(!ServerData.party3.Equals(string.Empty))
			{
				Party3Chk_skill(ServerData.party3, i);
			}
		}
		
		// Looped over inventory rows, not ability rows; each EquipChk call recomputes the weapon
		// sums, and the values left after the last row are the ones the next pass reads.
		for(int i =0; i < BeginsData.Instance._inventorData._character.Count; i++)
		{
			if(!ServerData.party1.Equals(string.Empty))
			{
				Party1EquipChk(i);
			}
			
			if(!ServerData.party2.Equals(string.Empty))
			{
				Party2EquipChk(i);
			}
			
			if(!ServerData.party3.Equals(string.Empty))
			{
				Party3EquipChk(i);
			}
		}
		
		// Has to come after the equipment pass, because AddStat adds the sums left in
		// c_CharacterEquip.
		for(int i =0; i < CharacterData.Instance._character_ability.Count; i++)
		{
			if(!ServerData.party1.Equals(string.Empty))
			{
				Party1AddStat(ServerData.party1, i);
			}
			
			if(!ServerData.party2.Equals(string.Empty))
			{
				Party2AddStat(ServerData.party2, i);
			}
			
			if(!ServerData.party3.Equals(string.Empty))
			{
				Party3AddStat(ServerData.party3, i);
			}
		}

		// Publishes the party1 member: its code is saved in PlayerPrefs under Slot_0, its sprite
		// gets an atlas and is named after the code, its scene object is shown, hat becomes
		// GameData.L_CoolTime and its slot index becomes Constants.CharPos_0.
		if(!ServerData.party1.Equals(string.Empty))
		{
			PlayerPrefs.SetString("Slot_0", c_Character[ServerData.party1_pos].code);
			// The atlas is switched before the sprite name is assigned, so the name is set on the
			// atlas ChangeCharAtlas chose.
			ChangeCharAtlas(c_Character[ServerData.party1_pos].code, _gameSceneMgr._Character_sprite[ServerData.party1_pos]);
			_gameSceneMgr._Character[ServerData.party1_pos].SetActive(true);
			_gameSceneMgr._Character_sprite[ServerData.party1_pos].spriteName = c_Character[ServerData.party1_pos].code;
			// hat holds the weapon speed multiplier from Party1AddStat, or 1 when no weapon
			// matched.
			GameData.L_CoolTime = c_Character[ServerData.party1_pos].hat;
			Constants.CharPos_0 = ServerData.party1_pos; //캐릭터 슬롯에서의 포지션.
		}
		
		// Same steps for party2, using key Slot_1, GameData.C_CoolTime and Constants.CharPos_1.
		if(!ServerData.party2.Equals(string.Empty))
		{
			PlayerPrefs.SetString("Slot_1", c_Character[ServerData.party2_pos].code);
			ChangeCharAtlas(c_Character[ServerData.party2_pos].code, _gameSceneMgr._Character_sprite[ServerData.party2_pos]);
			_gameSceneMgr._Character[ServerData.party2_pos].SetActive(true);
			_gameSceneMgr._Character_sprite[ServerData.party2_pos].spriteName = c_Character[ServerData.party2_pos].code;
			GameData.C_CoolTime = c_Character[ServerData.party2_pos].hat;
			Constants.CharPos_1 = ServerData.party2_pos; //캐릭터 슬롯에서의 포지션.
		}
		
		// Same steps for party3, using key Slot_2, GameData.R_CoolTime and Constants.CharPos_2.
		if(!ServerData.party3.Equals(string.Empty))
		{
			PlayerPrefs.SetString("Slot_2", c_Character[ServerData.party3_pos].code);
			ChangeCharAtlas(c_Character[ServerData.party3_pos].code, _gameSceneMgr._Character_sprite[ServerData.party3_pos]);
			
			_gameSceneMgr._Character[ServerData.party3_pos].SetActive(true);
			_gameSceneMgr._Character_sprite[ServerData.party3_pos].spriteName = c_Character[ServerData.party3_pos].code;

			GameData.R_CoolTime = c_Character[ServerData.party3_pos].hat;
			Constants.CharPos_2 = ServerData.party3_pos; //캐릭터 슬롯에서의 포지션.
		}
		
		//캐릭터 몇명이 전장에 소환 됐는
		int charaCount = 0;
		// Numbers the shown members 0, 1, 2 in slot order, not party order. Example: party1_pos 4,
		// party2_pos 1 and party3_pos 2 give CharLocation_1 = 0, CharLocation_2 = 1 and
		// CharLocation_0 = 2. If two parties share a slot, both are numbered at that slot in party
		// order.
		for (int i = 0; i < 6; i++) 
		{
			// Activity is read from the scene, so an object that was already active counts as well
			// when its index equals a party position; an active object matching no party position
			// takes no number.
			if(_gameSceneMgr._Character[i].activeSelf)
			{
				if(ServerData.party1_pos == i)
				{
					Constants.CharLocation_0 = charaCount;
					charaCount++;
				}
				
				if(ServerData.party2_pos == i)
				{
					Constants.CharLocation_1 = charaCount;
					charaCount++;
				}
				
				if(ServerData.party3_pos == i)
				{
					Constants.CharLocation_2 = charaCount;
					charaCount++;
				}
			}
		}
	}
	
	/// <summary>
	/// Chooses the sprite atlas from the number after the first underscore in the character code:
	/// 10 or below uses _Character_Atlas[0], 11 to 20 uses _Character_Atlas[1], and above 20 the
	/// sprite keeps its current atlas.
	/// </summary>
	private void ChangeCharAtlas(string c_Code, UISprite sp)
	{
		// Example: "c_15" splits into "c" and "15" and gives 15. A code without an underscore
		// makes index 1 out of range and throws, and a non-numeric part makes int.Parse throw;
		// either way the rest of Set_character does not run.
		int c_no = int.Parse(c_Code.Split('_')[1]);
		
		if(c_no <= 10)
		{
			sp.atlas = _gameSceneMgr._Character_Atlas[0];
		}else if(c_no <= 20)
		{
			sp.atlas = _gameSceneMgr._Character_Atlas[1];
		}
	}
	
	/// <summary>
	/// Plain data holder for one slot's combat values, written by the party methods of the manager.
	/// The _0, _1 and _ex suffixes group the fields filled from the "액티브1", "액티브2" and "궁극기" skill
	/// rows.
	/// </summary>
	public class Character
	{	
		public string name;
		public string code;

		public float evade;
		public float cri;

		public string MainStat;
		public string CharType;
		/// <summary>
		/// Copy of str, dex or intel chosen by MainStat, refreshed each time those stats change.
		/// </summary>
		public int atk;
		public int str;
		public int dex;
		public int intel;
		/// <summary>
		/// Level-scaled health plus weapon and armor bonuses; as a float it takes the bonuses
		/// without the truncation the int stats get.
		/// </summary>
		public float hp;
		public float def;
		/// <summary>
		/// Starts at 1 and is replaced by the summed weapon AtkSpeed when that sum is positive;
		/// Set_character copies it into the GameData cooldown value of the member's party.
		/// </summary>
		public float hat;
		public float accuracy;

		public string Skill_0;
		public string Skill_1;
		public string Skill_0_Type;
		public string Skill_1_Type;
		/// <summary>
		/// Skill multipliers: damage / 100 when damage is positive, otherwise recovery / 100 when
		/// that is positive, otherwise left at 0.
		/// </summary>
		public float SkillPower_0;
		public float SkillPower_1;
		
		public int damagedebuff_0;
		public int damagedebuff_1;
		public int damagedebuff_ex;
		
		public float damagedebuffvalue_0;
		public float damagedebuffvalue_1;
		public float damagedebuffvalue_ex;
		
		/// <summary>
		/// Raw recovery column values, not divided by 100 as in the SkillPower fields.
		/// </summary>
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
		/// <summary>
		/// Same values as eventuality_gauge_0 and eventuality_gauge_1; SkillCollTime_0 and
		/// SkillCollTime_1 likewise repeat reuse_time_0 and reuse_time_1.
		/// </summary>
		public int Skill0_FeverGauge;
		public int Skill1_FeverGauge;
		public float SkillCollTime_0;
		public float SkillCollTime_1;

		/// <summary>
		/// Normal attack multipliers, damage / 100 of the matching skill rows; 0 when no such row
		/// exists.
		/// </summary>
		public float NomalAtk1;
		public float NomalAtk2;
		public float NomalAtk3;

		public string Ex_Skill;
		public float Ex_SkillPower;
		
		public int NomalAtk1_FeverGauge;
		public int NomalAtk2_FeverGauge;
		public int NomalAtk3_FeverGauge;
		
		/// <summary>
		/// The damage_debuff_value of each normal attack row.
		/// </summary>
		public float Add_Condition1;
		public float Add_Condition2;
		public float Add_Condition3;
		
		/// <summary>
		/// Start at -1 rather than 0, so a slot with no matching normal attack row keeps -1. These
		/// hold damage_type, while NomalAtkType1 to NomalAtkType3 below hold damage_debuff.
		/// </summary>
		public int NomalAtk1Type = -1;
		public int NomalAtk2Type = -1;
		public int NomalAtk3Type = -1;
		
		public int NomalAtkType1 = -1;
		public int NomalAtkType2 = -1;
		public int NomalAtkType3 = -1;
	}
	
	/// <summary>
	/// Per-slot equipment record: item codes and attack range copied from the inventory, plus bonus
	/// values looked up in the item tables. The w_ sums are rebuilt from zero on each EquipChk
	/// call, while the a_ values are overwritten.
	/// </summary>
	public class CharacterEquip
	{	
		/// <summary>
		/// Stays null when the inventory row says "-1" or no inventory row matches the character.
		/// </summary>
		public string weapon_1_code;
		public int w_type;
		/// <summary>
		/// Attack range from the inventory row when a first weapon is equipped, otherwise 1 and 1;
		/// a slot that no inventory row matched keeps 0 and 0.
		/// </summary>
		public float w_minAtk;
		public float w_maxAtk;
		/// <summary>
		/// Sum of AtkSpeed over both weapons, with a weapon equipped in both slots counted once;
		/// multiplied into Character.hat only when positive.
		/// </summary>
		public float w_atkspeed;
		
		public float w_statStr;
		public float w_statDex;
		public float w_statInt;
		public float w_statHp;
		public float w_statDef;
		public float w_statCtr;
		public float w_statAcc;
		public float w_statDodge;

		/// <summary>
		/// Added to the weapon sums only when it differs from weapon_1_code.
		/// </summary>
		public string weapon_2_code;
		
		public string armor_code;
		public float a_statStr;
		public float a_statDex;
		public float a_statInt;
		public float a_statHp;
		/// <summary>
		/// Taken from the inventory row's armor value, not from the armor table; every other a_
		/// field comes from the table.
		/// </summary>
		public float a_statDef;
		public float a_statCtr;
		public float a_statAcc;
		public float a_statDodge;
	}
	
}
