using UnityEngine;

/// <summary>
/// Popup listing one hero's skills from CharacterData: icon, type, name and description per slot.
/// Slots fill in table order; unused slots are hidden.
/// </summary>
public class SkillinfoPopup : Popup
{
	[SerializeField]
	private GameObject[] skillSlot;
	[SerializeField]
	private UISprite[] skillImg;
	[SerializeField]
	private UILabel[] skillType_Label;
	[SerializeField]
	private UILabel[] skillName_Label;
	[SerializeField]
	private UILabel[] skillInfo_Label;

	public override void Init ()
	{
		base.Init ();
	}
	public override void Close ()
	{
		base.Close ();
	}

	public void Show(string _code)
	{
		for (int i = 0; i < skillSlot.Length; i++) {
			skillSlot [i].SetActive (false);
		}

		int slot = 0;
		for (int i = 0; i < CharacterData.Instance._character_skill.Count && slot < skillSlot.Length; i++) {
			CharacterData.character_skill skill = CharacterData.Instance._character_skill [i];
			if (skill.code != _code) {
				continue;
			}
			string spriteType = SkillSpriteType (skill.type1);
			if (spriteType == null) {
				continue;
			}
			skillImg [slot].spriteName = _code.Split ('_') [1] + spriteType;
			skillType_Label [slot].text = skill.type1;
			skillName_Label [slot].text = "[ffb445]" + skill.skill_name;
			skillInfo_Label [slot].text = skill.info;
			skillSlot [slot].SetActive (true);
			slot++;
		}
		base.Show ();
	}

	/// <summary>
	/// Sprite suffix of a skill type, as Character_Information names the skill icons; null for a
	/// type that has no icon.
	/// </summary>
	string SkillSpriteType(string _type1)
	{
		switch (_type1) {
		case "평타1":
			return "_N";
		case "액티브1":
			return "_A1";
		case "액티브2":
			return "_A2";
		case "궁극기":
			return "_U";
		}
		return null;
	}
}
