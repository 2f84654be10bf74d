/*
 * Restyles up to six character slots in the UI from the name of each slot's own sprite. Awake
 * caches each slot's UISprite and three child objects, then Start passes every active slot's
 * sprite name and children to ChangeGradePan. That method reads two letter codes out of the
 * underscore-separated name and sets the sprite names of the slot's panel, class icon and type
 * icon.
 */
using UnityEngine;
using LitJson;
using System;

/// <summary>
/// 등급에 따른 캐릭터 판넬 변경 클래스
/// </summary>
public class ChangeGradeChar : MonoBehaviour
{
    /// <summary>
    /// Six slot objects set in the Inspector; each needs a UISprite component and children at
    /// char_backpan/char_pan, back and back/type.
    /// </summary>
    public GameObject C_1;
    public GameObject C_2;
    public GameObject C_3;
    public GameObject C_4;
    public GameObject C_5;
    public GameObject C_6;
    
    /// <summary>
    /// Per-slot children filled in by Awake: charpan, typepan and type map to
    /// char_backpan/char_pan, back and back/type.
    /// </summary>
    private GameObject C_1_charpan, C_1_typepan, C_1_type, C_2_charpan, C_2_typepan, C_2_type, C_3_charpan, C_3_typepan, C_3_type,
        C_4_charpan, C_4_typepan, C_4_type, C_5_charpan, C_5_typepan, C_5_type, C_6_charpan, C_6_typepan, C_6_type;
    private UISprite C_1_Sprite, C_2_Sprite, C_3_Sprite, C_4_Sprite, C_5_Sprite, C_6_Sprite;
    // Use this for initialization
    private void Awake()
    {
        // Awake runs before Start, so these lookups are in place before ChangeGradePan uses them;
        // a missing child makes Find return null and the .gameObject access then throws.
        C_1_Sprite = C_1.GetComponent<UISprite>();
        C_2_Sprite = C_2.GetComponent<UISprite>();
        C_3_Sprite = C_3.GetComponent<UISprite>();
        C_4_Sprite = C_4.GetComponent<UISprite>();
        C_5_Sprite = C_5.GetComponent<UISprite>();
        C_6_Sprite = C_6.GetComponent<UISprite>();
        C_1_charpan = C_1.transform.Find("char_backpan").Find("char_pan").gameObject;
        C_2_charpan = C_2.transform.Find("char_backpan").Find("char_pan").gameObject;
        C_3_charpan = C_3.transform.Find("char_backpan").Find("char_pan").gameObject;
        C_4_charpan = C_4.transform.Find("char_backpan").Find("char_pan").gameObject;
        C_5_charpan = C_5.transform.Find("char_backpan").Find("char_pan").gameObject;
        C_6_charpan = C_6.transform.Find("char_backpan").Find("char_pan").gameObject;
        C_1_typepan = C_1.transform.Find("back").gameObject;
        C_2_typepan = C_2.transform.Find("back").gameObject;
        C_3_typepan = C_3.transform.Find("back").gameObject;
        C_4_typepan = C_4.transform.Find("back").gameObject;
        C_5_typepan = C_5.transform.Find("back").gameObject;
        C_6_typepan = C_6.transform.Find("back").gameObject;
        C_1_type = C_1.transform.Find("back").Find("type").gameObject;
        C_2_type = C_2.transform.Find("back").Find("type").gameObject;
        C_3_type = C_3.transform.Find("back").Find("type").gameObject;
        C_4_type = C_4.transform.Find("back").Find("type").gameObject;
        C_5_type = C_5.transform.Find("back").Find("type").gameObject;
        C_6_type = C_6.transform.Find("back").Find("type").gameObject;
    }
    private void Start()
    {
        // Inactive slots are skipped, and this check runs once; a slot activated or renamed later
        // is not restyled.
        if (C_1.activeSelf)
            ChangeGradePan(C_1_Sprite.spriteName, C_1_charpan, C_1_typepan, C_1_type);
        if (C_2.activeSelf)
            ChangeGradePan(C_2_Sprite.spriteName, C_2_charpan, C_2_typepan, C_2_type);
        if (C_3.activeSelf)
            ChangeGradePan(C_3_Sprite.spriteName, C_3_charpan, C_3_typepan, C_3_type);
        if (C_4.activeSelf)
            ChangeGradePan(C_4_Sprite.spriteName, C_4_charpan, C_4_typepan, C_4_type);
        if (C_5.activeSelf)
            ChangeGradePan(C_5_Sprite.spriteName, C_5_charpan, C_5_typepan, C_5_type);
        if (C_6.activeSelf)
            ChangeGradePan(C_6_Sprite.spriteName, C_6_charpan, C_6_typepan, C_6_type);
    }

    /// <summary>
    /// Sets three sprites from one slot's sprite name. Field 3 picks the panel and class icon (N,
    /// R, U, L), field 2 picks the type icon (D, S, A).
    /// </summary>
    private void ChangeGradePan(string spritename, GameObject charpan, GameObject typepan, GameObject type)
    {
            // A name with fewer than four parts makes charsplit[3] throw; e.g. "x_y_D_R" gives
            // [2]="D", [3]="R".
            string[] charsplit = spritename.Split('_');
            // A code outside N, R, U and L leaves both the panel and the class icon as they were.
            if (charsplit[3].Equals("N"))
                charpan.GetComponent<UISprite>().spriteName = "ch_normel_pan";
            else if (charsplit[3].Equals("R"))
                charpan.GetComponent<UISprite>().spriteName = "ch_rare_pan";
            else if (charsplit[3].Equals("U"))
                charpan.GetComponent<UISprite>().spriteName = "ch_hero_pan";
            else if (charsplit[3].Equals("L"))
                charpan.GetComponent<UISprite>().spriteName = "ch_round_pan";

            // Repeats the same N, R, U, L test as the panel chain, this time choosing the class
            // icon on the back object.
            if (charsplit[3].Equals("N"))
                typepan.GetComponent<UISprite>().spriteName = "normal_class_icon";
            else if (charsplit[3].Equals("R"))
                typepan.GetComponent<UISprite>().spriteName = "rare_class_icon";
            else if (charsplit[3].Equals("U"))
                typepan.GetComponent<UISprite>().spriteName = "hero_class_icon";
            else if (charsplit[3].Equals("L"))
                typepan.GetComponent<UISprite>().spriteName = "legend_class_icon";
            // For "x_y_D_R" this sets "tank_"; any other code in field 2 leaves the type icon as
            // it was.
            if (charsplit[2].Equals("D"))
                type.GetComponent<UISprite>().spriteName = "tank_";
            else if (charsplit[2].Equals("S"))
                type.GetComponent<UISprite>().spriteName = "healer_";
            else if (charsplit[2].Equals("A"))
                type.GetComponent<UISprite>().spriteName = "dps_";
    }
	
	// Update is called once per frame
	void Update () {
		
	}
}
