/*
 * Fills up to three of six enemy slots for the current wave and records where each one sits. Init
 * stores the scene manager and builds six Enemy records. StartEpisode then reads the episode,
 * stage and wave numbers from that manager and picks candidate rows from the matching EpisodeData
 * stage table. It places them one at a time through centerenemyadd or enemyadd, which choose a
 * slot and let EnemyBatch activate its GameObject and copy stats from MonsterData. The chosen
 * slots go into the static Constants.EnemyPos_0..2, and EnemyPosSort turns them into ascending
 * ranks in Constants.EnemyLocation_0..2, while episode 1 stages 1 and 2 hard-code their waves
 * instead.
 */
using UnityEngine;
using System.Collections.Generic;

public class NewEnemyMgr : MonoBehaviour {
	
	private NewGameSceneMgr _gameSceneMgr;
	
	/// <summary>
	/// Number of enemies already placed in the current wave. It picks which position the next
	/// placement fills (0 to EnemyPos_1, 1 to EnemyPos_0, 2 to EnemyPos_2). Any placement after the
	/// third is ignored because neither add method has a case for 3 or more.
	/// </summary>
	private int wavecnt = 0;
	
	private GameObject[] _Enemy;
	
	/// <summary>
	/// Set while the candidate list is built, when some row has solo equal to the current wave and
	/// wave_count above 1. It switches placement to centerenemyadd so that row goes into the fixed
	/// slot 1.
	/// </summary>
	private bool CenterBoss = false;
	
	/// <summary>
	/// Ensures the solo row is placed only once per wave, even though the placement loop scans for
	/// it on every pass. StartEpisode and EpisodeOne both reset it.
	/// </summary>
	private bool CenterBossAdd = false;
	
	/// <summary>
	/// One stat record per enemy slot; the index matches _gameSceneMgr._Enemy, so slot n's
	/// GameObject and c_enemy[n] describe the same enemy. StartEpisode does not recreate these
	/// records, so any field a wave does not write keeps its earlier value.
	/// </summary>
	public Enemy[] c_enemy = new Enemy[6];
	
	private int pos_0 = -1;
	
	private int pos_1 = -1;
	
	private int pos_2 = -1;
	
	private int pos_3 = -1;
	
	private int pos_4 = -1;
	
	private int pos_5 = -1;
	
	/// <summary>
	/// Holds row indices into the current episode's stage monster table, not slot numbers. The add
	/// methods and EnemyBatch take an index into this list and resolve the table row through it.
	/// </summary>
	public List<int> Enemy_List = new List<int>();
	
	/// <summary>
	/// The manager must be stored first, because Set_WaveEnemy ends in StartEpisode, which reads
	/// the episode, stage and wave from it.
	/// </summary>
	public void Init(NewGameSceneMgr mgr)
	{
		_gameSceneMgr = mgr;
		
		Enemy_List.Clear();
		
		Set_WaveEnemy();
	}
	
	/// <summary>
	/// Replaces all six records with fresh Enemy objects, discarding stats from any earlier wave,
	/// and then builds the wave.
	/// </summary>
	public void Set_WaveEnemy()
	{
		c_enemy[0] = new Enemy();
		c_enemy[1] = new Enemy();
		c_enemy[2] = new Enemy();
		c_enemy[3] = new Enemy();
		c_enemy[4] = new Enemy();
		c_enemy[5] = new Enemy();
		
		StartEpisode();
	}
	
	/// <summary>
	/// Builds one wave from scratch: the counter, boss flags, the three static positions and the
	/// candidate list are reset so nothing from the previous wave leaks in. Episode numbers other
	/// than 1 to 3 place no enemies, but the sort below still runs and ranks three unset positions.
	/// </summary>
	public void StartEpisode()
	{
		wavecnt = 0;
		
		CenterBoss = false;
		CenterBossAdd = false;
		
		// -1 is the value EnemyBatch and EnemyPosSort treat as an unset position.
		Constants.EnemyPos_0 = -1;
		Constants.EnemyPos_1 = -1;
		Constants.EnemyPos_2 = -1;
		
		// Clears the list. The loop body runs at most twice, since Clear leaves Count at zero and
		// the next pass breaks.
		while(true)
		{
			if(Enemy_List.Count > 0)
			{
				Enemy_List.Clear();
			}
			else
			{
				break;
			}
		}
		
		if(_gameSceneMgr._iEpisodenum == 1)
		{
			EpisodeOne();
		}
		else if(_gameSceneMgr._iEpisodenum == 2)
		{
			EpisodeTwo();
		}
		else if(_gameSceneMgr._iEpisodenum == 3)
		{
			EpisodeThree();
		}
		
		// Tutorial stages 1 and 2 of episode 1 write EnemyLocation_0..2 themselves, so ranking is
		// only done for table-driven waves.
		if(_gameSceneMgr._iEpisodenum != 1 || _gameSceneMgr._iStagenum >= 3)
		{
			EnemyPosSort();
		}
	}
	
