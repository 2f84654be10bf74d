/*
 * Builds the enemy line-up for the current wave of a battle and fills a six-slot array of enemy
 * stat records. Init stores the scene manager and renews the records, and then StartEpisode reads
 * the episode, stage and wave from it. For later stages it picks candidate rows from the matching
 * EpisodeData stage table and places up to three of them through enemyadd or centerenemyadd. Each
 * placement draws a slot from the row's location text, rejects slots that clash with ones already
 * taken, activates the scene manager's enemy object for that slot and copies the monster's stats
 * from MonsterData. The chosen slots go into Constants.EnemyPos_0..2, and EnemyPosSort turns them
 * into ranks in Constants.EnemyLocation_0..2; the first two tutorial stages of episode 1 write all
 * of this by hand instead.
 */
using UnityEngine;
using LitJson;
using System.Collections.Generic;
using System.Linq;

/// <summary>
/// Init must run before StartEpisode or any placement method, since all of them read episode, stage
/// and wave through _gameSceneMgr.
/// </summary>
public class EnemyManager : MonoBehaviour
{
	private GameSceneManager _gameSceneMgr;

	/// <summary>
	/// Number of enemies placed in the current wave, from 0 to 3. It selects which case of enemyadd
	/// or centerenemyadd runs next, and at 3 further calls match no case and do nothing.
	/// </summary>
	int wavecnt;
	GameObject[] _Enemy;

	/// <summary>
	/// One stat record per battlefield slot, indexed by the slot numbers 0 to 5 that EnemyPosCheck
	/// returns; the same index selects the scene manager's _Enemy object in EnemyBatch.
	/// </summary>
	public Enemy[] c_enemy = new Enemy[6];

	/// <summary>
	/// Digits parsed from the most recent location text. Each EnemyPosCheck call overwrites them,
	/// and only the first and the last parsed digit bound the slot draw.
	/// </summary>
	int pos_0 = -1;
	int pos_1 = -1;
	int pos_2 = -1;
	int pos_3 = -1;
	int pos_4 = -1;
	int pos_5 = -1;

	/// <summary>
	/// Holds indices into the current episode's stage_monster table, not monster codes; the add
	/// methods take a position in this list and look the row up through it.
	/// </summary>
	public List<int> Enemy_List = new List<int>(); 

	/// <summary>
	/// Set when a solo row is due in this wave together with other rows, which routes every
	/// placement of the wave through centerenemyadd.
	/// </summary>
	bool CenterBoss;
	/// <summary>
	/// Turns true once the solo row has been placed, so the search for it runs only once per wave.
	/// </summary>
	bool CenterBossAdd;

	/// <summary>
	/// Stats for one slot, filled either from a MonsterData row by EnemyBatch or by hand in the
	/// tutorial stages.
	/// </summary>
	public class Enemy
	{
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
		/// EnemyBatch stores the table's damage value divided by 100 here, so a table value of 150
		/// becomes 1.5.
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
		/// Parsed with int.Parse from the table's debuff text, so that text has to be an integer or
		/// the parse throws.
		/// </summary>
		public int pattern_0_condType;
		public int pattern_1_condType;
		public int pattern_2_condType;

		public int pattern_0_condTime;
		public int pattern_1_condTime;
		public int pattern_2_condTime;

		public string disblockType;
		public float blockTime;
	}

	/// <summary>
	/// The manager is stored first because Set_WaveEnemy goes straight on to StartEpisode, which
	/// reads from it.
	/// </summary>
	public void Init(GameSceneManager mgr)
	{
		_gameSceneMgr = mgr;
		Set_WaveEnemy ();
	}
	
	/// <summary>
	/// Replaces all six records with new ones, so any field a wave does not write is back at its
	/// default, and only then builds the wave.
	/// </summary>
	public void Set_WaveEnemy()
	{
		c_enemy [0] = new Enemy ();
		c_enemy [1] = new Enemy ();
		c_enemy [2] = new Enemy ();
		
		c_enemy [3] = new Enemy ();
		c_enemy [4] = new Enemy ();
		c_enemy [5] = new Enemy ();
		StartEpisode ();
	}

	/// <summary>
	/// Resets the per-wave state before building. Without clearing Enemy_List, rows from the
	/// previous wave would stay among the candidates. Constants.EnemyPos_0..2 are not reset here,
	/// so a slot variable not written this wave keeps its earlier value when EnemyPosSort ranks
	/// them.
	/// </summary>
	public void StartEpisode()
	{	
		Debug.Log("CHECK1 - Wave : " + _gameSceneMgr._Wave);

		Debug.Log("_gameSceneMgr._iEpisodenum = " + _gameSceneMgr._iEpisodenum);
		// wavecnt has to start at 0 so the first add call takes case 0.
		wavecnt = 0;
		CenterBoss = false;
		CenterBossAdd = false;

		if (Enemy_List.Count > 0)
		{
			Enemy_List.Clear();
		}

		// An episode number other than 1, 2 or 3 places no enemies, yet the ranking below still
		// runs.
		if(_gameSceneMgr._iEpisodenum == 1)
			EpisodeOne ();
		else if(_gameSceneMgr._iEpisodenum == 2)	
			EpisodeTwo ();
		else if(_gameSceneMgr._iEpisodenum == 3)
			EpisodeThree ();

		// Episode 1 stages below 3 write EnemyLocation_0..2 by hand in the tutorial methods, so
		// only there is the ranking skipped.
		if(_gameSceneMgr._iEpisodenum != 1)
			EnemyPosSort ();
		else
		{
			if(_gameSceneMgr._iStagenum >= 3) 
				EnemyPosSort ();
		}
	}

