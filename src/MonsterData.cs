/*
 * Holds the monster stat table. On its first Awake it requests that table through the inherited
 * user object. Later copies destroy themselves before any request, and the copy that is kept
 * persists across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class MonsterData : SceneClass
{
	public static MonsterData Instance;
	//몬스터 데이터
	//번호에 해당하는 스탯 불러옴
	public List<Monster> _monster = new List<Monster>();

	/// <summary>
	/// One monster's base stats plus three attack slots, damage1 to damage3. Each slot has an
	/// amount, type, debuff, chance, time and casting values; damage1_info is an int while the
	/// other two info fields are strings.
	/// </summary>
	public class Monster
	{
		public string name;
		public string code;
		public string char_class;
		public string type;
		//기본 공격력
		public int attack;
		//체력
		public int health;
		//방어력
		public int armor;
		//회피력
		public int evasion;
		//치명타
		public int critical_hit;
		//명중율
		public int accuracy;
		//공격 정보
		public int damage1_info;
		//공격 수치
		public float damage1;
		public int damage1_type;
		public string damage1_debuff;
		public float damage1_percentage;
		public int damage1_time;
		public float damage1_casting;
		public float damage1_castingtime;
		//공격 정보
		public string damage2_info;
		//공격 수치
		public float damage2;
		public int damage2_type;
		public string damage2_debuff;
		public float damage2_percentage;
		public int damage2_time;
		public float damage2_casting;
		public float damage2_castingtime;
		//공격정보
		public string damage3_info;
		//공격 수치
		public float damage3;
		public int damage3_type;
		public string damage3_debuff;
		public float damage3_percentage;
		public int damage3_time;
		public float damage3_casting;
		public float damage3_castingtime;
		public string block_type;
		public float block_time;
	}

	void Awake()
	{
		// A duplicate exits here, before base.Awake and before any request.
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		base.Awake();
		DontDestroyOnLoad(this);
		Instance = this;
		Init();
	}

	void Init()
	{
		this.user.Get_Monster(this, null);
	}
}
