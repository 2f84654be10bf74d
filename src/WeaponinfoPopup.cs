/*
 * Fills a weapon detail popup from two sources. The static weapon table in ItemData, looked up by
 * weapon code, supplies type, name, tooltip, stats and debuff. The attack range comes from the
 * player's inventory weapon by id, from a character record by code, or from the caller's own
 * strings. Three Show entry points pick the range source and then call base.Show. Each lookup
 * scans its whole list, so a later entry with the same key overwrites an earlier one, and no match
 * leaves the labels as they were.
 */
using System;
using UnityEngine;
using Debug = UnityEngine.Debug;

public class WeaponinfoPopup : Popup
{
	[SerializeField]
	private UISprite weaponImg;
	[SerializeField]
	private UISprite weaponGradeImg;

	[SerializeField]
	private UILabel MinMax_Label;
	[SerializeField]
	private UILabel weaponType1_Label;
	[SerializeField]
	private UILabel weaponType2_Label;
	[SerializeField]
	private UILabel weaponName_Label;
	[SerializeField]
	private UILabel weaponinfo_Label;
	[SerializeField]
	private UILabel weaponPower_Label;
	[SerializeField]
	private UILabel weaponDex_Label;
	[SerializeField]
	private UILabel weaponInt_Label;
	[SerializeField]
	private UILabel weaponHp_Label;
	[SerializeField]
	private UILabel weaponDef_Label;
	[SerializeField]
	private UILabel weaponCri_Label;
	[SerializeField]
	private UILabel weaponAcc_Label;
	[SerializeField]
	private UILabel weaponDodge_Label;
	[SerializeField]
	private UILabel debufType_Label;
	[SerializeField]
	private UILabel debufChance_Label;
	[SerializeField]
	private UILabel debufTime_Label;
	[SerializeField]
	private UILabel buff_Label;


	[SerializeField]
	private GameObject outItem;

	/// <summary>
	/// Buttons[0] and Buttons[1] are toggled by the type argument of the second Show overload.
	/// </summary>
	[SerializeField]
	private GameObject[] Buttons;

	public override void Init ()
	{
		base.Init ();
	}
	public override void Close ()
	{
		base.Close ();
	}

	/// <summary>
	/// When CharInven is true the outItem object is hidden; when it is false, outItem keeps
	/// whatever state it had. Any type other than "weapon" neither fills nor opens the popup.
	/// </summary>
	public void Show(string _weaponId, string _type , string _weaponCode , string _weaponGrade , bool CharInven = false)
	{
		if (CharInven) {
			outItem.SetActive (false);
		}
		if (_type.Equals ("weapon")) {
			weaponImg.spriteName = _weaponCode;
			weaponGradeImg.spriteName = WeaponGradeRetrun (_weaponGrade);
			WeaponAtkInfoSet (_weaponId);
			WeaponDefaultInfoSet (_weaponCode);
			WeaponDebuffInfoSet (_weaponCode);
			base.Show ();

		}

	}

	/// <summary>
	/// Type 0 shows only the first button and type 1 only the second; any other value leaves both
	/// unchanged. The range text is built from the given strings, so "5" and "9" give "최소 5 ~  최대
	/// 9".
	/// </summary>
	public void Show(string itemCode, string itemType , string itemGrade , string minAtk , string maxAtk , int type)
	{
		switch (type) {
		case 0:
			Buttons [0].SetActive (true);
			Buttons [1].SetActive (false);
			break;
		case 1:
			Buttons [0].SetActive (false);
			Buttons [1].SetActive (true);
			break;
		}


		weaponImg.spriteName = itemCode;
		weaponGradeImg.spriteName = WeaponGradeRetrun (itemGrade);


		string _str = null;

		_str = "최소 " + minAtk + " ~  최대 " + maxAtk;
		MinMax_Label.text = _str;
		WeaponDefaultInfoSet (itemCode);
		WeaponDebuffInfoSet (itemCode);

		base.Show ();
	}

	/// <summary>
	/// Always shows outItem. The type "weapon" takes the range from the character record matching
	/// _charcode, "weapon_2" shows a fixed range of zero to zero, and any other type does nothing.
	/// </summary>
	public void ShowCharWeapon(string _charcode, string _type , string _weaponCode , string _weaponGrade )
	{
		outItem.SetActive (true);
		if (_type.Equals ("weapon")) {
			weaponImg.spriteName = _weaponCode;
			weaponGradeImg.spriteName = WeaponGradeRetrun (_weaponGrade);
			CharWeaponAtkInfoSet (_charcode);
			WeaponDefaultInfoSet (_weaponCode);
			WeaponDebuffInfoSet (_weaponCode);
			base.Show ();

		}else if(_type.Equals ("weapon_2")){
			weaponImg.spriteName = _weaponCode;
			weaponGradeImg.spriteName = WeaponGradeRetrun (_weaponGrade);
			MinMax_Label.text = "최소 0 ~  최대 0";
			WeaponDefaultInfoSet (_weaponCode);
			WeaponDebuffInfoSet (_weaponCode);
			base.Show ();
		}

	}
	/// <summary>
	/// Accepts either the letter or the digit form of a grade, so "U" and "2" both give
	/// "hero_ilne"; anything else returns null.
	/// </summary>
	private string WeaponGradeRetrun(string _weaponGrade)
	{
		string _iname = null;
		if (_weaponGrade.Equals ("N") || _weaponGrade.Equals("0")) {
			_iname = "normal_ilne";
		} else if (_weaponGrade.Equals ("R") || _weaponGrade.Equals("1")) {
			_iname = "rare_ilne";
		} else if (_weaponGrade.Equals ("U") || _weaponGrade.Equals("2")) {
			_iname = "hero_ilne";
		} else if (_weaponGrade.Equals ("L") || _weaponGrade.Equals("3")) {
			_iname = "legend_ilne";
		}
		return _iname;
	}

