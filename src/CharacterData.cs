/*
 * Holds the character ability and skill tables as lists. On its first Awake it requests the
 * ability data through the inherited user object. Only one copy survives: later copies destroy
 * their game object before making any request, and the copy that is kept persists across scene
 * loads.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class CharacterData : SceneClass
{
	public static CharacterData Instance;

	//캐릭터 데이터
	//아이템 정보는 서버와 연동
	//Inventory_class와 연동됨
	public List<character_ability> _character_ability = new List<character_ability>();
	public List<character_skill> _character_skill = new List<character_skill>();

	/// <summary>
	/// Strings in this row default to null and numbers to zero, so a field that is never filled
	/// keeps those values.
	/// </summary>
	public class character_ability
	{
		public string code = null;
		public string name = null;
		public string type1;
		public string type2;
		public string rating = null;
		public int power = 0;
		public int agility = 0;
		public int intellect = 0;
		//레벨당 스텟증가치
		public int level_stat = 0;
		public int health = 0;
		// 레벨당 체력증가치
		public int level_health = 0;
		//회피율
		public int evasion = 0;
		//치명타율(미구현)
		public int critical_hit = 0;
		//명중율(미구현)
		public int accuracy = 0;
		public string info = null;
	}

	/// <summary>
	/// One skill row with three buff slots, each an id with a value; all three slots share one
	/// buff_percentage, buff_type and buff_time.
	/// </summary>
	public class character_skill
	{
		public string code;
		public string skil_code;
		public string name;
		public string rating;
		public string stat;
		public string skill_name;
		public string type1;
		public string type2;
		public int casting_time;
		public float damage;
		//피해감소,증가여부
		public int damage_debuff;
		//피감증감수치
		public int damage_debuff_value;
		public int recovery;
		public int damage_type;
		public int recovery_type;
		public float reuse_time;
		public int eventuality_gauge;
		//디버프
		public int debuff;
		//디버프 중첩 유무
		public int debuff_overlap;
		public float debuff_percentage;
		public float debuff_time;
		//버프
		public int buff1;
		public float buff1_value;
		public int buff2;
		public float buff2_value;
		public int buff3;
		public float buff3_value;
		public float buff_percentage;
		public int buff_type;
		public float buff_time;
		public string info;
	}

	void Awake()
	{
		// This check runs before base.Awake, so a duplicate never runs the base setup or sends a
		// request.
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		base.Awake();
		// Only the first woken copy is kept, so the reference always points to that copy.
		DontDestroyOnLoad(this);
		Instance = this;
		Init();
	}

	/// <summary>
	/// Passes this instance, with a null second argument, to the ability request.
	/// </summary>
	void Init()
	{
		this.user.Get_Character_Ability(this, null);
	}
}
