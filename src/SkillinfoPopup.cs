using UnityEngine;

/// <summary>
/// Popup listing one hero's skills from CharacterData: the four the detail panel shows as icons
/// (평타1, 액티브1, 액티브2, 궁극기), one slot each with its Img, Type, Name and Info children.
/// Slots fill in table order; unused slots are hidden.
/// </summary>
public class SkillinfoPopup : Popup
{
	[SerializeField]
	private GameObject[] skillSlot;

	public void Show(string _code)
	{
		int slot = 0;
		for (int i = 0; i < CharacterData.Instance._character_skill.Count; i++) {
			CharacterData.character_skill skill = CharacterData.Instance._character_skill [i];
			string spriteType = SkillSpriteType (skill.type1);
			if (skill.code != _code || spriteType == null || slot >= skillSlot.Length) {
				continue;
			}
			skillSlot [slot].transform.Find ("Img").GetComponent<UISprite> ().spriteName = _code.Split ('_') [1] + spriteType;
			skillSlot [slot].transform.Find ("Type").GetComponent<UILabel> ().text = skill.type1;
			skillSlot [slot].transform.Find ("Name").GetComponent<UILabel> ().text = skill.skill_name;
			skillSlot [slot].transform.Find ("Info").GetComponent<UILabel> ().text = skill.info;
			skillSlot [slot].SetActive (true);
			slot++;
		}
		for (; slot < skillSlot.Length; slot++) {
			skillSlot [slot].SetActive (false);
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