	/// <summary>
	/// Stages 1 and 2 use fixed tutorial line-ups. Stage 3 and up select rows of _stage_monster_1
	/// for the current stage and wave, then place one enemy per pass of the second loop.
	/// </summary>
	void EpisodeOne()
	{
		if (_gameSceneMgr._iEpisodenum == 1 && _gameSceneMgr._iStagenum < 3)
		{
			if (_gameSceneMgr._iStagenum == 1)
				TutorialStage1 ();
			if (_gameSceneMgr._iStagenum == 2)
				TutorialStage2 ();
		}
		else if (_gameSceneMgr._iEpisodenum == 1 && _gameSceneMgr._iStagenum >= 3)
		{
			// Example with three rows for this stage: A (solo 0), B (solo 2, wave_count 3) and C
			// (solo 3, wave_count 1). Wave 1 keeps only A. Wave 2 keeps A and B and sets
			// CenterBoss. Wave 3 clears the list down to C alone.
			for (int i = 0; i < EpisodeData.Instance._stage_monster_1.Count; i++)
			{
				// 스테이지 가 같을때 
				if (_gameSceneMgr._iStagenum == EpisodeData.Instance._stage_monster_1 [i].stage)
				{
					// 리스트에 추가시킨다. == 이번 스테이지에 나올 몬스터 리스트가 완성되었다.
					Enemy_List.Add (i);

					// A row with solo above zero belongs only to the wave whose number equals
					// solo; otherwise the index just added is removed again. Rows with solo 0 or
					// below stay in every wave of the stage.
					if (EpisodeData.Instance._stage_monster_1 [i].solo > 0)
					{
						// The solo row shares its wave with other rows here; it stays in the list
						// and is placed first in the loop below.
						if (EpisodeData.Instance._stage_monster_1 [i].solo 	== _gameSceneMgr._Wave && EpisodeData.Instance._stage_monster_1 [i].wave_count > 1)
						{
							Debug.Log("_gameSceneMgr._Wave = " + _gameSceneMgr._Wave);
							CenterBoss = true;
						}
						else if (Enemy_List.Count > 0 && EpisodeData.Instance._stage_monster_1 [i].solo == _gameSceneMgr._Wave&& 
						    EpisodeData.Instance._stage_monster_1 [i].wave_count == 1)
						{
							// The loop stops here, so no later entry joins the lone one.
							Enemy_List.Clear();
							Enemy_List.Add(i);
							break;
						}
						else
							Enemy_List.Remove (i);
					}
				}
			}

			// The pass count is the wave_count of whichever row is first in the list, re-read on
			// every pass, so at least one row must match the stage for Enemy_List[0] to exist.
			// With wave_count 3 and no solo row, the passes call enemyadd with wavecnt 0, 1 and 2,
			// filling EnemyPos_0, 1 and 2.
			for (int i = 0; i < EpisodeData.Instance._stage_monster_1[Enemy_List[0]].wave_count; i++)
			{
				// Trace with wave_count 3: pass 0 places the solo row into EnemyPos_1 and a random
				// partner into EnemyPos_0 (wavecnt 0 to 2). Pass 1 places a third enemy into
				// EnemyPos_2, and pass 2 reaches wavecnt 3 and changes nothing.
				if (CenterBoss)
				{	
					Debug.Log("_gameSceneMgr._Wave = " + _gameSceneMgr._Wave);
					Debug.Log("CenterBossAdd = " + CenterBossAdd);
					Debug.Log("Enemy_List.Count = " + Enemy_List.Count);

					// This finds the solo entry, places it first, in the centre slot, and takes it
					// out of the list.
					for (int j = 0; j < Enemy_List.Count; j++)
					{
						if(EpisodeData.Instance._stage_monster_1 [Enemy_List[j]].solo > 0 && !CenterBossAdd)
						{
							centerenemyadd(j);
							// centerenemyadd has to run before RemoveAt because it looks the row
							// up through Enemy_List[j]. Removing it keeps the solo row from being
							// drawn again, and shifts later entries down.
							Enemy_List.RemoveAt(j);
							CenterBossAdd = true;
							break;
						}
					}

					// Random.Range on ints excludes the upper bound, so this draws a list position
					// from 0 to Count-1.
					int num = UnityEngine.Random.Range (0, Enemy_List.Count);
					centerenemyadd (num);
				}
				else
				{
					// A lone solo row leaves one list entry with wave_count 1, so it is placed
					// once through enemyadd into EnemyPos_0 rather than the centre slot.
					int num = UnityEngine.Random.Range (0, Enemy_List.Count);
					enemyadd (num);
				}

				if(i == EpisodeData.Instance._stage_monster_1[Enemy_List[0]].wave_count)
				{
					CenterBoss = false;
					CenterBossAdd = false;
					break;
				}
			}
		}
	}
	
