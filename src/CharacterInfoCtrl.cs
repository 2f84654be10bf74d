/*
 * Shows one character's card and levels it up from gained experience. SetImgs splits the
 * underscore-separated character code to pick frame, grade and role sprites, reads the stored
 * level from the shared inventory and looks up the display name. It also sets CharCode and Level,
 * which SetExp reads, so SetImgs must run first. SetExp picks the experience table for the code's
 * grade, adds the gain, levels up as many times as the total allows, writes level and experience
 * back to the inventory and redraws the fill bar.
 */
using LitJson;
using System.Collections.Generic;
using UnityEngine;

public class CharacterInfoCtrl : MonoBehaviour
{
    [SerializeField]
    private UISprite[] CharImgs;
	[SerializeField]
	private UILabel CharLv;
	[SerializeField]
	private UILabel CharName;
	[SerializeField]
	private UILabel MaxPercent;
	[SerializeField]
	private UISprite Exp_Bar;
	string CharCode;
	int MaxExp;
	int Level;
	int CurrentExp;
	/// <summary>
	/// Experience table for the current grade; the entry whose lv equals Level gives the experience
	/// needed to pass that level.
	/// </summary>
	List<Exp_class.char_exp> Character_ExpData = new List<Exp_class.char_exp>();
	public void SetExp(int addExp)
	{
		for(int i=0; i<BeginsData.Instance._inventorData._character.Count; i++)
			if(CharCode.Equals(BeginsData.Instance._inventorData._character[i].code))
				CurrentExp = BeginsData.Instance._inventorData._character[i].exp;
		if(CharCode.Length < 1)return;
		string[] codeRating = CharCode.Split(new char[]{'_'});
		// Index 3 of the code is the grade letter N, R, U or L; any other letter keeps the
		// previously chosen table.
		switch(codeRating[3]){
		case "N":
			Character_ExpData = BeginsData.Instance._expData._char_exp_0;
			break;
		case "R":
			Character_ExpData = BeginsData.Instance._expData._char_exp_1;
			break;
		case "U":
			Character_ExpData = BeginsData.Instance._expData._char_exp_2;
			break;
		case "L":
			Character_ExpData = BeginsData.Instance._expData._char_exp_3;
			break;
		}
		Exp_class.char_exp exp_data = Character_ExpData.Find((Exp_class.char_exp item) =>
			{
				return item.lv.Equals(Level);
			});
		if(exp_data != null)
			MaxExp = exp_data.exp;
		// A Level at or beyond the table's size counts as capped: experience still accumulates but
		// no level is gained and nothing is written back, and once MaxExp is reached the bar stays
		// full with the max label shown.
		if(Level >= Character_ExpData.Count)
		{
			CurrentExp += addExp;
			if(CurrentExp >= MaxExp)
			{
				Exp_Bar.fillAmount = 1;
				MaxPercent.enabled = true;
			}
			else
			{
				Exp_Bar.fillAmount = (float) CurrentExp / MaxExp;
				MaxPercent.enabled = false;
			}
			return;
		}
		CurrentExp += addExp;
		// Example: Level 3, MaxExp 100, CurrentExp 80 and addExp 50 give 130, so Level becomes 4,
		// CurrentExp 30, and MaxExp comes from the level 4 entry; a missing entry reuses the old
		// MaxExp. The MaxExp > 0 test stops an endless loop on a zero requirement.
		while(CurrentExp >= MaxExp && MaxExp > 0 && Level < Character_ExpData.Count)
		{
			Level ++;
			CharLv.text = "Lv." + Level.ToString();
			CurrentExp -= MaxExp;
			exp_data = Character_ExpData.Find((Exp_class.char_exp item) =>
				{
					return item.lv.Equals(Level);
				});
			if(exp_data != null)
				MaxExp = exp_data.exp;
		}
		for(int i=0; i<BeginsData.Instance._inventorData._character.Count; i++)
			if(CharCode.Equals(BeginsData.Instance._inventorData._character[i].code))
			{
				BeginsData.Instance._inventorData._character[i].lv = Level;
				BeginsData.Instance._inventorData._character[i].exp = CurrentExp;
			}
		Exp_Bar.fillAmount = (float) CurrentExp / MaxExp;
	}
    public void SetImgs(string code)
    {
        CharCode = code;
		MaxPercent.enabled = false;
        string[] codeRating = code.Split(new char[] { '_' });
        string rat = string.Empty;
		if(codeRating.Length < 1)return;
		// Frame sprite is built from code parts 0 and 1 plus a grade letter a to d, so parts p, q,
		// D, R give box_p_qb.
		rat = "box_" + codeRating[0] + "_" + codeRating[1];
		switch(codeRating[3]){
		case "N":
			CharImgs[1].spriteName = "normel_line";
            rat += "a";
			break;
		case "R":
			CharImgs[1].spriteName = "rare_line";
            rat += "b";
			break;
		case "U":
			CharImgs[1].spriteName = "hero_line";
			rat += "c";
			break;
		case "L":
			CharImgs[1].spriteName = "legend_line";
			rat += "d";
			break;
		}
		switch(codeRating[2]){
		case "D":
			CharImgs[2].spriteName = "tank_";
			break;
		case "A":
			CharImgs[2].spriteName = "dps_";
			break;
		case "S":
			CharImgs[2].spriteName = "healer_";
			break;
		}
		CharImgs[0].spriteName = rat;
        for (int i = 0; i < BeginsData.Instance._inventorData._character.Count; i++)
        {
            if (code.Equals(BeginsData.Instance._inventorData._character[i].code))
            {
                Level = BeginsData.Instance._inventorData._character[i].lv;
                CharLv.text = "Lv." + BeginsData.Instance._inventorData._character[i].lv.ToString();
            }
        }
        CharacterData.character_ability character = CharacterData.Instance._character_ability.Find((CharacterData.character_ability item) =>
            {
                return item.code.Equals(code);
            });
        if(character != null)
            CharName.text = character.name;
    }
}