	/// <summary>
	/// Handles episode 1: stages 1 and 2 use the hard-coded tutorial, and stage 3 onward is
	/// table-driven. EpisodeTwo and EpisodeThree repeat the table half against _stage_monster_2 and
	/// _stage_monster_3.
	/// </summary>
	private void EpisodeOne()
	{
		if(_gameSceneMgr._iEpisodenum == 1)
		{
			if(_gameSceneMgr._iStagenum < 3)
			{
				if(_gameSceneMgr._iStagenum == 1)
				{
					TutorialStage1();
				}
				
				if(_gameSceneMgr._iStagenum == 2)
				{
					TutorialStage2();
				}
			}
			else
			{
				CenterBoss = false;
				CenterBossAdd = false;
			
				// Rows of another stage are skipped, and a row with solo 0 or below is always a
				// candidate. A row with solo above 0 counts only in the wave it names. With
				// wave_count above 1 it joins the list and turns on boss placement. With
				// wave_count exactly 1 it replaces the whole list and ends the scan, so that wave
				// holds this row alone.
				for(int i = 0; i < EpisodeData.Instance._stage_monster_1.Count; ++i)
				{
					if(_gameSceneMgr._iStagenum == EpisodeData.Instance._stage_monster_1[i].stage)
					{
						if(EpisodeData.Instance._stage_monster_1[i].solo > 0)
						{
							if(EpisodeData.Instance._stage_monster_1[i].solo == _gameSceneMgr._Wave 
								&& EpisodeData.Instance._stage_monster_1[i].wave_count > 1)
							{
								Enemy_List.Add(i);
								CenterBoss = true;
							}
							else if(EpisodeData.Instance._stage_monster_1[i].solo ==  _gameSceneMgr._Wave 
								&& EpisodeData.Instance._stage_monster_1[i].wave_count == 1)
							{
								Enemy_List.Clear();
								Enemy_List.Add(i);
								break;
							}
						}
						else
						{
							Enemy_List.Add(i);
						}
					}
				}
				
				// No row matched this stage and wave, so the wave is left empty with all positions
				// still -1.
				if(Enemy_List.Count <= 0)
				{
					return;
				}
				
				// The number of passes comes from the wave_count of the first candidate only.
				// Since only three positions exist, passes after the third placement do nothing.
				for(int i = 0; i < EpisodeData.Instance._stage_monster_1[Enemy_List[0]].wave_count; ++i)
				{
					// Example with wave_count 3 and one solo row: pass 1 places the solo row in
					// slot 1 (wavecnt 0 to 1) and a random ordinary row in slot 0 or 3 (1 to 2).
					// Pass 2 places another ordinary row in slot 2 or 5 (2 to 3). Pass 3 finds
					// wavecnt at 3 and places nothing.
					if(CenterBoss)
					{
						for(int j = 0; j < Enemy_List.Count; ++j)
						{
							// Passes j, the list index, not the table row, because centerenemyadd
							// and EnemyBatch resolve it through Enemy_List themselves. If several
							// solo rows are listed, only the first is placed.
							if(EpisodeData.Instance._stage_monster_1[Enemy_List[j]].solo > 0 && !CenterBossAdd)
							{
								centerenemyadd(j);
								CenterBossAdd = true;
							}
						}
						
						// Without an ordinary row the redraw loop below could never end, so the
						// wave stops with the solo row alone.
						if(!Enemy_List.Exists(e => EpisodeData.Instance._stage_monster_1[e].solo <= 0))
						{
							break;
						}
						
						int random_index = 0;
						
						// Redraws until the pick is an ordinary row; the check above guarantees
						// one exists. Picks are independent, so the same row can fill more than
						// one slot.
						while(true)
						{
							random_index = Random.Range(0, Enemy_List.Count);
							
							if(EpisodeData.Instance._stage_monster_1[Enemy_List[random_index]].solo <= 0)
							{
								break;
							}
						}
						
						// Ordinary rows in a boss wave also go through centerenemyadd, which after
						// its first placement chooses slots exactly as enemyadd does.
						centerenemyadd(random_index);
					}
					else
					{
						// Random.Range with int bounds excludes the upper bound, so the index is
						// always valid for the list; repeated picks of one row are possible.
						int random_index = Random.Range(0, Enemy_List.Count);
						
						enemyadd(random_index);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Same selection and placement as the table part of EpisodeOne, against _stage_monster_2. The
	/// flags are not cleared here because StartEpisode has just reset them.
	/// </summary>
	private void EpisodeTwo()
	{
		if(_gameSceneMgr._iEpisodenum == 2)
		{
			for(int i = 0; i < EpisodeData.Instance._stage_monster_2.Count; ++i)
			{
				if(_gameSceneMgr._iStagenum == EpisodeData.Instance._stage_monster_2[i].stage)
				{
					if(EpisodeData.Instance._stage_monster_2[i].solo > 0)
					{
						if(EpisodeData.Instance._stage_monster_2[i].solo == _gameSceneMgr._Wave 
							&& EpisodeData.Instance._stage_monster_2[i].wave_count > 1)
						{
							Enemy_List.Add(i);
							CenterBoss = true;
						}
						else if(EpisodeData.Instance._stage_monster_2[i].solo ==  _gameSceneMgr._Wave 
							&& EpisodeData.Instance._stage_monster_2[i].wave_count == 1)
						{
							Enemy_List.Clear();
							Enemy_List.Add(i);
							break;
						}
					}
					else
					{
						Enemy_List.Add(i);
					}
				}
			}
			
			if(Enemy_List.Count <= 0)
			{
				return;
			}
			
			for(int i = 0; i < EpisodeData.Instance._stage_monster_2[Enemy_List[0]].wave_count; ++i)
			{
				if(CenterBoss)
				{
					for(int j = 0; j < Enemy_List.Count; ++j)
					{
						if(EpisodeData.Instance._stage_monster_2[Enemy_List[j]].solo > 0 && !CenterBossAdd)
						{
							centerenemyadd(j);
							CenterBossAdd = true;
						}
					}
					
					if(!Enemy_List.Exists(e => EpisodeData.Instance._stage_monster_2[e].solo <= 0))
					{
						break;
					}
					
					int random_index = 0;
					
					while(true)
					{
						random_index = Random.Range(0, Enemy_List.Count);
						
						if(EpisodeData.Instance._stage_monster_2[Enemy_List[random_index]].solo <= 0)
						{
							break;
						}
					}
					
					centerenemyadd(random_index);
				}
				else
				{
					int random_index = Random.Range(0, Enemy_List.Count);
					
					enemyadd(random_index);
				}
			}
		}
	}
	
	/// <summary>
	/// Same selection and placement as the table part of EpisodeOne, against _stage_monster_3.
	/// </summary>
	private void EpisodeThree()
	{
		if(_gameSceneMgr._iEpisodenum == 3)
		{
			for(int i = 0; i < EpisodeData.Instance._stage_monster_3.Count; ++i)
			{
				if(_gameSceneMgr._iStagenum == EpisodeData.Instance._stage_monster_3[i].stage)
				{
					if(EpisodeData.Instance._stage_monster_3[i].solo > 0)
					{
						if(EpisodeData.Instance._stage_monster_3[i].solo == _gameSceneMgr._Wave 
							&& EpisodeData.Instance._stage_monster_3[i].wave_count > 1)
						{
							Enemy_List.Add(i);
							CenterBoss = true;
						}
						else if(EpisodeData.Instance._stage_monster_3[i].solo ==  _gameSceneMgr._Wave 
							&& EpisodeData.Instance._stage_monster_3[i].wave_count == 1)
						{
							Enemy_List.Clear();
							Enemy_List.Add(i);
							break;
						}
					}
					else
					{
						Enemy_List.Add(i);
					}
				}
			}
			
			if(Enemy_List.Count <= 0)
			{
				return;
			}
			
			for(int i = 0; i < EpisodeData.Instance._stage_monster_3[Enemy_List[0]].wave_count; ++i)
			{
				if(CenterBoss)
				{
					for(int j = 0; j < Enemy_List.Count; ++j)
					{
						if(EpisodeData.Instance._stage_monster_3[Enemy_List[j]].solo > 0 && !CenterBossAdd)
						{
							centerenemyadd(j);
							CenterBossAdd = true;
						}
					}
					
					if(!Enemy_List.Exists(e => EpisodeData.Instance._stage_monster_3[e].solo <= 0))
					{
						break;
					}
					
					int random_index = 0;
					
					while(true)
					{
						random_index = Random.Range(0, Enemy_List.Count);
						
						if(EpisodeData.Instance._stage_monster_3[Enemy_List[random_index]].solo <= 0)
						{
							break;
						}
					}
					
					centerenemyadd(random_index);
				}
				else
				{
					int random_index = Random.Range(0, Enemy_List.Count);
					
					enemyadd(random_index);
				}
			}
		}
	}
	
	/// <summary>
	/// Converts the three slot numbers into ascending ranks: each EnemyLocation_k gets 0, 1 or 2 by
	/// where EnemyPos_k falls among the three, and a position still at -1 ranks after any set one.
	/// Example: EnemyPos_0 = 3, EnemyPos_1 = 1, EnemyPos_2 = 2 fails the first test (3 is not below
	/// 1) and passes the second (1 is below 2), so EnemyLocation_1 = 0. Since 3 is not below 2,
	/// EnemyLocation_0 = 2 and EnemyLocation_2 = 1.
	/// </summary>
	private void EnemyPosSort()
	{
		if(Constants.EnemyPos_0 >= 0 && (Constants.EnemyPos_1 < 0 || Constants.EnemyPos_0 < Constants.EnemyPos_1))
		{
			if(Constants.EnemyPos_0 >= 0 && (Constants.EnemyPos_2 < 0 || Constants.EnemyPos_0 < Constants.EnemyPos_2))
			{
				Constants.EnemyLocation_0 = 0;
				
				if(Constants.EnemyPos_1 >= 0 && (Constants.EnemyPos_2 < 0 || Constants.EnemyPos_1 < Constants.EnemyPos_2))
				{
					Constants.EnemyLocation_1 = 1;
					Constants.EnemyLocation_2 = 2;
				}
				else
				{
					Constants.EnemyLocation_1 = 2;
					Constants.EnemyLocation_2 = 1;
				}
			}
			else
			{
				// Reached when EnemyPos_2 is below EnemyPos_0, and EnemyPos_0 is below EnemyPos_1
				// or EnemyPos_1 is unset.
				Constants.EnemyLocation_0 = 1;
				Constants.EnemyLocation_1 = 2;
				Constants.EnemyLocation_2 = 0;
			}
		}
		else if(Constants.EnemyPos_1 >= 0 && (Constants.EnemyPos_2 < 0 || Constants.EnemyPos_1 < Constants.EnemyPos_2))
		{
			Constants.EnemyLocation_1 = 0;
			
			if(Constants.EnemyPos_0 >= 0 && (Constants.EnemyPos_2 < 0 || Constants.EnemyPos_0 < Constants.EnemyPos_2))
			{
				Constants.EnemyLocation_0 = 1;
				Constants.EnemyLocation_2 = 2;
			}
			else
			{
				Constants.EnemyLocation_0 = 2;
				Constants.EnemyLocation_2 = 1;
			}
		}
		else
		{
			// Reached when EnemyPos_2 is lowest, then EnemyPos_1, then EnemyPos_0, counting unset
			// as highest; this includes the case where all three are -1.
			Constants.EnemyLocation_0 = 2;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 0;
		}
	}
	
	/// <summary>
	/// True when the three placed slots all hold the same one of three particular monster codes. It
	/// indexes c_enemy with EnemyPos_0..2 directly, so all three must be set to 0..5 first; a -1
	/// would throw IndexOutOfRangeException.
	/// </summary>
	private bool SameEnemy()
	{
		if((c_enemy[Constants.EnemyPos_0].name == "m0001" && c_enemy[Constants.EnemyPos_1].name == "m0001" && c_enemy[Constants.EnemyPos_2].name == "m0001") 
			|| (c_enemy[Constants.EnemyPos_0].name == "m0023" && c_enemy[Constants.EnemyPos_1].name == "m0023" && c_enemy[Constants.EnemyPos_2].name == "m0023") 
			|| (c_enemy[Constants.EnemyPos_0].name == "m0045" && c_enemy[Constants.EnemyPos_1].name == "m0045" && c_enemy[Constants.EnemyPos_2].name == "m0045"))
		{
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Places a pick in a wave with a solo row. The first placement always goes to slot 1, whatever
	/// the row's location text says, and later ones go to the 0/3 and 2/5 pairs. num is an index
	/// into Enemy_List.
	/// </summary>
	private void centerenemyadd(int num)
	{
		switch(wavecnt)
		{
		case 0:
			Constants.EnemyPos_1 = 1;
			
			EnemyBatch(Constants.EnemyPos_1, num);
			
			++wavecnt;
			
			break;
		case 1:
			Constants.EnemyPos_0 = CenterBossPosCheck_0(num);
			
			EnemyBatch(Constants.EnemyPos_0, num);
			
			++wavecnt;
			
			break;
		case 2:
			Constants.EnemyPos_2 = CenterBossPosCheck_2(num);
			
			EnemyBatch(Constants.EnemyPos_2, num);
			
			++wavecnt;
			
			break;
		}
	}
	
	/// <summary>
	/// Places a pick in a wave without a solo row. The first placement goes to slot 1 or 4 by the
	/// row's location text, the second to slot 0 or 3, and the third to slot 2 or 5.
	/// </summary>
	private void enemyadd(int num)
	{
		switch(wavecnt)
		{
		case 0:
			Constants.EnemyPos_1 = CenterBossPosCheck_1(num);
			
			EnemyBatch(Constants.EnemyPos_1, num);
			
			++wavecnt;
			
			break;
		case 1:
			Constants.EnemyPos_0 = CenterBossPosCheck_0(num);
			
			EnemyBatch(Constants.EnemyPos_0, num);
			
			++wavecnt;
			
			break;
		case 2:
			Constants.EnemyPos_2 = CenterBossPosCheck_2(num);
			
			EnemyBatch(Constants.EnemyPos_2, num);
			
			++wavecnt;
			
			break;
		}
	}
	
	/// <summary>
	/// Chooses slot 0 or 3 for the row at Enemy_List[e_index]. The text "0_1_2_3_4_5" picks either
	/// with equal odds. Any other text longer than one character gives 0 if its first '_'-separated
	/// token is "0" and 3 otherwise, so "3_4_5" gives 3. Text of one character or less falls
	/// through to 0.
	/// </summary>
	private int CenterBossPosCheck_0(int e_index)
	{
		int location = 0;
		
		string pos = null;
		
		if(_gameSceneMgr._iEpisodenum == 1)
		{
			pos = EpisodeData.Instance._stage_monster_1[Enemy_List[e_index]].location;
		}
		else if(_gameSceneMgr._iEpisodenum == 2)
		{
			pos = EpisodeData.Instance._stage_monster_2[Enemy_List[e_index]].location;
		}
		else if(_gameSceneMgr._iEpisodenum == 3)
		{
			pos = EpisodeData.Instance._stage_monster_3[Enemy_List[e_index]].location;
		}
		
		if(pos.Length > 1)
		{
			if(pos.Equals("0_1_2_3_4_5"))
			{
				// Random.RandomRange with int arguments excludes 2, so random is 0 or 1.
				int random = Random.RandomRange(0, 2);
			
				if(random == 0)
				{
					return 0;
				}
				else
				{
					return 3;
				}
			}
			else
			{
				string[] p = pos.Split('_');
				
				if(p[0] == "0")
				{
					return 0;
				}
				else
				{
					return 3;
				}
			}
		}
		
		return location;
	}
	
	/// <summary>
	/// Same rule for slots 1 and 4, used by enemyadd for the first placement; text of one character
	/// or less falls through to 1.
	/// </summary>
	private int CenterBossPosCheck_1(int e_index)
	{
		int location = 1;
		
		string pos = null;
		
		if(_gameSceneMgr._iEpisodenum == 1)
		{
			pos = EpisodeData.Instance._stage_monster_1[Enemy_List[e_index]].location;
		}
		else if(_gameSceneMgr._iEpisodenum == 2)
		{
			pos = EpisodeData.Instance._stage_monster_2[Enemy_List[e_index]].location;
		}
		else if(_gameSceneMgr._iEpisodenum == 3)
		{
			pos = EpisodeData.Instance._stage_monster_3[Enemy_List[e_index]].location;
		}
		
		if(pos.Length > 1)
		{
			if(pos.Equals("0_1_2_3_4_5"))
			{
				int random = Random.RandomRange(0, 2);
				
				if(random == 0)
				{
					return 1;
				}
				else
				{
					return 4;
				}
			}
			else
			{
				string[] p = pos.Split('_');
				
				if(p[0] == "0")
				{
					return 1;
				}
				else
				{
					return 4;
				}
			}
		}
		
		return location;
	}
	
	/// <summary>
	/// Same rule for slots 2 and 5, but without the length test, so a single-character text is
	/// split too. Here "0" gives 2 and "3" gives 5, whereas CenterBossPosCheck_0 returns its
	/// default 0 for either.
	/// </summary>
	private int CenterBossPosCheck_2(int e_index)
	{
		string pos = null;
		
		if(_gameSceneMgr._iEpisodenum == 1)
		{
			pos = EpisodeData.Instance._stage_monster_1[Enemy_List[e_index]].location;
		}
		else if(_gameSceneMgr._iEpisodenum == 2)
		{
			pos = EpisodeData.Instance._stage_monster_2[Enemy_List[e_index]].location;
		}
		else if(_gameSceneMgr._iEpisodenum == 3)
		{
			pos = EpisodeData.Instance._stage_monster_3[Enemy_List[e_index]].location;
		}
		
		if(pos.Equals("0_1_2_3_4_5"))
		{
			int random = Random.RandomRange(0, 2);
			
			if(random == 0)
			{
				return 2;
			}
			else
			{
				return 5;
			}
		}
		else
		{
			string[] p = pos.Split('_');
			
			if(p[0] == "0")
			{
				return 2;
			}
			else
			{
				return 5;
			}
		}
	}
	
	/// <summary>
	/// Activates slot posnum's GameObject and copies the stats of the row's monster into
	/// c_enemy[posnum]; a negative slot is ignored. The monster is found by a linear scan of
	/// MonsterData comparing monster_code. If several rows match, the last one wins.
	/// </summary>
	private void EnemyBatch(int posnum, int index)
	{
		if(posnum < 0)
		{
			return;
		}
		
		// Activation happens before the lookup, so the slot is shown even when no monster row
		// matches and its record keeps its old values.
		_gameSceneMgr._Enemy[posnum].SetActive(true);
		
		string code = null;
		
		if(_gameSceneMgr._iEpisodenum == 1)
		{
			code = EpisodeData.Instance._stage_monster_1[Enemy_List[index]].monster_code;
		}
		else if(_gameSceneMgr._iEpisodenum == 2)
		{
			code = EpisodeData.Instance._stage_monster_2[Enemy_List[index]].monster_code;
		}
		else if(_gameSceneMgr._iEpisodenum == 3)
		{
			code = EpisodeData.Instance._stage_monster_3[Enemy_List[index]].monster_code;
		}
		
		for(int i = 0; i < MonsterData.Instance._monster.Count; ++i)
		{
			if(code == MonsterData.Instance._monster[i].code)
			{
				c_enemy[posnum].name = MonsterData.Instance._monster[i].code;
				c_enemy[posnum].atk = MonsterData.Instance._monster[i].attack;
				c_enemy[posnum].hp = MonsterData.Instance._monster[i].health;
				c_enemy[posnum].Def = MonsterData.Instance._monster[i].armor;
				
				c_enemy[posnum].dodge = MonsterData.Instance._monster[i].evasion;
				
				c_enemy[posnum].Crtical = MonsterData.Instance._monster[i].critical_hit;
				
				c_enemy[posnum].accuracy = MonsterData.Instance._monster[i].accuracy;
				
				c_enemy[posnum].Pattern_0 = MonsterData.Instance._monster[i].damage1_type;
				c_enemy[posnum].Pattern_0_atkTime = MonsterData.Instance._monster[i].damage1_castingtime;
				// The table gives damage as a percentage and the record stores a multiplier, so a
				// damage1 of 150 becomes 1.5f.
				c_enemy[posnum].Pattern_0_power = MonsterData.Instance._monster[i].damage1 / 100.0f;
				c_enemy[posnum].Pattern_0_casting = MonsterData.Instance._monster[i].damage1_casting;
				c_enemy[posnum].pattern_0_condChance = MonsterData.Instance._monster[i].damage1_percentage;
				// The debuff text must be an integer string. int.Parse throws FormatException on
				// anything else and ArgumentNullException on null, and the exception leaves the
				// remaining enemies of the wave unplaced.
				c_enemy[posnum].pattern_0_condType = int.Parse(MonsterData.Instance._monster[i].damage1_debuff);
				c_enemy[posnum].pattern_0_condTime = MonsterData.Instance._monster[i].damage1_time;
				
				c_enemy[posnum].Pattern_1 = MonsterData.Instance._monster[i].damage2_type;
				c_enemy[posnum].Pattern_1_atkTime = MonsterData.Instance._monster[i].damage2_castingtime;
				c_enemy[posnum].Pattern_1_power = MonsterData.Instance._monster[i].damage2 / 100.0f;
				c_enemy[posnum].Pattern_1_casting = MonsterData.Instance._monster[i].damage2_casting;
				c_enemy[posnum].pattern_1_condChance = MonsterData.Instance._monster[i].damage2_percentage;
				c_enemy[posnum].pattern_1_condType = int.Parse(MonsterData.Instance._monster[i].damage2_debuff);
				c_enemy[posnum].pattern_1_condTime = MonsterData.Instance._monster[i].damage2_time;
				
				c_enemy[posnum].Pattern_2 = MonsterData.Instance._monster[i].damage3_type;
				c_enemy[posnum].Pattern_2_atkTime = MonsterData.Instance._monster[i].damage3_castingtime;
				c_enemy[posnum].Pattern_2_power = MonsterData.Instance._monster[i].damage3 / 100.0f;
				c_enemy[posnum].Pattern_2_casting = MonsterData.Instance._monster[i].damage3_casting;
				c_enemy[posnum].pattern_2_condChance = MonsterData.Instance._monster[i].damage3_percentage;
				c_enemy[posnum].pattern_2_condType = int.Parse(MonsterData.Instance._monster[i].damage3_debuff);
				c_enemy[posnum].pattern_2_condTime = MonsterData.Instance._monster[i].damage3_time;
				
				c_enemy[posnum].disblockType = MonsterData.Instance._monster[i].block_type;
				c_enemy[posnum].blockTime = MonsterData.Instance._monster[i].block_time;
			}
		}
	}
	
	/// <summary>
	/// Hard-codes two waves and writes slots and ranks directly instead of using the tables. Only
	/// the name, base stats and the three pattern kind, time and power fields are set; casting,
	/// condition and block fields keep whatever the record already held. A wave number other than 1
	/// or 2 places nothing.
	/// </summary>
	private void TutorialStage1()
	{
		Constants.MAX_WAVE = 2;
		
		if(_gameSceneMgr._Wave == 1)
		{
			_gameSceneMgr._Enemy[1].SetActive(true);
			
			c_enemy[1].name = "m0001";
			c_enemy[1].atk = 120;
			c_enemy[1].hp = 2000;
			c_enemy[1].Def = 100;
			c_enemy[1].dodge = 0.0f;
			c_enemy[1].Crtical = 0.0f;
			c_enemy[1].accuracy = 0.0f;
			c_enemy[1].Pattern_0 = 0;
			c_enemy[1].Pattern_0_atkTime = 1.0f;
			c_enemy[1].Pattern_0_power = 1.0f;
			c_enemy[1].Pattern_1 = -1;
			c_enemy[1].Pattern_1_atkTime = -1.0f;
			c_enemy[1].Pattern_1_power = 0.0f;
			c_enemy[1].Pattern_2 = -1;
			c_enemy[1].Pattern_2_atkTime = -1.0f;
			c_enemy[1].Pattern_2_power = 0.0f;
			
			// The single enemy sits in slot 1 but is recorded as position 0 with rank 0; the other
			// positions stay unset.
			Constants.EnemyPos_0 = 1;
			Constants.EnemyPos_1 = -1;
			Constants.EnemyPos_2 = -1;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = -1;
			Constants.EnemyLocation_2 = -1;
		}
		
		if(_gameSceneMgr._Wave == 2)
		{
			_gameSceneMgr._Enemy[0].SetActive(true);
			_gameSceneMgr._Enemy[1].SetActive(true);
			
			c_enemy[0].name = "m0002";
			c_enemy[0].atk = 80;
			c_enemy[0].hp = 4000;
			c_enemy[0].Def = 203;
			c_enemy[0].dodge = 0.0f;
			c_enemy[0].Crtical = 0.0f;
			c_enemy[0].accuracy = 0.0f;
			c_enemy[0].Pattern_0 = 0;
			c_enemy[0].Pattern_0_atkTime = 1.2f;
			c_enemy[0].Pattern_0_power = 1.0f;
			c_enemy[0].Pattern_1 = -1;
			c_enemy[0].Pattern_1_atkTime = -1.0f;
			c_enemy[0].Pattern_1_power = 0.0f;
			c_enemy[0].Pattern_2 = -1;
			c_enemy[0].Pattern_2_atkTime = -1.0f;
			c_enemy[0].Pattern_2_power = 0.0f;
			
			c_enemy[1].name = "m0001";
			c_enemy[1].atk = 120;
			c_enemy[1].hp = 2000;
			c_enemy[1].Def = 100;
			c_enemy[1].dodge = 0.0f;
			c_enemy[1].Crtical = 0.0f;
			c_enemy[1].accuracy = 0.0f;
			c_enemy[1].Pattern_0 = 0;
			c_enemy[1].Pattern_0_atkTime = 1.0f;
			c_enemy[1].Pattern_0_power = 1.0f;
			c_enemy[1].Pattern_1 = -1;
			c_enemy[1].Pattern_1_atkTime = -1.0f;
			c_enemy[1].Pattern_1_power = 0.0f;
			c_enemy[1].Pattern_2 = -1;
			c_enemy[1].Pattern_2_atkTime = -1.0f;
			c_enemy[1].Pattern_2_power = 0.0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 1;
			Constants.EnemyPos_2 = -1;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = -1;
		}
	}
	
	/// <summary>
	/// Wave 1 puts two enemies in slots 0 and 1, and wave 2 puts three in slots 0 to 2, with ranks
	/// following slot order.
	/// </summary>
	private void TutorialStage2()
	{
		Constants.MAX_WAVE = 2;
		
		if(_gameSceneMgr._Wave == 1)
		{
			_gameSceneMgr._Enemy[1].SetActive(true);
			_gameSceneMgr._Enemy[0].SetActive(true);
			
			c_enemy[0].name = "m0002";
			c_enemy[0].atk = 80;
			c_enemy[0].hp = 4000;
			c_enemy[0].Def = 203;
			c_enemy[0].dodge = 0.0f;
			c_enemy[0].Crtical = 0.0f;
			c_enemy[0].accuracy = 0.0f;
			c_enemy[0].Pattern_0 = 0;
			c_enemy[0].Pattern_0_atkTime = 1.2f;
			c_enemy[0].Pattern_0_power = 1.0f;
			c_enemy[0].Pattern_1 = -1;
			c_enemy[0].Pattern_1_atkTime = -1.0f;
			c_enemy[0].Pattern_1_power = 0.0f;
			c_enemy[0].Pattern_2 = -1;
			c_enemy[0].Pattern_2_atkTime = -1.0f;
			c_enemy[0].Pattern_2_power = 0.0f;
			
			c_enemy[1].name = "m0001";
			c_enemy[1].atk = 120;
			c_enemy[1].hp = 2000;
			c_enemy[1].Def = 100;
			c_enemy[1].dodge = 0.0f;
			c_enemy[1].Crtical = 0.0f;
			c_enemy[1].accuracy = 0.0f;
			c_enemy[1].Pattern_0 = 0;
			c_enemy[1].Pattern_0_atkTime = 1.0f;
			c_enemy[1].Pattern_0_power = 1.0f;
			c_enemy[1].Pattern_1 = -1;
			c_enemy[1].Pattern_1_atkTime = -1.0f;
			c_enemy[1].Pattern_1_power = 0.0f;
			c_enemy[1].Pattern_2 = -1;
			c_enemy[1].Pattern_2_atkTime = -1.0f;
			c_enemy[1].Pattern_2_power = 0.0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 1;
			Constants.EnemyPos_2 = -1;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = -1;
		}
		
		if(_gameSceneMgr._Wave == 2)
		{
			_gameSceneMgr._Enemy[0].SetActive(true);
			_gameSceneMgr._Enemy[1].SetActive(true);
			_gameSceneMgr._Enemy[2].SetActive(true);
			
			c_enemy[0].name = "m0002";
			c_enemy[0].atk = 80;
			c_enemy[0].hp = 4000;
			c_enemy[0].Def = 203;
			c_enemy[0].dodge = 0.0f;
			c_enemy[0].Crtical = 0.0f;
			c_enemy[0].accuracy = 0.0f;
			c_enemy[0].Pattern_0 = 0;
			c_enemy[0].Pattern_0_atkTime = 1.2f;
			c_enemy[0].Pattern_0_power = 1.0f;
			c_enemy[0].Pattern_1 = -1;
			c_enemy[0].Pattern_1_atkTime = -1.0f;
			c_enemy[0].Pattern_1_power = 0.0f;
			c_enemy[0].Pattern_2 = -1;
			c_enemy[0].Pattern_2_atkTime = -1.0f;
			c_enemy[0].Pattern_2_power = 0.0f;
			
			c_enemy[1].name = "m0001";
			c_enemy[1].atk = 120;
			c_enemy[1].hp = 2000;
			c_enemy[1].Def = 100;
			c_enemy[1].dodge = 0.0f;
			c_enemy[1].Crtical = 0.0f;
			c_enemy[1].accuracy = 0.0f;
			c_enemy[1].Pattern_0 = 0;
			c_enemy[1].Pattern_0_atkTime = 1.0f;
			c_enemy[1].Pattern_0_power = 1.0f;
			c_enemy[1].Pattern_1 = -1;
			c_enemy[1].Pattern_1_atkTime = -1.0f;
			c_enemy[1].Pattern_1_power = 0.0f;
			c_enemy[1].Pattern_2 = -1;
			c_enemy[1].Pattern_2_atkTime = -1.0f;
			c_enemy[1].Pattern_2_power = 0.0f;
			
			c_enemy[2].name = "m0004";
			c_enemy[2].atk = 120;
			c_enemy[2].hp = 3200;
			c_enemy[2].Def = 100;
			c_enemy[2].dodge = 0.0f;
			c_enemy[2].Crtical = 0.0f;
			c_enemy[2].accuracy = 0.0f;
			c_enemy[2].Pattern_0 = 0;
			c_enemy[2].Pattern_0_atkTime = 1.5f;
			c_enemy[2].Pattern_0_power = 1.0f;
			c_enemy[2].Pattern_1 = -1;
			c_enemy[2].Pattern_1_atkTime = -1.0f;
			c_enemy[2].Pattern_1_power = 0.0f;
			c_enemy[2].Pattern_2 = -1;
			c_enemy[2].Pattern_2_atkTime = -1.0f;
			c_enemy[2].Pattern_2_power = 0.0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 1;
			Constants.EnemyPos_2 = 2;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
	}
	
	/// <summary>
	/// Three-wave hard-coded layout in the same style. Waves 2 and 3 use slots 0, 2 and 4, so
	/// EnemyPos holds those slot numbers while EnemyLocation holds their ranks 0, 1 and 2.
	/// </summary>
	private void TutorialStage3()
	{
		Constants.MAX_WAVE = 3;
		
		if(_gameSceneMgr._Wave == 1)
		{
			_gameSceneMgr._Enemy[1].SetActive(true);
			_gameSceneMgr._Enemy[0].SetActive(true);
			_gameSceneMgr._Enemy[2].SetActive(true);
			
			c_enemy[1].name = "m0001";
			c_enemy[1].atk = 120;
			c_enemy[1].hp = 2000;
			c_enemy[1].Def = 100;
			c_enemy[1].dodge = 0.0f;
			c_enemy[1].Crtical = 0.0f;
			c_enemy[1].accuracy = 0.0f;
			c_enemy[1].Pattern_0 = 0;
			c_enemy[1].Pattern_0_atkTime = 1.0f;
			c_enemy[1].Pattern_0_power = 1.0f;
			c_enemy[1].Pattern_1 = -1;
			c_enemy[1].Pattern_1_atkTime = -1.0f;
			c_enemy[1].Pattern_1_power = 0.0f;
			c_enemy[1].Pattern_2 = -1;
			c_enemy[1].Pattern_2_atkTime = -1.0f;
			c_enemy[1].Pattern_2_power = 0.0f;
			
			c_enemy[0].name = "m0002";
			c_enemy[0].atk = 80;
			c_enemy[0].hp = 4000;
			c_enemy[0].Def = 203;
			c_enemy[0].dodge = 0.0f;
			c_enemy[0].Crtical = 0.0f;
			c_enemy[0].accuracy = 0.0f;
			c_enemy[0].Pattern_0 = 0;
			c_enemy[0].Pattern_0_atkTime = 1.2f;
			c_enemy[0].Pattern_0_power = 1.0f;
			c_enemy[0].Pattern_1 = -1;
			c_enemy[0].Pattern_1_atkTime = -1.0f;
			c_enemy[0].Pattern_1_power = 0.0f;
			c_enemy[0].Pattern_2 = -1;
			c_enemy[0].Pattern_2_atkTime = -1.0f;
			c_enemy[0].Pattern_2_power = 0.0f;
			
			c_enemy[2].name = "m0004";
			c_enemy[2].atk = 120;
			c_enemy[2].hp = 3200;
			c_enemy[2].Def = 100;
			c_enemy[2].dodge = 0.0f;
			c_enemy[2].Crtical = 0.0f;
			c_enemy[2].accuracy = 0.0f;
			c_enemy[2].Pattern_0 = 0;
			c_enemy[2].Pattern_0_atkTime = 1.5f;
			c_enemy[2].Pattern_0_power = 1.0f;
			c_enemy[2].Pattern_1 = -1;
			c_enemy[2].Pattern_1_atkTime = -1.0f;
			c_enemy[2].Pattern_1_power = 0.0f;
			c_enemy[2].Pattern_2 = -1;
			c_enemy[2].Pattern_2_atkTime = -1.0f;
			c_enemy[2].Pattern_2_power = 0.0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 1;
			Constants.EnemyPos_2 = 2;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
		
		if(_gameSceneMgr._Wave == 2)
		{
			_gameSceneMgr._Enemy[0].SetActive(true);
			_gameSceneMgr._Enemy[2].SetActive(true);
			_gameSceneMgr._Enemy[4].SetActive(true);
			
			c_enemy[0].name = "m0002";
			c_enemy[0].atk = 80;
			c_enemy[0].hp = 4000;
			c_enemy[0].Def = 203;
			c_enemy[0].dodge = 0.0f;
			c_enemy[0].Crtical = 0.0f;
			c_enemy[0].accuracy = 0.0f;
			c_enemy[0].Pattern_0 = 0;
			c_enemy[0].Pattern_0_atkTime = 1.2f;
			c_enemy[0].Pattern_0_power = 1.0f;
			c_enemy[0].Pattern_1 = -1;
			c_enemy[0].Pattern_1_atkTime = -1.0f;
			c_enemy[0].Pattern_1_power = 0.0f;
			c_enemy[0].Pattern_2 = -1;
			c_enemy[0].Pattern_2_atkTime = -1.0f;
			c_enemy[0].Pattern_2_power = 0.0f;
			
			c_enemy[2].name = "m0004";
			c_enemy[2].atk = 120;
			c_enemy[2].hp = 3200;
			c_enemy[2].Def = 100;
			c_enemy[2].dodge = 0.0f;
			c_enemy[2].Crtical = 0.0f;
			c_enemy[2].accuracy = 0.0f;
			c_enemy[2].Pattern_0 = 0;
			c_enemy[2].Pattern_0_atkTime = 1.5f;
			c_enemy[2].Pattern_0_power = 1.0f;
			c_enemy[2].Pattern_1 = -1;
			c_enemy[2].Pattern_1_atkTime = -1.0f;
			c_enemy[2].Pattern_1_power = 0.0f;
			c_enemy[2].Pattern_2 = -1;
			c_enemy[2].Pattern_2_atkTime = -1.0f;
			c_enemy[2].Pattern_2_power = 0.0f;
			
			c_enemy[4].name = "m0006";
			c_enemy[4].atk = 200;
			c_enemy[4].hp = 2600;
			c_enemy[4].Def = 62;
			c_enemy[4].dodge = 0.0f;
			c_enemy[4].Crtical = 0.0f;
			c_enemy[4].accuracy = 0.0f;
			c_enemy[4].Pattern_0 = 2;
			c_enemy[4].Pattern_0_atkTime = 2.5f;
			c_enemy[4].Pattern_0_power = 1.0f;
			c_enemy[4].Pattern_1 = -1;
			c_enemy[4].Pattern_1_atkTime = -1.0f;
			c_enemy[4].Pattern_1_power = 0.0f;
			c_enemy[4].Pattern_2 = -1;
			c_enemy[4].Pattern_2_atkTime = -1.0f;
			c_enemy[4].Pattern_2_power = 0.0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 2;
			Constants.EnemyPos_2 = 4;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
		
		if(_gameSceneMgr._Wave == 3)
		{
			_gameSceneMgr._Enemy[0].SetActive(true);
			_gameSceneMgr._Enemy[2].SetActive(true);
			_gameSceneMgr._Enemy[4].SetActive(true);
			
			c_enemy[0].name = "m0002";
			c_enemy[0].atk = 80;
			c_enemy[0].hp = 4000;
			c_enemy[0].Def = 203;
			c_enemy[0].dodge = 0.0f;
			c_enemy[0].Crtical = 0.0f;
			c_enemy[0].accuracy = 0.0f;
			c_enemy[0].Pattern_0 = 0;
			c_enemy[0].Pattern_0_atkTime = 1.2f;
			c_enemy[0].Pattern_0_power = 1.0f;
			c_enemy[0].Pattern_1 = -1;
			c_enemy[0].Pattern_1_atkTime = -1.0f;
			c_enemy[0].Pattern_1_power = 0.0f;
			c_enemy[0].Pattern_2 = -1;
			c_enemy[0].Pattern_2_atkTime = -1.0f;
			c_enemy[0].Pattern_2_power = 0.0f;
			
			c_enemy[2].name = "m0004";
			c_enemy[2].atk = 120;
			c_enemy[2].hp = 3200;
			c_enemy[2].Def = 100;
			c_enemy[2].dodge = 0.0f;
			c_enemy[2].Crtical = 0.0f;
			c_enemy[2].accuracy = 0.0f;
			c_enemy[2].Pattern_0 = 0;
			c_enemy[2].Pattern_0_atkTime = 1.5f;
			c_enemy[2].Pattern_0_power = 1.0f;
			c_enemy[2].Pattern_1 = -1;
			c_enemy[2].Pattern_1_atkTime = -1.0f;
			c_enemy[2].Pattern_1_power = 0.0f;
			c_enemy[2].Pattern_2 = -1;
			c_enemy[2].Pattern_2_atkTime = -1.0f;
			c_enemy[2].Pattern_2_power = 0.0f;
			
			c_enemy[4].name = "m0006";
			c_enemy[4].atk = 200;
			c_enemy[4].hp = 2600;
			c_enemy[4].Def = 62;
			c_enemy[4].dodge = 0.0f;
			c_enemy[4].Crtical = 0.0f;
			c_enemy[4].accuracy = 0.0f;
			c_enemy[4].Pattern_0 = 2;
			c_enemy[4].Pattern_0_atkTime = 2.5f;
			c_enemy[4].Pattern_0_power = 1.0f;
			c_enemy[4].Pattern_1 = -1;
			c_enemy[4].Pattern_1_atkTime = -1.0f;
			c_enemy[4].Pattern_1_power = 0.0f;
			c_enemy[4].Pattern_2 = -1;
			c_enemy[4].Pattern_2_atkTime = -1.0f;
			c_enemy[4].Pattern_2_power = 0.0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 2;
			Constants.EnemyPos_2 = 4;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
	}
	
	/// <summary>
	/// Three-wave hard-coded layout. Waves 1 and 2 use slots 0, 2 and 4, and wave 3 moves to slots
	/// 1, 3 and 5, again ranked 0, 1 and 2.
	/// </summary>
	private void TutorialStage4()
	{
		Constants.MAX_WAVE = 3;
		
		if(_gameSceneMgr._Wave == 1)
		{
			_gameSceneMgr._Enemy[0].SetActive(true);
			_gameSceneMgr._Enemy[2].SetActive(true);
			_gameSceneMgr._Enemy[4].SetActive(true);
			
			c_enemy[0].name = "m0002";
			c_enemy[0].atk = 80;
			c_enemy[0].hp = 4000;
			c_enemy[0].Def = 203;
			c_enemy[0].dodge = 0.0f;
			c_enemy[0].Crtical = 0.0f;
			c_enemy[0].accuracy = 0.0f;
			c_enemy[0].Pattern_0 = 0;
			c_enemy[0].Pattern_0_atkTime = 1.2f;
			c_enemy[0].Pattern_0_power = 1.0f;
			c_enemy[0].Pattern_1 = -1;
			c_enemy[0].Pattern_1_atkTime = -1.0f;
			c_enemy[0].Pattern_1_power = 0.0f;
			c_enemy[0].Pattern_2 = -1;
			c_enemy[0].Pattern_2_atkTime = -1.0f;
			c_enemy[0].Pattern_2_power = 0.0f;
			
			c_enemy[2].name = "m0004";
			c_enemy[2].atk = 120;
			c_enemy[2].hp = 3200;
			c_enemy[2].Def = 100;
			c_enemy[2].dodge = 0.0f;
			c_enemy[2].Crtical = 0.0f;
			c_enemy[2].accuracy = 0.0f;
			c_enemy[2].Pattern_0 = 0;
			c_enemy[2].Pattern_0_atkTime = 1.5f;
			c_enemy[2].Pattern_0_power = 1.0f;
			c_enemy[2].Pattern_1 = -1;
			c_enemy[2].Pattern_1_atkTime = -1.0f;
			c_enemy[2].Pattern_1_power = 0.0f;
			c_enemy[2].Pattern_2 = -1;
			c_enemy[2].Pattern_2_atkTime = -1.0f;
			c_enemy[2].Pattern_2_power = 0.0f;
			
			c_enemy[4].name = "m0006";
			c_enemy[4].atk = 200;
			c_enemy[4].hp = 2600;
			c_enemy[4].Def = 62;
			c_enemy[4].dodge = 0.0f;
			c_enemy[4].Crtical = 0.0f;
			c_enemy[4].accuracy = 0.0f;
			c_enemy[4].Pattern_0 = 2;
			c_enemy[4].Pattern_0_atkTime = 2.5f;
			c_enemy[4].Pattern_0_power = 1.0f;
			c_enemy[4].Pattern_1 = -1;
			c_enemy[4].Pattern_1_atkTime = -1.0f;
			c_enemy[4].Pattern_1_power = 0.0f;
			c_enemy[4].Pattern_2 = -1;
			c_enemy[4].Pattern_2_atkTime = -1.0f;
			c_enemy[4].Pattern_2_power = 0.0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 2;
			Constants.EnemyPos_2 = 4;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
		
		if(_gameSceneMgr._Wave == 2)
		{
			_gameSceneMgr._Enemy[0].SetActive(true);
			_gameSceneMgr._Enemy[2].SetActive(true);
			_gameSceneMgr._Enemy[4].SetActive(true);
			
			c_enemy[0].name = "m0002";
			c_enemy[0].atk = 80;
			c_enemy[0].hp = 4000;
			c_enemy[0].Def = 203;
			c_enemy[0].dodge = 0.0f;
			c_enemy[0].Crtical = 0.0f;
			c_enemy[0].accuracy = 0.0f;
			c_enemy[0].Pattern_0 = 0;
			c_enemy[0].Pattern_0_atkTime = 1.2f;
			c_enemy[0].Pattern_0_power = 1.0f;
			c_enemy[0].Pattern_1 = -1;
			c_enemy[0].Pattern_1_atkTime = -1.0f;
			c_enemy[0].Pattern_1_power = 0.0f;
			c_enemy[0].Pattern_2 = -1;
			c_enemy[0].Pattern_2_atkTime = -1.0f;
			c_enemy[0].Pattern_2_power = 0.0f;
			
			c_enemy[2].name = "m0004";
			c_enemy[2].atk = 120;
			c_enemy[2].hp = 3200;
			c_enemy[2].Def = 100;
			c_enemy[2].dodge = 0.0f;
			c_enemy[2].Crtical = 0.0f;
			c_enemy[2].accuracy = 0.0f;
			c_enemy[2].Pattern_0 = 0;
			c_enemy[2].Pattern_0_atkTime = 1.5f;
			c_enemy[2].Pattern_0_power = 1.0f;
			c_enemy[2].Pattern_1 = -1;
			c_enemy[2].Pattern_1_atkTime = -1.0f;
			c_enemy[2].Pattern_1_power = 0.0f;
			c_enemy[2].Pattern_2 = -1;
			c_enemy[2].Pattern_2_atkTime = -1.0f;
			c_enemy[2].Pattern_2_power = 0.0f;
			
			c_enemy[4].name = "m0006";
			c_enemy[4].atk = 200;
			c_enemy[4].hp = 2600;
			c_enemy[4].Def = 62;
			c_enemy[4].dodge = 0.0f;
			c_enemy[4].Crtical = 0.0f;
			c_enemy[4].accuracy = 0.0f;
			c_enemy[4].Pattern_0 = 2;
			c_enemy[4].Pattern_0_atkTime = 2.5f;
			c_enemy[4].Pattern_0_power = 1.0f;
			c_enemy[4].Pattern_1 = -1;
			c_enemy[4].Pattern_1_atkTime = -1.0f;
			c_enemy[4].Pattern_1_power = 0.0f;
			c_enemy[4].Pattern_2 = -1;
			c_enemy[4].Pattern_2_atkTime = -1.0f;
			c_enemy[4].Pattern_2_power = 0.0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 2;
			Constants.EnemyPos_2 = 4;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
		
		if(_gameSceneMgr._Wave == 3)
		{
			_gameSceneMgr._Enemy[1].SetActive(true);
			_gameSceneMgr._Enemy[3].SetActive(true);
			_gameSceneMgr._Enemy[5].SetActive(true);
			
			c_enemy[1].name = "m0002";
			c_enemy[1].atk = 80;
			c_enemy[1].hp = 4000;
			c_enemy[1].Def = 203;
			c_enemy[1].dodge = 0.0f;
			c_enemy[1].Crtical = 0.0f;
			c_enemy[1].accuracy = 0.0f;
			c_enemy[1].Pattern_0 = 0;
			c_enemy[1].Pattern_0_atkTime = 1.2f;
			c_enemy[1].Pattern_0_power = 1.0f;
			c_enemy[1].Pattern_1 = -1;
			c_enemy[1].Pattern_1_atkTime = -1.0f;
			c_enemy[1].Pattern_1_power = 0.0f;
			c_enemy[1].Pattern_2 = -1;
			c_enemy[1].Pattern_2_atkTime = -1.0f;
			c_enemy[1].Pattern_2_power = 0.0f;
			
			c_enemy[3].name = "m0006";
			c_enemy[3].atk = 200;
			c_enemy[3].hp = 2600;
			c_enemy[3].Def = 62;
			c_enemy[3].dodge = 0.0f;
			c_enemy[3].Crtical = 0.0f;
			c_enemy[3].accuracy = 0.0f;
			c_enemy[3].Pattern_0 = 2;
			c_enemy[3].Pattern_0_atkTime = 2.5f;
			c_enemy[3].Pattern_0_power = 1.0f;
			c_enemy[3].Pattern_1 = -1;
			c_enemy[3].Pattern_1_atkTime = -1.0f;
			c_enemy[3].Pattern_1_power = 0.0f;
			c_enemy[3].Pattern_2 = -1;
			c_enemy[3].Pattern_2_atkTime = -1.0f;
			c_enemy[3].Pattern_2_power = 0.0f;
			
			c_enemy[5].name = "m0006";
			c_enemy[5].atk = 200;
			c_enemy[5].hp = 2600;
			c_enemy[5].Def = 62;
			c_enemy[5].dodge = 0.0f;
			c_enemy[5].Crtical = 0.0f;
			c_enemy[5].accuracy = 0.0f;
			c_enemy[5].Pattern_0 = 2;
			c_enemy[5].Pattern_0_atkTime = 2.5f;
			c_enemy[5].Pattern_0_power = 1.0f;
			c_enemy[5].Pattern_1 = -1;
			c_enemy[5].Pattern_1_atkTime = -1.0f;
			c_enemy[5].Pattern_1_power = 0.0f;
			c_enemy[5].Pattern_2 = -1;
			c_enemy[5].Pattern_2_atkTime = -1.0f;
			c_enemy[5].Pattern_2_power = 0.0f;
			
			Constants.EnemyPos_0 = 1;
			Constants.EnemyPos_1 = 3;
			Constants.EnemyPos_2 = 5;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
	}
	
	/// <summary>
	/// Single-wave layout with one enemy in slot 1. Unlike the other hard-coded enemies, it fills
	/// all three patterns with their own times and powers.
	/// </summary>
	private void TutorialStage5()
	{
		Constants.MAX_WAVE = 1;
		
		if(_gameSceneMgr._Wave == 1)
		{
			_gameSceneMgr._Enemy[1].SetActive(true);
			
			c_enemy[1].name = "m0018";
			c_enemy[1].atk = 220;
			c_enemy[1].hp = 22000;
			c_enemy[1].Def = 650;
			c_enemy[1].dodge = 1.0f;
			c_enemy[1].Crtical = 0.0f;
			c_enemy[1].accuracy = 0.0f;
			c_enemy[1].Pattern_0 = 0;
			c_enemy[1].Pattern_0_atkTime = 1.0f;
			c_enemy[1].Pattern_0_power = 1.0f;
			c_enemy[1].Pattern_1 = 0;
			c_enemy[1].Pattern_1_atkTime = 25.0f;
			c_enemy[1].Pattern_1_power = 2.5f;
			c_enemy[1].Pattern_2 = 2;
			c_enemy[1].Pattern_2_atkTime = 20.0f;
			c_enemy[1].Pattern_2_power = 1.5f;
			
			Constants.EnemyPos_0 = 1;
			Constants.EnemyPos_1 = -1;
			Constants.EnemyPos_2 = -1;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = -1;
			Constants.EnemyLocation_2 = -1;
		}
	}
	
	// 몬스터 이름,체력,방어율,공격력,회피율,크리티컬,명중률,공격패턴1,공격패턴2,공격패턴3,공격패턴1타임,공격패턴2타임,공격패턴3타임
	public class Enemy
	{
		/// <summary>
		/// Stat record for one slot. Table waves fill every field from MonsterData, and hard-coded
		/// waves fill only the name, base stats and pattern kind, time and power.
		/// </summary>
		public string name;
		public int atk;
		public int hp;
		public int Def;
		public float dodge;
		public float Crtical;
		public float accuracy;
		public int Pattern_0;
		public int Pattern_1;
		public int Pattern_2;
		public float Pattern_0_atkTime;
		public float Pattern_1_atkTime;
		public float Pattern_2_atkTime;
		/// <summary>
		/// Stored as a multiplier: EnemyBatch divides the table percentage by 100, so a table value
		/// of 100 gives 1.0.
		/// </summary>
		public float Pattern_0_power;
		public float Pattern_1_power;
		public float Pattern_2_power;
		public float Pattern_0_casting;
		public float Pattern_1_casting;
		public float Pattern_2_casting;
		public float pattern_0_condChance;
		public float pattern_1_condChance;
		public float pattern_2_condChance;
		/// <summary>
		/// Parsed from the table's debuff text by int.Parse in EnemyBatch.
		/// </summary>
		public int pattern_0_condType;
		public int pattern_1_condType;
		public int pattern_2_condType;
		public int pattern_0_condTime;
		public int pattern_1_condTime;
		public int pattern_2_condTime;
		/// <summary>
		/// Copied unchanged as text from the table's block_type.
		/// </summary>
		public string disblockType;
		public float blockTime;
	}
}
