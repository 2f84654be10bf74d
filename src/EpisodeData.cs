/*
 * Keeps stage monster layouts and stage rewards as lists, split into three sets with suffixes 1 to
 * 3. On its first Awake it asks the inherited user object for the stage monster groups. A
 * duplicate copy destroys itself before any request, so Instance stays the first copy, and that
 * copy persists across scene loads.
 */
using UnityEngine;
using System.Collections.Generic;
using LitJson;

public class EpisodeData : SceneClass
{
	public static EpisodeData Instance;

	//스테이지 몬스터 조합에 대한 클래스
	public List<stage_monster> _stage_monster_1 = new List<stage_monster>();
	public List<stage_monster> _stage_monster_2 = new List<stage_monster>();
	public List<stage_monster> _stage_monster_3 = new List<stage_monster>();

	public List<stage_rewards> _stage_rewards_1 = new List<stage_rewards>();
	public List<stage_rewards> _stage_rewards_2 = new List<stage_rewards>();
	public List<stage_rewards> _stage_rewards_3 = new List<stage_rewards>();

	/// <summary>
	/// One monster entry for a wave of a stage. Its position comes as the location string,
	/// alongside an int max_location.
	/// </summary>
	public class stage_monster
	{
		public int episode; //에피소드
		public int stage;	//스테이지
		public int wave;	//웨이브
		public int wave_count;
		public string monster_name;	//몬스터 종류
		public string monster_code;	//몬스터 종류
		public string location;  //각 웨이브에 따른 몬스터 위치
		public int max_location;	//맥스 몬스터 포지션
		public int solo;	//솔로플레이 구분용
	}

	/// <summary>
	/// Rewards for one stage: fixed amounts of exp, gold and diamonds, then count and percent pairs
	/// for each kind of drop. weapon_percent and armor_percent are strings while the other percent
	/// fields are ints, so code that reads them has to handle the two kinds separately.
	/// </summary>
	public class stage_rewards
	{
		public int episode;
		public int stage;
		public int max_wave;
		public int user_exp;
		public int char_exp;
		public int gold;
		public int diamond;
		public int summoner;
		public int normal_count;
		public int normal_percent;
		public int rare_count;
		public int rare_percent;
		public int hero_count;
		public int hero_percent;
		public int legend_count;
		public int legend_percent;
		public string char_name;
		public int char_count;
		public int char_percent;
		public string piece_name;
		public int piece_count;
		public int piece_percent;
		public string weapon_name;
		public int weapon_count;
		public string weapon_percent;
		public string armor_name;
		public int armor_count;
		public string armor_percent;
		public string accessories_name;
		public int accessories_count;
		public int accessories_percent;
		public int etc_name;
		public int etc_count;
		public int etc_percent;
		public int forest_count;
		public int forest_percent;
		public int fire_count;
		public int fire_percent;
		public int electro_count;
		public int electro_percent;
	}

	void Awake()
	{
		if (Instance != null && Instance != this)
		{
			Destroy(gameObject);
			return;
		}
		base.Awake();
		// Survives scene loads, and only the first woken copy is kept, so the tables are requested once.
		DontDestroyOnLoad(this);
		Instance = this;
		Init();
	}

	/// <summary>
	/// Only the monster groups are requested here; the reward lists start empty in this class.
	/// </summary>
	void Init()
	{
		//몬스터 들어가있는 그룹 받아오기.
		this.user.Get_Stage_Monster(this, null);
	}
}
