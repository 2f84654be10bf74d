/*
 * Holds the player's session values in static fields. gold, dia, user_lv, user_character and
 * nickname are properties that store the value and call GameManager.Instance.TopUIRefresh only
 * when it changes, so assigning the same value does nothing. Writing a public backing field such
 * as user_gold or lv directly changes the value with no refresh. The other fields are plain
 * storage with no notice.
 */
using UnityEngine;
using LitJson;

public static class ServerData
{
    public static int user_gold;
    public static int gold
    {
        get { return user_gold; }
        set
        {
            if (user_gold != value)
            {
                user_gold = value;
                GameManager.Instance.TopUIRefresh();
            }
        }
    }

    public static int user_dia;
    public static int dia
    {
        get { return user_dia; }
        set
        {
            if (user_dia != value)
            {
                user_dia = value;
                GameManager.Instance.TopUIRefresh();
            }
        }
    }

    public static int summoner;
    public static int lv;
    public static int user_lv
    {
        get { return lv; }
        set
        {
            if (lv != value)
            {
                lv = value;
                GameManager.Instance.TopUIRefresh();
            }
        }
    }

    public static int user_exp;

    public static string character;
    public static string user_character
    {
        get { return character; }
        set
        {
            if (character != value)
            {
                character = value;
                GameManager.Instance.TopUIRefresh();
            }
        }
    }

    public static int inventory_weapon_count;
    /// <summary>
    /// The inventory limits start at 99 and can be changed at run time, since they are not const.
    /// </summary>
    public static int inventory_weapon_max_count = 99;

    public static int inventory_armor_count;
    public static int inventory_armor_max_count = 99;

    public static int inventory_material_count;
    public static int inventory_material_max_count = 99;

    public static int NowMyEpisode;
    public static int NowMyStage;

    /// <summary>
    /// This backing field is private, so unlike the others the nickname can only be set through its
    /// property, which always refreshes on a change.
    /// </summary>
    static string user_nickname;
    public static string nickname
    {
        get { return user_nickname; }
        set
        {
            if (user_nickname != value)
            {
                user_nickname = value;
                GameManager.Instance.TopUIRefresh();
            }
        }
    }

    public static string max_ep_stage;

    public static string party1;
    public static string party2;
    public static string party3;

    public static int party1_pos;
    public static int party2_pos;
    public static int party3_pos;

    public static int point;
}
