/*
 * Shows the detail panel for one character code. Set_Info picks the star icon and a
 * rarity-coloured name, hides the four skill slots, then starts _set_info, which runs the loading
 * steps in a fixed order, one after another. Get_my_char must come early because it loads lv, exp
 * and the equipped codes from the inventory. Get_Code_to_Item then turns "-1" codes into null, and
 * Get_item_Stat and the info buttons read null as an empty slot. Get_item_Stat fills the item_*
 * totals that Set_Info_label appends to the base stats. The button handlers open popups and record
 * the clicked slot on the scene manager.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Character_Information : MonoBehaviour 
{
	private CharaterSceneManger _charMgr;

	public WeaponinfoPopup _WeaponinfoPopup;
	public ArmorinfoPopup  _ArmorinfoPopup;
    public SkillinfoPopup _SkillinfoPopup;

    public Transform Stat;
    public UILabel name_label, lv_label, info_label, exp_label,
	power_label, agility_label, intellect_label,
	health_label, evasion_label, critical_label, accuracy_label,
	armor_label, speed_label;

    public UISprite star , g_exp;
    /// <summary>
    /// lv and exp are set by Get_my_char and max_exp by Get_Exp, each only on a matching row, so a
    /// code with no match keeps the previous character's values.
    /// </summary>
    int lv, exp, max_exp;

	public UISprite char_img;
	public UISprite item1_img;
	public UISprite item1_ranking_img;
	public UISprite item2_img;
	public UISprite item2_ranking_img;
	public UISprite item3_img;
	public UISprite item3_ranking_img;
	public UISprite item4_img;
	public UISprite item4_ranking_img;
	public UISprite[] skill_img;

	public UIAtlas weapon_atlas;
	public UIAtlas armor_atlas;
	public UIAtlas[] Character_Atlas;

	/// <summary>
	/// Equipment bonus totals that Get_item_Stat rebuilds for each character and Set_Info_label
	/// reads when building the stat labels.
	/// </summary>
	int item_power, item_agility, item_intellect, item_health, item_evasion, item_critical, item_accuracy, item_armor;
	float item_speed;

	public string _code;
	/// <summary>
	/// Slot codes come from the inventory as "-1" when empty and are replaced with null by
	/// Get_Code_to_Item; the button handlers test for null.
	/// </summary>
	public string _weapon_1_code;
	public string _weapon_2_code;
	public string _armor_code;
	public string _acc_code;
    /// <summary>
    /// Armor value taken from the character's own inventory entry; Get_item_Stat adds it as the
    /// armor bonus instead of a value from the armor item table.
    /// </summary>
    float _item_armor;

	/// <summary>
	/// Must run before Set_Info or any button, since Get_Code_to_Item and the handlers call into
	/// _charMgr.
	/// </summary>
	public void Init( CharaterSceneManger _mgr )
	{
		_charMgr = _mgr;
		_WeaponinfoPopup.Init();
		_ArmorinfoPopup.Init();
		_SkillinfoPopup.Init ();
	}

	/// <summary>
	/// 캐릭터 정보 셋팅.
	/// </summary>
	/// <param name="code">Code.</param>
	public void Set_Info( string code )
	{
		_code = code;
		// The star is on only when this code equals ServerData.user_character.
		if (_code == ServerData.user_character) {
			star.spriteName = "star_on_icon";
		} else {
			star.spriteName = "star_off_icon";
		}
		// The fourth underscore-separated segment of the code is the rarity letter, so the code
		// needs at least four segments or the Split index throws. N, R and U each get their own
		// colour tag and any other letter gets the last one. If Get_Code_to_Name finds no row, the
		// null concatenates as empty and only the tag is shown.
		if (_code.Split ('_') [3] == "N") {
			name_label.text = "[e3d3db]" + Get_Code_to_Name ();
		} else if (_code.Split ('_') [3] == "R") {
			name_label.text = "[5682c3]" + Get_Code_to_Name ();
		} else if (_code.Split ('_') [3] == "U") {
			name_label.text = "[c64086]" + Get_Code_to_Name ();
		} else {
			name_label.text = "[ffb445]" + Get_Code_to_Name ();
		}
		// All four slots are hidden first so that only the slots Get_Skill re-enables are shown,
		// and skills from a previously shown character do not stay visible.
		skill_img [0].transform.parent.gameObject.SetActive (false);
		skill_img [1].transform.parent.gameObject.SetActive (false);
		skill_img [2].transform.parent.gameObject.SetActive (false);
		skill_img [3].transform.parent.gameObject.SetActive (false);
		// Each step yields a frame, so the labels fill over several frames after Set_Info returns.
		StartCoroutine ( _set_info () );
	}

	public IEnumerator _set_info()
	{

        // Order matters: Get_my_char supplies lv and the slot codes, Get_Code_to_Item nulls empty
        // slots before Get_item_Stat sums them, and Get_item_Stat must finish before Get_Info
        // builds the labels.
        yield return StartCoroutine (Get_Img ());
        yield return StartCoroutine (Get_my_char ());
        yield return StartCoroutine (Get_Skill ());
		yield return StartCoroutine (Get_Code_to_Item ());
		yield return StartCoroutine (Get_item_Stat ());
		yield return StartCoroutine (Get_Info ());
        yield return StartCoroutine (Get_Exp ());
	}

	/// <summary>
	/// 캐릭터 이미지 셋팅.
	/// </summary>
	IEnumerator Get_Img()
	{
		// The second code segment picks the atlas in bands and, joined with the rarity letter,
		// forms the sprite name. For example, "a_12_b_R" gives 12, which fails the <= 10 test and
		// passes <= 15, so it uses Character_Atlas[2] with sprite "12_R"; anything above 17 uses
		// Character_Atlas[4].
		int char_num = int.Parse(_code.Split('_')[1]);
		string sprite_NAME = _code.Split('_')[1] + "_" + _code.Split ('_')[3];
		if( char_num <= 5 )
		{
			char_img.atlas = Character_Atlas[0];
        }else if( char_num <= 10 )
        {
			char_img.atlas = Character_Atlas[1];
        }
        else if( char_num <= 15 )
		{
			char_img.atlas = Character_Atlas[2];
        }
        else if( char_num <= 17)
        {
            char_img.atlas = Character_Atlas[3];
        }
        else
        {
            char_img.atlas = Character_Atlas[4];
        }
		char_img.spriteName = sprite_NAME;
        yield return null;
	}

	/// <summary>
	/// 보유한 캐릭터 정보 셋팅.
	/// </summary>
	IEnumerator Get_my_char()
	{
		// Every entry is scanned without stopping, so if several entries share the code the last
		// one wins.
		for( int i = 0; i < BeginsData.Instance._inventorData._character.Count; i++ )
		{
			if( _code == BeginsData.Instance._inventorData._character[i].code )
			{
				lv = BeginsData.Instance._inventorData._character[i].lv;
				exp = BeginsData.Instance._inventorData._character[i].exp;
				_weapon_1_code = BeginsData.Instance._inventorData._character[i].weapon_1_code;
				_weapon_2_code = BeginsData.Instance._inventorData._character[i].weapon_2_code;
				_armor_code = BeginsData.Instance._inventorData._character[i].armor_code;
				_item_armor = BeginsData.Instance._inventorData._character[i].armor;
			}
		}
		yield return null;
	}

	/// <summary>
	/// 이름 정보를 얻어오기.
	/// </summary>
	/// <returns>The name.</returns>
	string Get_Code_to_Name()
	{
		// Returns the name from the first ability row with this code, or null when there is none.
		for( int i = 0; i < CharacterData.Instance._character_ability.Count; i++ )
		{
			if (CharacterData.Instance._character_ability [i].code == _code)
			{
				return CharacterData.Instance._character_ability [i].name;
			}
		}
		return null;
	} 

	/// <summary>
	/// 아이템 정보를 얻어오기.
	/// </summary>
	IEnumerator Get_Code_to_Item()
	{
		// "-1" marks an empty slot: its icon and rating are hidden and the code becomes null. A
		// filled slot shows the item sprite named by its code and a rating sprite from the scene
		// manager.
		if( _weapon_1_code != "-1" )
		{
			item1_img.atlas = weapon_atlas;
			item1_img.gameObject.SetActive(true);
			item1_ranking_img.gameObject.SetActive(true);
			item1_img.spriteName = _weapon_1_code;
			item1_ranking_img.spriteName = _charMgr.Get_rating_weapon(_weapon_1_code);
		}
		else
		{
			item1_img.gameObject.SetActive(false);
			item1_ranking_img.gameObject.SetActive(false);
			_weapon_1_code = null;
		}
		if( _weapon_2_code != "-1" )
		{
			item2_img.atlas = weapon_atlas;
			item2_img.gameObject.SetActive(true);
			item2_ranking_img.gameObject.SetActive(true);
			item2_img.spriteName = _weapon_2_code;
			item2_ranking_img.spriteName = _charMgr.Get_rating_weapon(_weapon_2_code);
		}
		else
		{
			item2_img.gameObject.SetActive(false);
			item2_ranking_img.gameObject.SetActive(false);
			_weapon_2_code = null;

		}
		if( _armor_code != "-1" )
		{
			item3_img.atlas = armor_atlas;
			item3_img.gameObject.SetActive(true);
			item3_ranking_img.gameObject.SetActive(true);
			item3_img.spriteName = _armor_code;
			item3_ranking_img.spriteName = _charMgr.Get_rating_armor(_armor_code);
		}
		else
		{
			item3_img.gameObject.SetActive(false);
			item3_ranking_img.gameObject.SetActive(false);
			_armor_code = null;
		}
		yield return null;
	}

	public void weaponInfoBtn()
	{
		// Only a filled slot opens the popup. Exactly one of the manager's click_* fields is set
		// and the other two are cleared, so it knows which slot was chosen.
		if( _weapon_1_code != null )
		{
			_WeaponinfoPopup.ShowCharWeapon(_code , "weapon",_weapon_1_code,_charMgr.Get_rating_weapon(_weapon_1_code) );
			_charMgr.click_weapon1 = _weapon_1_code;
			_charMgr.click_weapon2 = null;
            _charMgr.click_armor = null;
        }
	}

	public void SubweaponInfoBtn()
	{
		// When both slots hold the same code, the sub-weapon button behaves like the main one and
		// shows it as "weapon" in click_weapon1. Otherwise the second slot is shown as "weapon_2".
		if (_weapon_1_code != null && _weapon_1_code.Equals (_weapon_2_code)) {
			_WeaponinfoPopup.ShowCharWeapon(_code , "weapon",_weapon_1_code,_charMgr.Get_rating_weapon(_weapon_1_code));
			_charMgr.click_weapon1 = _weapon_1_code;
			_charMgr.click_weapon2 = null;
            _charMgr.click_armor = null;
        } else if (_weapon_2_code != null) {
			_WeaponinfoPopup.ShowCharWeapon(_code , "weapon_2",_weapon_2_code, _charMgr.Get_rating_weapon(_weapon_2_code));
			_charMgr.click_weapon1 = null;
			_charMgr.click_weapon2 = _weapon_2_code;
            _charMgr.click_armor = null;
        }
	}

	public void armorInfoBtn()
	{
        if (_armor_code != null )
		{
			_ArmorinfoPopup.ShowCharArmor( _code ,"armor",_armor_code ,_charMgr.Get_rating_armor(_armor_code) );
			_charMgr.click_weapon1 = null;
			_charMgr.click_weapon2 = null;
			_charMgr.click_armor = _armor_code;
		}
	}

    public void skillInfoBtn()
    {
        // Unlike the item buttons, this opens whenever a character code has been set.
        if (_code != null)
        {
            _SkillinfoPopup.Show(_code);
        }
    }

	/// <summary>
	/// 아이템 능력치 정보 셋팅.
	/// </summary>
	IEnumerator Get_item_Stat()
	{
		// The totals are reset first because these fields persist between characters.
		item_power = 0;
		item_agility = 0;
		item_intellect = 0;
		item_health = 0;
		item_evasion = 0;
		item_critical = 0;
		item_accuracy = 0;
		item_armor = 0;
		item_speed = 0;
		// Weapon bonuses are summed when either weapon slot is filled. A weapon in slot 2 alone
		// adds its own bonuses.
		if( _weapon_1_code != null || _weapon_2_code != null )
		{
			for( int i = 0;  i < ItemData.Instance._item_weapon.Count; i ++ )
			{
				if( _weapon_1_code == ItemData.Instance._item_weapon[i].Code )
				{
					item_power += (int)ItemData.Instance._item_weapon[i].Stat_Str;
					item_agility += (int)ItemData.Instance._item_weapon[i].Stat_Dex;
					item_intellect += (int)ItemData.Instance._item_weapon[i].Stat_Int;
					item_health += (int)ItemData.Instance._item_weapon[i].Stat_HP;
					item_evasion += (int)ItemData.Instance._item_weapon[i].Stat_Dodge;
					item_critical += (int)ItemData.Instance._item_weapon[i].Stat_Ctr;
					item_accuracy += (int)ItemData.Instance._item_weapon[i].Stat_Acc;
					item_armor += (int)ItemData.Instance._item_weapon[i].Stat_Def;
					item_speed += ItemData.Instance._item_weapon[i].AtkSpeed;
				}
				// The second weapon is added only when its code differs from the first. Two copies
				// of a weapon with Str 5 therefore give item_power 5, not 10.
				if( _weapon_2_code != null )
				{
					if( _weapon_1_code != _weapon_2_code )
					{
						if( _weapon_2_code == ItemData.Instance._item_weapon[i].Code )
						{
							item_power += (int)ItemData.Instance._item_weapon[i].Stat_Str;
							item_agility += (int)ItemData.Instance._item_weapon[i].Stat_Dex;
							item_intellect += (int)ItemData.Instance._item_weapon[i].Stat_Int;
							item_health += (int)ItemData.Instance._item_weapon[i].Stat_HP;
							item_evasion += (int)ItemData.Instance._item_weapon[i].Stat_Dodge;
							item_critical += (int)ItemData.Instance._item_weapon[i].Stat_Ctr;
							item_accuracy += (int)ItemData.Instance._item_weapon[i].Stat_Acc;
							item_armor += (int)ItemData.Instance._item_weapon[i].Stat_Def;
							item_speed += ItemData.Instance._item_weapon[i].AtkSpeed;
						}
					}
				}
			}
		}
		// Armor adds its table stats except defense; the armor total comes from the character's
		// _item_armor instead.
		if (_armor_code != null) {
			for (int i = 0; i < ItemData.Instance._item_armor.Count; i++) {
				if (_armor_code == ItemData.Instance._item_armor [i].code) {
					item_power += (int)ItemData.Instance._item_armor [i].power;
					item_agility += (int)ItemData.Instance._item_armor [i].agility;
					item_intellect += (int)ItemData.Instance._item_armor [i].intellect;
					item_health += (int)ItemData.Instance._item_armor [i].health;
					item_evasion += (int)ItemData.Instance._item_armor [i].evasion;
					item_critical += (int)ItemData.Instance._item_armor [i].critical_hit;
					item_accuracy += (int)ItemData.Instance._item_armor [i].accuracy;
					item_armor += (int)_item_armor;
				}
			}
		}
		yield return null;
	}


	/// <summary>
	/// 캐릭터 정보를 얻어오기.
	/// </summary>
	IEnumerator Get_Info()
	{
		// Base stats come from every ability row whose code matches; each match rewrites the
		// labels.
		for( int i = 0; i < CharacterData.Instance._character_ability.Count; i++ )
		{
			if( CharacterData.Instance._character_ability[i].code == _code )
			{
				int _power = CharacterData.Instance._character_ability[i].power;
				int _agility = CharacterData.Instance._character_ability[i].agility;
				int _intellect = CharacterData.Instance._character_ability[i].intellect;
				int _health = CharacterData.Instance._character_ability[i].health;
				int _evasion = CharacterData.Instance._character_ability[i].evasion;
				int _critical_hit = CharacterData.Instance._character_ability[i].critical_hit;
				int _accuracy =  CharacterData.Instance._character_ability[i].accuracy;
				string _info = CharacterData.Instance._character_ability[i].info;
				int level_stat = CharacterData.Instance._character_ability[i].level_stat;
				int level_health = CharacterData.Instance._character_ability[i].level_health;

                // 레벨 업에 따른 스탯 추가.
                if (lv > 1)
				{
					level_stat *= (lv - 1);
					level_health *= (lv - 1);
                    if ( CharacterData.Instance._character_ability[i].type1 == "power" )
					{
						_power += level_stat;
					}else if ( CharacterData.Instance._character_ability[i].type1 == "agility" )
					{
						_agility += level_stat;
					}else if ( CharacterData.Instance._character_ability[i].type1 == "intellect" )
					{
						_intellect += level_stat;
					}
					_health += level_health;
					Set_Info_label ( _power, _agility, _intellect, _health, _evasion, _critical_hit, _accuracy, _info );
				}
				else
				{
					Set_Info_label ( _power, _agility, _intellect, _health, _evasion, _critical_hit, _accuracy, _info );
				}
			}
		}
		yield return null;
	}

	/// <summary>
	/// Sets the info label.
	/// </summary>
	/// <param name="_power">Power.</param>
	/// <param name="_agility">Agility.</param>
	/// <param name="_intellect">Intellect.</param>
	/// <param name="_health">Health.</param>
	/// <param name="_evasion">Evasion.</param>
	/// <param name="_critical_hit">Critical hit.</param>
	/// <param name="_accuracy">Accuracy.</param>
	/// <param name="_info">Info.</param>
	void Set_Info_label( int _power, int _agility, int _intellect, int _health, int _evasion, int _critical_hit, int _accuracy, string _info )
	{
		// Base values get a colour tag. Armor and speed start as fixed "0" and "1" and are
		// replaced outright when their item totals are positive. The other stats get "(+n)"
		// appended only for positive totals, so zero or negative bonuses show nothing.
		power_label.text 	 = "[ffb445]" + _power.ToString();
		agility_label.text 	 = "[ffb445]" + _agility.ToString();
		intellect_label.text = "[ffb445]" + _intellect.ToString();
		health_label.text 	 = "[ffb445]" + _health.ToString();
		evasion_label.text	 = "[ffb445]" + _evasion.ToString();
		critical_label.text  = "[ffb445]" + _critical_hit.ToString();
		accuracy_label.text  = "[ffb445]" + _accuracy.ToString();
		info_label.text 	 = _info.ToString();
		lv_label.text 		 = "Lv." + lv.ToString();
		armor_label.text     = "[ffb445]" + "0";
        speed_label.text = "[ffb445]" + "1";

        if( item_power > 0)
		{
			power_label.text += "[0B871AFF]" + "(+" + item_power + ")";
		}
		if( item_agility > 0)
		{
			agility_label.text += "[0B871AFF]" +  "(+" + item_agility + ")";
		}
		if( item_intellect > 0)
		{
			intellect_label.text += "[0B871AFF]" + "(+" + item_intellect + ")";
		}
		if( item_health > 0)
		{
			health_label.text += "[0B871AFF]" +  "(+" + item_health + ")";
		}
		if( item_evasion > 0)
		{
			evasion_label.text += "[0B871AFF]" + "(+" + item_evasion + ")";
		}
		if( item_critical > 0)
		{
			critical_label.text += "[0B871AFF]" + "(+" + item_critical + ")";
		}
		if( item_accuracy > 0)
		{
			accuracy_label.text += "[0B871AFF]" + "(+" + item_accuracy + ")";
		}
		if( item_armor > 0 )
		{
	        armor_label.text = "[0B871AFF]" + item_armor;
		}
		if( item_speed > 0 )
		{
			speed_label.text = "[0B871AFF]" + item_speed;
		}
	}

    /// <summary>
    /// 캐릭터 스킬 셋팅
    /// </summary>
    IEnumerator Get_Skill()
	{
        // temp_num is the next free slot. Each matching row whose type1 is one of the four checked
        // values fills the next slot in row order. The sprite name is the second code segment plus
        // _N, _A1, _A2 or _U, so "a_12_b_R" with the first kind gives "12_N".
        int temp_num = 0;
		for( int i = 0; i < CharacterData.Instance._character_skill.Count; i ++)
		{
			if( CharacterData.Instance._character_skill[i].code == _code )
			{
				if( CharacterData.Instance._character_skill[i].type1 == "평타1" )
				{
					skill_img[temp_num].spriteName = _code.Split('_')[1] + "_N";
                    skill_img[temp_num].transform.parent.gameObject.SetActive(true); 
                    temp_num++;
                }
				if( CharacterData.Instance._character_skill[i].type1 == "액티브1" )
				{
					skill_img[temp_num].spriteName = _code.Split('_')[1] + "_A1";
					skill_img[temp_num].transform.parent.gameObject.SetActive(true); 
                    temp_num++;
                }
				if( CharacterData.Instance._character_skill[i].type1 == "액티브2" )
				{
					skill_img[temp_num].spriteName = _code.Split('_')[1] + "_A2";
					skill_img[temp_num].transform.parent.gameObject.SetActive(true); 
                    temp_num++;
                }
				if( CharacterData.Instance._character_skill[i].type1 == "궁극기" )
				{
					skill_img[temp_num].spriteName = _code.Split('_')[1] + "_U";
					skill_img[temp_num].transform.parent.gameObject.SetActive(true);
                    temp_num++;
                }
			}
		}
		yield return null;
	}

    IEnumerator Get_Exp()
    {
		DefineClass.Log ("count 0 : " + BeginsData.Instance._expData._char_exp_0.Count);
		DefineClass.Log ("count 1 : " + BeginsData.Instance._expData._char_exp_1.Count);
		DefineClass.Log ("count 2 : " + BeginsData.Instance._expData._char_exp_2.Count);
		DefineClass.Log ("count 3 : " + BeginsData.Instance._expData._char_exp_3.Count);
		// The rarity letter picks the experience table: N uses table 0, R table 1, U table 2 and
		// any other letter table 3. max_exp comes from the row whose lv equals the character's
		// level, and the last match wins.
		if (_code.Split ('_') [3] == "N") {
			for (int i = 0; i < BeginsData.Instance._expData._char_exp_0.Count; i++) {
				if (lv == BeginsData.Instance._expData._char_exp_0 [i].lv) {
					max_exp = BeginsData.Instance._expData._char_exp_0 [i].exp;
				}
			}
		} else if (_code.Split ('_') [3] == "R") {
			for (int i = 0; i < BeginsData.Instance._expData._char_exp_1.Count; i++) {
				if (lv == BeginsData.Instance._expData._char_exp_1 [i].lv) {
					max_exp = BeginsData.Instance._expData._char_exp_1 [i].exp;
				}
			}
		} else if (_code.Split ('_') [3] == "U") {
			for (int i = 0; i < BeginsData.Instance._expData._char_exp_2.Count; i++) {
				if (lv == BeginsData.Instance._expData._char_exp_2 [i].lv) {
					max_exp = BeginsData.Instance._expData._char_exp_2 [i].exp;
				}
			}
		} else {
			for (int i = 0; i < BeginsData.Instance._expData._char_exp_3.Count; i++) {
				if (lv == BeginsData.Instance._expData._char_exp_3 [i].lv) {
					max_exp = BeginsData.Instance._expData._char_exp_3 [i].exp;
				}
			}
		}
		// The bar fill is the ratio of exp to max_exp; for example, 30 of 120 fills a quarter.
		exp_label.text = exp + "/" + max_exp;

		float fill = (float)exp / (float)max_exp;
		g_exp.fillAmount = fill;
		yield return null;
	}
}
