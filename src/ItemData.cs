/*
 * Holds the item tables: weapons, armor, crafting recipes, disassembly yields and materials. Each
 * Awake runs the base setup, points Instance at the newest copy and requests weapon data through
 * the inherited user object. Unlike the character, episode and monster holders, this class has no
 * duplicate check and does not persist across scenes.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class ItemData : SceneClass
{
	public static ItemData Instance;

	//아이템 데이터
	//스탯은 아이템 넘버에서 확인

	//무기 리스트
	public List<item_weapon> _item_weapon = new List<item_weapon>();
	//방어구 리스트
	//제작, 분해은 방어구 단계로
	public List<item_armor> _item_armor = new List<item_armor>();

	//제작 방어구
	public List<making_armor> _making_armor = new List<making_armor>();
	//제작 무기
	public List<making_weapon> _making_weapon = new List<making_weapon>();
	//분해 방어구 수량
	public List<reclamation_armor> _reclamation_armor = new List<reclamation_armor>();
	//분해 무기 수량
	public List<reclamation_weapon> _reclamation_weapon = new List<reclamation_weapon>();


	//장식품 리스트 
	public List<item_material> _item_material = new List<item_material>();

	/// <summary>
	/// A weapon row holds an attack range from MinAtk to MaxAtk, flat stat bonuses, and two
	/// chance-based effects. Those two are a condition and a buff, each with a type, an activation
	/// chance and a duration.
	/// </summary>
	public class item_weapon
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
	}

	/// <summary>
	/// An armor row; its stats are floats, unlike the int stats of character abilities.
	/// </summary>
	public class item_armor
	{
		public string code = null;
		public string name = null;
		public string type;
		public string rating = null;
		public float power = 0;
		public float agility = 0;
		public float intellect = 0;
		public float health = 0;
		public float armor = 0;
		public float critical_hit = 0;
		public float accuracy = 0;
		public float evasion = 0;
		public string info = null;
	}

	//제작에 관련된 class
	public class making_armor
	{
		/// <summary>
		/// A crafting recipe keyed by item code, with a gold cost, thirteen int fields item_0 to
		/// item_12, a time, a diamond cost and exp.
		/// </summary>
		public string code;
		public string name;
		public int gold;
		public int item_0;
		public int item_1;
		public int item_2;
		public int item_3;
		public int item_4;
		public int item_5;
		public int item_6;
		public int item_7;
		public int item_8;
		public int item_9;
		public int item_10;
		public int item_11;
		public int item_12;
		public float time;
		public int dia;
		public int exp;
	}
	//제작에 관련된 class
	public class making_weapon
	{
		/// <summary>
		/// Same layout as making_armor, but for weapons.
		/// </summary>
		public string code;
		public string name;
		public int gold;
		public int item_0;
		public int item_1;
		public int item_2;
		public int item_3;
		public int item_4;
		public int item_5;
		public int item_6;
		public int item_7;
		public int item_8;
		public int item_9;
		public int item_10;
		public int item_11;
		public int item_12;
		public float time;
		public int dia;
		public int exp;
	}
	//방어구 분해
	public class reclamation_armor
	{
		/// <summary>
		/// Disassembly entries are keyed by type rather than by code, and otherwise share the
		/// recipe layout.
		/// </summary>
		public string type;
		public int gold;
		public int item_0;
		public int item_1;
		public int item_2;
		public int item_3;
		public int item_4;
		public int item_5;
		public int item_6;
		public int item_7;
		public int item_8;
		public int item_9;
		public int item_10;
		public int item_11;
		public int item_12;
		public float time;
		public int dia;
		public int exp;
	}

	//무기 분해
	public class reclamation_weapon
	{
		/// <summary>
		/// Same layout as reclamation_armor, but for weapons.
		/// </summary>
		public string type;
		public int gold;
		public int item_0;
		public int item_1;
		public int item_2;
		public int item_3;
		public int item_4;
		public int item_5;
		public int item_6;
		public int item_7;
		public int item_8;
		public int item_9;
		public int item_10;
		public int item_11;
		public int item_12;
		public float time;
		public int dia;
		public int exp;
	}




	/// <summary>
	/// A material row holds only text fields and carries no stats.
	/// </summary>
	public class item_material
	{
		public string code;
		public string type;
		public string name;
		public string rating;
		public string info;


	}

	void Awake()
	{
		// There is no duplicate check, so each copy that wakes replaces Instance and sends its own
		// weapon request.
		base.Awake();
		Instance = this;
		Init();
	}

	void Init()
	{
		// Only the weapon table is requested here.
		this.user.Get_item_weapon(this, null);
	}
}
