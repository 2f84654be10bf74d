/*
 * Stores itself in the static Instance during Awake, then runs DataInit. The nested Weapon class
 * holds one weapon's text fields and numeric stats.
 */
using UnityEngine;

public class WeaponData : MonoBehaviour
{
    public static WeaponData Instance;
    void Awake()
    {
        // Each WeaponData that wakes overwrites Instance, so only the last one is reachable
        // through it.
        Instance = this;

        DataInit();
    }

    void DataInit()
    {
       
    }

    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public class Weapon
    {
        public string Code;
        public string Name;
        public string Type1;
        public string Type2;
        public string Grade;
        public float MinAtk;
        public float MaxAtk;
        public float AtkSpeed;
        public float Stat_Str;
        public float Stat_Dex;
        public float Stat_Int;
        public float Stat_HP;
        public float Stat_Def;
        public float Stat_Ctr;
        public float Stat_Acc;
        public float Stat_Dodge;
        public string Condition_Type;
        public float Condition_ActChance;
        public float Condition_Time;
        public string Buff_Type;
        public float Buff_ActChance;
        public float Buff_Time;
        public string Weapon_ToolTip;
        public float Weapon_CreateTime;
        public float Weapon_ReforgeTime;
    }
}