	/// <summary>
	/// A Condition_Type that is empty or the literal text "null" counts as no debuff and shows
	/// zeros; any other value is turned into a name by DebuffTypeReturn.
	/// </summary>
	private void WeaponDebuffInfoSet(string _weaponCode)
	{
		for (int i = 0; i < ItemData.Instance._item_weapon.Count; i++) {
			if (ItemData.Instance._item_weapon [i].Code.Equals (_weaponCode)) {
				if (ItemData.Instance._item_weapon [i].Condition_Type.Equals ("null") || ItemData.Instance._item_weapon [i].Condition_Type.Equals (string.Empty)) {
					debufType_Label.text = "없음";
					debufChance_Label.text = "0";
					debufTime_Label.text = "0" ;
				} else {
					debufType_Label.text = DebuffTypeReturn(ItemData.Instance._item_weapon [i].Condition_Type);
					debufChance_Label.text = ItemData.Instance._item_weapon [i].Condition_ActChance.ToString();
					debufTime_Label.text = ItemData.Instance._item_weapon [i].Condition_Time.ToString();
				}
			}
		}
	}
	/// <summary>
	/// Maps the codes "0" to "6" to debuff names; any other code returns null.
	/// </summary>
	private string DebuffTypeReturn(string _type)
	{
		string _str = null;
		if (_type.Equals ("0")) {
			_str = "출혈";
		} else if (_type.Equals ("1")) {
			_str = "중독";
		} else if (_type.Equals ("2")) {
			_str = "빙결";
		} else if (_type.Equals ("3")) {
			_str = "화상";
		} else if (_type.Equals ("4")) {
			_str = "기절";
		} else if (_type.Equals ("5")) {
			_str = "공포";
		} else if (_type.Equals("6")) {
			_str = "감전";
		}
		return _str;
	}
	/// <summary>
	/// Type1 codes "1", "2" and "3" set the first type label; any other code leaves it showing the
	/// previous weapon's text. Type2 and the stats are copied as they are.
	/// </summary>
	private void WeaponDefaultInfoSet(string _weaponCode)
	{
		for (int i = 0; i < ItemData.Instance._item_weapon.Count; i++) {
			if (ItemData.Instance._item_weapon [i].Code.Equals (_weaponCode)) {
				if (ItemData.Instance._item_weapon [i].Type1.Equals ("1")) {
					weaponType1_Label.text = "한손무기";
				} else if (ItemData.Instance._item_weapon [i].Type1.Equals ("2")) {
					weaponType1_Label.text = "보조무기";
				} else if (ItemData.Instance._item_weapon [i].Type1.Equals ("3")) {
					weaponType1_Label.text = "양손무기";
				} 
				weaponType2_Label.text = ItemData.Instance._item_weapon [i].Type2;
				weaponName_Label.text = ItemData.Instance._item_weapon [i].Name;
				weaponinfo_Label.text = ItemData.Instance._item_weapon [i].Weapon_ToolTip;
				weaponPower_Label.text = ItemData.Instance._item_weapon [i].Stat_Str.ToString();
				weaponDex_Label.text = ItemData.Instance._item_weapon [i].Stat_Dex.ToString();
				weaponInt_Label.text = ItemData.Instance._item_weapon [i].Stat_Int.ToString();
				weaponHp_Label.text = ItemData.Instance._item_weapon [i].Stat_HP.ToString();
				weaponDef_Label.text = ItemData.Instance._item_weapon [i].Stat_Def.ToString();
				weaponCri_Label.text = ItemData.Instance._item_weapon [i].Stat_Ctr.ToString();
				weaponAcc_Label.text = ItemData.Instance._item_weapon [i].Stat_Acc.ToString();
				weaponDodge_Label.text = ItemData.Instance._item_weapon [i].Stat_Dodge.ToString();
			}
		}
	}

	/// <summary>
	/// Matches by instance id rather than by code, so two copies of the same weapon can show
	/// different ranges.
	/// </summary>
	private void WeaponAtkInfoSet(string _weaponId)
	{
		for (int i = 0; i < BeginsData.Instance._inventorData._weapon.Count; i++) {
			if (BeginsData.Instance._inventorData._weapon [i].id == _weaponId) {
				string _str = null;
				_str = "최소 " + BeginsData.Instance._inventorData._weapon [i].minimal_damage.ToString () + " ~  최대 "  + BeginsData.Instance._inventorData._weapon [i].maximum_damage.ToString ();
				MinMax_Label.text = _str;
			}
		}
	}

	private void CharWeaponAtkInfoSet(string _charcode)
	{
		for (int i = 0; i < BeginsData.Instance._inventorData._character.Count; i++) {
			if (BeginsData.Instance._inventorData._character [i].code == _charcode ) {
				string _str = null;
				_str = "최소 " + BeginsData.Instance._inventorData._character [i].MinAtk.ToString () + " ~  최대 "  + BeginsData.Instance._inventorData._character [i].MaxAtk.ToString ();
				MinMax_Label.text = _str;
			}
		}
	}
}