	/// <summary>
	/// Same selection and placement as the stage 3 and up path of EpisodeOne, but over
	/// _stage_monster_2 and for every stage number, with no tutorial branch.
	/// </summary>
	void EpisodeTwo()
	{
		if (_gameSceneMgr._iEpisodenum == 2)
		{
			for (int i = 0; i < EpisodeData.Instance._stage_monster_2.Count; i++)
			{
				// 스테이지 가 같을때 
				if (_gameSceneMgr._iStagenum == EpisodeData.Instance._stage_monster_2 [i].stage)
				{
					// 리스트에 추가시킨다. == 이번 스테이지에 나올 몬스터 리스트가 완성되었다.
					Enemy_List.Add (i);
					
					// As in EpisodeOne, a solo row is kept only in the wave equal to its solo
					// value.
					if (EpisodeData.Instance._stage_monster_2 [i].solo > 0)
					{

						if (EpisodeData.Instance._stage_monster_2 [i].solo == _gameSceneMgr._Wave && EpisodeData.Instance._stage_monster_2 [i].wave_count > 1)
						{
							CenterBoss = true;
						}
						else if (Enemy_List.Count > 0 && EpisodeData.Instance._stage_monster_2 [i].solo == _gameSceneMgr._Wave && 
						         EpisodeData.Instance._stage_monster_2 [i].wave_count == 1)
						{
							Enemy_List.Clear();
							Enemy_List.Add(i);
							Debug.Log("해당 웨이브에 딱 한마리만 나온다.");
							break;
						}
						else
							Enemy_List.Remove (i);
					}
				}
			}

			// The pass count is again the first list entry's wave_count, and a solo row due in
			// this wave is placed first through centerenemyadd.
			for (int i = 0; i < EpisodeData.Instance._stage_monster_2[Enemy_List[0]].wave_count; i++)
			{
				if (CenterBoss)
				{	
					for (int j = 0; j < Enemy_List.Count; j++)
					{
						if(EpisodeData.Instance._stage_monster_2 [Enemy_List[j]].solo > 0 && !CenterBossAdd)
						{
							centerenemyadd(j);
							Enemy_List.RemoveAt(j);
							CenterBossAdd = true;
							break;
						}
					}	
					
					int num = UnityEngine.Random.Range (0, Enemy_List.Count);
					centerenemyadd (num);
				}
				else
				{
					int num = UnityEngine.Random.Range (0, Enemy_List.Count);
					enemyadd (num);
				}
				
				if(i == EpisodeData.Instance._stage_monster_2[Enemy_List[0]].wave_count)
				{
					CenterBoss = false;
					CenterBossAdd = false;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Same selection and placement as EpisodeTwo, over _stage_monster_3.
	/// </summary>
	void EpisodeThree()
	{
		if (_gameSceneMgr._iEpisodenum == 3)
		{
			for (int i = 0; i < EpisodeData.Instance._stage_monster_3.Count; i++)
			{
				// 스테이지 가 같을때 
				if (_gameSceneMgr._iStagenum == EpisodeData.Instance._stage_monster_3 [i].stage)
				{
					// 리스트에 추가시킨다. == 이번 스테이지에 나올 몬스터 리스트가 완성되었다.
					Enemy_List.Add (i);
					
					if (EpisodeData.Instance._stage_monster_3 [i].solo > 0)
					{
						
						if (EpisodeData.Instance._stage_monster_3 [i].solo == _gameSceneMgr._Wave && EpisodeData.Instance._stage_monster_3 [i].wave_count > 1)
						{
							CenterBoss = true;
						}
						else if (Enemy_List.Count > 0 && EpisodeData.Instance._stage_monster_3 [i].solo == _gameSceneMgr._Wave && 
						         EpisodeData.Instance._stage_monster_3 [i].wave_count == 1)
						{
							Enemy_List.Clear();
							Enemy_List.Add(i);
							Debug.Log("해당 웨이브에 딱 한마리만 나온다.");
							break;
						}
						else
							Enemy_List.Remove (i);
					}
				}
			}
			
			// Passes run exactly as in EpisodeTwo, with the solo row placed first when CenterBoss
			// is set.
			for (int i = 0; i < EpisodeData.Instance._stage_monster_3[Enemy_List[0]].wave_count; i++)
			{
				if (CenterBoss)
				{	
					for (int j = 0; j < Enemy_List.Count; j++)
					{
						if(EpisodeData.Instance._stage_monster_3 [Enemy_List[j]].solo > 0 && !CenterBossAdd)
						{
							centerenemyadd(j);
							Enemy_List.RemoveAt(j);
							CenterBossAdd = true;
							break;
						}
					}
					
					int num = UnityEngine.Random.Range (0, Enemy_List.Count);
					centerenemyadd (num);
				}
				else
				{
					int num = UnityEngine.Random.Range (0, Enemy_List.Count);
					enemyadd (num);
				}
				
				if(i == EpisodeData.Instance._stage_monster_3[Enemy_List[0]].wave_count)
				{
					CenterBoss = false;
					CenterBossAdd = false;
					break;
				}
			}
		}
	}

	/// <summary>
	/// Ranks the three EnemyPos slots and writes each one's rank (0 to 2) into EnemyLocation_0..2.
	/// An empty slot (-1) ranks after every filled one, so filled slots take the ranks from 0 up.
	/// Example: positions 4, 0, 2 give locations 2, 0, 1; positions 4, 0, -1 give 1, 0, 2.
	/// </summary>
	void EnemyPosSort()
	{
		// Taken when slot variable 0 is filled and comes before slot variable 1; the inner test
		// then decides whether it also comes before slot variable 2.
		if (Constants.EnemyPos_0 >= 0 && (Constants.EnemyPos_1 < 0 || Constants.EnemyPos_0 < Constants.EnemyPos_1))
		{
			if (Constants.EnemyPos_0 >= 0 && (Constants.EnemyPos_2 < 0 || Constants.EnemyPos_0 < Constants.EnemyPos_2))
			{
				Constants.EnemyLocation_0 = 0;
				if (Constants.EnemyPos_1 >= 0 && (Constants.EnemyPos_2 < 0 || Constants.EnemyPos_1 < Constants.EnemyPos_2))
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
				// Here EnemyPos_2 is filled and at or before EnemyPos_0, which comes before
				// EnemyPos_1, so the ranks are 1, 2, 0.
				Constants.EnemyLocation_0 = 1;
				Constants.EnemyLocation_1 = 2;
				Constants.EnemyLocation_2 = 0;
			}
		}
		
		else if (Constants.EnemyPos_1 >= 0 && (Constants.EnemyPos_2 < 0 || Constants.EnemyPos_1 < Constants.EnemyPos_2))
		{
			// EnemyPos_0 did not come first against EnemyPos_1, and EnemyPos_1 comes before
			// EnemyPos_2, so EnemyPos_1 takes rank 0 and EnemyPos_0 against EnemyPos_2 decides the
			// rest.
			Constants.EnemyLocation_1 = 0;
			if (Constants.EnemyPos_0 >= 0 && (Constants.EnemyPos_2 < 0 || Constants.EnemyPos_0 < Constants.EnemyPos_2))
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
			// The remaining case gives ranks 2, 1, 0. Positions 5, 3, 1 land here, and so do three
			// empty slots.
			Constants.EnemyLocation_0 = 2;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 0;
		}
	}

	/// <summary>
	/// True only when all three slot records carry the same name and that name is one of the three
	/// listed codes; any other trio gives false. All three EnemyPos values must be valid indices
	/// from 0 to 5.
	/// </summary>
	bool SameEnemy()
	{
		if (c_enemy [Constants.EnemyPos_0].name == "m0001" && c_enemy [Constants.EnemyPos_1].name == "m0001" && c_enemy [Constants.EnemyPos_2].name == "m0001" ||
		    c_enemy [Constants.EnemyPos_0].name == "m0023" && c_enemy [Constants.EnemyPos_1].name == "m0023" && c_enemy [Constants.EnemyPos_2].name == "m0023"||
			c_enemy [Constants.EnemyPos_0].name == "m0045" && c_enemy [Constants.EnemyPos_1].name == "m0045" && c_enemy [Constants.EnemyPos_2].name == "m0045")
		{
			return true;
		}
		
		return false;
	}

	/// <summary>
	/// Places the list row at position num into the next slot variable. The order is EnemyPos_1,
	/// then EnemyPos_0, then EnemyPos_2, so the first row placed becomes the middle of the three.
	/// </summary>
	void centerenemyadd(int num)
	{
		switch(wavecnt)
		{
		case 0:
			// The first placement has nothing to clash with, so the drawn slot is taken as it is.
			Constants.EnemyPos_1 = EnemyPosCheck(num);		
			EnemyBatch(Constants.EnemyPos_1, num);
			wavecnt++;
			break;
			
		case 1:
			Constants.EnemyPos_0 = EnemyPosCheck(num);
			// Slots that differ by 3 count as a clash, so a second enemy is never put on the same
			// slot or on the slot 3 away from the first. On a clash the method calls itself with
			// a new random table entry, since an entry with a fixed slot would clash again;
			// wavecnt is unchanged, so the retry lands in this case again.
			if(Constants.EnemyPos_0 == Constants.EnemyPos_1 || Constants.EnemyPos_0 == Constants.EnemyPos_1 - 3 || Constants.EnemyPos_0 == Constants.EnemyPos_1 + 3)
			{
				centerenemyadd(UnityEngine.Random.Range (0, Enemy_List.Count));
			}
			else
			{
				EnemyBatch(Constants.EnemyPos_0, num);
				wavecnt++;
			}
			break;
		case 2:
			Constants.EnemyPos_2 = EnemyPosCheck(num);
			// SameEnemy runs before EnemyBatch writes this slot, so it reads whatever name the
			// record at the new slot already holds. On true, the retry draws a new list position
			// with wavecnt unchanged.
			if(SameEnemy())
			{
				int num_1 = UnityEngine.Random.Range (0, Enemy_List.Count);
				centerenemyadd (num_1);
			}
			else if(Constants.EnemyPos_2 == Constants.EnemyPos_0 || Constants.EnemyPos_2 == Constants.EnemyPos_1 
			        || Constants.EnemyPos_2 == Constants.EnemyPos_0 - 3 || Constants.EnemyPos_2 == Constants.EnemyPos_0 + 3
			        || Constants.EnemyPos_2 == Constants.EnemyPos_1 - 3 || Constants.EnemyPos_2 == Constants.EnemyPos_1 + 3)
			{
				// Same clash rule as case 1, checked against both slots already taken. For
				// example, with slots 1 and 0 taken, a draw of 0, 1, 3 or 4 retries and only 2 or
				// 5 is kept.
				centerenemyadd(UnityEngine.Random.Range (0, Enemy_List.Count));
			}
			else
			{
				EnemyBatch(Constants.EnemyPos_2, num);
				wavecnt++;
			}
			break;
		}
	}

	/// <summary>
	/// Works like centerenemyadd, except the order is EnemyPos_0, then EnemyPos_1, then EnemyPos_2,
	/// so the first row placed goes to the first slot variable.
	/// </summary>
	void enemyadd(int num)
	{
		switch(wavecnt)
		{
		case 0:
			Constants.EnemyPos_0 = EnemyPosCheck(num);
			EnemyBatch(Constants.EnemyPos_0, num);
			wavecnt++;
			break;
			
		case 1:
			Constants.EnemyPos_1 = EnemyPosCheck(num);			
			// Equal slots or slots 3 apart are rejected. For example, with EnemyPos_0 at 2, a draw
			// of 2 or 5 retries.
			if(Constants.EnemyPos_1 == Constants.EnemyPos_0 || Constants.EnemyPos_1 == Constants.EnemyPos_0 - 3 
			   || Constants.EnemyPos_1 == Constants.EnemyPos_0 + 3)
			{
				// The retry recurses with a fresh random list position and wavecnt unchanged, so
				// the next call lands in this case again.
				enemyadd(UnityEngine.Random.Range (0, Enemy_List.Count));
			}
			else
			{
				EnemyBatch(Constants.EnemyPos_1, num);
				wavecnt++;
			}			
			break;
		case 2:
			Constants.EnemyPos_2 = EnemyPosCheck(num);
			// As in centerenemyadd, this name check runs before EnemyBatch fills the new slot.
			if(SameEnemy())
			{
				int num_1 = UnityEngine.Random.Range (0, Enemy_List.Count);
				enemyadd (num_1);
			}
			else if(Constants.EnemyPos_2 == Constants.EnemyPos_0 || Constants.EnemyPos_2 == Constants.EnemyPos_1 
			        || Constants.EnemyPos_2 == Constants.EnemyPos_0 - 3 || Constants.EnemyPos_2 == Constants.EnemyPos_0 + 3
			        || Constants.EnemyPos_2 == Constants.EnemyPos_1 - 3 || Constants.EnemyPos_2 == Constants.EnemyPos_1 + 3)
			{
				enemyadd(UnityEngine.Random.Range (0, Enemy_List.Count));
			}
			else
			{
				EnemyBatch(Constants.EnemyPos_2, num);
				wavecnt++;
			}
			break;
		}
	}

	/// <summary>
	/// Turns the row's location text into a slot number by its length. One character is a fixed
	/// slot digit. Five characters hold three digits and eleven hold six, at even positions. In
	/// both of these the result is a random slot from the first digit to the last inclusive:
	/// "0,1,2" gives 0, 1 or 2, and "0,1,2,3,4,5" gives 0 to 5. Middle digits do not narrow the
	/// range, and any other length returns -1.
	/// </summary>
	int EnemyPosCheck(int e_index)
	{
		int result = -1;

		string enemyPos = null;

		// The episode must be 1, 2 or 3; otherwise enemyPos stays null and reading its Length
		// throws.
		if (_gameSceneMgr._iEpisodenum == 1)
			enemyPos = EpisodeData.Instance._stage_monster_1 [Enemy_List[e_index]].location;
		else if (_gameSceneMgr._iEpisodenum == 2)
			enemyPos = EpisodeData.Instance._stage_monster_2 [Enemy_List[e_index]].location;
		else if (_gameSceneMgr._iEpisodenum == 3)
			enemyPos = EpisodeData.Instance._stage_monster_3 [Enemy_List[e_index]].location;	

		// Characters at odd positions are never read, so any single separator character works.
		if(enemyPos.Length == 5)
		{
			pos_0 = int.Parse(enemyPos.Substring(0,1));
			pos_1 = int.Parse(enemyPos.Substring(2,1));
			pos_2 = int.Parse(enemyPos.Substring(4,1));
			// Random.Range on ints excludes its max, hence pos_2 + 1 so that the last digit can be
			// drawn.
			result = UnityEngine.Random.Range(pos_0,pos_2+1);
		}
		else if(enemyPos.Length == 1)
		{
			pos_0 = int.Parse(enemyPos.Substring(0,1));
			result = pos_0;
		}
		else if(enemyPos.Length == 11)
		{
			pos_0 = int.Parse(enemyPos.Substring(0,1));
			pos_1 = int.Parse(enemyPos.Substring(2,1));
			pos_2 = int.Parse(enemyPos.Substring(4,1));
			pos_3 = int.Parse(enemyPos.Substring(6,1));
			pos_4 = int.Parse(enemyPos.Substring(8,1));
			pos_5 = int.Parse(enemyPos.Substring(10,1));
			result = UnityEngine.Random.Range(pos_0,pos_5+1);
		}
		
		return result;
	}
	/// <summary>
	/// Activates the scene object for slot posnum and copies into c_enemy[posnum] the stats of the
	/// MonsterData row whose code equals the list row's monster_code. posnum must be 0 to 5 for
	/// both arrays.
	/// </summary>
	void EnemyBatch(int posnum, int index)
	{

		_gameSceneMgr._Enemy [posnum].SetActive (true);

		string monstercode = null;

		if (_gameSceneMgr._iEpisodenum == 1)
			monstercode = EpisodeData.Instance._stage_monster_1 [Enemy_List[index]].monster_code;
		else if (_gameSceneMgr._iEpisodenum == 2)
			monstercode = EpisodeData.Instance._stage_monster_2 [Enemy_List[index]].monster_code;
		else if (_gameSceneMgr._iEpisodenum == 3)
			monstercode = EpisodeData.Instance._stage_monster_3 [Enemy_List[index]].monster_code;

		// The scan does not stop at a match, so with duplicate codes the last matching row wins.
		// With no match, the object is still activated and the record keeps its earlier values.
		for (int i = 0; i < MonsterData.Instance._monster.Count; i++)
		{
			if (monstercode == MonsterData.Instance._monster [i].code)
			{
				// The name is the monster code, which is what SameEnemy compares.
				c_enemy [posnum].name = MonsterData.Instance._monster [i].code;
				c_enemy [posnum].atk = MonsterData.Instance._monster [i].attack;
				c_enemy [posnum].hp = MonsterData.Instance._monster [i].health;
				c_enemy [posnum].Def = MonsterData.Instance._monster [i].armor;
				c_enemy [posnum].dodge = MonsterData.Instance._monster [i].evasion;
				c_enemy [posnum].Crtical = MonsterData.Instance._monster [i].critical_hit;
				c_enemy [posnum].accuracy = MonsterData.Instance._monster [i].accuracy;
				c_enemy [posnum].Pattern_0 = MonsterData.Instance._monster [i].damage1_type;
				c_enemy [posnum].Pattern_0_atkTime = MonsterData.Instance._monster [i].damage1_castingtime;				
				// Table damage is stored divided by 100, so 250 becomes 2.5.
				c_enemy [posnum].Pattern_0_power = MonsterData.Instance._monster [i].damage1 / 100f;
				c_enemy [posnum].Pattern_0_casting = MonsterData.Instance._monster [i].damage1_casting;

				c_enemy [posnum].pattern_0_condChance = MonsterData.Instance._monster [i].damage1_percentage;
				// int.Parse throws if the debuff text is not an integer.
				c_enemy [posnum].pattern_0_condType = int.Parse(MonsterData.Instance._monster [i].damage1_debuff);
				c_enemy [posnum].pattern_0_condTime = MonsterData.Instance._monster [i].damage1_time;

				c_enemy [posnum].Pattern_1 = MonsterData.Instance._monster [i].damage2_type;
				c_enemy [posnum].Pattern_1_atkTime = MonsterData.Instance._monster [i].damage2_castingtime;
				c_enemy [posnum].Pattern_1_power = MonsterData.Instance._monster [i].damage2 / 100f;
				c_enemy [posnum].Pattern_1_casting = MonsterData.Instance._monster [i].damage2_casting;

				c_enemy [posnum].pattern_1_condChance = MonsterData.Instance._monster [i].damage2_percentage;
				c_enemy [posnum].pattern_1_condType = int.Parse(MonsterData.Instance._monster [i].damage2_debuff);
				c_enemy [posnum].pattern_1_condTime = MonsterData.Instance._monster [i].damage2_time;

				c_enemy [posnum].Pattern_2 = MonsterData.Instance._monster [i].damage3_type;
				c_enemy [posnum].Pattern_2_atkTime = MonsterData.Instance._monster [i].damage3_castingtime;
				c_enemy [posnum].Pattern_2_power = MonsterData.Instance._monster [i].damage3 / 100f;
				c_enemy [posnum].Pattern_2_casting = MonsterData.Instance._monster [i].damage3_casting;

				c_enemy [posnum].pattern_2_condChance = MonsterData.Instance._monster [i].damage3_percentage;
				c_enemy [posnum].pattern_2_condType = int.Parse(MonsterData.Instance._monster [i].damage3_debuff);
				c_enemy [posnum].pattern_2_condTime = MonsterData.Instance._monster [i].damage3_time;	

				c_enemy [posnum].disblockType = MonsterData.Instance._monster [i].block_type;
				c_enemy [posnum].blockTime = MonsterData.Instance._monster [i].block_time;	
				
			}
		}
	}

	/// <summary>
	/// Fixed two-wave line-up: wave 1 puts one enemy in slot 1, and wave 2 fills slots 0 and 1.
	/// EnemyPos and EnemyLocation are written directly because StartEpisode skips EnemyPosSort for
	/// these stages, and -1 marks an empty slot variable.
	/// </summary>
	void TutorialStage1()
	{
		// MAX_WAVE is written on every call, whatever the wave.
		Constants.MAX_WAVE = 2;

		if (_gameSceneMgr._Wave == 1)
		{	
			_gameSceneMgr._Enemy [1].SetActive (true);
			
			// Fields this block leaves out, such as casting times, condition values and block
			// values, keep the defaults of the record made in Set_WaveEnemy when reached through
			// it.
			c_enemy [1].name = "m0001";	
			c_enemy [1].atk = 120;	
			c_enemy [1].hp = 2000;
			c_enemy [1].Def = 100;	
			c_enemy [1].dodge = 0.0f;	
			c_enemy [1].Crtical = 0.0f;	
			c_enemy [1].accuracy = 0.0f;
			c_enemy [1].Pattern_0 = 0;		
			c_enemy [1].Pattern_0_atkTime = 1f;	
			c_enemy [1].Pattern_0_power = 1f;
			c_enemy [1].Pattern_1 = -1;		
			c_enemy [1].Pattern_1_atkTime = -1f;
			c_enemy [1].Pattern_1_power = 0f;
			c_enemy [1].Pattern_2 = -1;		
			c_enemy [1].Pattern_2_atkTime = -1f;	
			c_enemy [1].Pattern_2_power = 0f;
			
			// EnemyPos_0 holds slot 1 here, so slot variable numbers are separate from slot
			// indices.
			Constants.EnemyPos_0 = 1;
			Constants.EnemyPos_1 = -1;
			Constants.EnemyPos_2 = -1;
			
			// The only filled slot variable takes rank 0.
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = -1;
			Constants.EnemyLocation_2 = -1;
		}
		
		// Slot 1 gets the same record as in wave 1, with a second enemy added in slot 0.
		if (_gameSceneMgr._Wave == 2)
		{
			_gameSceneMgr._Enemy [0].SetActive (true);
			_gameSceneMgr._Enemy [1].SetActive (true);

			c_enemy [0].name = "m0002";	
			c_enemy [0].atk = 80;	
			c_enemy [0].hp = 4000;
			c_enemy [0].Def = 203;	
			c_enemy [0].dodge = 0.0f;	
			c_enemy [0].Crtical = 0.0f;	
			c_enemy [0].accuracy = 0.0f;
			c_enemy [0].Pattern_0 = 0;		
			c_enemy [0].Pattern_0_atkTime = 1.2f;	
			c_enemy [0].Pattern_0_power = 1f;
			c_enemy [0].Pattern_1 = -1;		
			c_enemy [0].Pattern_1_atkTime = -1f;
			c_enemy [0].Pattern_1_power = 0f;
			c_enemy [0].Pattern_2 = -1;		
			c_enemy [0].Pattern_2_atkTime = -1f;	
			c_enemy [0].Pattern_2_power = 0f;
			
			c_enemy [1].name = "m0001";	
			c_enemy [1].atk = 120;	
			c_enemy [1].hp = 2000;
			c_enemy [1].Def = 100;	
			c_enemy [1].dodge = 0.0f;	
			c_enemy [1].Crtical = 0.0f;	
			c_enemy [1].accuracy = 0.0f;
			c_enemy [1].Pattern_0 = 0;		
			c_enemy [1].Pattern_0_atkTime = 1f;	
			c_enemy [1].Pattern_0_power = 1f;
			c_enemy [1].Pattern_1 = -1;		
			c_enemy [1].Pattern_1_atkTime = -1f;
			c_enemy [1].Pattern_1_power = 0f;
			c_enemy [1].Pattern_2 = -1;		
			c_enemy [1].Pattern_2_atkTime = -1f;	
			c_enemy [1].Pattern_2_power = 0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 1;
			Constants.EnemyPos_2 = -1;
			
			// Slot 0 comes before slot 1, so the ranks follow the variable numbers.
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = -1;
		}
	}
	
	/// <summary>
	/// Two-wave line-up written by hand: slots 0 and 1 in wave 1, then slots 0 to 2 in wave 2.
	/// </summary>
	void TutorialStage2()
	{
		Constants.MAX_WAVE = 2;
		
		if (_gameSceneMgr._Wave == 1)
		{	
			_gameSceneMgr._Enemy [1].SetActive (true);
			_gameSceneMgr._Enemy [0].SetActive (true);

			c_enemy [0].name = "m0002";	
			c_enemy [0].atk = 80;	
			c_enemy [0].hp = 4000;
			c_enemy [0].Def = 203;	
			c_enemy [0].dodge = 0.0f;	
			c_enemy [0].Crtical = 0.0f;	
			c_enemy [0].accuracy = 0.0f;
			c_enemy [0].Pattern_0 = 0;		
			c_enemy [0].Pattern_0_atkTime = 1.2f;	
			c_enemy [0].Pattern_0_power = 1f;
			c_enemy [0].Pattern_1 = -1;		
			c_enemy [0].Pattern_1_atkTime = -1f;
			c_enemy [0].Pattern_1_power = 0f;
			c_enemy [0].Pattern_2 = -1;		
			c_enemy [0].Pattern_2_atkTime = -1f;	
			c_enemy [0].Pattern_2_power = 0f;
			
			c_enemy [1].name = "m0001";	
			c_enemy [1].atk = 120;	
			c_enemy [1].hp = 2000;
			c_enemy [1].Def = 100;	
			c_enemy [1].dodge = 0.0f;	
			c_enemy [1].Crtical = 0.0f;	
			c_enemy [1].accuracy = 0.0f;
			c_enemy [1].Pattern_0 = 0;		
			c_enemy [1].Pattern_0_atkTime = 1f;	
			c_enemy [1].Pattern_0_power = 1f;
			c_enemy [1].Pattern_1 = -1;		
			c_enemy [1].Pattern_1_atkTime = -1f;
			c_enemy [1].Pattern_1_power = 0f;
			c_enemy [1].Pattern_2 = -1;		
			c_enemy [1].Pattern_2_atkTime = -1f;	
			c_enemy [1].Pattern_2_power = 0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 1;
			Constants.EnemyPos_2 = -1;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = -1;
		}
		
		// Wave 2 adds slot 2 with the m0004 stats, on top of the wave 1 pair.
		if (_gameSceneMgr._Wave == 2)
		{
			_gameSceneMgr._Enemy [0].SetActive (true);		
			_gameSceneMgr._Enemy [1].SetActive (true);
			_gameSceneMgr._Enemy [2].SetActive (true);
			
			c_enemy [0].name = "m0002";	
			c_enemy [0].atk = 80;	
			c_enemy [0].hp = 4000;
			c_enemy [0].Def = 203;	
			c_enemy [0].dodge = 0.0f;	
			c_enemy [0].Crtical = 0.0f;	
			c_enemy [0].accuracy = 0.0f;
			c_enemy [0].Pattern_0 = 0;		
			c_enemy [0].Pattern_0_atkTime = 1.2f;	
			c_enemy [0].Pattern_0_power = 1f;
			c_enemy [0].Pattern_1 = -1;		
			c_enemy [0].Pattern_1_atkTime = -1f;
			c_enemy [0].Pattern_1_power = 0f;
			c_enemy [0].Pattern_2 = -1;		
			c_enemy [0].Pattern_2_atkTime = -1f;	
			c_enemy [0].Pattern_2_power = 0f;
			
			c_enemy [1].name = "m0001";	
			c_enemy [1].atk = 120;	
			c_enemy [1].hp = 2000;
			c_enemy [1].Def = 100;	
			c_enemy [1].dodge = 0.0f;	
			c_enemy [1].Crtical = 0.0f;	
			c_enemy [1].accuracy = 0.0f;
			c_enemy [1].Pattern_0 = 0;		
			c_enemy [1].Pattern_0_atkTime = 1f;	
			c_enemy [1].Pattern_0_power = 1f;
			c_enemy [1].Pattern_1 = -1;		
			c_enemy [1].Pattern_1_atkTime = -1f;
			c_enemy [1].Pattern_1_power = 0f;
			c_enemy [1].Pattern_2 = -1;		
			c_enemy [1].Pattern_2_atkTime = -1f;	
			c_enemy [1].Pattern_2_power = 0f;

			c_enemy [2].name = "m0004";	
			c_enemy [2].atk = 120;	
			c_enemy [2].hp = 3200;
			c_enemy [2].Def = 100;	
			c_enemy [2].dodge = 0.0f;	
			c_enemy [2].Crtical = 0.0f;	
			c_enemy [2].accuracy = 0.0f;
			c_enemy [2].Pattern_0 = 0;		
			c_enemy [2].Pattern_0_atkTime = 1.5f;	
			c_enemy [2].Pattern_0_power = 1f;
			c_enemy [2].Pattern_1 = -1;		
			c_enemy [2].Pattern_1_atkTime = -1f;
			c_enemy [2].Pattern_1_power = 0f;
			c_enemy [2].Pattern_2 = -1;		
			c_enemy [2].Pattern_2_atkTime = -1f;	
			c_enemy [2].Pattern_2_power = 0f;
			
			// Slots 0, 1 and 2 are in ascending order, so each rank equals its variable number.
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 1;
			Constants.EnemyPos_2 = 2;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
	}
	
	/// <summary>
	/// Three-wave line-up in the same hand-written form. Wave 1 uses slots 0 to 2, while waves 2
	/// and 3 use slots 0, 2 and 4, none of them 3 apart, which matches the clash rule of the add
	/// methods.
	/// </summary>
	void TutorialStage3()
	{
		Constants.MAX_WAVE = 3;
		
		if (_gameSceneMgr._Wave == 1)
		{	
			_gameSceneMgr._Enemy [1].SetActive (true);	
			_gameSceneMgr._Enemy [0].SetActive (true);
			_gameSceneMgr._Enemy [2].SetActive (true);
			
			c_enemy [1].name = "m0001";	
			c_enemy [1].atk = 120;	
			c_enemy [1].hp = 2000;
			c_enemy [1].Def = 100;	
			c_enemy [1].dodge = 0.0f;	
			c_enemy [1].Crtical = 0.0f;	
			c_enemy [1].accuracy = 0.0f;
			c_enemy [1].Pattern_0 = 0;		
			c_enemy [1].Pattern_0_atkTime = 1f;	
			c_enemy [1].Pattern_0_power = 1f;
			c_enemy [1].Pattern_1 = -1;		
			c_enemy [1].Pattern_1_atkTime = -1f;
			c_enemy [1].Pattern_1_power = 0f;
			c_enemy [1].Pattern_2 = -1;		
			c_enemy [1].Pattern_2_atkTime = -1f;	
			c_enemy [1].Pattern_2_power = 0f;
			
			c_enemy [0].name = "m0002";	
			c_enemy [0].atk = 80;	
			c_enemy [0].hp = 4000;
			c_enemy [0].Def = 203;	
			c_enemy [0].dodge = 0.0f;	
			c_enemy [0].Crtical = 0.0f;	
			c_enemy [0].accuracy = 0.0f;
			c_enemy [0].Pattern_0 = 0;		
			c_enemy [0].Pattern_0_atkTime = 1.2f;	
			c_enemy [0].Pattern_0_power = 1f;
			c_enemy [0].Pattern_1 = -1;		
			c_enemy [0].Pattern_1_atkTime = -1f;
			c_enemy [0].Pattern_1_power = 0f;
			c_enemy [0].Pattern_2 = -1;		
			c_enemy [0].Pattern_2_atkTime = -1f;	
			c_enemy [0].Pattern_2_power = 0f;

			c_enemy [2].name = "m0004";	
			c_enemy [2].atk = 120;	
			c_enemy [2].hp = 3200;
			c_enemy [2].Def = 100;	
			c_enemy [2].dodge = 0.0f;	
			c_enemy [2].Crtical = 0.0f;	
			c_enemy [2].accuracy = 0.0f;
			c_enemy [2].Pattern_0 = 0;		
			c_enemy [2].Pattern_0_atkTime = 1.5f;	
			c_enemy [2].Pattern_0_power = 1f;
			c_enemy [2].Pattern_1 = -1;		
			c_enemy [2].Pattern_1_atkTime = -1f;
			c_enemy [2].Pattern_1_power = 0f;
			c_enemy [2].Pattern_2 = -1;		
			c_enemy [2].Pattern_2_atkTime = -1f;	
			c_enemy [2].Pattern_2_power = 0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 1;
			Constants.EnemyPos_2 = 2;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
		
		// Slot 4 gets the m0006 stats, whose first pattern is 2 rather than 0.
		if (_gameSceneMgr._Wave == 2)
		{
			_gameSceneMgr._Enemy [0].SetActive (true);		
			_gameSceneMgr._Enemy [2].SetActive (true);
			_gameSceneMgr._Enemy [4].SetActive (true);
			
			c_enemy [0].name = "m0002";	
			c_enemy [0].atk = 80;	
			c_enemy [0].hp = 4000;
			c_enemy [0].Def = 203;	
			c_enemy [0].dodge = 0.0f;	
			c_enemy [0].Crtical = 0.0f;	
			c_enemy [0].accuracy = 0.0f;
			c_enemy [0].Pattern_0 = 0;		
			c_enemy [0].Pattern_0_atkTime = 1.2f;	
			c_enemy [0].Pattern_0_power = 1f;
			c_enemy [0].Pattern_1 = -1;		
			c_enemy [0].Pattern_1_atkTime = -1f;
			c_enemy [0].Pattern_1_power = 0f;
			c_enemy [0].Pattern_2 = -1;		
			c_enemy [0].Pattern_2_atkTime = -1f;	
			c_enemy [0].Pattern_2_power = 0f;
			
			c_enemy [2].name = "m0004";	
			c_enemy [2].atk = 120;	
			c_enemy [2].hp = 3200;
			c_enemy [2].Def = 100;	
			c_enemy [2].dodge = 0.0f;	
			c_enemy [2].Crtical = 0.0f;	
			c_enemy [2].accuracy = 0.0f;
			c_enemy [2].Pattern_0 = 0;		
			c_enemy [2].Pattern_0_atkTime = 1.5f;	
			c_enemy [2].Pattern_0_power = 1f;
			c_enemy [2].Pattern_1 = -1;		
			c_enemy [2].Pattern_1_atkTime = -1f;
			c_enemy [2].Pattern_1_power = 0f;
			c_enemy [2].Pattern_2 = -1;		
			c_enemy [2].Pattern_2_atkTime = -1f;	
			c_enemy [2].Pattern_2_power = 0f;
			
			c_enemy [4].name = "m0006";	
			c_enemy [4].atk = 200;	
			c_enemy [4].hp = 2600;
			c_enemy [4].Def = 62;	
			c_enemy [4].dodge = 0.0f;	
			c_enemy [4].Crtical = 0.0f;	
			c_enemy [4].accuracy = 0.0f;
			c_enemy [4].Pattern_0 = 2;		
			c_enemy [4].Pattern_0_atkTime = 2.5f;	
			c_enemy [4].Pattern_0_power = 1f;
			c_enemy [4].Pattern_1 = -1;		
			c_enemy [4].Pattern_1_atkTime = -1f;
			c_enemy [4].Pattern_1_power = 0f;
			c_enemy [4].Pattern_2 = -1;		
			c_enemy [4].Pattern_2_atkTime = -1f;	
			c_enemy [4].Pattern_2_power = 0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 2;
			Constants.EnemyPos_2 = 4;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
		
		// Wave 3 repeats wave 2 field for field.
		if (_gameSceneMgr._Wave == 3)
		{	
			_gameSceneMgr._Enemy [0].SetActive (true);
			_gameSceneMgr._Enemy [2].SetActive (true);		
			_gameSceneMgr._Enemy [4].SetActive (true);
			
			c_enemy [0].name = "m0002";	
			c_enemy [0].atk = 80;	
			c_enemy [0].hp = 4000;
			c_enemy [0].Def = 203;	
			c_enemy [0].dodge = 0.0f;	
			c_enemy [0].Crtical = 0.0f;	
			c_enemy [0].accuracy = 0.0f;
			c_enemy [0].Pattern_0 = 0;		
			c_enemy [0].Pattern_0_atkTime = 1.2f;	
			c_enemy [0].Pattern_0_power = 1f;
			c_enemy [0].Pattern_1 = -1;		
			c_enemy [0].Pattern_1_atkTime = -1f;
			c_enemy [0].Pattern_1_power = 0f;
			c_enemy [0].Pattern_2 = -1;		
			c_enemy [0].Pattern_2_atkTime = -1f;	
			c_enemy [0].Pattern_2_power = 0f;
			
			c_enemy [2].name = "m0004";	
			c_enemy [2].atk = 120;	
			c_enemy [2].hp = 3200;
			c_enemy [2].Def = 100;	
			c_enemy [2].dodge = 0.0f;	
			c_enemy [2].Crtical = 0.0f;	
			c_enemy [2].accuracy = 0.0f;
			c_enemy [2].Pattern_0 = 0;		
			c_enemy [2].Pattern_0_atkTime = 1.5f;	
			c_enemy [2].Pattern_0_power = 1f;
			c_enemy [2].Pattern_1 = -1;		
			c_enemy [2].Pattern_1_atkTime = -1f;
			c_enemy [2].Pattern_1_power = 0f;
			c_enemy [2].Pattern_2 = -1;		
			c_enemy [2].Pattern_2_atkTime = -1f;	
			c_enemy [2].Pattern_2_power = 0f;
			
			c_enemy [4].name = "m0006";	
			c_enemy [4].atk = 200;	
			c_enemy [4].hp = 2600;
			c_enemy [4].Def = 62;	
			c_enemy [4].dodge = 0.0f;	
			c_enemy [4].Crtical = 0.0f;	
			c_enemy [4].accuracy = 0.0f;
			c_enemy [4].Pattern_0 = 2;		
			c_enemy [4].Pattern_0_atkTime = 2.5f;	
			c_enemy [4].Pattern_0_power = 1f;
			c_enemy [4].Pattern_1 = -1;		
			c_enemy [4].Pattern_1_atkTime = -1f;
			c_enemy [4].Pattern_1_power = 0f;
			c_enemy [4].Pattern_2 = -1;		
			c_enemy [4].Pattern_2_atkTime = -1f;	
			c_enemy [4].Pattern_2_power = 0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 2;
			Constants.EnemyPos_2 = 4;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
	}
	
	/// <summary>
	/// Three waves: waves 1 and 2 use slots 0, 2 and 4, and wave 3 moves to slots 1, 3 and 5.
	/// </summary>
	void TutorialStage4()
	{
		Constants.MAX_WAVE = 3;
		
		if (_gameSceneMgr._Wave == 1)
		{	
			_gameSceneMgr._Enemy [0].SetActive (true);	
			_gameSceneMgr._Enemy [2].SetActive (true);		
			_gameSceneMgr._Enemy [4].SetActive (true);
			
			c_enemy [0].name = "m0002";	
			c_enemy [0].atk = 80;	
			c_enemy [0].hp = 4000;
			c_enemy [0].Def = 203;	
			c_enemy [0].dodge = 0.0f;	
			c_enemy [0].Crtical = 0.0f;	
			c_enemy [0].accuracy = 0.0f;
			c_enemy [0].Pattern_0 = 0;		
			c_enemy [0].Pattern_0_atkTime = 1.2f;	
			c_enemy [0].Pattern_0_power = 1f;
			c_enemy [0].Pattern_1 = -1;		
			c_enemy [0].Pattern_1_atkTime = -1f;
			c_enemy [0].Pattern_1_power = 0f;
			c_enemy [0].Pattern_2 = -1;		
			c_enemy [0].Pattern_2_atkTime = -1f;	
			c_enemy [0].Pattern_2_power = 0f;
			
			c_enemy [2].name = "m0004";	
			c_enemy [2].atk = 120;	
			c_enemy [2].hp = 3200;
			c_enemy [2].Def = 100;	
			c_enemy [2].dodge = 0.0f;	
			c_enemy [2].Crtical = 0.0f;	
			c_enemy [2].accuracy = 0.0f;
			c_enemy [2].Pattern_0 = 0;		
			c_enemy [2].Pattern_0_atkTime = 1.5f;	
			c_enemy [2].Pattern_0_power = 1f;
			c_enemy [2].Pattern_1 = -1;		
			c_enemy [2].Pattern_1_atkTime = -1f;
			c_enemy [2].Pattern_1_power = 0f;
			c_enemy [2].Pattern_2 = -1;		
			c_enemy [2].Pattern_2_atkTime = -1f;	
			c_enemy [2].Pattern_2_power = 0f;
			
			c_enemy [4].name = "m0006";	
			c_enemy [4].atk = 200;	
			c_enemy [4].hp = 2600;
			c_enemy [4].Def = 62;	
			c_enemy [4].dodge = 0.0f;	
			c_enemy [4].Crtical = 0.0f;	
			c_enemy [4].accuracy = 0.0f;
			c_enemy [4].Pattern_0 = 2;		
			c_enemy [4].Pattern_0_atkTime = 2.5f;	
			c_enemy [4].Pattern_0_power = 1f;
			c_enemy [4].Pattern_1 = -1;		
			c_enemy [4].Pattern_1_atkTime = -1f;
			c_enemy [4].Pattern_1_power = 0f;
			c_enemy [4].Pattern_2 = -1;		
			c_enemy [4].Pattern_2_atkTime = -1f;	
			c_enemy [4].Pattern_2_power = 0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 2;
			Constants.EnemyPos_2 = 4;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
		
		if (_gameSceneMgr._Wave == 2)
		{
			_gameSceneMgr._Enemy [0].SetActive (true);		
			_gameSceneMgr._Enemy [2].SetActive (true);			
			_gameSceneMgr._Enemy [4].SetActive (true);
			
			c_enemy [0].name = "m0002";	
			c_enemy [0].atk = 80;	
			c_enemy [0].hp = 4000;
			c_enemy [0].Def = 203;	
			c_enemy [0].dodge = 0.0f;	
			c_enemy [0].Crtical = 0.0f;	
			c_enemy [0].accuracy = 0.0f;
			c_enemy [0].Pattern_0 = 0;		
			c_enemy [0].Pattern_0_atkTime = 1.2f;	
			c_enemy [0].Pattern_0_power = 1f;
			c_enemy [0].Pattern_1 = -1;		
			c_enemy [0].Pattern_1_atkTime = -1f;
			c_enemy [0].Pattern_1_power = 0f;
			c_enemy [0].Pattern_2 = -1;		
			c_enemy [0].Pattern_2_atkTime = -1f;	
			c_enemy [0].Pattern_2_power = 0f;
			
			c_enemy [2].name = "m0004";	
			c_enemy [2].atk = 120;	
			c_enemy [2].hp = 3200;
			c_enemy [2].Def = 100;	
			c_enemy [2].dodge = 0.0f;	
			c_enemy [2].Crtical = 0.0f;	
			c_enemy [2].accuracy = 0.0f;
			c_enemy [2].Pattern_0 = 0;		
			c_enemy [2].Pattern_0_atkTime = 1.5f;	
			c_enemy [2].Pattern_0_power = 1f;
			c_enemy [2].Pattern_1 = -1;		
			c_enemy [2].Pattern_1_atkTime = -1f;
			c_enemy [2].Pattern_1_power = 0f;
			c_enemy [2].Pattern_2 = -1;		
			c_enemy [2].Pattern_2_atkTime = -1f;	
			c_enemy [2].Pattern_2_power = 0f;
			
			c_enemy [4].name = "m0006";	
			c_enemy [4].atk = 200;	
			c_enemy [4].hp = 2600;
			c_enemy [4].Def = 62;	
			c_enemy [4].dodge = 0.0f;	
			c_enemy [4].Crtical = 0.0f;	
			c_enemy [4].accuracy = 0.0f;
			c_enemy [4].Pattern_0 = 2;		
			c_enemy [4].Pattern_0_atkTime = 2.5f;	
			c_enemy [4].Pattern_0_power = 1f;
			c_enemy [4].Pattern_1 = -1;		
			c_enemy [4].Pattern_1_atkTime = -1f;
			c_enemy [4].Pattern_1_power = 0f;
			c_enemy [4].Pattern_2 = -1;		
			c_enemy [4].Pattern_2_atkTime = -1f;	
			c_enemy [4].Pattern_2_power = 0f;
			
			Constants.EnemyPos_0 = 0;
			Constants.EnemyPos_1 = 2;
			Constants.EnemyPos_2 = 4;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
		
		if (_gameSceneMgr._Wave == 3)
		{	
			_gameSceneMgr._Enemy [1].SetActive (true);
			_gameSceneMgr._Enemy [3].SetActive (true);			
			_gameSceneMgr._Enemy [5].SetActive (true);
			
			// Slot 1 gets the m0002 stats here, so a slot index does not fix which monster stands
			// in it.
			c_enemy [1].name = "m0002";	
			c_enemy [1].atk = 80;	
			c_enemy [1].hp = 4000;
			c_enemy [1].Def = 203;	
			c_enemy [1].dodge = 0.0f;	
			c_enemy [1].Crtical = 0.0f;	
			c_enemy [1].accuracy = 0.0f;
			c_enemy [1].Pattern_0 = 0;		
			c_enemy [1].Pattern_0_atkTime = 1.2f;	
			c_enemy [1].Pattern_0_power = 1f;
			c_enemy [1].Pattern_1 = -1;		
			c_enemy [1].Pattern_1_atkTime = -1f;
			c_enemy [1].Pattern_1_power = 0f;
			c_enemy [1].Pattern_2 = -1;		
			c_enemy [1].Pattern_2_atkTime = -1f;	
			c_enemy [1].Pattern_2_power = 0f;
			
			c_enemy [3].name = "m0006";	
			c_enemy [3].atk = 200;	
			c_enemy [3].hp = 2600;
			c_enemy [3].Def = 62;	
			c_enemy [3].dodge = 0.0f;	
			c_enemy [3].Crtical = 0.0f;	
			c_enemy [3].accuracy = 0.0f;
			c_enemy [3].Pattern_0 = 2;		
			c_enemy [3].Pattern_0_atkTime = 2.5f;	
			c_enemy [3].Pattern_0_power = 1f;
			c_enemy [3].Pattern_1 = -1;		
			c_enemy [3].Pattern_1_atkTime = -1f;
			c_enemy [3].Pattern_1_power = 0f;
			c_enemy [3].Pattern_2 = -1;		
			c_enemy [3].Pattern_2_atkTime = -1f;	
			c_enemy [3].Pattern_2_power = 0f;

			c_enemy [5].name = "m0006";	
			c_enemy [5].atk = 200;	
			c_enemy [5].hp = 2600;
			c_enemy [5].Def = 62;	
			c_enemy [5].dodge = 0.0f;	
			c_enemy [5].Crtical = 0.0f;	
			c_enemy [5].accuracy = 0.0f;
			c_enemy [5].Pattern_0 = 2;		
			c_enemy [5].Pattern_0_atkTime = 2.5f;	
			c_enemy [5].Pattern_0_power = 1f;
			c_enemy [5].Pattern_1 = -1;		
			c_enemy [5].Pattern_1_atkTime = -1f;
			c_enemy [5].Pattern_1_power = 0f;
			c_enemy [5].Pattern_2 = -1;		
			c_enemy [5].Pattern_2_atkTime = -1f;	
			c_enemy [5].Pattern_2_power = 0f;
			
			// Slots 1, 3 and 5 ascend with the variable numbers, so the ranks are 0, 1 and 2.
			Constants.EnemyPos_0 = 1;
			Constants.EnemyPos_1 = 3;
			Constants.EnemyPos_2 = 5;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = 1;
			Constants.EnemyLocation_2 = 2;
		}
	}
	
	/// <summary>
	/// Single-wave line-up with one enemy in slot 1. It is the only tutorial record that sets all
	/// three attack patterns and a nonzero dodge.
	/// </summary>
	void TutorialStage5()
	{
		Constants.MAX_WAVE = 1;	

		if (_gameSceneMgr._Wave == 1)
		{	
			_gameSceneMgr._Enemy [1].SetActive (true);
			
			c_enemy [1].name = "m0018";	
			c_enemy [1].atk = 220;	
			c_enemy [1].hp = 22000;
			c_enemy [1].Def = 650;	
			c_enemy [1].dodge = 1f;	
			c_enemy [1].Crtical = 0.0f;	
			c_enemy [1].accuracy = 0.0f;
			c_enemy [1].Pattern_0 = 0;		
			c_enemy [1].Pattern_0_atkTime = 1f;	
			c_enemy [1].Pattern_0_power = 1f;
			// The second and third patterns carry their own attack times and powers, unlike the
			// other tutorial records, which set them to -1 and 0.
			c_enemy [1].Pattern_1 = 0;		
			c_enemy [1].Pattern_1_atkTime = 25f;
			c_enemy [1].Pattern_1_power = 2.5f;
			c_enemy [1].Pattern_2 = 2;		
			c_enemy [1].Pattern_2_atkTime = 20f;	
			c_enemy [1].Pattern_2_power = 1.5f;
			
			// Only EnemyPos_0 is filled, so it takes rank 0 and the other two stay at -1.
			Constants.EnemyPos_0 = 1;
			Constants.EnemyPos_1 = -1;
			Constants.EnemyPos_2 = -1;
			
			Constants.EnemyLocation_0 = 0;
			Constants.EnemyLocation_1 = -1;
			Constants.EnemyLocation_2 = -1;
		}
	}
}
