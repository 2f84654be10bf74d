/*
 * Fills an armor detail popup and then shows it. Each entry point sets the icon and grade sprite
 * and takes the defense value from one source: a player's inventory armor by id, a character's
 * armor by code, or a passed string. The other stat labels come from matching the armor code in
 * ItemData's armor table. Labels are written only on a match, so an unknown code leaves the text
 * from the previous showing.
 */
using System;
using UnityEngine;

public class ArmorinfoPopup : Popup
{
    [SerializeField]
    private UISprite armorImg;
    [SerializeField]
    private UISprite armorGradeImg;
    [SerializeField]
    private UILabel armorType_Label;
    [SerializeField]
    private UILabel armorName_Label;
    [SerializeField]
    private UILabel armorinfo_Label;
    [SerializeField]
    private UILabel armorPower_Label;
    [SerializeField]
    private UILabel armorDex_Label;
    [SerializeField]
    private UILabel armorInt_Label;
    [SerializeField]
    private UILabel armorHp_Label;
    [SerializeField]
    private UILabel armorDef_Label;
    [SerializeField]
    private UILabel armorCri_Label;
    [SerializeField]
    private UILabel armorAcc_Label;
    [SerializeField]
    private UILabel armorDodge_Label;
    /// <summary>
    /// Hidden when the popup opens from the character inventory and shown by ShowCharArmor; the
    /// other Show overloads leave it as it is.
    /// </summary>
    [SerializeField]
    private GameObject outItem;
    /// <summary>
    /// Two alternative buttons; the integer Show overload makes exactly one of them visible for
    /// type 0 or 1.
    /// </summary>
    [SerializeField]
    private GameObject[] Buttons;

    public override void Init()
    {
        base.Init();
    }

    public override void Close()
    {
        base.Close();
    }

    /// <summary>
    /// Only a type exactly equal to "armor" (case-sensitive) fills and shows the popup; any other
    /// type returns with nothing shown, though outItem may already have been hidden.
    /// </summary>
    public void Show(string _armorId,string _type,string _armorCode,string _armorGrade, bool CharInven = false)
    {
        if (CharInven)
        {
            outItem.SetActive(false);
        }
        if(_type.Equals("armor"))
        {
            armorImg.spriteName = _armorCode;
            armorGradeImg.spriteName = ArmorGradeRetrun(_armorGrade);
            ArmorDefInfoSet(_armorId);
            ArmorDefaultInfoSet(_armorCode);
            base.Show();
        }
    }

    public void Show(string itemCode,string itemType,string itemGrade,string itemArmor, int type)
    {
        // Type 0 shows only Buttons[0] and type 1 only Buttons[1]; any other value keeps the
        // buttons' previous state.
        switch(type)
        {
            case 0:
                Buttons[0].SetActive(true);
                Buttons[1].SetActive(false);
                break;
            case 1:
                Buttons[0].SetActive(false);
                Buttons[1].SetActive(true);
             break;
        }
        armorImg.spriteName = itemCode;
        armorGradeImg.spriteName = ArmorGradeRetrun(itemGrade);
        // The defense text is taken as given, with no lookup.
        armorDef_Label.text = itemArmor;
        ArmorDefaultInfoSet(itemCode);
        base.Show();
    }

    /// <summary>
    /// Same flow as the armor branch of the first Show, but defense comes from the matching
    /// character, and outItem is always shown first.
    /// </summary>
    public void ShowCharArmor(string _charCode,string _type, string _armorCode,string _armorGrade)
    {
        outItem.SetActive(true);
        if (_type.Equals("armor"))
        {
            armorImg.spriteName = _armorCode;
            armorGradeImg.spriteName = ArmorGradeRetrun(_armorGrade);
            CharArmorDefInfoSet(_charCode);
            ArmorDefaultInfoSet(_armorCode);
            base.Show();
        }
    }

    /// <summary>
    /// Maps a grade letter or its digit to a sprite name: N or 0 gives normal, R/1 rare, U/2 hero,
    /// L/3 legend. Any other value, lowercase letters included, returns null, and that null becomes
    /// the sprite name.
    /// </summary>
    string ArmorGradeRetrun(string _armorGrade)
    {
        string ArmorGrade = null;
        if (_armorGrade.Equals("N")||_armorGrade.Equals("0"))
        {
            ArmorGrade = "normal_ilne";
        }
        else if (_armorGrade.Equals("R")||_armorGrade.Equals("1"))
        {
            ArmorGrade = "rare_ilne";
        }
        else if (_armorGrade.Equals("U")||_armorGrade.Equals("2"))
        {
            ArmorGrade = "hero_ilne";
        }
        else if (_armorGrade.Equals("L")||_armorGrade.Equals("3"))
        {
            ArmorGrade = "legend_ilne";
        }
        return ArmorGrade;
    }

    /// <summary>
    /// Scans the whole table without stopping, so if two entries share a code the last one wins.
    /// The defense label is not written here; each caller sets it separately.
    /// </summary>
    void ArmorDefaultInfoSet(string _charcode)
    {
        
        for (int i = 0; i < ItemData.Instance._item_armor.Count; i++)
        {
            if (ItemData.Instance._item_armor[i].code.Equals(_charcode))
            {
                armorType_Label.text = ItemData.Instance._item_armor[i].type;
                armorName_Label.text = ItemData.Instance._item_armor[i].name;
                armorinfo_Label.text = ItemData.Instance._item_armor[i].info;
                armorPower_Label.text = ItemData.Instance._item_armor[i].power.ToString();
                armorDex_Label.text = ItemData.Instance._item_armor[i].agility.ToString();
                armorInt_Label.text = ItemData.Instance._item_armor[i].intellect.ToString();
                armorHp_Label.text = ItemData.Instance._item_armor[i].health.ToString();
                armorCri_Label.text = ItemData.Instance._item_armor[i].critical_hit.ToString();
                armorAcc_Label.text = ItemData.Instance._item_armor[i].accuracy.ToString();
                armorDodge_Label.text = ItemData.Instance._item_armor[i].evasion .ToString();
            }
        }
    }

    /// <summary>
    /// String == compares contents; no matching id leaves the defense label unchanged.
    /// </summary>
    void ArmorDefInfoSet(string _armorId)
    {
        for (int i = 0; i < BeginsData.Instance._inventorData._armor.Count; i++)
        {
            if (BeginsData.Instance._inventorData._armor[i].id == _armorId)
            {
                armorDef_Label.text = BeginsData.Instance._inventorData._armor[i].Armor.ToString();
            }
        }
    }

    /// <summary>
    /// Same scan over inventory characters, keyed by code, using the character's armor value.
    /// </summary>
    void CharArmorDefInfoSet(string _charcode)
    {
        for (int i = 0; i < BeginsData.Instance._inventorData._character.Count; i++)
        {
            if (BeginsData.Instance._inventorData._character[i].code == _charcode)
            {
                armorDef_Label.text = BeginsData.Instance._inventorData._character[i].armor.ToString();
            }
        }
    }

}
